using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 11 to 13: the creature, door breach, and death and retry.
/// </summary>
public class CreatureTests : EngineTest
{
    /// <summary>
    /// Looks the player up by name on every read. GameObject.Find skips inactive objects, so this
    /// gives null once the player is hidden.
    /// </summary>
    static GameObject Player => GameObject.Find("player");

    [Fact]
    public void IdleCreatureRoamsAndChasesAPlayerItSees()
    {
        // Room 2 is passed on to the disabled level manager as its active room.
        alienHost alien = Creature(2);
        // The wall is made 100 wide, 4 tall and 0.5 deep at z 6, so it cuts any line from the eyes
        // at (0, 1.5, 20) to a player near the origin. At z 6 that line is at y 0.45, inside the
        // wall's -1 to 3.
        GameObject wall = Box("wall", 0, 1, 6);
        wall.GetComponent<BoxCollider>().size = new Vector3(100, 4, 0.5f);
        // Runs a first frame before enableAlien is called.
        Host.Step();
        alien.enableAlien();
        // Collects every destination over 1500 frames. Two or more distinct values show that the
        // creature moved on from its first waypoint.
        HashSet<Vector3> picked = new HashSet<Vector3>();
        for (int i = 0; i < 1500; i++)
        {
            Host.Step();
            picked.Add(alien.alien.destination);
        }
        Assert.True(picked.Count >= 2);
        Assert.Equal(alien.speed_idle, alien.alien.speed);
        // Every destination must be one of the three idle waypoints: (20,0,20), (-20,0,20) or
        // (0,0,35).
        Assert.Contains(alien.idleWaypoints_active, w => w.position.Equals(alien.alien.destination));

        // The origin lies inside the 8 by 8 cone, which covers |x| and |z| below 4, so the player
        // is in range but unseen behind the wall.
        WalkTo(Player, 0, 0);
        Host.Run(0.5f);
        Assert.True(alien.playerInRange && alien.idling && !alien.chasingplayer);

        // A hidden wall is no longer live, so Physics.Raycast passes it by and the creature can
        // now see the player.
        wall.SetActive(false);
        Host.Run(0.1f);
        Assert.True(alien.chasingplayer && !alien.idling);
        Assert.Equal(alien.speed_chase, alien.alien.speed);
        Assert.Equal(Player.transform.position, alien.alien.destination);
    }

    [Fact]
    public void OnlyASprintWithinHearingStartsAChase()
    {
        alienHost alien = Creature(2);
        // (5, 16) is outside the cone but about 6.4 from the creature at (0, 20), which is within
        // the hearing radius of 8 set by Creature.
        WalkTo(Player, 5, 16);
        // Walking with the axis alone must not start a chase; holding LeftShift while moving does.
        Host.SetAxis("Horizontal", 0.2f);
        Host.Run(0.3f);
        Assert.False(alien.chasingplayer);
        Host.Press(KeyCode.LeftShift);
        Host.Run(0.1f);
        Assert.True(alien.chasingplayer);
    }

    [Fact]
    public void UnseenPlayerIsSearchedForThenLostOnlyInRoomsWithEvasion()
    {
        // Room 2 is expected to search the last seen spot and give up, and room 1 to keep chasing.
        // Host.Reset clears the first pass before the second.
        foreach (int room in new[] { 2, 1 })
        {
            Host.Reset();
            alienHost alien = Creature(room);
            WalkTo(Player, 0, 0);
            Host.Run(0.5f);
            // Jumping out of the cone right after being seen keeps the chase going.
            WalkTo(Player, 40, -40);
            Host.Step();
            Assert.True(alien.chasingplayer);
            Assert.Equal(room == 2, alien.alienGoingToLastKnownPosition);
            WalkTo(Player, 0, 0);
            // The player is seen at the origin, then stepped once at (-40, -40). In room 2 that
            // becomes the remembered spot and stays the destination after the move to (-40, -60),
            // while room 1 tracks the player's current position.
            WalkTo(Player, -40, -40);
            Host.Step();
            WalkTo(Player, -40, -60);
            Assert.Equal(room == 2 ? new Vector3(-40, 0, -40) : Player.transform.position, alien.alien.destination);
            // After 2 s the chase still holds. By 5 s it has passed the evasion countdown of 3,
            // and only room 2 returns to idling.
            Host.Run(2);
            Assert.True(alien.chasingplayer);
            Host.Run(3);
            Assert.Equal(room == 1, alien.chasingplayer);
            Assert.Equal(room == 2, alien.idling);
        }
        Host.Reset();
        // Forcing the chasing-idle state must pick one destination on the first frame and keep it
        // for the next ten.
        alienHost roamer = Creature(2);
        (roamer.chasingidle, roamer.justStartedChasingIdling) = (true, true);
        Host.Step();
        Vector3 picked = roamer.alien.destination;
        for (int i = 0; i < 10; i++)
        {
            Host.Step();
            Assert.Equal(picked, roamer.alien.destination);
        }
    }

