using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 16 to 19: the airlock, the ending, music zones and scenery.
/// </summary>
public class WorldTests : EngineTest
{
    readonly GameObject player;

    /// <summary>
    /// Each test gets a fresh player; the sensitivity preference is stored before the player
    /// exists.
    /// </summary>
    public WorldTests()
    {
        PlayerPrefs.SetFloat("option_sensitivity", 100);
        player = Scenes.Player();
        Head(player);
    }

    [Fact]
    public void AirlockUnlocksRunsTheDecontaminationAndItsCloserLoadsTheOutro()
    {
        Host.RegisterScene("outro", () => { });
        airlockHost airlock = Scenes.Make("airlock").AddComponent<airlockHost>();
        (airlock.speaker_music, airlock.speaker_walkway, airlock.speaker_core, airlock.speaker_buttonpanel) = (Scenes.Speaker("airlock music"), Scenes.Speaker("walkway"), Scenes.Speaker("core"), Scenes.Speaker("panel speaker"));
        (airlock.speaker_pressure, airlock.speaker_lamp, airlock.speaker_beeps) = (Scenes.Speaker("pressure"), Scenes.Speaker("lamp speaker"), Scenes.Speaker("beeps"));
        ParticleSystem[] jets = Enumerable.Range(1, 6).Select(i => Scenes.Make("jet " + i).AddComponent<ParticleSystem>()).ToArray();
        (airlock.p1, airlock.p2, airlock.p3, airlock.p4, airlock.p5, airlock.p6) = (jets[0], jets[1], jets[2], jets[3], jets[4], jets[5]);
        airlock.airlockLight = Scenes.Make("airlock light").AddComponent<Light>();
        airlock.buttonpanel = Box("airlock panel", 0, 1.8f, 2);
        airlock.lampObject = Scenes.Make("lamp");
        airlock.doorManagerScript = Door("airlock door", 0, 10, false);
        (airlock.footstepScript, airlock.optionScript) = (player.GetComponent<footstep>(), player.GetComponent<optionsManager>());
        MouseLook look = GameObject.Find("Main Camera").GetComponent<MouseLook>();
        CharacterController controller = player.GetComponent<CharacterController>();
        // The first step runs the airlock's start, which locks the player in: no options,
        // movement, mouse look or footsteps, and the lamp and light are off.
        Host.Step();
        Assert.False(airlock.optionScript.playCanUseOptions || controller.enabled || look.enabled || airlock.footstepScript.footstepsEnabled);
        Assert.False(airlock.lampObject.activeSelf || airlock.airlockLight.enabled);
        // A press before the unlock finishes has no effect, so the panel speaker count stays at
        // zero.
        PressEAt(airlock.buttonpanel);
        Assert.Equal(0, Count("panel speaker plays"));

        // Two seconds restore control, light and lamp, but footsteps stay off until the third
        // second.
        Host.Run(2);
        Assert.True(airlock.optionScript.playCanUseOptions && controller.enabled && look.enabled && airlock.airlockLight.enabled && airlock.lampObject.activeSelf);
        Assert.Equal("interactable", airlock.buttonpanel.tag);
        Assert.False(airlock.footstepScript.footstepsEnabled);
        Host.Run(1);
        Assert.True(airlock.footstepScript.footstepsEnabled);

        // The second press starts decontamination; the stages below are timed from this press.
        PressEAt(airlock.buttonpanel);
        Assert.Equal(1, Count("panel speaker plays"));
        // The beeps have played by 2.2 s. The jets are still off then and all six are on by 2.4 s.
        Host.Run(2.2f);
        Assert.Equal(1, Count("beeps plays"));
        Assert.Equal(0, Count("particles on"));
        Host.Run(0.2f);
        Assert.Equal(6, Count("particles on"));
        // The jets are still on at 6.2 s and all six are off at 6.4 s.
        Host.Run(3.8f);
        Assert.Equal(0, Count("particles off"));
        Host.Run(0.2f);
        Assert.Equal(6, Count("particles off"));
        // The light and lamp are off by 10.4 s and the music has played by 11.4 s.
        Host.Run(4);
        Assert.False(airlock.airlockLight.enabled || airlock.lampObject.activeSelf);
        Host.Run(1);
        Assert.Equal(1, Count("airlock music plays"));
        // The door opens between 14.2 s and 14.4 s, and options stay off afterwards.
        Host.Run(2.8f);
        Assert.Equal(0, Count("airlock door speaker plays open"));
        Host.Run(0.2f);
        Assert.Equal(1, Count("airlock door speaker plays open"));
        Assert.False(airlock.optionScript.playCanUseOptions);

        airlockCloser closer = Zone("airlock closer", 30, 30).AddComponent<airlockCloser>();
        (closer.airlockEntrance, closer.footstepScript) = (Door("entrance", 30, 40), airlock.footstepScript);
        closer.speaker_room4ambience = Scenes.Speaker("ambience");
        // The ambience is started by hand so the closer can be shown to stop it.
        closer.speaker_room4ambience.Play();
        Host.Step();
        // Entering the closer zone closes the entrance door once.
        WalkTo(player, 30, 30);
        Assert.Equal(1, Count("entrance speaker plays close once"));
        // Footsteps are still on at 0.7 s after entry and off at 0.8 s, together with the
        // ambience.
        Host.Run(0.7f);
        Assert.True(airlock.footstepScript.footstepsEnabled);
        Host.Run(0.1f);
        Assert.False(airlock.footstepScript.footstepsEnabled || closer.speaker_room4ambience.isPlaying);
        // The outro has loaded once by 2.8 s after entry.
        Host.Run(2);
        Assert.Equal(1, Count("scene outro loaded"));
    }

