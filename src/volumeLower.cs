/*
 * Fades this object's AudioSource toward volume_target while reducingVolume is set. trueVolume
 * holds the working level and drops by reducerModifier per second, and Update copies it into
 * source.volume at the start of each frame.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
    public class volumeLower : MonoBehaviour
    {
      public AudioSource source;
      public float trueVolume;

      public float volume_target;

      public float reducerModifier;

      public bool reducingVolume;
    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        trueVolume = source.volume;   
    }

    void Update()
    {
        source.volume = trueVolume;
        
        if (reducingVolume){
            // The test runs before subtracting, so the level can finish up to one step below the
            // target. For example, from 0.5 with target 0.2 and modifier 0.3, it reaches about 0.2
            // after one second.
            if (trueVolume >= volume_target){
                trueVolume -= reducerModifier * Time.deltaTime;
            }
        }
    }
    }
