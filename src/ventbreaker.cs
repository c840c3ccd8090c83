/*
 * Holds the main vent in place until the object named reach changer enters this invisible trigger.
 * It then makes the vent's Rigidbody non-kinematic so physics moves it, puts the vent on layer 6,
 * and plays the break sound and the ambience.
 */
using UnityEngine;

public class ventbreaker : MonoBehaviour
{
    public AudioSource speaker_standalone;
    public AudioSource speaker_ambience;
    public AudioClip sound_ventbreak;
    public GameObject vent;
    public Rigidbody rb;
    void Start()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        vent = GameObject.Find("main vent");
        rb = vent.gameObject.GetComponent<Rigidbody>();
        rb.isKinematic = true;
    }

    /// <summary>
    /// The trigger stays active, so each later entry replays the break sound and restarts the
    /// ambience.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "reach changer"){
            rb.isKinematic = false;
            vent.layer = 6;
            speaker_standalone.PlayOneShot(sound_ventbreak);
            speaker_ambience.Play();
        }
    }
}