    [Fact]
    public void KillRadiusKillsOnlyAChaseAndFollowsTheReachChanger()
    {
        alienHost alien = Creature(1);
        // (1, 20) is 1 from the creature, inside the default kill radius of 1.5, yet no kill may
        // happen without a chase.
        WalkTo(Player, 1, 20);
        Host.Run(0.5f);
        Assert.Equal(0, Count("death blip plays"));

        // Each zone spans y 1.8 to 2.8 and the reach changer spans y 0 to 2, so they overlap when
        // the player stands at the zone's x and z. The tag decides the radius: hiding area 0.5,
        // door obstacle 3, elsewhere 1.5.
        Zone("hiding area", 30, 0).tag = "hiding area";
        Zone("door area", -30, 0).tag = "door navmesh obstacle";
        WalkTo(Player, 30, 0);
        Host.Step();
        Assert.Equal(alien.killRadius_hidearea, alien.killRadiusTrue);
        WalkTo(Player, -30, 0);
        Host.Step();
        Assert.Equal(alien.killRadius_doornavmesh, alien.killRadiusTrue);
        WalkTo(Player, 0, -20);
        Host.Step();
        Assert.Equal(alien.killRadius_default, alien.killRadiusTrue);

        // A forced chase over 10 s must end in exactly one death blip, not one per frame.
        alien.goToChaseState();
        Host.Run(10);
        Assert.Equal(1, Count("death blip plays"));
    }

    [Fact]
    public void HidingUnseenStopsTheChaseAndTheKillTriggerStartsTheKillRun()
    {
        alienHost alien = Creature(1);
        // The hiding spot sits at the origin, inside the cone, so the player is both spotted and
        // hidden there.
        hidingspot spot = Zone("locker", 0, 0).AddComponent<hidingspot>();
        (spot.alienScript, spot.player) = (alien, Player);
        timeToKillPlayer trigger = Zone("kill trigger", 0, 14).AddComponent<timeToKillPlayer>();
        trigger.alienScript = alien;
        newHeadRotation head = alien.alienHeadTrue.AddComponent<newHeadRotation>();
        (head.alienHostScript, head.delay, head.Speed) = (alien, 0.2f, 5);
        alien.enableAlien();
        WalkTo(Player, 0, 0);
        Host.Run(1);
        Assert.True(alien.playerHidden && alien.playerSpotted && !alien.chasingplayer);
        // The head is expected to turn toward the creature's waypoint, with its forward vector
        // within 0.1 of that direction.
        Vector3 toWaypoint = alien.waypointTrue.transform.position - head.transform.position;
        Assert.True(Vector3.Distance(head.transform.forward, toWaypoint.normalized) < 0.1f);

        // Moving the kill trigger to 1 above the creature must switch it to the kill run at the
        // kill speed of 8 and hide the trigger.
        trigger.transform.position = alien.transform.position + new Vector3(0, 1, 0);
        Host.Run(0.1f);
        Assert.True(alien.killingplayer && !alien.idling && !alien.chasingplayer);
        Assert.Equal(alien.speed_killingplayer, alien.alien.speed);
        Assert.False(trigger.gameObject.activeSelf);
    }

