/*
 * Loads the example's registered scenes and checks the intro menu and the opening elevator in the
 * main scene. The menu test covers the timed fades, the panel switches, quitting, and starting a
 * new game that resets stored progress and options. StartMain sets the "player just started game"
 * flag before loading "main". A flag of 1 plays the full elevator ride down, and a flag of 0 only
 * fades the scene in.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 1 and 2, on the example's scenes: the menu and the opening elevator.
/// </summary>
public class OpeningTests : EngineTest
{
    public OpeningTests()
    {
        // Registers the example's scenes with the host so that Host.Load can build "intro" and
        // "main".
        Scenes.Register();
    }

    [Fact]
    public void MenuFadesSwapsPanelsAndStartsANewGameWithResetValues()
    {
        Host.Load("intro");
        menuHost menu = GameObject.Find("menu").GetComponent<menuHost>();
        // By 2.1 s the logo and its background are fading in, while the black overlay is not. The
        // black overlay fades in by 7.1 s.
        Host.Run(2.1f);
        Assert.True(menu.transition_logo.anim.GetBool("fadeToOpaque") && menu.transition_logobackground.anim.GetBool("fadeToOpaque"));
        Assert.False(menu.transition_black.anim.GetBool("fadeToOpaque"));
        Host.Run(5);
        Assert.True(menu.transition_black.anim.GetBool("fadeToOpaque"));

        menu.goToCredits();
        Assert.True(menu.parent_credits.activeSelf && !menu.parent_mainscreen.activeSelf);
        menu.goToMainMenu();
        Assert.True(!menu.parent_credits.activeSelf && menu.parent_mainscreen.activeSelf);
        menu.exitGame();
        // exitGame only sets the host's Quit flag, so the test process keeps running.
        Assert.True(Host.Quit);

        // Stale progress and options are stored first, so the start can be shown to reset them.
        PlayerPrefs.SetInt("active level", 4);
        PlayerPrefs.SetInt("player has blowtorch", 1);
        PlayerPrefs.SetFloat("option_volume", 0.2f);
        // E on the menu starts the game. It hides the blocker and loads "main" with defaults
        // written back: level 0, no blowtorch, just-started 1, volume 1, sensitivity 100.
        Tap(KeyCode.E);
        Assert.Equal(1, Count("blocker hidden"));
        // The listener is muted right after the start, even though the stored volume is reset to
        // 1.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("active level"));
        Assert.Equal(0, PlayerPrefs.GetInt("player has blowtorch"));
        Assert.Equal(1, PlayerPrefs.GetInt("player just started game"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("option_volume"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("option_sensitivity"));
    }

    /// <summary>
    /// One step after the load lets start-up run before the elevator host is read.
    /// </summary>
    elevatorHost_intro StartMain(int justStarted)
    {
        PlayerPrefs.SetFloat("option_sensitivity", 100);
        PlayerPrefs.SetInt("player just started game", justStarted);
        Host.Load("main");
        Host.Step();
        return GameObject.Find("elevator host").GetComponent<elevatorHost_intro>();
    }

    [Fact]
    public void FreshStartRidesDownAndThePanelRaisesTheDoor()
    {
        elevatorHost_intro host = StartMain(1);
        optionsManager options = host.player.GetComponent<optionsManager>();
        // On a fresh start, the player is parented to the elevator so it rides along, and options
        // and footsteps are locked.
        Assert.Equal(host.elevator.transform, host.player.transform.parent);
        Assert.False(options.playCanUseOptions || host.footstepScript.footstepsEnabled);

        // About 16 s in, options unlock, the ride starts, the fade-in is on and three intro texts
        // have shown. A fourth text follows by 24 s.
        Host.Run(16.1f);
        Assert.True(options.playCanUseOptions && host.elevatorMoving);
        Assert.True(GameObject.Find("transition manager").GetComponent<Animator>().GetBool("fadeToOpaque"));
        Assert.Equal(3, Count("intro text shows"));
        Host.Run(8);
        Assert.Equal(4, Count("intro text shows"));
        Assert.True(host.elevator.transform.localPosition.z < -10);
        Assert.NotNull(host.player.transform.parent);

        // The ride ends near elevatorMinValue on z. There the player is unparented and the ding
        // plays once, and footsteps come back a second later.
        Host.Run(3);
        Assert.Equal(host.elevatorMinValue, host.elevator.transform.localPosition.z, 1);
        Assert.Null(host.player.transform.parent);
        Assert.Equal(1, Count("elevator ding speaker plays"));
        Host.Run(1);
        Assert.True(host.footstepScript.footstepsEnabled);
        Assert.Equal("Untagged", host.buttonpanel.tag);

        // The button panel becomes interactable only 3.5 s after that, when the hint appears in
        // the monologue.
        Host.Run(3.5f);
        Assert.Equal("interactable", host.buttonpanel.tag);
        Assert.Equal(host.hint, GameObject.Find("monologue").GetComponent<TMPro.TMP_Text>().text);

        PressEAt(host.buttonpanel);
        Assert.Equal(1, Count("elevator button speaker plays"));
        Host.Run(1);
        Assert.Equal(1, Count("elevator door speaker plays"));
        // Three seconds after the press, the hatch reports a collision, and the door's height
        // stays put from then on.
        Host.Run(2);
        Assert.True(host.hatchScript.hatchColliding);
        float doorHeight = host.door.transform.position.y;
        Host.Run(1);
        Assert.Equal(doorHeight, host.door.transform.position.y);
        Assert.Equal(host.elevatorMinValue, host.elevator.transform.localPosition.z, 1);
    }

    [Fact]
    public void LaterStartOnlyFadesIn()
    {
        // With the flag at 0, the scene fades in and footsteps are on within 1.1 s. The elevator
        // stays at z 0, the player is never parented and no intro text shows.
        elevatorHost_intro host = StartMain(0);
        Host.Run(1.1f);
        Assert.True(host.footstepScript.footstepsEnabled);
        Assert.True(GameObject.Find("transition manager").GetComponent<Animator>().GetBool("fadeToOpaque"));
        Host.Run(20);
        Assert.Null(host.player.transform.parent);
        Assert.Equal(0, host.elevator.transform.localPosition.z);
        Assert.Equal(0, Count("intro text shows"));
    }
}
