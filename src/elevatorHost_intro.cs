/*
 * Plays the opening elevator sequence. When the saved "just started" flag is 1, a timed coroutine
 * shows captions and starts the descent. Otherwise the screen only fades in. Update pushes the
 * elevator down through its rigidbody until its local Z reaches elevatorMinValue, then freezes it,
 * unparents the player and starts the arrival coroutine. Arrival makes the button panel usable,
 * and pressing E on it starts the door, which slides up while the hatch collider reports no
 * overlap. The latches fs1, arrivalFinalized and buttonpressed keep each stage from running twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Events;
using TMPro;

public class elevatorHost_intro : MonoBehaviour
{
    public TMP_Text introtext;
    public Animator introtext_anim;
    public AudioSource speaker_elevatordoor;
    public AudioSource speaker_elevatormain;
    public AudioSource speaker_elevatorbutton;
    public AudioSource speaker_elevatording;
    public AudioSource speaker_intromusic;
    public hatchCollider hatchScript;
    public monologue monologueScript;
    public footstep footstepScript;
    public GameObject player;
    public transitionManager transition;
    public GameObject elevator;
    public GameObject buttonpanel;
    public Rigidbody elevator_rb;
    public GameObject hatch;
    public bool elevatorMoving;
    public float velocity;
    public float elevator_Z;
    public float elevatorMinValue;
    public bool fs1;
    public bool arrivalFinalized;
    public bool buttonpressed;
    public string hint;
    public GameObject door;
    public bool doorOpening;
    public float doorVelocity;

    void Start()
    {
        // Kept untagged until elevatorArrival retags it "interactable".
        buttonpanel.tag = "Untagged";
        transition = GameObject.Find("transition manager").GetComponent<transitionManager>();
        // levelManager rewrites this key every frame: 1 while its active room is 0, otherwise 0.
        // Options stay locked until elevatorRide starts the descent.
        if(PlayerPrefs.GetInt("player just started game") == 1)
        {
            GameObject.Find("player").GetComponent<optionsManager>().playCanUseOptions = false;
            StartCoroutine(elevatorRide());
        }
        else
        {
            // Without the ride, elevatorMoving stays false, so Update never sets velocity.
            // Footsteps come back after one second.
            StartCoroutine(footstepsEnabler());
            normalIntro();
        }
    }

    void Update()
    {
        // This is a local position, so elevatorMinValue is measured in the parent's space.
        elevator_Z = elevator.transform.localPosition.z;
        if(elevatorMoving == true && elevator_Z > elevatorMinValue){
            // The direction comes from this component's own transform, not the elevator's, and
            // velocity is re-applied every frame while above the floor value.
            elevator_rb.velocity = -transform.forward * velocity;
        }
        // fs1 makes this block run once. Making the rigidbody kinematic stops further physics
        // motion, and unparenting lets the player walk off. Example: with elevatorMinValue -40,
        // the first frame reading -40.2 triggers arrival.
        if(elevator_Z <= elevatorMinValue && fs1 == false){
            elevator_rb.isKinematic = true;
            StartCoroutine(footstepsEnabler());
            StartCoroutine(elevatorArrival());
            player.transform.parent = null;
            fs1 = true;
        }

        //door stuff
        RaycastHit hit;
        // The camera is looked up by name each frame, and the ray reaches 4 units along its
        // forward axis.
        Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        float distance = 4;
        if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.forward, out hit, distance) && Input.GetKeyDown("e"))
        {
            // The press counts only after the arrival delay has finished, and only once, since
            // buttonpressed latches.
            if(hit.collider.gameObject == buttonpanel && arrivalFinalized == true && buttonpressed == false){
                speaker_elevatorbutton.Play();
                StartCoroutine(openDoor());
                buttonpanel.tag = "Untagged";
                buttonpressed = true;
            }
        }
        if(doorOpening == true && hatchScript.hatchColliding == false){
            // The door moves doorVelocity units per second along this object's up axis. For
            // example, 2 at 60 fps is about 0.033 per frame. It halts while the hatch trigger
            // overlaps the hatch.
            door.transform.localPosition += transform.up * Time.deltaTime * doorVelocity;
        }
    }

    /// <summary>
    /// Waits add up to 30 s in total. The descent, the fade-out and the re-enabled options all
    /// begin at 16 s. Each caption sets "startfade" true and then false one second later.
    /// </summary>
    public IEnumerator elevatorRide()
    {
        footstepScript.footstepsEnabled = false;
        // Parenting makes the player ride along with the rigidbody's motion.
        player.transform.parent = elevator.transform;
        yield return new WaitForSeconds(1f);
        speaker_intromusic.Play();
        introtext.text = "The signal grows stronger.";
        introtext_anim.SetBool("startfade", true);
        yield return new WaitForSeconds(1f);
        introtext_anim.SetBool("startfade", false);
        yield return new WaitForSeconds(6f);
        introtext.text = "It's here. I can feel it.";
        introtext_anim.SetBool("startfade", true);
        yield return new WaitForSeconds(1f);
        introtext_anim.SetBool("startfade", false);
        yield return new WaitForSeconds(6f);
        // No fade is triggered here. This caption fades at 111, once the elevator is moving.
        introtext.text = "The CORE";
        yield return new WaitForSeconds(1f);
        speaker_elevatormain.Play();
        transition.FadeOut();
        GameObject.Find("player").GetComponent<optionsManager>().playCanUseOptions = true;
        elevatorMoving = true;
        introtext_anim.SetBool("startfade", true);
        yield return new WaitForSeconds(1f);
        introtext_anim.SetBool("startfade", false);
        yield return new WaitForSeconds(6f);
        introtext.text = "by Sam Ortega";
        introtext_anim.SetBool("startfade", true);
        yield return new WaitForSeconds(1f);
        introtext_anim.SetBool("startfade", false);
        yield return new WaitForSeconds(6f);
    }

    public void normalIntro()
    {
        transition.FadeOut();
    }

    /// <summary>
    /// Update starts this once the floor is reached. The ding plays at 0.5 s, and the panel becomes
    /// usable 4 s after that.
    /// </summary>
    public IEnumerator elevatorArrival()
    {
        yield return new WaitForSeconds(0.5f);
        speaker_elevatording.Play();
        yield return new WaitForSeconds(4f);
        arrivalFinalized = true;
        buttonpanel.tag = "interactable";
        // The text is always assigned, but the monologue fires only for a non-empty hint.
        monologueScript.monologueText = hint;
        if(hint != ""){
            monologueScript.fireMonologue();
        }
    }

    public IEnumerator openDoor()
    {
        // A one-second gap separates the button sound from the door sound and movement.
        yield return new WaitForSeconds(1f);
        speaker_elevatordoor.Play();
        doorOpening = true;
    }

    /// <summary>
    /// Both intro paths use this, so footsteps resume one second after they start.
    /// </summary>
    public IEnumerator footstepsEnabler()
    {
        yield return new WaitForSeconds(1f);
        footstepScript.footstepsEnabled = true;
    }
}
