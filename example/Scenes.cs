using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's first two scenes, built as the engine would load them: "intro" (the menu) and "main"
/// (the opening elevator). Objects carry the names the scripts look them up by.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("intro", IntroScene);
        Host.RegisterScene("main", MainScene);
    }

    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    public static AudioSource Speaker(string name, GameObject parent = null)
    {
        AudioSource speaker = Make(name, parent).AddComponent<AudioSource>();
        speaker.clip = new AudioClip { name = name + " clip" };
        return speaker;
    }

    static transitionManager Transition(string name)
    {
        GameObject holder = Make(name);
        transitionManager transition = holder.AddComponent<transitionManager>();
        transition.anim = holder.AddComponent<Animator>();
        return transition;
    }

    public static void IntroScene()
    {
        menuHost menu = Make("menu").AddComponent<menuHost>();
        menu.blocker = Make("blocker");
        menu.parent_intro = Make("intro panel");
        menu.parent_mainscreen = Make("main screen panel");
        menu.parent_credits = Make("credits panel");
        menu.parent_credits.SetActive(false);
        menu.transition_black = Transition("black overlay");
        menu.transition_logo = Transition("logo");
        menu.transition_logobackground = Transition("logo background");
        menu.speaker_music = Speaker("menu music");
        menu.musicVolume = menu.speaker_music.gameObject.AddComponent<volumeLower>();
    }

    /// <summary>
    /// The player at the origin with its feet on the floor, facing +z; the "Main Camera" at eye
    /// height; the options panel and crosshair on screen.
    /// </summary>
    public static GameObject Player()
    {
        GameObject player = Make("player");
        CharacterController controller = player.AddComponent<CharacterController>();
        controller.center = new Vector3(0, 1, 0);
        player.AddComponent<PlayerMovement>();
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "footsteps" };
        player.AddComponent<footstep>();

        GameObject cameraObject = Make("Main Camera", player, 0, 1.8f);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<MouseLook>().playerBody = player.transform;

        GameObject crosshairObject = Make("crosshair");
        crosshair aim = crosshairObject.AddComponent<crosshair>();
        aim.playerCamera = camera;
        aim.crosshairPanel = crosshairObject.AddComponent<Image>();
        aim.crosshairColor = new Color32(255, 255, 255, 80);

        optionsManager options = player.AddComponent<optionsManager>();
        options.playCanUseOptions = true;
        options.crosshair = crosshairObject;
        options.optionsCanvasParent = Make("options panel");
        options.volumeSlider = Make("volume slider", options.optionsCanvasParent).AddComponent<Slider>();
        options.sensitivitySlider = Make("sensitivity slider", options.optionsCanvasParent).AddComponent<Slider>();
        options.mouseLookScript = cameraObject.GetComponent<MouseLook>();
        return player;
    }

    /// <summary>
    /// The "monologue manager" with its two texts.
    /// </summary>
    public static monologue Monologue()
    {
        Make("monologue").AddComponent<TMP_Text>();
        Make("monologue shadow").AddComponent<TMP_Text>();
        return Make("monologue manager").AddComponent<monologue>();
    }

    /// <summary>
    /// The opening: the player stands in the elevator, which sinks along -z from 0 to -20. The
    /// button panel is in front of the camera; the door beside it rises until its hatch reaches
    /// the hatch trigger.
    /// </summary>
    public static void MainScene()
    {
        GameObject player = Player();
        GameObject transitionHolder = Make("transition manager");
        transitionHolder.AddComponent<transitionManager>().anim = transitionHolder.AddComponent<Animator>();

        GameObject hostObject = Make("elevator host");
        elevatorHost_intro host = hostObject.AddComponent<elevatorHost_intro>();
        host.monologueScript = Monologue();
        host.player = player;
        host.footstepScript = player.GetComponent<footstep>();
        host.elevator = Make("elevator");
        host.elevator_rb = host.elevator.AddComponent<Rigidbody>();
        host.elevator_rb.useGravity = false;
        host.velocity = 2;
        host.elevatorMinValue = -20;
        host.buttonpanel = Make("button panel", host.elevator, 0, 1.8f, 2);
        host.buttonpanel.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
        host.door = Make("elevator door", null, 2, 1, -20);
        host.hatch = Make("elevator hatch", host.door, 0, 1.5f);
        host.hatch.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        host.doorVelocity = 1;
        GameObject hatchTrigger = Make("hatch trigger", null, 2, 4, -20);
        hatchTrigger.AddComponent<BoxCollider>().isTrigger = true;
        host.hatchScript = hatchTrigger.AddComponent<hatchCollider>();
        host.hint = "The doors should open from the panel.";

        GameObject title = Make("intro text");
        host.introtext = title.AddComponent<TMP_Text>();
        host.introtext_anim = title.AddComponent<Animator>();
        host.speaker_elevatordoor = Speaker("elevator door speaker");
        host.speaker_elevatormain = Speaker("elevator speaker");
        host.speaker_elevatorbutton = Speaker("elevator button speaker");
        host.speaker_elevatording = Speaker("elevator ding speaker");
        host.speaker_intromusic = Speaker("intro music");
    }
}
