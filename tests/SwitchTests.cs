/*
 * Registers CoreRoom as the builder for "main", so that startGame and each Host.Load rebuild a
 * core room with four switches and a closed core door. This lets the test check which switch
 * states carry across reloads in stored preferences. Switch finds a switch by its name, and Pull
 * presses its trigger and lets 0.1 s pass.
 */
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 15: the four core switches and the core door.
/// </summary>
public class SwitchTests : EngineTest
{
    static void CoreRoom()
    {
        Scenes.Player();
        coreSwitchManager manager = Scenes.Make("core switches").AddComponent<coreSwitchManager>();
        manager.coreDoor = Door("core door", 0, 8, false);
        switchbranch[] switches = new switchbranch[4];
        for (int i = 0; i < 4; i++)
        {
            // Switches 1 to 4 sit 2 units apart at x -3, -1, 1 and 3, 3 units in front of the
            // player.
            GameObject wall = Scenes.Make("switch " + (i + 1), null, -3 + 2 * i, 1.8f, 3);
            Scenes.Make("lever", wall);
            Scenes.Make("light on", wall);
            Scenes.Make("light off", wall);
            Box("switch trigger", 0, 0, 0, true, wall);
            Scenes.Speaker("switch speaker", wall);
            switches[i] = wall.AddComponent<switchbranch>();
            switches[i].switchNumber = i + 1;
            switches[i].sound_switchpull = new AudioClip { name = "pull" };
        }
        (manager.switch1, manager.switch2, manager.switch3, manager.switch4) = (switches[0], switches[1], switches[2], switches[3]);
    }

    static switchbranch Switch(int number) => GameObject.Find("switch " + number).GetComponent<switchbranch>();

    static void Pull(int number)
    {
        PressEAt(Switch(number).trig_switch);
        Host.Run(0.1f);
    }

    [Fact]
    public void NewGameStartsWithAllUpAndTheFourthPullOpensTheCoreDoorOnce()
    {
        Host.RegisterScene("main", CoreRoom);
        menuHost menu = Scenes.Make("menu").AddComponent<menuHost>();
        menu.blocker = Scenes.Make("blocker");
        menu.startGame();
        // Two seconds let the start load "main". A new game has every switch up and the core door
        // shut.
        Host.Run(2);
        for (int i = 1; i <= 4; i++)
        {
            Assert.True(Switch(i).switchUp);
        }
        Assert.False(GameObject.Find("core door").GetComponent<doorManager>().doors_open);

        // The second pull on switch 1 is ignored: three presses give two pull sounds, and each
        // pulled switch stores 0.
        Pull(1);
        Pull(1);
        Pull(2);
        Assert.Equal(2, Count("switch speaker plays pull once"));
        Assert.False(Switch(1).switchUp || Switch(2).switchUp);
        Assert.Equal(0, PlayerPrefs.GetInt("switch1_up"));

        // After a reload, switches 1 and 2 are still down and 3 and 4 are still up.
        Host.Load("main");
        Host.Run(0.5f);
        Assert.False(Switch(1).switchUp || Switch(2).switchUp);
        Assert.True(Switch(3).switchUp && Switch(4).switchUp);
        Assert.False(GameObject.Find("core door").GetComponent<doorManager>().doors_open);

        // The door opens only on the fourth switch, and its open sound plays once.
        Pull(3);
        Assert.Equal(0, Count("core door speaker plays open"));
        Pull(4);
        Host.Run(3);
        Assert.True(GameObject.Find("core door").GetComponent<doorManager>().doors_open);
        Assert.Equal(1, Count("core door speaker plays open"));

        // With the first-time flag set, two more reloads bring every switch back up. The core door
        // makes no further open sound.
        PlayerPrefs.SetInt("player entering first time", 1);
        Host.Load("main");
        for (int i = 1; i <= 4; i++)
        {
            Switch(i).enabled = false;
        }
        Host.Step();
        Host.Load("main");
        Host.Run(0.5f);
        Assert.True(Switch(1).switchUp && Switch(4).switchUp);
        Assert.Equal(1, Count("core door speaker plays open"));
    }
}
