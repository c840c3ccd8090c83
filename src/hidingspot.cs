/*
 * Marks the player hidden on alienHost when they enter this trigger, unless the alien has already
 * spotted them. Leaving always clears the hidden flag.
 */
using UnityEngine;

public class hidingspot : MonoBehaviour
{
    public alienHost alienScript;
    public GameObject player;
    public bool playerAttemptingHide;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            // playerAttemptingHide is set even when spotted, so it tracks presence alone.
            playerAttemptingHide = true;
            if(!alienScript.playerSpotted){
                alienScript.playerHidden = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            playerAttemptingHide = false;
            alienScript.playerHidden = false;
        }
    }
}
