/*
 * Checks first-person walking, sprinting, looking, footsteps, crouching, the options panel and the
 * crosshair on a player built by Scenes.Player. The stored sensitivity of 120 and volume of 0.5
 * are written before the player is built. The constructor steps once, so start-up has already run
 * when each test begins. Input goes through Host.SetAxis, Press, Release and Tap, and the effects
 * are measured over Host.Run spans.
 */
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 3 to 6: walking, looking, footsteps, crouching, options and the crosshair.
/// </summary>
public class PlayerTests : EngineTest
{
    readonly GameObject player;

    public PlayerTests()
    {
        PlayerPrefs.SetFloat("option_sensitivity", 120);
        PlayerPrefs.SetFloat("option_volume", 0.5f);
        player = Scenes.Player();
        Host.Step();
    }

    /// <summary>
    /// Returns the change in z over the run. This only measures progress while the player faces +z.
    /// </summary>
    float Walk(float seconds)
    {
        float before = player.transform.position.z;
        Host.Run(seconds);
        return player.transform.position.z - before;
    }

    [Fact]
    public void AxesWalkAndSprintAlongTheFacingWithFootsteps()
    {
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        Host.SetAxis("Vertical", 1);
        float walked = Walk(1);
        // Walking covers more than 0.5 units in a second, and the footstep source plays.
        Assert.True(walked > 0.5f && !movement.playerSprinting);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);

        Host.Press(KeyCode.LeftShift);
        // Holding LeftShift must beat the walked distance by more than 20%.
        Assert.True(Walk(1) > walked * 1.2f && movement.playerSprinting);

        // With the axis at zero, sprinting ends and footsteps stop, even though shift is still
        // held.
        Host.SetAxis("Vertical", 0);
        Host.Step();
        Assert.False(movement.playerSprinting);
        Assert.False(player.GetComponent<AudioSource>().isPlaying);

        // Turning the body 90 degrees makes the vertical axis carry the player along +x.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.SetAxis("Vertical", 1);
        Host.Run(1);
        Assert.True(player.transform.position.x > 0.5f);

        // With the character controller off, the player does not move at all.
        player.GetComponent<CharacterController>().enabled = false;
        Assert.Equal(0, Walk(1), 3);

