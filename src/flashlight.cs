/*
 * Toggles a flashlight with F once blowtorchManager reports that the player has the blowtorch,
 * driving an animator and start or stop sounds. Each toggle locks input for 0.5 s. A coroutine
 * re-rolls flashlightRangeTrue at intervals, and Update copies that value to the light every frame
 * to make it flicker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flashlight : MonoBehaviour
{
    public blowtorchManager torchManager;
    public GameObject flashlightObject;
    public Light flashlightPoint;
    public Animator flashlightAnimator;
    public AudioSource speaker_flashlight;
    public AudioSource speaker_standalone;
    public AudioClip sound_flashlightstartup;
    public AudioClip sound_flashlightshutdown;
    public float flashlightRangeTrue;
    public float flashlightRange_value1;
    public float flashlightRange_value2;
    public float flickerDelay;
    /// <summary>
    /// This is set true in Start and never cleared, so the flicker loop runs for the component's
    /// lifetime.
    /// </summary>
    bool flickering;
    public bool flashlightOn;
    public bool flashlightEnabled;
    public bool controlsEnabled = true;

    void Start()
    {
        flickering = true;
        StartCoroutine(flicker());
    }

    void Update()
    {
        if(torchManager.playerHasBlowTorch){
            // controlsEnabled is false during the lockout, so a second F press within 0.5 s is
            // ignored.
            if(Input.GetKeyDown("f") && flashlightOn == false && controlsEnabled == true){
                flashlightStartup();
                flashlightOn = true;
            }
            else if(Input.GetKeyDown("f") && flashlightOn == true && controlsEnabled == true){
                flashlightShutdown();
                flashlightOn = false;
            }
        }
        
        // The range is applied whether the flashlight is on or off.
        flashlightPoint.range = flashlightRangeTrue;
    }

    public void flashlightStartup(){
        StartCoroutine(jankPreventer());
        flashlightAnimator.SetBool("flashlightTurnedOn", true);
        speaker_standalone.PlayOneShot(sound_flashlightstartup);
        speaker_flashlight.Play();
    }

    public void flashlightShutdown(){
        StartCoroutine(jankPreventer());
        flashlightAnimator.SetBool("flashlightTurnedOn", false);
        speaker_standalone.PlayOneShot(sound_flashlightshutdown);
        speaker_flashlight.Stop();
    }

    /// <summary>
    /// Each toggle starts its own copy of this lockout.
    /// </summary>
    public IEnumerator jankPreventer()
    {
        controlsEnabled = false;
        yield return new WaitForSeconds(0.5f);
        controlsEnabled = true;
    }

    public IEnumerator flicker()
    {
        while (flickering)
        {
            yield return new WaitForSeconds(flickerDelay);
            // A float Random.Range can return either bound. For example, 8 and 12 give any range
            // from 8 to 12.
            flashlightRangeTrue = Random.Range(flashlightRange_value1, flashlightRange_value2);
            yield return null;
        }
        yield return null;
    }
}
