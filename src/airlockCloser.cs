using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class airlockCloser : MonoBehaviour
{
    public doorManager airlockEntrance;
    public AudioSource speaker_room4ambience;
    public footstep footstepScript;
    // Start is called before the first frame update
    void Start()
    {
        //DISABLE THE MAIN MESH FOR THIS GAMEOBJECT,,,, ITS POINTLESS TO HAVE IT ACTIVE IN THE GAME
        GetComponent<MeshRenderer>().enabled = false;
    }
    /// <summary>
    /// Only the player's "headCheck" collider triggers this. It shuts the entrance door and starts
    /// the outro countdown.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "headCheck")
        {
            airlockEntrance.closeDoor();
            StartCoroutine(idkwhatimdoing());
        }
    }
    /// <summary>
    /// Ambience and footsteps cut 0.76 s after entry, and the outro scene loads 2 s later, 2.76 s
    /// after entry.
    /// </summary>
    public IEnumerator idkwhatimdoing()
    {
        yield return new WaitForSeconds(0.76f);
        speaker_room4ambience.Stop();
        this.footstepScript.footstepsEnabled = false;
        yield return new WaitForSeconds(2f);
        startFinalScene();
    }
    void startFinalScene()
    {
        SceneManager.LoadScene("outro");
    }
}
