/*
 * Invisible trigger that starts or fades music through a speaker Animator, whose fadeIn and
 * fadeOut bools are always set as an opposite pair. When headCheck enters, lineIn assigns and
 * plays activeTrack and fades in, lineOut fades out, and hasSecondarySound plays a one-shot clip.
 * The trigger then deactivates itself unless externalTrigger is set. StopMusic fades out on
 * demand, and Update fades out once after externalTriggered is set.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

    public class musicPlayer : MonoBehaviour
    {
        public bool lineIn;
        public bool lineOut;
        public bool externalTrigger;

        public bool hasSecondarySound;
    /// <summary>
    /// Starts false and is set on the first external fade-out, so that fade-out runs only once.
    /// </summary>
    private bool externalTrigger_fs;

        [Space]
        public Animator speakerAnimator;
        public AudioSource speaker_music;
        public AudioSource speaker_music_secondary;
        public AudioClip activeTrack;
        public AudioClip activeSecondary;

        public bool externalTriggered;
    void Start()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        if (externalTrigger && externalTriggered && !externalTrigger_fs){
            speakerAnimator.SetBool("fadeIn", false);
            speakerAnimator.SetBool("fadeOut", true);

            externalTrigger_fs = true;
        }
    }

    public void StopMusic(){
        speakerAnimator.SetBool("fadeIn", false);
            speakerAnimator.SetBool("fadeOut", true);
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "headCheck"){
            // If both lineIn and lineOut are set, lineOut runs second and its fade-out values are
            // the ones left.
            if (lineIn == true){
                speaker_music.clip = activeTrack;
                speaker_music.Play();

                speakerAnimator.SetBool("fadeIn", true);
                speakerAnimator.SetBool("fadeOut", false);
            }
            if (lineOut == true){
                speakerAnimator.SetBool("fadeIn", false);
                speakerAnimator.SetBool("fadeOut", true);
            }
            if (hasSecondarySound == true){
                speaker_music_secondary.PlayOneShot(activeSecondary);
            }

            // Objects marked externalTrigger stay active, because deactivating would stop Update
            // from watching externalTriggered.
            if (externalTrigger != true){
                gameObject.SetActive(false);
            }
        }
    }
    }
