/*
 * Tracks in playerIsInTrigger whether the collider named headCheck is currently inside this
 * trigger, set on enter and cleared on exit.
 */
using UnityEngine;

public class completionChecker : MonoBehaviour
{
    public bool playerIsInTrigger;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "headCheck")
        {
            playerIsInTrigger = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "headCheck")
        {
            playerIsInTrigger = false;
        }
    }

}