    [Fact]
    public void ChasingCreatureBreaksAShutNormalDoor()
    {
        alienHost alien = Creature(1);
        WalkTo(Player, 0, 0);
        // A shut door with breaching enabled at z 8 stands between the creature at z 20 and the
        // player at the origin.
        doorManager door = Door("door", 0, 8, false, true);
        doorBreach breach = door.GetComponent<doorBreach>();
        (breach.alienScript, breach.doorHealth, breach.doorBreachRadius) = (alien, 3, 3);
        breach.sound_breaking = new AudioClip { name = "breaking" };
        breach.sound_break = new AudioClip { name = "break" };
        Host.Step();
        alien.goToChaseState();
        Host.Run(3);
        // After 3 s the creature waits between z 8 and 9 with health 3 worn down to 1 or 2. 1.2 s
        // more must break the door.
        Assert.InRange(breach.doorHealth, 1, 2);
        Assert.InRange(alien.transform.position.z, 8, 9);
        Host.Run(1.2f);
        Assert.True(breach.doorBroken);
        // A broken door hides the normal halves, disables the navmesh obstacle and frees a loose
        // half with a push. After that the creature passes below z 7.
        Assert.False(breach.door_normal1.activeSelf || breach.door_normal2.activeSelf || breach.aiObstacle.enabled);
        Assert.True(breach.door_breakable1.activeSelf && !breach.door_rb1.isKinematic && breach.door_rb1.velocity.magnitude > 0);
        Assert.Equal(1, Count("door breach speaker plays break once"));
        Host.Run(2);
        Assert.True(alien.transform.position.z < 7);
    }

    [Fact]
    public void OpenDoorsAreNotDrainedAndReinforcedDoorsAreOnlyChecked()
    {
        alienHost alien = Creature(1);
        // An open door and a reinforced shut door at x 20, each with breaching enabled and health
        // 3.
        doorManager open = Door("open door", 0, 8, true, true);
        doorManager reinforced = Door("reinforced door", 20, 8, false, true);
        foreach (doorManager door in new[] { open, reinforced })
        {
            doorBreach breach = door.GetComponent<doorBreach>();
            (breach.alienScript, breach.doorHealth, breach.doorBreachRadius) = (alien, 3, 3);
            breach.sound_banging = new AudioClip { name = "bang" };
        }
        reinforced.GetComponent<doorBreach>().doorReinforced = true;
        WalkTo(Player, 0, 0);
        alien.goToChaseState();
        Host.Run(1.5f);
        // Running past the open door must leave its health untouched.
        Assert.Equal(3, open.GetComponent<doorBreach>().doorHealth);

        // The creature is placed behind the reinforced door at (20, 8), with the player on the far
        // side.
        alien.transform.position = new Vector3(20, 0, 20);
        WalkTo(Player, 20, -2);
        Host.Run(3.5f);
        // A reinforced door gets one bang and is marked checked only after the longer wait, and
        // its health never drops.
        Assert.Equal(1, Count("reinforced door breach speaker plays bang once"));
        Assert.False(reinforced.GetComponent<doorBreach>().doorChecked);
        Host.Run(1.5f);
        Assert.True(reinforced.GetComponent<doorBreach>().doorChecked);
        Assert.Equal(3, reinforced.GetComponent<doorBreach>().doorHealth);
    }

    [Fact]
    public void DeathShowsTheScareThenTheScreenAndFReloadsTheScene()
    {
        // The scene builder runs Creature with room 4, so the death below must save 4 as the
        // active level.
        Host.RegisterScene("main", () => Creature(4));
        Host.Load("main");
        Host.Step();
        // F and Escape while alive must not reload the scene.
        Tap(KeyCode.F);
        Tap(KeyCode.Escape);
        Assert.Equal(1, Count("scene main loaded"));

        GameObject.Find("death").GetComponent<death>().killPlayer();
        optionsManager options = Player.GetComponent<optionsManager>();
        Assert.False(options.inOptions || options.playCanUseOptions || options.optionsCanvasParent.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("active level"));
        // Death moves the player to the death location at (100, 0, 100).
        Assert.Equal(new Vector3(100, 0, 100), Player.transform.position);
        Assert.True(GameObject.Find("scare image").activeSelf);
        Host.Run(0.3f);
        // GameObject.Find returns null for inactive objects. So the screen is still hidden at 0.3
        // s, and by 0.4 s the scare image is gone and the screen shows.
        Assert.Null(GameObject.Find("death screen"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("scare image"));
        Assert.NotNull(GameObject.Find("death screen"));

        // F on the death screen loads the scene again.
        Tap(KeyCode.F);
        Assert.Equal(2, Count("scene main loaded"));
    }
}
