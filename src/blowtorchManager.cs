/*
 * Each frame, derives playerHasBlowTorch from two PlayerPrefs flags. It also lets the player pick
 * up an object named blowtorch by aiming at it within 4 units of Main Camera and pressing E.
 */
using UnityEngine;

public class blowtorchManager : MonoBehaviour
{
    public string pickupText;
    [Space]
    public monologue monologueScript;
    public AudioSource speaker_standalone;
    public AudioClip sound_torchpickup;
    public bool playerHasBlowTorch;

    // Update is called once per frame
    void Update()
    {
        // Unset keys read as 0, so the torch counts as held only after pickup and before
        // blowtorchDisabler sets its flag.
        if (PlayerPrefs.GetInt("player has blowtorch") == 1 && PlayerPrefs.GetInt("blowtorch disabled") == 0)
        {
            playerHasBlowTorch = true;
        }
        else
        {
            playerHasBlowTorch = false;
        }
        pickUpBlowtorch();
    }
    void pickUpBlowtorch()
    {
        RaycastHit hit;
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        float raycastLength = 4;
        //SEND RAYCAST
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, raycastLength))
        {
            if (Input.GetKeyDown("e"))
            {
                if (hit.collider.gameObject.name == "blowtorch")
                {
                    //ENABLE POWER BOOL
                    PlayerPrefs.SetInt("player has blowtorch", 1);
                    //PLAY SOUND
                    speaker_standalone.PlayOneShot(sound_torchpickup);
                    //DISABLE SELF
                    hit.collider.gameObject.SetActive(false);
                    //FIRE MONOLOGUE
                    this.monologueScript.monologueText = pickupText;
                    // The text is assigned even when empty, but the monologue only fires for
                    // non-empty text.
                    if(pickupText != "")
                    {
                        this.monologueScript.fireMonologue();
                    }
                }
            }

        }
    }
}
