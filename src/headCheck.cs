/*
 * Reports whether this trigger overlaps anything outside six ignored tags. isColliding is set on
 * every stay frame and cleared on any exit, and exited records that the latest change was an exit.
 */
using UnityEngine;

public class headCheck : MonoBehaviour
{
    public bool isColliding;
    public bool exited;

    void OnTriggerStay(Collider other)
    {
        // This tag list is repeated in OnTriggerExit, and both copies must match.
        if(other.gameObject.tag != "door navmesh obstacle" && other.gameObject.tag != "alien line of sight" 
        && other.gameObject.tag != "hiding area" && other.gameObject.tag != "alien line of sight blocker"
        && other.gameObject.tag != "reach changer" && other.gameObject.tag != "ignore headcheck"){
            isColliding = true;
            exited = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag != "door navmesh obstacle" && other.gameObject.tag != "alien line of sight" 
        && other.gameObject.tag != "hiding area" && other.gameObject.tag != "alien line of sight blocker"
        && other.gameObject.tag != "reach changer" && other.gameObject.tag != "ignore headcheck"){
            // One exit clears the flag even if another collider still overlaps; the next
            // OnTriggerStay sets it again.
            isColliding = false;
            exited = true;
        }
    }

}
