/*
 * Builds small interaction scenes with the shared helpers (Door, Box, Zone, Card, Branch) around a
 * player at the origin, and advances time with Host.Step and Host.Run. Input is simulated with
 * PressEAt, Tap and WalkTo, and the tests assert on component fields or on tallies of logged
 * events read through Count. The constructor stores a sensitivity preference and then creates the
 * player and the monologue display, so every test body starts with both in the scene. Many checks
 * depend on timing: runs just past two seconds let door and fade motions finish, and shorter runs
 * catch the states in between.
 */
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 7 to 10: doors, keycards, the blowtorch and its light, and monologue lines.
/// </summary>
public class InteractionTests : EngineTest
{
    readonly GameObject player;
    /// <summary>
    /// The monologue display shared by the blowtorch manager and the disablers, whose shown text is
    /// read back through Text("monologue").
    /// </summary>
    readonly monologue lines;

    public InteractionTests()
    {
        // Stored before Scenes.Player runs, so the value already exists when the player's
        // components start.
        PlayerPrefs.SetFloat("option_sensitivity", 100);
        player = Scenes.Player();
        lines = Scenes.Monologue();
    }

    /// <summary>
    /// Places a box at eye height (1.8) at the given x and z, and gives it a monologue branch that
    /// shows the given line when pressed.
    /// </summary>
    static monologuebranch Branch(string name, float x, float z, string line)
    {
        monologuebranch branch = Box(name, x, 1.8f, z).AddComponent<monologuebranch>();
        branch.monologueActiveText = line;
        return branch;
    }

    /// <summary>
    /// Reads the text component of a named object created by Scenes.Monologue: "monologue" or
    /// "monologue shadow".
    /// </summary>
    static TMP_Text Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>();

    [Fact]
    public void ButtonsOpenAndCloseADoorOverTwoSeconds()
    {
        // The false argument makes the door start shut. Its buttons are used below.
        doorManager door = Door("door", 0, 3, false);
        // One step lets the door's start-up run before the first press.
        Host.Step();
        PressEAt(door.button1);
        Assert.False(door.aiObstacle.enabled);
        // Pressing button1 plays one open sound and one click, and turns the navigation obstacle
        // off at once.
        Assert.Equal(1, Count("door speaker plays open once"));
        Assert.Equal(1, Count("door button speaker plays click once"));
        Host.Run(0.5f);
        PressEAt(door.button2);
        // A press on button2 half a second into the opening adds no click, because presses are
        // ignored while the doors are moving.
        Assert.Equal(1, Count("door button speaker plays click once"));
        Host.Run(0.4f);
        PressEAt(door.button1);
        // The two halves move by equal amounts in opposite directions along local y.
        Assert.Equal(-door.door1.transform.localPosition.y, door.door2.transform.localPosition.y, 5);
        Host.Run(2.1f);
        // About three seconds after the press, the halves rest at +0.0063 and -0.0063, which is
        // the fully open pose.
        Assert.Equal(0.0063f, door.door1.transform.localPosition.y, 5);
        Assert.Equal(-0.0063f, door.door2.transform.localPosition.y, 5);
        Assert.True(door.doors_open && !door.lineCastBlocker.activeSelf);

        PressEAt(door.button2);
        Assert.Equal(1, Count("door speaker plays close once"));
        // One second into closing, the obstacle and the line-cast blocker are still off. They come
        // back on only once the doors reach zero, 2.1 seconds in.
        Host.Run(1);
        Assert.False(door.aiObstacle.enabled || door.lineCastBlocker.activeSelf);
        Host.Run(1.1f);
        Assert.Equal(0, door.door1.transform.localPosition.y, 5);
        Assert.Equal(0, door.door2.transform.localPosition.y, 5);
        Assert.True(door.aiObstacle.enabled && door.lineCastBlocker.activeSelf && !door.doors_open);
    }

