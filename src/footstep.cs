using UnityEngine;

/// <summary>
/// Plays the footstep speaker while footstepsEnabled and the player's controller is moving, and
/// stops it otherwise. The elevator intro and the airlock switch footstepsEnabled.
/// </summary>
public class footstep : MonoBehaviour
{
    public bool footstepsEnabled = true;
    public CharacterController controller;
    public AudioSource speaker_footsteps;

    void Start()
    {
        controller = gameObject.GetComponent<CharacterController>();
        speaker_footsteps = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        if (footstepsEnabled && controller.enabled && controller.velocity.magnitude > 0.1f)
        {
            if (!speaker_footsteps.isPlaying)
            {
                speaker_footsteps.Play();
            }
        }
        else
        {
            speaker_footsteps.Stop();
        }
    }
}
