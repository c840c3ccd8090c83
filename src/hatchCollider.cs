/*
 * Tracks whether the object named "elevator hatch" overlaps this trigger. elevatorHost_intro reads
 * hatchColliding to stop its door.
 */
using UnityEngine;

public class hatchCollider : MonoBehaviour
{
    public GameObject hatch;
    public bool hatchColliding;

    void Start()
    {
        hatch = GameObject.Find("elevator hatch");
    }

    void OnTriggerEnter(Collider other)
    {
        // The flag is set on entry and cleared on exit, so the door can move again after the hatch
        // leaves.
        if(other.gameObject == hatch){
            hatchColliding = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject == hatch){
            hatchColliding = false;
        }
    }
}
