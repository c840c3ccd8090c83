/*
 * Runs the title screen. intro fades the logo out after 2 seconds and the black cover after 7,
 * while the buttons and the E key start the game, switch panels or quit. Starting a game resets
 * every saved setting and progress flag before loading main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuHost : MonoBehaviour
{
    public GameObject blocker;
    public volumeLower musicVolume;

    public GameObject parent_intro;
    public GameObject parent_mainscreen;
    public GameObject parent_credits;

    public transitionManager transition_black;
    public transitionManager transition_logo;
    public transitionManager transition_logobackground;

    public AudioSource speaker_music;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(intro());
        // Unlocked for menu use; optionsManager.closeOptions locks the cursor again in the game
        // scene.
        Cursor.lockState = CursorLockMode.None;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("e"))
        {
            startGame();
        }
    }

    public void startGame()
    {

        blocker.SetActive(false);
        // Audio is muted here. In main, optionsManager.Start restores AudioListener.volume from
        // option_volume, which clearAllPrefs has just set to 1.
        AudioListener.volume = 0f;
        clearAllPrefs();
        SceneManager.LoadScene("main");
    }
    public void goToMainMenu()
    {
        this.parent_credits.SetActive(false);
        this.parent_mainscreen.SetActive(true);
    }
    public void goToCredits()
    {
        this.parent_mainscreen.SetActive(false);
        this.parent_credits.SetActive(true);
    }
    public void exitGame()
    {
        Application.Quit();
    }
    public void clearAllPrefs()
    {
        // Sensitivity and volume return to 100 and 1 on every new game, so earlier choices are not
        // kept.
        PlayerPrefs.SetFloat("option_sensitivity", 100f);
        PlayerPrefs.SetFloat("option_volume", 1f);
        PlayerPrefs.SetInt("player just started game", 1);
        PlayerPrefs.SetInt("active level", 0);
        PlayerPrefs.SetInt("player reached room 3 checkpoint", 0);
        PlayerPrefs.SetInt("player has blowtorch", 0);
        PlayerPrefs.SetInt("blowtorch disabled", 0);
        PlayerPrefs.SetInt("player entering first time", 1);
    }

    public IEnumerator intro()
    {
        yield return new WaitForSeconds(2);
        transition_logo.FadeOut();
        transition_logobackground.FadeOut();
        yield return new WaitForSeconds(5);
        transition_black.FadeOut();
    }
}
