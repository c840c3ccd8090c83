/*
 * Jitters the head object's local X and Z to random values within the configured ranges, then
 * waits delay seconds plus one frame, for the component's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class headshaker : MonoBehaviour
{
    public GameObject head;
    bool headShaking;
    float posX;
    public float delay;
    public float posX_value1;
    public float posX_value2;
    [Space] public float posZ_value1;
    public float posZ_value2;
    float posZ;

    void Start()
    {
        headShaking = true;
        StartCoroutine(shakeTheHead());
    }

    public IEnumerator shakeTheHead()
    {
        while (headShaking)
        {
            posX = Random.Range(posX_value1, posX_value2);
            posZ = Random.Range(posZ_value1, posZ_value2);
            // Y is kept from the current position, so only horizontal offsets change. For example,
            // X bounds of -0.02 and 0.02 give small side-to-side shakes.
            head.transform.localPosition = new Vector3(posX, head.transform.localPosition.y, posZ);
            yield return new WaitForSeconds(delay);
            yield return null;
        }
        yield return null;
    }
}
