/*
 * Sets the attached Light's intensity to a random value between range1 and range2, then waits
 * delay seconds plus one frame, and repeats for the component's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flickerlight : MonoBehaviour
{
    public float delay;
    public float range1;
    public float range2;
    public float finalValue;
    Light source;
    bool flickering = true;

    void Start()
    {
        // A Light must sit on the same object.
        source = gameObject.GetComponent<Light>();
        flickering = true;
        StartCoroutine(flicker());
    }

    public IEnumerator flicker()
    {
        while (flickering)
        {
            finalValue = Random.Range(range1, range2);
            source.intensity = finalValue;
            yield return new WaitForSeconds(delay);
            yield return null;
        }
        yield return null;
    }
}
