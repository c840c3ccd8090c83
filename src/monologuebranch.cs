/*
 * Lets the player inspect this object. Each frame it casts a 4-unit ray along the Main Camera's
 * forward direction. When E is pressed while the ray hits this object and disabled is false, it
 * hands monologueActiveText to the monologue manager and fires it. Other scripts can change
 * monologueActiveText at runtime to change the line.
 */
using UnityEngine;
using TMPro;

using UnityEngine.SceneManagement;
    public class monologuebranch : MonoBehaviour
    {
    [Header ("")]
        public monologue monologueScript;
        public keycardIndex keycardScript;

        public doorManager doorScript;

        public string monologueActiveText;
        public string monologueActiveText_wrongkeycard;

        public bool disabled;

     void Start()
    {
        monologueScript = GameObject.Find("monologue manager").GetComponent<monologue>(); 
    }
     void Update()
    {
        RaycastHit hit;
        float distance = 4f;
        Camera myCam = GameObject.Find("Main Camera").GetComponent<Camera>();

        //basic interaction
        if (Physics.Raycast(myCam.transform.position, myCam.transform.forward, out hit, distance)
        && Input.GetKeyDown("e")){
            if (hit.collider.gameObject == gameObject && !disabled){
                monologueScript.monologueText = monologueActiveText;
                
                // An empty line is still written to the manager but is not fired, so no text
                // appears.
                if (monologueActiveText != ""){
                    monologueScript.fireMonologue();
                }
            }
        }
    }
    }
