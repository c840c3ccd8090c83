using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Turns a door into something the alien can bash down. A normal door loses health while the alien
/// stands close to it; a reinforced door first needs a check before it is treated as an obstacle.
/// </summary>
public class doorBreach : MonoBehaviour
{
    public bool doorBreachEnabled = true;   
    public bool alienRoaming;

    public GameObject player;
    public doorManager doorScript;
    public alienHost alienScript;
    public GameObject lightblocker;

    public NavMeshObstacle aiObstacle;
    public GameObject door_normal1, door_normal2;
    public GameObject door_rbParent;                // The rigidbody parent of both breakable doors.
    public GameObject door_breakable1, door_breakable2;
    public GameObject door1_reinforcedVisual, door2_reinforcedVisual;
    public Rigidbody door_rb1, door_rb2;
    public AudioSource speaker_breaching;
    public AudioClip sound_breaking, sound_break, sound_banging;

    public bool enablingAlienSound;
       
    public bool doorBroken;
    public bool doorReinforced;
    public bool doorChecked;        // Only used when doorReinforced is true. Checking a reinforced door, causes the alien to hit the door once more, breaking down the door.

    public int doorHealth;
    public float doorBreachRadius;
       
    public bool alienBreakingDoor;

    public bool doorBreach_fs;
    public bool doorBroken_fs;
    public bool doorCheck_fs;


    // Start is called before the first frame update
    void Start()
    {       
        doorBroken_fs = false;
        doorScript = gameObject.GetComponent<doorManager>();

        // These child indices must match the door prefab's hierarchy. Reordering the children
        // breaks every lookup here and in doorManager, which reads the same indices.
        door_rbParent                   = gameObject.transform.GetChild(6).gameObject;      // rigidbody parent
        door_normal1                    = gameObject.transform.GetChild(2).gameObject;           // normal door
        door_normal2                    = gameObject.transform.GetChild(3).gameObject;           // normal door
        door_breakable1 = door_rbParent.transform.GetChild(0).gameObject;   // breakable door with rigidbody
        door_breakable2 = door_rbParent.transform.GetChild(1).gameObject;   // breakable door with rigidbody     
        // Each reinforced overlay is the first grandchild of the matching normal door, so it hides
        // together with that door.
        door1_reinforcedVisual = gameObject.transform.GetChild(2).GetChild(0).GetChild(0).gameObject;
        door2_reinforcedVisual = gameObject.transform.GetChild(3).GetChild(0).GetChild(0).gameObject;

        door_rb1 = door_breakable1.GetComponent<Rigidbody>();
        door_rb2 = door_breakable2.GetComponent<Rigidbody>();
        speaker_breaching = gameObject.transform.GetChild(7).GetComponent<AudioSource>();
        aiObstacle = gameObject.transform.GetChild(4).GetComponent<NavMeshObstacle>();      // /!\ Required
    }

    // Update is called once per frame
    void Update()
    {
        if(doorBreachEnabled)
        {
            if (doorReinforced)
            {
                // While the alien chases, an unchecked reinforced door stops carving the navmesh,
                // so the alien can path up to it. After the check it carves again.
                if(alienScript.chasingplayer && !doorChecked)
                {
                    aiObstacle.carving = false;
                }
                else if(alienScript.chasingplayer && doorChecked)
                {
                    aiObstacle.carving = true;
                }
            }
            else if(!doorReinforced)
            {
                // A normal door lets the alien path through during a chase, so it walks into
                // breach range; otherwise the door carves.
                if(alienScript.chasingplayer)
                {
                    aiObstacle.carving = false;
                }
                else
                {
                    aiObstacle.carving = true;
                }
            }

            // Door visuals for reinforcement
            door1_reinforcedVisual.SetActive(doorReinforced);
            door2_reinforcedVisual.SetActive(doorReinforced);           

            // only try to destroy the door if it isn't currently open
            if (doorScript.doors_open == false)
            {
                // if the alien is slowly decelerating, picking something after checking the door. He doesn't break the door.
                // if the distance between the alien and the door is lower than 'doorBreachRadius', decrease the door health

                if (alienScript.alien.velocity.magnitude < 3 && alienScript.chasingplayer && Vector3.Distance(alienScript.alien.transform.position, gameObject.transform.position) < doorBreachRadius && doorBreach_fs == false && doorBroken == false)
                {
                    // A reinforced door is never drained here. Banging only sets doorChecked after
                    // a delay.
                    if (!doorReinforced)
                    {
                        alienBreakingDoor = true;
                        StartCoroutine(decreaseHealth());
                        speaker_breaching.PlayOneShot(sound_breaking);
                        doorBreach_fs = true;
                    }
                    else if (doorCheck_fs == false)
                    {
                        speaker_breaching.PlayOneShot(sound_banging);
                        StartCoroutine(doorCheckDelay());
                        doorCheck_fs = true;
                    }
                }
            }


            // When door health reaches 0, door is broken
            if (doorHealth == 0 && doorBroken_fs == false)
            {
                // Setting this false ends the decreaseHealth loop at its next check.
                alienBreakingDoor = false;
                doorBroken = true;

                door_normal1.SetActive(false);
                door_normal2.SetActive(false);
                // Disabling the obstacle means doorManager's toggling no longer applies, since
                // that toggling skips broken doors.
                aiObstacle.enabled = false;
                if (lightblocker != null)
                {
                    lightblocker.SetActive(false);
                }

                door_breakable1.SetActive(true);
                door_breakable2.SetActive(true);

                // The breakable copies are launched with an impulse, 15 along their right axis
                // plus spin around the door's up axis.
                door_rb1.isKinematic = false;
                door_rb2.isKinematic = false;

                door_rb1.AddForce(door_breakable1.transform.right * 15, ForceMode.Impulse);
                door_rb2.AddForce(door_breakable2.transform.right * 15, ForceMode.Impulse);
                door_rb1.AddTorque(transform.up * 5, ForceMode.Impulse);
                door_rb2.AddTorque(transform.up * 5, ForceMode.Impulse);

                speaker_breaching.Stop();
                speaker_breaching.PlayOneShot(sound_break);

                doorBroken_fs = true;

                if(enablingAlienSound)
                {
                    // Lowering minDistance makes the alien's scream audible from farther away.
                    alienScript.speaker_scream.minDistance = 1;
                } 
            }
        }       
    }

    // When the alien breaks the door, decrease door health with intervals of 0.5 seconds
    public IEnumerator decreaseHealth()
    {
        while (alienBreakingDoor == true)
        {
            yield return new WaitForSeconds(0.5f);
            doorHealth -= 1;
            alienScript.evasionCountdownTrue = alienScript.evasionCountdownTrue + 1;
            yield return null;
        }
        yield return null;
    }

    // after the alien attacks the reinforced door he enables the 'doorChecked' boolean after a short amount of time, enabling the breaking process of the door
    public IEnumerator doorCheckDelay()
    {
        // The door counts as checked 2.2 s after the first bang.
        yield return new WaitForSeconds(2.2f);
        doorChecked = true;
    }
}
