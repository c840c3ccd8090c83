/*
 * Handles the player's death: killPlayer closes and locks the options menu, stores the active room
 * in PlayerPrefs, moves the player to deathLocation and starts the death visuals, after which
 * Update reloads the current scene when F is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class death : MonoBehaviour
{
    private bool playerDead;

    public GameObject alienImage;
    public AudioSource speaker_deathbackground;
    public AudioSource speaker_deathblip;

    public Transform deathLocation;

    public GameObject player;
    public levelManager levelManagerScript;
    public GameObject deathScreen;
    public AudioListener globalAudio;
    
    void Update()
    {
        // Reloading by build index restarts whichever scene is active; playerDead stays false
        // until killPlayer runs, so F does nothing before death.
        if (Input.GetKeyDown("f") && playerDead == true)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    public void killPlayer()
    {
        GameObject.Find("player").GetComponent<optionsManager>().closeOptions();
        GameObject.Find("player").GetComponent<optionsManager>().playCanUseOptions = false;

        // Saved under the key "active level" so the room number outlives the scene reload.
        PlayerPrefs.SetInt("active level", levelManagerScript.activeRoom);
        player.gameObject.transform.position = deathLocation.position;
        playerDead = true;
        StartCoroutine(killVisuals());
    }
    public IEnumerator killVisuals()
    {
        speaker_deathblip.Play();
        speaker_deathbackground.volume = 1;
        alienImage.SetActive(true);
        yield return new WaitForSeconds(0.33f);
        alienImage.SetActive(false);
        deathScreen.SetActive(true);
    }
}