    [Fact]
    public void LockedDoorClicksUntilItsKeycardSwipesItOpenForGood()
    {
        doorManager door = Door("door", 0, 3, false);
        door.doorLocked = true;
        door.doorCombination = 77;
        door.disableDoorAfterOpen = true;
        door.connectedMonologue = Branch("door sign", 3, 3, "Locked.");
        Host.Step();
        // Without the matching keycard, the press gives only a click: the door stays shut and the
        // linked sign stays enabled.
        PressEAt(door.button1);
        Host.Run(2.5f);
        Assert.Equal(1, Count("click once"));
        Assert.False(door.doors_open || door.connectedMonologue.disabled);

        // Holding keycard 77, which equals doorCombination, makes the next press a swipe instead
        // of a click.
        door.keyCardIndexScript.playerHeldKeycard = 77;
        PressEAt(door.button1);
        Assert.True(door.connectedMonologue.disabled);
        Assert.Equal(1, Count("swipe once"));
        // The click count is still 1, so the swipe press made no click.
        Assert.Equal(1, Count("click once"));
        Host.Run(2.1f);
        Assert.True(door.doors_open && !door.doorLocked);
        // Because disableDoorAfterOpen is set, opening also untags button1 and turns off both
        // button colliders, so the door cannot be used again.
        Assert.Equal("Untagged", door.button1.tag);
        Assert.False(door.button1.GetComponent<BoxCollider>().enabled || door.button2.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void DoorDataShutsAndLocksItsDoorWhenItsRoomIsActive()
    {
        // The level manager is disabled so its own update never runs, and the test sets activeRoom
        // by hand.
        Scenes.Make("level manager").AddComponent<levelManager>().enabled = false;
        GameObject.Find("level manager").GetComponent<levelManager>().activeRoom = 2;
        doorManager door = Door("door", 0, 3);
        // closeOn 2 matches the active room. The other door's closeOn 3 does not match, so that
        // door is left alone.
        door.gameObject.AddComponent<doorData>().closeOn = 2;
        doorManager other = Door("other door", 5, 3);
        other.gameObject.AddComponent<doorData>().closeOn = 3;
        // The door is still unlocked at 0.4 s. By 2.9 s it is shut and locked with the combination
        // asserted below.
        Host.Run(0.4f);
        Assert.False(door.doorLocked);
        Host.Run(2.5f);
        Assert.True(door.doorLocked && !door.doors_open);
        Assert.Equal(80085, door.doorCombination);
        Assert.Equal(0, door.door1.transform.localPosition.y, 5);
        Assert.True(other.doors_open && !other.doorLocked);
    }

    /// <summary>
    /// Puts a card at height 1.8 and z 2, x units to the side, with a child grab box. It wires the
    /// card to the shared keycard index, the main camera, a 3-unit grab distance and a speaker. The
    /// clip name is what Count later matches as "plays grab".
    /// </summary>
    keycard Card(string name, int number, float x)
    {
        GameObject card = Scenes.Make(name, null, x, 1.8f, 2);
        card.AddComponent<MeshRenderer>();
        Box(name + " grab", 0, 0, 0, false, card);
        keycard script = card.AddComponent<keycard>();
        script.keycardNumber = number;
        script.keycardIndexScript = Keycards();
        script.playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        script.grabDistance = 3;
        script.speaker_standalone = Scenes.Speaker(name + " speaker");
        script.sound_grabkeycard = new AudioClip { name = "grab" };
        return script;
    }

    [Fact]
    public void GrabbingAKeycardStoresItsNumberAndASecondReplacesIt()
    {
        keycard first = Card("first card", 1234, -2);
        keycard second = Card("second card", 55, 2);
        first.monologueToDisable = Branch("card sign", 0, -3, "A card.");
        first.musicPlayerToEnable = Scenes.Make("card music");
        first.musicPlayerToEnable.SetActive(false);
        first.enablingTrigger = true;
        first.triggerToEnable = Scenes.Make("card trigger");
        first.triggerToEnable.SetActive(false);
        Host.Step();
        // Pressing the nearby sign does not grab the card, so the held number stays 0.
        PressEAt(first.monologueToDisable.gameObject);
        Assert.Equal(0, first.keycardIndexScript.playerHeldKeycard);

        // A press on the card's grab collider stores 1234, hides the mesh and the collider,
        // disables the sign, and turns on the music player and the trigger.
        PressEAt(first.keycardGrabCollider);
        Assert.Equal(1234, first.keycardIndexScript.playerHeldKeycard);
        Assert.False(first.GetComponent<MeshRenderer>().enabled || first.keycardGrabCollider.GetComponent<BoxCollider>().enabled);
        Assert.True(first.monologueToDisable.disabled && first.musicPlayerToEnable.activeSelf && first.triggerToEnable.activeSelf);
        Assert.Equal(1, Count("first card speaker plays grab once"));

        PressEAt(second.keycardGrabCollider);
        // Grabbing a second card overwrites the stored number instead of keeping both.
        Assert.Equal(55, second.keycardIndexScript.playerHeldKeycard);
        // playerIsHoldingKeycard becomes true only after a step, so it is worked out during update
        // from the stored number.
        Host.Step();
        Assert.True(second.keycardIndexScript.playerIsHoldingKeycard);
    }

    [Fact]
    public void BlowtorchLightsWithFOnlyAfterThePickupUntilTheDisablerShutsIt()
    {
        Head(player);
        blowtorchManager torch = Scenes.Make("torch manager").AddComponent<blowtorchManager>();
        torch.pickupText = "Got it.";
        torch.monologueScript = lines;
        torch.speaker_standalone = Scenes.Speaker("torch speaker");
        torch.sound_torchpickup = new AudioClip { name = "pickup" };
        flashlight light = Scenes.Make("torch light").AddComponent<flashlight>();
        light.torchManager = torch;
        light.flashlightPoint = light.gameObject.AddComponent<Light>();
        light.flashlightAnimator = light.gameObject.AddComponent<Animator>();
        light.speaker_flashlight = Scenes.Speaker("flame");
        light.speaker_standalone = torch.speaker_standalone;
        light.sound_flashlightshutdown = new AudioClip { name = "off" };
        (light.flashlightRange_value1, light.flashlightRange_value2, light.flickerDelay) = (4, 6, 0.1f);
        // Two disablers share the same torch, light and monologue. One is at (10, 10) and the
        // other at (20, 10).
        blowtorchDisabler disabler = Zone("disabler", 10, 10).AddComponent<blowtorchDisabler>();
        (disabler.flashlightManager, disabler.flashlightScript, disabler.monologueScript, disabler.popupText) = (torch, light, lines, "It died.");
        blowtorchDisabler second = Zone("second disabler", 20, 10).AddComponent<blowtorchDisabler>();
        (second.flashlightManager, second.flashlightScript, second.monologueScript, second.popupText) = (torch, light, lines, "Out again.");
        GameObject blowtorch = Box("blowtorch", 0, 1.8f, 2);
        Host.Step();

        // Before the pickup, F does not light the torch.
        Tap(KeyCode.F);
        Assert.False(light.flashlightAnimator.GetBool("flashlightTurnedOn"));
        // The pickup stores the "player has blowtorch" flag, hides the pickup object, plays the
        // pickup clip and shows pickupText.
        PressEAt(blowtorch);
        Assert.Equal(1, PlayerPrefs.GetInt("player has blowtorch"));
        Assert.False(blowtorch.activeSelf);
        Assert.Equal(1, Count("torch speaker plays pickup once"));
        Assert.Equal("Got it.", Text("monologue").text);

        Tap(KeyCode.F);
        Assert.True(light.flashlightAnimator.GetBool("flashlightTurnedOn"));
        Assert.Equal(1, Count("flame plays"));
        Host.Run(0.2f);
        // Two flicker periods after lighting, the range lies within the configured bounds.
        Assert.InRange(light.flashlightPoint.range, 4, 6);
        // A second F only 0.2 s after lighting leaves the torch on. After another 0.5 s, the next
        // F puts it out, and 0.5 s later F lights it again.
        Tap(KeyCode.F);
        Assert.True(light.flashlightOn);
        Host.Run(0.5f);
        Tap(KeyCode.F);
        Assert.False(light.flashlightAnimator.GetBool("flashlightTurnedOn"));
        Host.Run(0.5f);
        Tap(KeyCode.F);

        // Walking into the first disabler puts the torch out and stores the "blowtorch disabled"
        // flag.
        WalkTo(player, 10, 10);
        Assert.False(light.flashlightAnimator.GetBool("flashlightTurnedOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("blowtorch disabled"));
        // Its popup is not shown 1.5 s after entry but is shown by 2.1 s.
        Host.Run(1.5f);
        Assert.NotEqual("It died.", Text("monologue").text);
        Host.Run(0.6f);
        Assert.Equal("It died.", Text("monologue").text);
        // Once the torch is disabled, F no longer lights it.
        Tap(KeyCode.F);
        Assert.False(light.flashlightAnimator.GetBool("flashlightTurnedOn"));
        WalkTo(player, 20, 10);
        Host.Run(2.1f);
        // The off sound has played twice, once per disabler, but the second disabler's popup line
        // is never shown.
        Assert.Equal(2, Count("torch speaker plays off once"));
        Assert.Equal(0, Count("Out again."));
    }

    [Fact]
    public void BranchLineShowsAtFullAlphaThenFadesOut()
    {
        monologuebranch branch = Branch("note", 0, 2, "Someone was here.");
        Host.Step();
        PressEAt(branch.gameObject);
        // The shadow text gets the same line as the main text, and both start at full alpha.
        Assert.Equal("Someone was here.", Text("monologue shadow").text);
        Assert.Equal(1, Text("monologue").color.a);
        Assert.Equal(1, Text("monologue shadow").color.a);
        Host.Run(2);
        // Two seconds in, the alpha is partly faded. By twelve seconds, both texts are fully
        // transparent.
        Assert.InRange(Text("monologue").color.a, 0.1f, 0.95f);
        Host.Run(10);
        Assert.Equal(0, Text("monologue").color.a);
        Assert.Equal(0, Text("monologue shadow").color.a);
    }

    [Fact]
    public void DisabledOrEmptyBranchesShowNothingAndATriggerLineShowsOnce()
    {
        Branch("empty", 0, 2, "");
        Branch("quiet", 0, -2, "Nothing.").disabled = true;
        monologubebranch_trig trigger = Zone("line zone", 10, 10).AddComponent<monologubebranch_trig>();
        trigger.monologueActiveText = "Cold in here.";
        Head(player);
        Host.Step();
        PressEAt(GameObject.Find("empty"));
        PressEAt(GameObject.Find("quiet"));
        // An empty line and a branch marked disabled both show nothing when pressed.
        Assert.Equal(0, Count("monologue shows"));

        WalkTo(player, 10, 10);
        Assert.Equal(1, Count("monologue shows \"Cold in here.\""));
        // Entering the trigger zone shows its line once and deactivates the zone's object. Leaving
        // and coming back therefore adds no second show.
        Assert.False(trigger.gameObject.activeSelf);
        WalkTo(player, 0, 0);
        WalkTo(player, 10, 10);
        Assert.Equal(1, Count("monologue shows"));
    }
}
