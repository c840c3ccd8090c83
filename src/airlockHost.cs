/*
 * Runs the airlock opening sequence. Start freezes the player, darkens the room and blocks the
 * options menu. After two seconds turnOnLights restores control and marks the button panel usable.
 * Update casts a 4-unit ray from Main Camera, and pressing E while aiming at the usable panel
 * starts decontamination: a timed chain of sounds, six particle bursts and light changes that ends
 * with the door opening. The panel's tag is the gate that lets the press happen only once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

public class airlockHost : MonoBehaviour
{
    public AudioSource speaker_music;
    public AudioSource speaker_walkway;
    public AudioSource speaker_core;
    public AudioSource speaker_buttonpanel;
    public AudioSource speaker_pressure;
    public AudioSource speaker_lamp;
    public AudioSource speaker_beeps;
    public ParticleSystem p1;
    public ParticleSystem p2;
    public ParticleSystem p3;
    public ParticleSystem p4;
    public ParticleSystem p5;
    public ParticleSystem p6;
    public Light airlockLight;
    public GameObject buttonpanel;
    public GameObject lampObject;
    public doorManager doorManagerScript;
    public footstep footstepScript;
    public optionsManager optionScript;
    // Start is called before the first frame update
    void Start()
    {
        optionScript.playCanUseOptions = false;
        GameObject.Find("player").GetComponent<CharacterController>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
        lampObject.SetActive(false);
        // Untagging here keeps Update from accepting a press before the lights come on.
        buttonpanel.tag = "Untagged";
        airlockLight.enabled = false;
        this.footstepScript.footstepsEnabled = false;


        //FIRE COROUTINES
        StartCoroutine(turnOnLights());
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        float raycastLength = 4;
        //SEND RAYCAST
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, raycastLength))
        {
            if (hit.collider.gameObject == this.buttonpanel && this.buttonpanel.tag == "interactable")
            {
                if (Input.GetKeyDown("e"))
                {
                    speaker_buttonpanel.Play();
                    // Clearing the tag at once stops later E presses from starting a second
                    // decontamination.
                    buttonpanel.tag = "Untagged";
                    StartCoroutine(decontamination());
                }
            }

        }

    }
    public IEnumerator footstepsEnabler()
    {
        yield return new WaitForSeconds(1);
        this.footstepScript.footstepsEnabled = true;

    }
    public IEnumerator turnOnLights()
    {
        yield return new WaitForSeconds(2);
        GameObject.Find("player").GetComponent<CharacterController>().enabled = true;
        GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = true;
        airlockLight.enabled = true;
        lampObject.SetActive(true);
        speaker_lamp.Play();
        optionScript.playCanUseOptions = true;

        buttonpanel.tag = "interactable";
        // Footsteps return one second after movement and mouse look, through footstepsEnabler.
        StartCoroutine(footstepsEnabler());
    }
    public IEnumerator decontamination()
    {
        // The waits add up to 2 + 0.3 + 4 + 4 + 1 + 3 = 14.3 seconds between the press and the
        // door opening.
        yield return new WaitForSeconds(2);
        speaker_beeps.Play();
        yield return new WaitForSeconds(0.3f);
        speaker_pressure.Play();
        p1.Play();
        p2.Play();
        p3.Play();
        p4.Play();
        p5.Play();
        p6.Play();
        yield return new WaitForSeconds(4);
        p1.Stop();
        p2.Stop();
        p3.Stop();
        p4.Stop();
        p5.Stop();
        p6.Stop();
        yield return new WaitForSeconds(4);
        speaker_lamp.Stop();
        lampObject.SetActive(false);
        airlockLight.enabled = false;
        yield return new WaitForSeconds(1);
        speaker_music.Play();
        yield return new WaitForSeconds(3);
        // From the moment the door opens, the options menu stays blocked until something sets
        // playCanUseOptions back to true.
        optionScript.playCanUseOptions = false;
        doorManagerScript.openDoor();
        speaker_walkway.Play();
        speaker_core.Play();
    }
}