        player.GetComponent<CharacterController>().enabled = true;
        player.GetComponent<footstep>().footstepsEnabled = false;
        Host.Step();
        Assert.False(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraWithinLimits()
    {
        Transform camera = GameObject.Find("Main Camera").transform;
        Host.SetAxis("Mouse X", 1);
        Host.Run(0.5f);
        // Yaw follows sensitivity times axis times seconds: 120 × 1 × 0.5 = 60 degrees.
        Assert.Equal(60, player.transform.rotation.eulerAngles.y, 0);

        Host.SetAxis("Mouse X", 0);
        Host.SetAxis("Mouse Y", 10);
        Host.Run(1);
        // Mouse Y of 10 for a second would be far beyond the limit, so pitch clamps at 270 (that
        // is, -90).
        Assert.Equal(270, camera.localRotation.eulerAngles.x, 0);

        camera.GetComponent<MouseLook>().playerCanLookAround = false;
        Host.SetAxis("Mouse X", 1);
        Host.Run(0.5f);
        // With playerCanLookAround off, the mouse input is ignored and yaw stays at 60.
        Assert.Equal(60, player.transform.rotation.eulerAngles.y, 0);
    }

    /// <summary>
    /// Adds crouching with a head check on the object from Head, and with standing and crouching
    /// camera anchors at heights 1.8 and 1.
    /// </summary>
    crouching Crouching(out GameObject head)
    {
        head = Head(player);
        crouching crouch = player.AddComponent<crouching>();
        crouch.controller = player.GetComponent<CharacterController>();
        crouch.headCheckScript = head.AddComponent<headCheck>();
        crouch.playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        crouch.standingPositionObject = Scenes.Make("standing anchor", player, 0, 1.8f);
        crouch.crouchPositionObject = Scenes.Make("crouching anchor", player, 0, 1);
        return crouch;
    }

    [Fact]
    public void HoldingControlCrouchesAndLettingGoStands()
    {
        crouching crouch = Crouching(out _);
        Host.Step();
        Host.Press(KeyCode.LeftControl);
        Host.Run(1.5f);
        // Halfway through the move, the camera is between 1.2 and 1.6. By 3.5 s it has settled at
        // the crouch anchor, and the controller takes the crouching height.
        Assert.InRange(crouch.playerCamera.transform.position.y, 1.2f, 1.6f);
        Host.Run(2);
        Assert.Equal(1, crouch.playerCamera.transform.position.y, 2);
        Assert.Equal(crouch.crouching_height, crouch.controller.height);

        Host.Release(KeyCode.LeftControl);
        Host.Run(3);
        Assert.Equal(1.8f, crouch.playerCamera.transform.position.y, 2);
        Assert.Equal(crouch.standing_height, crouch.controller.height);
    }

    [Fact]
    public void AnObstacleOverTheHeadKeepsTheCrouchUnlessItsTagIsExcluded()
    {
        crouching crouch = Crouching(out GameObject head);
        // A box at 2.5, above the standing head. Its tag is excluded from the head check, so it
        // does not stop the crouch from happening.
        GameObject obstacle = Box("pipe", 0, 2.5f, 0);
        obstacle.tag = "ignore headcheck";
        Host.Press(KeyCode.LeftControl);
        Host.Run(3.5f);
        Assert.Equal(1, crouch.playerCamera.transform.position.y, 2);

        // Once untagged, the box blocks standing up after Control is released. The player stands
        // only after the box is moved away.
        obstacle.tag = "Untagged";
        Host.Step();
        Host.Release(KeyCode.LeftControl);
        Host.Run(2);
        Assert.Equal(1, crouch.playerCamera.transform.position.y, 2);

        obstacle.transform.position = new Vector3(10, 0, 0);
        Host.Run(3);
        Assert.Equal(1.8f, crouch.playerCamera.transform.position.y, 2);
    }

    [Fact]
    public void OptionsLoadSavedValuesAndEscapeTogglesThePanelOnlyWhenAllowed()
    {
        optionsManager options = player.GetComponent<optionsManager>();
        MouseLook look = options.mouseLookScript;
        // The slider and the listener pick up the stored 120 and 0.5, and the cursor starts locked
        // with the panel hidden.
        Assert.Equal(120, options.sensitivitySlider.value);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(options.optionsCanvasParent.activeSelf);

        // Escape opens the panel, frees the cursor, and disables looking, the controller and the
        // crosshair. A second Escape restores all of them.
        Tap(KeyCode.Escape);
        Assert.True(options.optionsCanvasParent.activeSelf && options.inOptions);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(look.playerCanLookAround || player.GetComponent<CharacterController>().enabled || options.crosshair.activeSelf);

        Tap(KeyCode.Escape);
        Assert.False(options.optionsCanvasParent.activeSelf);
        Assert.True(look.playerCanLookAround && player.GetComponent<CharacterController>().enabled && options.crosshair.activeSelf);

        // With playCanUseOptions off, Escape does not open the panel.
        options.playCanUseOptions = false;
        Tap(KeyCode.Escape);
        Assert.False(options.inOptions);

        // Each adjust call sets the live value and writes the matching stored preference.
        options.adjustSensitivity(40);
        options.adjustVolume(0.25f);
        Assert.Equal(40, look.mouseSensitivity);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(40, PlayerPrefs.GetFloat("option_sensitivity"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("option_volume"));
    }

    [Fact]
    public void CrosshairBrightensOnlyOnAnInteractableWithinReach()
    {
        UnityEngine.UI.Image panel = GameObject.Find("crosshair").GetComponent<UnityEngine.UI.Image>();
        GameObject target = Box("lever", 0, 1.8f, 3);
        target.tag = "interactable";
        Host.Run(0.1f);
        // At 3 units an interactable target makes the crosshair fully opaque, and anything else
        // leaves it at 80/255.
        Assert.Equal(1, panel.color.a, 3);

        target.tag = "Untagged";
        Host.Run(0.1f);
        Assert.Equal(80 / 255f, panel.color.a, 3);

        target.tag = "interactable";
        // At 5 units the target is out of reach, so the crosshair stays dim.
        target.transform.position = new Vector3(0, 1.8f, 5);
        Host.Run(0.1f);
        Assert.Equal(80 / 255f, panel.color.a, 3);
    }
}