    /// <summary>
    /// Builds a speaker with a volume lowerer set to the given target and rate. It returns the
    /// speaker so its volume can be read, and the lowerer is reached through GetComponent.
    /// </summary>
    static AudioSource Lowered(string name, float target, float rate)
    {
        AudioSource speaker = Scenes.Speaker(name);
        volumeLower lower = speaker.gameObject.AddComponent<volumeLower>();
        (lower.volume_target, lower.reducerModifier) = (target, rate);
        return speaker;
    }

    [Fact]
    public void EndingFadesLowersShowsThePoemAndCreditsThenLoadsTheMenuOnce()
    {
        Host.RegisterScene("intro", () => { });
        endgame end = Zone("ending", 20, 20).AddComponent<endgame>();
        (end.credits, end.poemtext) = (Scenes.Make("credits"), Scenes.Make("poem"));
        end.credits.SetActive(false);
        end.poemtext.SetActive(false);
        end.fadeAnim = Scenes.Make("fade").AddComponent<Animator>();
        end.speakersVolume = new[] { Lowered("hum", 0.2f, 0.5f), Lowered("wind", 0.4f, 0.5f) };
        end.menumusiclower = Lowered("end music", 0, 1).GetComponent<volumeLower>();
        Host.Step();
        // Entering the zone sets the fade flag.
        WalkTo(player, 20, 20);
        Assert.True(end.fadeAnim.GetBool("startfade"));
        // Clearing the flag, then leaving and re-entering, leaves it false. This shows the ending
        // triggers only once.
        end.fadeAnim.SetBool("startfade", false);
        WalkTo(player, 0, 0);
        WalkTo(player, 20, 20);
        Assert.False(end.fadeAnim.GetBool("startfade"));
        // One second in, the hum has dropped into 0.4–0.6. By three seconds both speakers are at
        // or just above their targets of 0.2 and 0.4, never below.
        Host.Run(1);
        Assert.InRange(end.speakersVolume[0].volume, 0.4f, 0.6f);
        Host.Run(2);
        Assert.InRange(end.speakersVolume[0].volume, 0.18f, 0.2f);
        Assert.InRange(end.speakersVolume[1].volume, 0.38f, 0.4f);

        // The poem is hidden at 7.9 s and shown at 8.1 s after entry.
        Host.Run(4.9f);
        Assert.False(end.poemtext.activeSelf);
        Host.Run(0.2f);
        Assert.True(end.poemtext.activeSelf);
        // By 23.1 s the credits have replaced the poem.
        Host.Run(15);
        Assert.True(end.credits.activeSelf && !end.poemtext.activeSelf);
        // By 28.1 s the credits are hidden and the end music is being lowered. By 31.1 s the intro
        // has loaded exactly once.
        Host.Run(5);
        Assert.True(end.menumusiclower.reducingVolume && !end.credits.activeSelf);
        Host.Run(3);
        Assert.Equal(1, Count("scene intro loaded"));
    }

