/*
 * Plays the attached AudioSource at start only when the saved active level is 1, and stops it
 * otherwise.
 */
using UnityEngine;

public class firstAudioEnabler : MonoBehaviour
{
    AudioSource source;

    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();

        if(PlayerPrefs.GetInt("active level") == 1){
            source.playOnAwake = true;
            source.Play();
        }
        else{
            source.playOnAwake = false;
            source.Stop();
        }
    }
}
