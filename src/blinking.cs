/*
 * blinkingLoop flips sourceEnabled every blinkingDelay seconds. Update shows or hides this
 * object's first child to match each frame, which produces the blink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blinking : MonoBehaviour
{
    public GameObject blinkingObject;
    public bool isBlinking;
    public bool sourceEnabled;
    public float blinkingDelay;
    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any inspector value with the first child, so this object needs at least one
        // child.
        blinkingObject = gameObject.transform.GetChild(0).gameObject;
        isBlinking = true;
        StartCoroutine(blinkingLoop());
    }

    // Update is called once per frame
    void Update()
    {
        blinkingObject.gameObject.SetActive(sourceEnabled);
    }
    public IEnumerator blinkingLoop()
    {
        while (isBlinking)
        {
            yield return new WaitForSeconds(blinkingDelay);
            sourceEnabled = !sourceEnabled;
            yield return null;
        }
        yield return null;
    }
}