    [Fact]
    public void MusicZonesFadeInOrOutAndOnlyExternalOnesStay()
    {
        AudioSource speaker = Scenes.Speaker("music speaker");
        Animator fader = speaker.gameObject.AddComponent<Animator>();
        // The line-in zone carries the track and a secondary sound; the line-out zone shares the
        // same animator and is marked external.
        musicPlayer lineIn = Zone("line in", 10, 0).AddComponent<musicPlayer>();
        (lineIn.lineIn, lineIn.speaker_music, lineIn.speakerAnimator, lineIn.activeTrack) = (true, speaker, fader, new AudioClip { name = "track" });
        (lineIn.hasSecondarySound, lineIn.speaker_music_secondary, lineIn.activeSecondary) = (true, Scenes.Speaker("secondary"), new AudioClip { name = "sting" });
        musicPlayer lineOut = Zone("line out", 20, 0).AddComponent<musicPlayer>();
        (lineOut.lineOut, lineOut.externalTrigger, lineOut.speakerAnimator) = (true, true, fader);
        Host.Step();
        // Entering line-in loads and plays the track and plays the secondary sound once. It sets
        // fadeIn, clears fadeOut and deactivates its own zone.
        WalkTo(player, 10, 0);
        Assert.Equal("track", speaker.clip.name);
        Assert.Equal(1, Count("music speaker plays track"));
        Assert.Equal(1, Count("secondary plays sting once"));
        Assert.True(fader.GetBool("fadeIn") && !fader.GetBool("fadeOut") && !lineIn.gameObject.activeSelf);
        // Entering line-out swaps the flags, but the external zone stays active.
        WalkTo(player, 20, 0);
        Assert.True(fader.GetBool("fadeOut") && !fader.GetBool("fadeIn") && lineOut.gameObject.activeSelf);
        lineOut.externalTriggered = true;
        Host.Step();
        // Line-in is re-enabled by hand, and entering it again sets fadeIn again.
        lineIn.gameObject.SetActive(true);
        WalkTo(player, 10, 0);
        Assert.True(fader.GetBool("fadeIn"));

        // At level 1 the first-audio enabler leaves its source playing on awake. At level 2 the
        // source neither plays nor plays on awake.
        foreach (int level in new[] { 1, 2 })
        {
            PlayerPrefs.SetInt("active level", level);
            GameObject source = Scenes.Make("first audio " + level);
            source.AddComponent<AudioSource>();
            source.AddComponent<firstAudioEnabler>();
            Host.Step();
            Assert.Equal(level == 1, source.GetComponent<AudioSource>().playOnAwake);
            Assert.Equal(level == 1, source.GetComponent<AudioSource>().isPlaying);
        }
    }

