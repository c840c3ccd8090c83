/*
 * Builds a creature with Creature and fills its level manager with Level: seven rooms laid out
 * every 10 units along x. It then checks the saved-room start, the entrance triggers, the ordered
 * room completion chain and the jammed door. Rooms turns a set of room numbers into the
 * seven-entry bool arrays the level manager takes per room. Looped tests call Host.Reset before
 * each case, so each room runs in a fresh world.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 14: rooms, entrances, completion and the jammed door.
/// </summary>
public class RoomTests : EngineTest
{
    /// <summary>
    /// Fills the creature's level manager for rooms 0 to 6: room r spawns the player at
    /// (10r, 0, -40) and the creature at (10r, 0, 40), with one waypoint of its own.
    /// </summary>
    static levelManager Level(alienHost alien, bool[] roaming, bool[] entrance, bool[] chase)
    {
        levelManager level = alien.levelManagerScript;
        level.enabled = true;
        (level.alien, level.player, level.agentAI, level.alienHostScript) = (alien.gameObject, alien.player, alien.alien, alien);
        (level.alienRoaming, level.alienHasEntrance, level.alienChasingAfterEntrance, level.alienHasSound) = (roaming, entrance, chase, new bool[7]);
        // Makes one marker per room at x = 10r and the given z. For example, room 3 gets (30, 0,
        // z).
        Transform[] Points(string kind, float z) => Enumerable.Range(0, 7).Select(r => Scenes.Make(kind + r, null, 10 * r, 0, z).transform).ToArray();
        level.playerSpawnLocations = Points("player spawn ", -40);
        level.spawnLocations = Points("alien spawn ", 40);
        level.firstDestinations = Points("first destination ", 30);
        for (int r = 0; r < 7; r++)
        {
            // The idle waypoint arrays are separate fields named by room number, so they are set
            // by name through reflection.
            typeof(levelManager).GetField("idleWaypoints_room" + r).SetValue(level, new[] { Scenes.Make("waypoint " + r, null, 10 * r, 0, 50).transform });
        }
        level.playerSpawn_room3 = level.playerSpawnLocations[3].gameObject;
        level.cp_room3_start = Scenes.Make("room 3 start", null, 30, 0, -45).transform;
        level.cp_room3_end = Scenes.Make("room 3 end", null, 30, 0, 10).transform;
        // Where the creature is parked when the active room does not spawn it.
        level.disable_spawnpoint = Scenes.Make("parking", null, -100, 0, -100);
        level.blowtorchObject = Scenes.Make("blowtorch");
        return level;
    }

    /// <summary>
    /// Marks the listed rooms: Rooms(2) gives true only at index 2, and Rooms() gives all false.
    /// </summary>
    static bool[] Rooms(params int[] set) => Enumerable.Range(0, 7).Select(set.Contains).ToArray();

    [Fact]
    public void StartSpawnsTheSavedRoomAndPlacesTheCreature()
    {
        foreach (int room in new[] { 2, 3 })
        {
            Host.Reset();
            PlayerPrefs.SetInt("active level", room);
            PlayerPrefs.SetInt("player reached room 3 checkpoint", room == 3 ? 1 : 0);
            alienHost alien = Creature(0);
            levelManager level = Level(alien, Rooms(2), Rooms(), Rooms());
            Host.Step();
            // Room 3 with its checkpoint flag set starts at cp_room3_end (30, 0, 10). Room 2
            // starts at its player spawn (20, 0, -40).
            Vector3 spawn = room == 3 ? new Vector3(30, 0, 10) : new Vector3(20, 0, -40);
            Assert.Equal(spawn, alien.player.transform.position);
            Assert.Equal(room, level.activeRoom);
            Assert.Equal(room == 2, level.alienRoaming_active);
            // Room 2 roams, so the creature goes to its spawn with room 2's waypoints. Room 3 does
            // not roam, so the creature is parked at (-100, 0, -100).
            Assert.Equal(room == 2 ? new Vector3(20, 0, 40) : new Vector3(-100, 0, -100), alien.transform.position);
            Assert.Equal(room == 2, alien.idleWaypoints_active == level.idleWaypoints_room2);
            // The blowtorch object is hidden only when starting in room 3.
            Assert.Equal(room != 3, level.blowtorchObject.activeSelf);
            // In both rooms, the creature stays disabled at start.
            Assert.False(alien.alienEnabled);
        }
    }

    [Fact]
    public void EntranceLetsTheCreatureInAsTheRoomSays()
    {
        foreach (int room in new[] { 1, 2, 3, 4 })
        {
            Host.Reset();
            PlayerPrefs.SetInt("active level", room);
            alienHost alien = Creature(room);
            // Every room roams. Only room 2 has an entrance, and only room 4 chases after its
            // entrance.
            Level(alien, Rooms(1, 2, 3, 4), Rooms(2), Rooms(4));
            doorManager door = Door("room door", 0, 90);
            Zone("entrance", 60, 60).AddComponent<enterTrigger_collision>().room3_doorScript = door;
            // The call button sits 3 units ahead of the room's player spawn, in reach from where
            // the player starts.
            Box("call button", 10 * room, 1.8f, -37).AddComponent<enterTrigger_interaction>();
            Host.Run(0.1f);
            Assert.False(alien.alienEnabled);
            // Room 1 is entered by pressing the button. The others are entered by walking into the
            // entrance zone.
            if (room == 1)
            {
                PressEAt(GameObject.Find("call button"));
            }
            else
            {
                WalkTo(alien.player, 60, 60);
            }
            Host.Run(0.1f);
            Assert.True(alien.alienEnabled || alien.chasingplayer);
            // Rooms 1 and 3 idle, room 2 heads to its first destination and room 4 chases. Only
            // room 3 also locks the room door and stores the checkpoint flag.
            Assert.Equal(room == 1 || room == 3, alien.idling);
            Assert.Equal(room == 2, alien.alienGoingToFirstDestination);
            Assert.Equal(room == 4, alien.chasingplayer);
            Assert.Equal(room == 3, door.doorLocked);
            Assert.Equal(room == 3 ? 1 : 0, PlayerPrefs.GetInt("player reached room 3 checkpoint"));
            if (room == 2)
            {
                // After six seconds the first destination has been reached. Leaving and
                // re-entering the zone does not send the creature there again.
                Host.Run(6);
                Assert.True(alien.idling && !alien.alienGoingToFirstDestination);
                WalkTo(alien.player, 60, 50);
                WalkTo(alien.player, 60, 60);
                Assert.False(alien.alienGoingToFirstDestination);
            }
        }
    }

    [Fact]
    public void RoomsCompleteInOrderOnlyWhenEveryConditionHolds()
    {
        alienHost alien = Creature(0);
        levelManager level = Level(alien, Rooms(), Rooms(), Rooms());
        GameObject player = alien.player;
        Head(player);
        // The creature object is switched off, so only fields set by the test, such as
        // playerCasting, affect completion.
        alien.gameObject.SetActive(false);
        linearManager chain = Scenes.Make("room chain").AddComponent<linearManager>();
        (chain.alienScript, chain.levelManagerScript) = (alien, level);
        chain.keycardScript = Keycards();
        // Sets a room field by name. The null-conditional skips any name the chain type does not
        // declare.
        void Set(string field, object value) => typeof(linearManager).GetField(field)?.SetValue(chain, value);
        doorManager[] doors = new doorManager[6];
        for (int r = 0; r <= 5; r++)
        {
            Set($"room{r}_completionChecker", Zone("checker " + r, 10 * r, 60).AddComponent<completionChecker>());
            if (r > 0)
            {
                doors[r] = Door("end door " + r, 10 * r, 70);
                Set($"room{r}_doorEnd", doors[r]);
                Set($"room{r}_doorEndBreach", doors[r].GetComponent<doorBreach>());
                musicPlayer music = Zone("music " + r, 10 * r, 300).AddComponent<musicPlayer>();
                music.speakerAnimator = music.gameObject.AddComponent<Animator>();
                Set($"room{r}_musicplayer", music);
                Set($"room{r}_completionDoorCloser", Zone("closer " + r, 10 * r, 200).AddComponent<completionChecker>());
            }
        }
        Host.Step();
        // Room 0's checker alone advances the chain to room 1.
        WalkTo(player, 0, 60);
        Assert.Equal(1, level.activeRoom);

        WalkTo(player, 10, 60);
        // Room 1 advances only when its end door is closed, the breach is checked and the creature
        // is not casting at the player. Each condition is withheld in turn.
        doors[1].closeDoor();
        Host.Run(2.1f);
        Assert.Equal(1, level.activeRoom);
        doors[1].GetComponent<doorBreach>().doorChecked = true;
        alien.playerCasting = true;
        Host.Step();
        Assert.Equal(1, level.activeRoom);
        alien.playerCasting = false;
        Host.Step();
        Assert.Equal(2, level.activeRoom);
        // Completing a room locks its end door with the asserted combination and fades its music
        // out.
        Assert.True(doors[1].doorLocked);
        Assert.Equal(493584, doors[1].doorCombination);
        Assert.True(GameObject.Find("music 1").GetComponent<Animator>().GetBool("fadeOut"));

        foreach (int r in new[] { 2, 3, 4, 5 })
        {
            doors[r].closeDoor();
            doors[r].GetComponent<doorBreach>().doorChecked = true;
            Host.Run(2.1f);
            WalkTo(player, 10 * r, 60);
            // Room 4 also needs keycard 1234. It stays at 4 until the card is held.
            if (r == 4)
            {
                Host.Run(1);
                Assert.Equal(4, level.activeRoom);
                chain.keycardScript.playerHeldKeycard = 1234;
                Host.Step();
            }
            Assert.Equal(r + 1, level.activeRoom);
            // Room 3's end door takes a different combination from the others.
            Assert.Equal(r == 3 ? 5401382 : 3, doors[r].doorCombination);
            Assert.True(doors[r].doorLocked && GameObject.Find("music " + r).GetComponent<Animator>().GetBool("fadeOut"));
        }
    }

    [Fact]
    public void RotationFixerJamsItsDoorAndTurnsTheCreature()
    {
        alienHost alien = Creature(2);
        rotationFixer fixer = Zone("jam zone", 30, 0).AddComponent<rotationFixer>();
        (fixer.alien, fixer.doorManagerScript) = (alien.gameObject, Door("jammed door", 0, 10));
        fixer.doorMonologue = Box("jammed sign", 5, 1.8f, 10).AddComponent<monologuebranch>();
        Scenes.Monologue();
        Host.Step();
        // Entering the zone shuts and locks the door with the asserted combination and gives its
        // sign the jammed line. It also sets the creature's yaw to 201.941 and deactivates the
        // zone.
        WalkTo(alien.player, 30, 0);
        Host.Run(2.1f);
        Assert.False(fixer.doorManagerScript.doors_open);
        Assert.True(fixer.doorManagerScript.doorLocked);
        Assert.Equal(40042, fixer.doorManagerScript.doorCombination);
        Assert.Equal("It's jammed.", fixer.doorMonologue.monologueActiveText);
        Assert.Equal(201.941f, alien.transform.rotation.eulerAngles.y, 2);
        Assert.False(fixer.gameObject.activeSelf);
    }
}
