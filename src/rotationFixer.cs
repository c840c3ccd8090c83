/*
 * One-shot trigger. When the object named player enters, it snaps the alien to a fixed yaw, closes
 * the door if open, locks it with a new combination, changes the door's inspect line to "It's
 * jammed.", and deactivates itself.
 */
using UnityEngine;

using UnityEngine.AI;

    public class rotationFixer : MonoBehaviour
    {
        public monologuebranch doorMonologue;
        public doorManager doorManagerScript;
        public GameObject alien;
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "player"){

        alien.transform.rotation = Quaternion.Euler(0f, 201.941f, 0f);

        // Both branches lock the door the same way; only the open case closes it first.
        if (doorManagerScript.doors_open == true){
            doorManagerScript.closeDoor();
            doorManagerScript.doorLocked = true;
            doorManagerScript.doorCombination = 40042;
            doorMonologue.monologueActiveText = "It's jammed.";
        } else if (doorManagerScript.doors_open == false){
            doorManagerScript.doorLocked = true;
            doorManagerScript.doorCombination = 40042;
            doorMonologue.monologueActiveText = "It's jammed.";
        }

        gameObject.SetActive(false);
        }
    }
    }
