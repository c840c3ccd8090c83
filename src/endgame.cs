/*
 * On the first headCheck entry, starts the fade and tells each listed speaker's volumeLower to
 * fade it out. poem then shows the poem after 8 seconds and the credits after 23, starts lowering
 * the music at 28, and loads the intro scene 31 seconds after entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class endgame : MonoBehaviour
{
    public GameObject credits;
    public GameObject poemtext;
    public Animator fadeAnim;
    public volumeLower menumusiclower;
    public AudioSource[] speakersVolume;
    public bool fs1 = false;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<MeshRenderer>().enabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "headCheck")
        {
            if (fs1 == false)
            {
                fadeAnim.SetBool("startfade", true);
                for (int i = 0; i < speakersVolume.Length; i++)
                {
                    // Each speaker must carry a volumeLower component.
                    speakersVolume[i].GetComponent<volumeLower>().reducingVolume = true;
                }
                StartCoroutine(poem());
                // fs1 keeps re-entering the trigger from restarting the sequence.
                fs1 = true;
            }
        }
    }
    public IEnumerator poem()
    {
        yield return new WaitForSeconds(8f);
        poemtext.SetActive(true);
        yield return new WaitForSeconds(15);
        poemtext.SetActive(false);
        credits.SetActive(true);
        yield return new WaitForSeconds(5);
        credits.SetActive(false);

        menumusiclower.reducingVolume = true;
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("intro");
    }
}
