/*
 * Drives a pair of sliding doors. A camera raycast catches an E press on either button, and the
 * press then opens, closes, is rejected, or unlocks the door with a keycard. Each door's local
 * position then slides over door1_length/door2_length seconds, and door2 is tracked in negated
 * coordinates so one Lerp formula moves the two leaves in opposite directions. Coroutines flip
 * doors_open only after a slide ends, and Update keeps the NavMeshObstacle and linecast blocker in
 * step with that flag. The doorBreach on the same object reports a broken door, which reduces the
 * button to a click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class doorManager : MonoBehaviour
{
    // This script only manages the doors automation. (openning and closing)
    // DOES NOT manage the breaking process of the door
    public float interactionDistance = 4;

    /// <summary>
    /// While true the normal toggle is refused; the door opens only when
    /// keyCardIndexScript.playerHeldKeycard equals doorCombination, which also clears this flag.
    /// </summary>
    public bool doorLocked;
    public int doorCombination;
    public keycardIndex keyCardIndexScript;

    public bool disableDoorAfterOpen;

    public Camera playerCamera;
    public monologuebranch connectedMonologue;

    public GameObject door1, door2;
    /// <summary>
    /// Settled state, changed by the delay coroutines only after a slide ends; its initial value
    /// picks the starting pose in Start.
    /// </summary>
    public bool doors_open = true;

    public GameObject button1, button2;
    public NavMeshObstacle aiObstacle;
    public GameObject lineCastBlocker;

    public doorBreach doorBreachScript;
    /// <summary>
    /// Keeps a second button press from restarting a slide; every open or close path sets it and
    /// Update clears it once door1_elapsed exceeds 0.8.
    /// </summary>
    public bool doors_moving;

    public AudioSource speaker_standalone;
    public AudioSource speaker_door;
    public AudioClip sound_open, sound_close, sound_button, sound_keycardswipe;

    /// <summary>
    /// Lerp endpoints in local space. For door2 they hold the negated y, so an end of (0, 0.0063,
    /// 0) leaves that leaf at y = -0.0063.
    /// </summary>
    public Vector3 door1_startpos;
    public Vector3 door1_endpos = new Vector3 (0, 0.0063f, 0);
    public float door1_elapsed;
    public float door1_length = 2f;
    bool door1_opening;
    bool door1_closing;

    public Vector3 door2_startpos;
    public Vector3 door2_endpos = new Vector3(0, 0.0063f, 0);
    public float door2_elapsed;
    public float door2_length = 2f;
    bool door2_opening;
    bool door2_closing;

    /// <summary>
    /// While false, during a slide and before the first slide completes, Update leaves
    /// aiObstacle.enabled alone; the delay coroutines raise it once doors_open is final.
    /// </summary>
    public bool aiObstacle_FS;

    // Start is called before the first frame update
    void Start()
    {
        doors_moving = false;

        // Children are found by index, so the hierarchy must keep the buttons at 0 and 1, the
        // doors at 2 and 3, the obstacle at 4, the door speaker at 5 and the linecast blocker at
        // 8.
        button1 = gameObject.transform.GetChild(0).gameObject;      // Button 1
        button2 = gameObject.transform.GetChild(1).gameObject;      // Button 2
        door1 = gameObject.transform.GetChild(2).gameObject;        // Door 1
        door2 = gameObject.transform.GetChild(3).gameObject;        // Door 2

        aiObstacle = gameObject.transform.GetChild(4).GetComponent<NavMeshObstacle>();
        // The doorBreach on this same object is required, because Update reads doorBroken every
        // frame.
        doorBreachScript = gameObject.transform.GetComponent<doorBreach>();
        speaker_door = gameObject.transform.GetChild(5).GetComponent<AudioSource>();
        lineCastBlocker = gameObject.transform.GetChild(8).gameObject;

        // If the doors are already open when the game starts, the AI Obstacle will start disabled

        if (doors_open == true && doors_moving == false)
        {
            // Open pose: door1 up by 0.0063 and door2 down by the same amount, with the start
            // positions matching so a later slide begins from here.
            aiObstacle.enabled = false;

            door1_startpos = new Vector3(0, 0.0063F, 0);
            door2_startpos = new Vector3(0, -0.0063F, 0);

            door1.transform.localPosition = (new Vector3(0, 0.0063F, 0));
            door2.transform.localPosition = (new Vector3(0, -0.0063F, 0));
        }
        else if (doors_open == false && doors_moving == false)
        {
            // Closed pose: both leaves at the origin and the obstacle on so agents path around the
            // shut door.
            aiObstacle.enabled = true;

            door1_startpos = new Vector3(0, 0, 0);
            door2_startpos = new Vector3(0, 0, 0);

            door1.transform.localPosition = (new Vector3(0, 0, 0));
            door2.transform.localPosition = (new Vector3(0, 0, 0));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // keyCardIndexScript is read only when a monologue is connected; holding the matching
        // keycard silences that monologue, any other card turns it back on.
        if (connectedMonologue != null && keyCardIndexScript.playerHeldKeycard == doorCombination)
        {
            connectedMonologue.disabled = true;
        }
        else if (connectedMonologue != null && keyCardIndexScript.playerHeldKeycard != doorCombination)
        {
            connectedMonologue.disabled = false;
        }

        // The blocker is active whenever the settled state is closed, including during an opening
        // slide, since doors_open becomes true only after the delay.
        if (doors_open == true) // if door is open, don't block lineCast
        {
            lineCastBlocker.SetActive(false);
        }
        else
        {
            lineCastBlocker.SetActive(true);
        }


        // With the default door1_length of 2, doors_moving clears after 0.8 s while doors_open
        // keeps its old value until 2 s.
        if (door1_elapsed > 0.8f)
        {
            doors_moving = false;
        }


        // After a completed slide on an intact door the obstacle follows doors_open; a broken door
        // is skipped here.
        if (doorBreachScript.doorBroken == false && aiObstacle_FS == true)
        {
            if (doors_open == true)
            {
                aiObstacle.enabled = false;
            }
            else
            {
                aiObstacle.enabled = true;
            }
        }


        // Door movement after pressing the button

        RaycastHit hit;
        // The ray runs from the camera along its forward axis, so the player must look at a button
        // within interactionDistance units; GetKeyDown makes each press act once.
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, interactionDistance))
        {
            if (hit.collider.gameObject == button1 || hit.collider.gameObject == button2)
            {
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Intact, unlocked door: toggle between closing and opening, each branch
                    // requiring that no slide is in progress.
                    if (doorBreachScript.doorBroken == false && doorLocked == false)
                    {
                        if (doors_open == true && doors_moving == false)        // Close the door
                        {
                            // Close: both leaves target the origin from their current position;
                            // doors_open turns false only after closeDoorAfterDelay waits
                            // door1_length.
                            doors_moving = true;

                            door1_endpos = new Vector3(0, 0, 0);
                            door2_endpos = new Vector3(0, 0, 0);

                            door1_startpos = door1.transform.localPosition;
                            door2_startpos = door1.transform.localPosition;

                            door1_closing = true;
                            door2_closing = true;

                            door1_opening = false;
                            door2_opening = false;

                            door1_elapsed = 0;
                            door2_elapsed = 0;

                            speaker_standalone.PlayOneShot(sound_button);
                            speaker_door.PlayOneShot(sound_close);
                                                        
                            StartCoroutine(closeDoorAfterDelay());
                        }
                        else if (doors_open == false && doors_moving == false)  // Open the door
                        {
                            // Open: door2's start is negated into the mirrored space, so from the
                            // closed origin both leaves Lerp from 0 toward y = 0.0063 and door2 is
                            // flipped back when applied.
                            doors_moving = true;

                            door1_startpos = door1.transform.localPosition;
                            door2_startpos = -door2.transform.localPosition;

                            door1_endpos = new Vector3(0, 0.0063F, 0);
                            door2_endpos = new Vector3(0, 0.0063F, 0);

                            door1_opening = true;
                            door2_opening = true;

                            door1_closing = false;
                            door2_closing = false;

                            door1_elapsed = 0;
                            door2_elapsed = 0;

                            speaker_standalone.PlayOneShot(sound_button);
                            speaker_door.PlayOneShot(sound_open);
                            
                            StartCoroutine(openDoorAfterDelay());
                            // The obstacle drops at once so agents can path through while the
                            // doors slide; Update turns it back on only after the door settles
                            // closed.
                            aiObstacle.enabled = false;
                        }
                    }
                    // A broken door, or a locked one without the matching card, only plays the
                    // button click.
                    if (doorBreachScript.doorBroken == true)
                    {
                        speaker_standalone.PlayOneShot(sound_button);
                    }
                    if(doorLocked == true && keyCardIndexScript.playerHeldKeycard != doorCombination)
                    {
                        speaker_standalone.PlayOneShot(sound_button);
                    }

                    // Exactly the same as above, just without the speaker block that plays button sound stuff
                    if (doorLocked == true && keyCardIndexScript.playerHeldKeycard == doorCombination)
                    {
                        speaker_standalone.PlayOneShot(sound_keycardswipe);

                        doors_moving = true;

                        door1_startpos = door1.transform.localPosition;
                        door2_startpos = -door2.transform.localPosition;

                        door1_endpos = new Vector3(0, 0.0063F, 0);
                        door2_endpos = new Vector3(0, 0.0063F, 0);

                        door1_opening = true;
                        door2_opening = true;

                        door1_closing = false;
                        door2_closing = false;

                        door1_elapsed = 0;
                        door2_elapsed = 0;

                        speaker_door.PlayOneShot(sound_open);

                        StartCoroutine(openDoorAfterDelay());
                        aiObstacle.enabled = false;

                        doorLocked = false;

                        // Untagging and disabling both button colliders takes them out of the
                        // raycast, so the door cannot be operated again.
                        if(disableDoorAfterOpen == true)
                        {
                            button1.tag = "Untagged";
                            button2.tag = "Untagged";

                            button1.GetComponent<BoxCollider>().enabled = false;
                            button2.GetComponent<BoxCollider>().enabled = false;
                        } 
                        
                    }
                }
            }
        }

        // Lerp clamps t to 1, so once elapsed passes the length the leaf rests at its end point;
        // with length 2 and elapsed 1, t is 0.5 and the leaf is halfway.
        if (door1_opening == true)
        {
            door1_elapsed = door1_elapsed + Time.deltaTime;
            float percentageComplete = door1_elapsed / door1_length;
            door1.transform.localPosition = Vector3.Lerp(door1_startpos, door1_endpos, percentageComplete);
        }

        // door2 is computed in mirrored space and then negated: opening from 0 to (0, 0.0063, 0),
        // at t 0.5 it lands at (0, -0.00315, 0).
        if (door2_opening == true)
        {
            door2_elapsed = door2_elapsed + Time.deltaTime;
            float percentageComplete = door2_elapsed / door2_length;
            door2.transform.localPosition = Vector3.Lerp(door2_startpos, door2_endpos, percentageComplete);
            door2.transform.localPosition = -door2.transform.localPosition;
        }

        // Both closing end points are the origin, so the closing leaves slide back to the shut
        // pose.
        if (door1_closing == true)
        {
            door1_elapsed = door1_elapsed + Time.deltaTime;
            float percentageComplete = door1_elapsed / door1_length;
            door1.transform.localPosition = Vector3.Lerp(door1_startpos, door2_endpos, percentageComplete);
        }

        if (door2_closing == true)
        {
            door2_elapsed = door2_elapsed + Time.deltaTime;
            float percentageComplete = door2_elapsed / door2_length;
            door2.transform.localPosition = Vector3.Lerp(door1_startpos, door2_endpos, percentageComplete);
            door2.transform.localPosition = -door2.transform.localPosition;
        }
    }

    // When the door opens, the 'doors_open' boolean will be changed to 'true' after the animation is finished, door1_length is also the length of the animation in seconds, enabling the generic opened state
    public IEnumerator openDoorAfterDelay()
    {
        // Both delay coroutines time the wait with door1_length for both leaves and pause the
        // obstacle sync until doors_open holds its new value.
        aiObstacle_FS = false;
        yield return new WaitForSeconds(door1_length);
        doors_open = true;
        aiObstacle_FS = true;
    }

    // When the door closes, the 'doors_open' boolean will be changed to 'false' after the animation is finished, door1_length is also the length of the animation in seconds, enabling the generic closed state
    public IEnumerator closeDoorAfterDelay()
    {
        aiObstacle_FS = false;
        yield return new WaitForSeconds(door1_length);
        doors_open = false;
        aiObstacle_FS = true;
    }

    // When you feel like being a lazy coder
    public void closeDoor()
    {
        // Callable from other scripts; unlike the button path it does not consult doorLocked,
        // doorBroken or doors_moving.
        doors_moving = true;

        door1_endpos = new Vector3(0, 0, 0);
        door2_endpos = new Vector3(0, 0, 0);

        door1_startpos = door1.transform.localPosition;
        door2_startpos = door1.transform.localPosition;

        door1_closing = true;
        door2_closing = true;

        door1_opening = false;
        door2_opening = false;

        door1_elapsed = 0;
        door2_elapsed = 0;

        speaker_door.PlayOneShot(sound_close);

        StartCoroutine(closeDoorAfterDelay());
    }

    public void closeDoorWithoutSound()
    {
        // Same sequence as closeDoor without the sound; doorData uses it to shut a door when its
        // room becomes active.
        doors_moving = true;

        door1_endpos = new Vector3(0, 0, 0);
        door2_endpos = new Vector3(0, 0, 0);

        door1_startpos = door1.transform.localPosition;
        door2_startpos = door1.transform.localPosition;

        door1_closing = true;
        door2_closing = true;

        door1_opening = false;
        door2_opening = false;

        door1_elapsed = 0;
        door2_elapsed = 0;

        StartCoroutine(closeDoorAfterDelay());
    }

    // for lazy coders
    public void openDoor()
    {
        // Opens without the lock, broken or doors_moving checks, and drops the obstacle
        // immediately as the button path does.
        doors_moving = true;

        door1_startpos = door1.transform.localPosition;
        door2_startpos = door2.transform.localPosition;

        door1_endpos = new Vector3(0, 0.0063F, 0);
        door2_endpos = new Vector3(0, 0.0063F, 0);

        door1_opening = true;
        door2_opening = true;

        door1_closing = false;
        door2_closing = false;

        door1_elapsed = 0;
        door2_elapsed = 0;

        speaker_door.PlayOneShot(sound_open);

        StartCoroutine(openDoorAfterDelay());
        aiObstacle.enabled = false;
    }
}
