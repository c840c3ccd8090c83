/*
 * Runs a wall switch built from five children in fixed order: lever, on light, off light,
 * interaction trigger and speaker. Each frame, switchInteraction casts a 4-unit ray from the Main
 * Camera, and if E is pressed on the trigger while interaction is allowed, it plays the pull sound
 * and sets switchUp to false. checkSwitchStates then moves the lever, swaps the lights, sets
 * playerCanInteract and saves the state. Only an up switch accepts a pull, so each pull works once
 * until switchUp is set true again.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
    public class switchbranch : MonoBehaviour
    {
      public int switchNumber;

      public GameObject switchLever;
      public GameObject switchLight_ON;
      public GameObject switchLight_OFF;
      public GameObject trig_switch;

      public AudioSource speaker_switch;
      public AudioClip sound_switchpull;

      public bool switchUp;

      public bool playerCanInteract;

    void Start()
    {
      // Children are read by index, so reordering them in the hierarchy changes the wiring; child
      // 4 must carry an AudioSource.
      switchLever = gameObject.transform.GetChild(0).gameObject;
      switchLight_ON = gameObject.transform.GetChild(1).gameObject;
      switchLight_OFF = gameObject.transform.GetChild(2).gameObject;
      trig_switch = gameObject.transform.GetChild(3).gameObject;

      speaker_switch = gameObject.transform.GetChild(4).GetComponent<AudioSource>();
    }

    void Update()
    {
      // Interaction runs before the state sync, so a pull is shown and saved in the same frame.
      switchInteraction();
      checkSwitchStates();
    }

    void switchInteraction(){
        RaycastHit hit;
        float distance = 4f;
        Camera myCam = GameObject.Find("Main Camera").GetComponent<Camera>();

        //basic interaction
        if (Physics.Raycast(myCam.transform.position, myCam.transform.forward, out hit, distance)
        && Input.GetKeyDown(KeyCode.E)){
            // The ray must hit the trigger child, not this object, so that child's collider is the
            // clickable area.
            if (hit.collider.gameObject == trig_switch && playerCanInteract == true){
                speaker_switch.PlayOneShot(sound_switchpull);
                switchUp = false;
            }
        }
    }

    /// <summary>
    /// Runs every frame and writes the visuals and the saved state each time, not only when they
    /// change.
    /// </summary>
    void checkSwitchStates(){
        if (switchUp == true){
            switchLever.transform.localPosition = new Vector3 (0f, 0f, 0f);
            switchLight_ON.SetActive(false);
            switchLight_OFF.SetActive(true);
            playerCanInteract = true; 

          sendData();
        }else {
            // In the down state the lever shifts -0.0046 on local Z and the on light shows.
            switchLever.transform.localPosition = new Vector3 (0f, 0f, -0.0046f);
            switchLight_ON.SetActive(true);
            switchLight_OFF.SetActive(false);
            playerCanInteract = false; 

          sendData();
        }
    }

    /// <summary>
    /// Maps switchNumber 1 to 4 onto the PlayerPrefs keys switch1_up to switch4_up, storing 1 for
    /// up and 0 for down; any other number saves nothing. For example, switch 3 pulled down stores
    /// switch3_up = 0.
    /// </summary>
    void sendData(){
      if (switchNumber == 1 && switchUp == true){
        PlayerPrefs.SetInt("switch1_up", 1);
      } else if (switchNumber == 1 && switchUp == false){
        PlayerPrefs.SetInt("switch1_up", 0);
      }

      if (switchNumber == 2 && switchUp == true){
        PlayerPrefs.SetInt("switch2_up", 1);
      } else if (switchNumber == 2 && switchUp == false){
        PlayerPrefs.SetInt("switch2_up", 0);
      }

      if (switchNumber == 3 && switchUp == true){
        PlayerPrefs.SetInt("switch3_up", 1);
      } else if (switchNumber == 3 && switchUp == false){
        PlayerPrefs.SetInt("switch3_up", 0);
      }

      if (switchNumber == 4 && switchUp == true){
        PlayerPrefs.SetInt("switch4_up", 1);
      } else if (switchNumber == 4 && switchUp == false){
        PlayerPrefs.SetInt("switch4_up", 0);
      }
    }
    }
