/*
 * One-shot trigger: when the object named alien collider enters, it sets the alien's killingplayer
 * flag, calls killingPlayer and deactivates itself.
 */
using UnityEngine;

public class timeToKillPlayer : MonoBehaviour
{
    public alienHost alienScript;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "alien collider"){
            alienScript.killingplayer = true;
            alienScript.killingPlayer();
            gameObject.SetActive(false);
        }
    }
}