    [Fact]
    public void SceneryBlinksFlickersShakesLeapfrogsAndDropsTheVent()
    {
        GameObject blinker = Scenes.Make("blinker");
        GameObject bulb = Scenes.Make("bulb", blinker);
        blinker.AddComponent<blinking>().blinkingDelay = 0.5f;
        Light flicker = Scenes.Make("flicker").AddComponent<Light>();
        flickerlight flickering = flicker.gameObject.AddComponent<flickerlight>();
        (flickering.delay, flickering.range1, flickering.range2) = (0.1f, 0.5f, 1.5f);
        headshaker shaker = Scenes.Make("shaker").AddComponent<headshaker>();
        (shaker.head, shaker.delay) = (Scenes.Make("shaken head", null, 0, 5, 0), 0.1f);
        (shaker.posX_value1, shaker.posX_value2, shaker.posZ_value1, shaker.posZ_value2) = (-1, 1, 2, 3);

        // The receiver is a trigger box at the origin; later it is moved in and out of the flip
        // zone at x = 50.
        Box("receiver", 0, 0, 0, true).AddComponent<MeshRenderer>();
        GameObject section1 = Scenes.Make("section1");
        // Section1's tail sits 10 below it. Section2 starts at y = -10 with its own tail at -20.
        Scenes.Make("tail 1", section1, 0, -10);
        Scenes.Make("tail 2", Scenes.Make("section2", null, 0, -10), 0, -10);
        Scenes.Make("elevator controller").AddComponent<elevatorHost>().velocity = 1;
        Box("flip zone", 50, 0, 0, true).AddComponent<flipswitch>();

        Box("reach changer", 0, 2, 0, true, player);
        Rigidbody vent = Scenes.Make("main vent", null, 0, 10, 0).AddComponent<Rigidbody>();
        ventbreaker breaker = Zone("vent zone", 30, 30).AddComponent<ventbreaker>();
        (breaker.speaker_standalone, breaker.speaker_ambience, breaker.sound_ventbreak) = (Scenes.Speaker("vent speaker"), Scenes.Speaker("vent ambience"), new AudioClip { name = "crash" });

        Host.Step();
        bool lit = bulb.activeSelf;
        // After the first step section1 sits at -20, the position of section2's tail, so the
        // sections are stacked.
        Assert.Equal(-20, section1.transform.position.y, 1);
        for (int i = 0; i < 10; i++)
        {
            // Ten runs of 0.26 s check the flicker intensity and the shaken head against their
            // ranges after each run. The head's y must stay at 5.
            Host.Run(0.26f);
            Assert.InRange(flicker.intensity, 0.5f, 1.5f);
            Vector3 head = shaker.head.transform.localPosition;
            Assert.True(head.x >= -1 && head.x <= 1 && head.z >= 2 && head.z <= 3 && head.y == 5);
        }
        // After 2.6 s the bulb's state differs from where it started.
        Assert.NotEqual(lit, bulb.activeSelf);
        // At velocity 1 both sections rise 2.6 in 2.6 s: -20 becomes -17.4 and -10 becomes -7.4.
        Assert.Equal(-17.4f, section1.transform.position.y, 1);
        Assert.Equal(-7.4f, GameObject.Find("section2").transform.position.y, 1);

        GameObject receiver = GameObject.Find("receiver");
        Transform section2 = GameObject.Find("section2").transform;
        // Moving the receiver into the flip zone puts section2 10 below section1.
        receiver.transform.position = new Vector3(50, 0, 0);
        Host.Step();
        Assert.Equal(section1.transform.position.y - 10, section2.position.y, 3);
        // The receiver leaves the zone and re-enters it. The second entry flips back, putting
        // section1 10 below section2.
        receiver.transform.position = Vector3.zero;
        Host.Step();
        receiver.transform.position = new Vector3(50, 0, 0);
        Host.Step();
        Assert.Equal(section2.position.y - 10, section1.transform.position.y, 3);

        // The vent is held in place until the player enters the vent zone.
        Assert.True(vent.isKinematic);
        // Entry releases the vent onto layer 6 and plays the crash once and the ambience once.
        // Within 0.5 s the vent falls from 10 to below 9.
        WalkTo(player, 30, 30);
        Assert.False(vent.isKinematic);
        Assert.Equal(6, vent.gameObject.layer);
        Assert.Equal(1, Count("vent speaker plays crash once"));
        Assert.Equal(1, Count("vent ambience plays"));
        Host.Run(0.5f);
        Assert.True(vent.transform.position.y < 9);
    }
}
