/*
 * Turns this object toward the alien host's current waypoint in repeated bursts. Update refreshes
 * Target from alienHostScript.waypointTrue every frame. lookingTest calls StartRotating every
 * delay seconds, and each call cancels any running LookAt before starting a new one. LookAt fixes
 * its goal rotation when it starts, so a waypoint change takes effect only on the next burst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class newHeadRotation : MonoBehaviour
{
    public alienHost alienHostScript;

    public Transform Target;
    public float Speed = 1f;

    bool looking = true;

    public float delay;

    Coroutine LookCoroutine;

    void Start()
    {
        StartCoroutine(lookingTest());
    }

    void Update()
    {
        Target = alienHostScript.waypointTrue.transform;
    }

    public IEnumerator lookingTest(){
        while (looking == true){
           yield return new WaitForSeconds (delay);
           StartRotating();
            yield return null;
        }
        yield return null;
    }

    public void StartRotating(){
        if (LookCoroutine != null)
            StopCoroutine(LookCoroutine);

        LookCoroutine = StartCoroutine(LookAt());
    }

    IEnumerator LookAt(){
        Quaternion lookRotation = Quaternion.LookRotation(Target.position - transform.position);

        float time = 0;
        Quaternion initialRotation = transform.rotation;

        while(time < 1){
            transform.rotation = Quaternion.Slerp(initialRotation, lookRotation, time);

            // time reaches 1 after about 1/Speed seconds; for example, Speed 2 finishes in about
            // 0.5 s. The loop exits before a time of 1 is applied, so the last frame stops just
            // short of the goal.
            time += Time.deltaTime * Speed;
            yield return null;
        }
    }
}
