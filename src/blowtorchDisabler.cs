/*
 * The first time the headCheck collider enters this trigger, it sets the blowtorch-disabled flag
 * in PlayerPrefs, which makes blowtorchManager report no blowtorch. If the flashlight was on, it
 * is shut down and popupText is shown two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blowtorchDisabler : MonoBehaviour
{
    public blowtorchManager flashlightManager;
    public flashlight flashlightScript;

    public monologue monologueScript;
    public string popupText;
    public bool fs1 = false; //fs = first time flag

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "headCheck")
        {
            if (fs1 == false)
            {
                if (flashlightScript.flashlightOn)
                {
                    flashlightScript.flashlightShutdown();
                    flashlightScript.flashlightOn = false;
                    PlayerPrefs.SetInt("blowtorch disabled", 1);
                    StartCoroutine(popup());
                }
                else
                {
                    PlayerPrefs.SetInt("blowtorch disabled", 1);
                }
                
                // fs1 limits this to once per instance, so later entries do nothing.
                fs1 = true;
            }
        }
    }
    public IEnumerator popup()
    {
        yield return new WaitForSeconds(2);

        monologueScript.monologueText = popupText;
        monologueScript.fireMonologue();
    }
}
