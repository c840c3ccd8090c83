/*
 * Shows one monologue line, with a black shadow copy, and fades it out. fireMonologue copies
 * monologueText into both text objects, sets alpha to 255 and restarts the showText coroutine,
 * which lowers alphavalue one step at a time. LateUpdate writes alphavalue into both colours each
 * frame, and Update stops the fade once alpha reaches 0. Callers must set monologueText before
 * calling fireMonologue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
    public class monologue : MonoBehaviour
    {
    [Header ("")]
        public string monologueText;

        TMP_Text monologueWhite;
        TMP_Text monologueShadow;

        /// <summary>
        /// A byte matches the 0 to 255 alpha range of Color32; the &lt;= 0 test in Update is true
        /// only at exactly 0.
        /// </summary>
        byte alphavalue;
        bool showingText;
        
    void Start()
    {
        monologueWhite = GameObject.Find("monologue").GetComponent<TMP_Text>();
        monologueShadow = GameObject.Find("monologue shadow").GetComponent<TMP_Text>();
    }
    void Update()
    {
        RaycastHit hit;
        float distance = 4f;
        Camera myCam = GameObject.Find("Main Camera").GetComponent<Camera>();

        if (Physics.Raycast(myCam.transform.position, myCam.transform.forward, out hit, distance)
        && Input.GetKeyDown("e")){
            if (hit.collider.gameObject == gameObject){
            }
        }

        if (alphavalue <= 0){
        StopCoroutine("showText");
        showingText = false;
        alphavalue = 0;
        }
    }
    public void fireMonologue(){
        monologueWhite.text = monologueText;
        monologueShadow.text = monologueText;

        alphavalue = 255;

        showingText = true;

        // Stopping first means a new line arriving mid-fade restarts the fade from full instead of
        // running two fades. Both calls use the string form, because StopCoroutine by name only
        // stops coroutines started by name.
        StopCoroutine("showText");
        StartCoroutine("showText");
    }

    void LateUpdate()
    {
        monologueWhite.color = new Color32(255, 255, 255, alphavalue);
        monologueShadow.color = new Color32(0, 0, 0, alphavalue);
    }

    public IEnumerator showText(){
        while (showingText == true){
            // Each pass waits for this short timer and then one more frame, so at usual frame
            // rates alpha drops about one step per two frames, roughly 510 frames from 255 to 0.
            yield return new WaitForSeconds(0.0015f);
            alphavalue --;
            monologueShadow.alpha --;
            yield return null;
        }
        yield return null;
    }
    }
