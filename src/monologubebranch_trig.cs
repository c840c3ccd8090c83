/*
 * Fires a fixed monologue line once. When an object named headCheck enters, it writes
 * monologueActiveText into the shared monologue manager, fires it, and deactivates itself so it
 * cannot fire again.
 */
using UnityEngine;
using TMPro;

using UnityEngine.SceneManagement;

    public class monologubebranch_trig : MonoBehaviour
    {
    [Header ("")]
        public monologue monologueScript;
        public string monologueActiveText;

    void Start()
    {
        // The renderer is hidden so the trigger volume is invisible in play.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        monologueScript = GameObject.Find("monologue manager").GetComponent<monologue>(); 
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "headCheck"){
            monologueScript.monologueText = monologueActiveText;
            monologueScript.fireMonologue();

            gameObject.SetActive(false);
        }
    }
    }
