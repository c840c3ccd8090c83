/*
 * When the object named "receiver" enters this trigger, calls Flip on the elevatorHost found on
 * "elevator controller". Both objects are looked up by name at start.
 */
using UnityEngine;

public class flipswitch : MonoBehaviour
{
    public elevatorHost elevatorHostScript;
    public GameObject receiver;

    void Start()
    {
        elevatorHostScript = GameObject.Find("elevator controller").GetComponent<elevatorHost>();
        receiver = GameObject.Find("receiver");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == receiver)
        {
            elevatorHostScript.Flip();
        }
    }
}
