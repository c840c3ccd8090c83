/*
 * Picks up a keycard when the player looks at its first child's collider within grabDistance and
 * presses E. The pickup stores keycardNumber in keycardIndex, runs optional side effects, plays a
 * sound, and hides the card and its collider.
 */
using UnityEngine;

public class keycard : MonoBehaviour
{
    public monologuebranch monologueToDisable;
    public GameObject musicPlayerToEnable;
    public bool enablingTrigger;
    public GameObject triggerToEnable;
    public int keycardNumber;
    public keycardIndex keycardIndexScript;
    public Camera playerCamera;
    public float grabDistance;
    public GameObject keycardObject;
    public GameObject keycardGrabCollider;
    public AudioSource speaker_standalone;
    public AudioClip sound_grabkeycard;

    void Start()
    {
        keycardObject = gameObject;
        // Child 0 must exist and carry a BoxCollider, since the grab disables that component.
        keycardGrabCollider = gameObject.transform.GetChild(0).gameObject;
    }

    void LateUpdate()
    {
        RaycastHit hit;
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, grabDistance))
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if(hit.collider.gameObject == keycardGrabCollider){
                    // References that may be unset are null-checked; the trigger uses the
                    // enablingTrigger flag instead.
                    if(monologueToDisable != null){
                        monologueToDisable.disabled = true;
                    }
                    if(musicPlayerToEnable != null){
                        musicPlayerToEnable.SetActive(true);
                    }
                    if(enablingTrigger == true){
                        triggerToEnable.SetActive(true);
                    }
                    // This overwrites any previously held number. keycardIndex treats 0 as holding
                    // nothing, so a card numbered 0 reads as none.
                    keycardIndexScript.playerHeldKeycard = keycardNumber;
                    speaker_standalone.PlayOneShot (sound_grabkeycard);
                    // With the collider off, the ray no longer hits it, so the grab happens once
                    // while the object stays active.
                    keycardGrabCollider.GetComponent<BoxCollider>().enabled = false;
                    keycardObject.GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
    }
}
