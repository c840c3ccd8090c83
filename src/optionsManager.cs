/*
 * Opens and closes an in-game options panel with Escape and stores mouse sensitivity and master
 * volume in PlayerPrefs. Start loads both saved values into MouseLook and AudioListener, mirrors
 * them onto the sliders and locks the cursor through closeOptions. adjustSensitivity and
 * adjustVolume apply a new value and save it. playCanUseOptions, which airlockHost switches,
 * decides whether Escape does anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionsManager : MonoBehaviour
{
    public Slider volumeSlider;
    public Slider sensitivitySlider;
    public GameObject crosshair;
    public GameObject optionsCanvasParent;
    public MouseLook mouseLookScript;
    private CharacterController playerController;
    public bool inOptions = false;
    public bool playCanUseOptions;
    // Start is called before the first frame update
    void Start()
    {
        // An unset key reads as 0, so without the values menuHost writes on a new game,
        // sensitivity and volume would both start at zero.
        this.mouseLookScript.mouseSensitivity = PlayerPrefs.GetFloat("option_sensitivity");
        AudioListener.volume = PlayerPrefs.GetFloat("option_volume");
        this.sensitivitySlider.value = this.mouseLookScript.mouseSensitivity;
        this.volumeSlider.value = AudioListener.volume;

        // The controller must be found before closeOptions runs, because closeOptions enables it.
        playerController = GameObject.Find("player").GetComponent<CharacterController>();
        this.closeOptions();
    }

    // Update is called once per frame
    void Update()
    {
        //Prevent player from opening options in the first step of the airlock
        if (this.playCanUseOptions)
        {
            // One Escape press toggles the panel: it opens when closed and closes when open.
            if (Input.GetKeyDown(KeyCode.Escape) && !this.inOptions)
            {
                this.openOptions();
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && this.inOptions)
            {
                this.closeOptions();
            }
        }
    }
    public void openOptions()
    {
        Cursor.lockState = CursorLockMode.None;
        this.mouseLookScript.playerCanLookAround = false;
        this.playerController.enabled = false;
        this.crosshair.SetActive(false);
        this.optionsCanvasParent.SetActive(true);
        this.inOptions = true;
    }
    public void closeOptions()
    {
        Cursor.lockState = CursorLockMode.Locked;
        this.mouseLookScript.playerCanLookAround = true;
        this.playerController.enabled = true;
        this.crosshair.SetActive(true);
        this.optionsCanvasParent.SetActive(false);
        this.inOptions = false;
    }
    public void adjustSensitivity(float newSensitivity)
    {
        this.mouseLookScript.mouseSensitivity = newSensitivity;
        PlayerPrefs.SetFloat("option_sensitivity", newSensitivity);
    }
    public void adjustVolume(float newVolume)
    {
        AudioListener.volume = newVolume;
        PlayerPrefs.SetFloat("option_volume", newVolume);
    }

}
