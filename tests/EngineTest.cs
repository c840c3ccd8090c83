using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a reset engine: no objects, time 0, no input, no saved values.
/// </summary>
public abstract class EngineTest : System.IDisposable
{
    protected EngineTest()
    {
        Host.Reset();
    }

    /// <summary>
    /// No script threw while the test ran.
    /// </summary>
    public void Dispose()
    {
        Assert.Equal(0, Count("exception in"));
    }

    protected static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
        Host.Release(key);
    }

    /// <summary>
    /// Turns the player toward the target (MouseLook keeps the camera level) and presses E.
    /// </summary>
    protected static void PressEAt(GameObject target)
    {
        Transform camera = GameObject.Find("Main Camera").transform;
        Vector3 way = target.transform.position - camera.position;
        GameObject.Find("player").transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
        camera.LookAt(target.transform.position);
        Tap(KeyCode.E);
    }

    /// <summary>
    /// The player's "headCheck" trigger, above the controller, on the layer rays pass through.
    /// </summary>
    protected static GameObject Head(GameObject player)
    {
        GameObject head = Box("headCheck", 0, 2.3f, 0, true, player);
        head.layer = 2;
        return head;
    }

    /// <summary>
    /// A trigger zone the head enters when the player stands at x, z; its mesh is hidden at Start.
    /// </summary>
    protected static GameObject Zone(string name, float x, float z)
    {
        GameObject zone = Box(name, x, 2.3f, z, true);
        zone.AddComponent<MeshRenderer>();
        return zone;
    }

    protected static void WalkTo(GameObject player, float x, float z)
    {
        player.transform.position = new Vector3(x, 0, z);
        Host.Step();
    }

    /// <summary>
    /// The one "keycards" index the doors and cards share.
    /// </summary>
    protected static keycardIndex Keycards() => GameObject.Find("keycards")?.GetComponent<keycardIndex>() ?? Scenes.Make("keycards").AddComponent<keycardIndex>();

    protected static int Count(string text) => System.Linq.Enumerable.Count(Host.Log, line => line.Contains(text));

    protected static GameObject Box(string name, float x, float y, float z, bool trigger = false, GameObject parent = null)
    {
        GameObject made = Scenes.Make(name, parent, x, y, z);
        made.AddComponent<BoxCollider>().isTrigger = trigger;
        return made;
    }

    /// <summary>
    /// A door with its nine children in the order doorManager and doorBreach read them: two
    /// buttons, two halves (each holding its reinforced overlay), the navmesh obstacle, the door
    /// speaker, the loose halves, the breach speaker and the line blocker. It faces -z.
    /// </summary>
    protected static doorManager Door(string name, float x, float z, bool open = true, bool breach = false)
    {
        GameObject door = Scenes.Make(name, null, x, 1.8f, z);
        Box(name + " button 1", -1.5f, 0, -0.5f, false, door);
        Box(name + " button 2", 1.5f, 0, -0.5f, false, door);
        for (int i = 1; i <= 2; i++)
        {
            Scenes.Make("reinforced", Scenes.Make("frame", Scenes.Make(name + " half " + i, door)));
        }
        GameObject obstacle = Scenes.Make(name + " obstacle", door);
        obstacle.AddComponent<UnityEngine.AI.NavMeshObstacle>().size = new Vector3(2, 4, 0.5f);
        Scenes.Speaker(name + " speaker", door);
        GameObject loose = Scenes.Make("loose halves", door);
        for (int i = 1; i <= 2; i++)
        {
            GameObject half = Scenes.Make(name + " loose half " + i, loose);
            half.AddComponent<Rigidbody>().isKinematic = true;
            half.SetActive(false);
        }
        Scenes.Speaker(name + " breach speaker", door);
        Box(name + " line blocker", 0, 0, 0, false, door).GetComponent<BoxCollider>().size = new Vector3(2, 4, 0.2f);

        doorManager manager = door.AddComponent<doorManager>();
        manager.doors_open = open;
        manager.playerCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
        manager.keyCardIndexScript = Keycards();
        manager.speaker_standalone = Scenes.Speaker(name + " button speaker");
        manager.sound_open = new AudioClip { name = "open" };
        manager.sound_close = new AudioClip { name = "close" };
        manager.sound_button = new AudioClip { name = "click" };
        manager.sound_keycardswipe = new AudioClip { name = "swipe" };
        door.AddComponent<doorBreach>().doorBreachEnabled = breach;
        return manager;
    }

    /// <summary>
    /// The creature at (0, 0, 20) with its agent, scream and head, the player at (0, 0, -20) with
    /// its reach changer, a disabled level manager holding the room, the death script, and the
    /// creature's cone: a fixed trigger around the origin.
    /// </summary>
    protected static alienHost Creature(int room)
    {
        GameObject player = Scenes.Player();
        player.transform.position = new Vector3(0, 0, -20);
        GameObject reach = Box("reach changer", 0, 1, 0, true, player);
        (reach.layer, reach.tag) = (2, "reach changer");
        reach.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        reach.AddComponent<reachChanger>();
        levelManager level = Scenes.Make("level manager").AddComponent<levelManager>();
        level.enabled = false;
        level.activeRoom = room;

        death dying = Scenes.Make("death").AddComponent<death>();
        (dying.player, dying.levelManagerScript) = (player, level);
        dying.alienImage = Scenes.Make("scare image");
        dying.deathScreen = Scenes.Make("death screen");
        dying.alienImage.SetActive(false);
        dying.deathScreen.SetActive(false);
        dying.speaker_deathblip = Scenes.Speaker("death blip");
        dying.speaker_deathbackground = Scenes.Speaker("death background");
        dying.deathLocation = Scenes.Make("death location", null, 100, 0, 100).transform;

        GameObject body = Scenes.Make("alien", null, 0, 0, 20);
        alienHost alien = body.AddComponent<alienHost>();
        alien.alien = body.AddComponent<UnityEngine.AI.NavMeshAgent>();
        alien.alienAnimator = body.AddComponent<Animator>();
        (alien.levelManagerScript, alien.deathScript, alien.player, alien.waypointPlayer) = (level, dying, player, player.transform);
        alien.killRadiusChangerScript = reach.GetComponent<reachChanger>();
        alien.playerMovementScript = player.GetComponent<PlayerMovement>();
        alien.speaker_scream = Scenes.Speaker("scream", body);
        alien.linecasttransmitter = Scenes.Make("eyes", body, 0, 1.5f, 0);
        alien.alienHeadTrue = Scenes.Make("head", body, 0, 2, 0);
        alien.alienHeadPuller = Scenes.Make("head puller", body);
        alien.alienHeadPuller_snap = Scenes.Make("head snap", body);
        alien.waypointTrue = Scenes.Make("alien waypoint");
        alien.idleWaypoints_active = new[] { Scenes.Make("w1", null, 20, 0, 20).transform, Scenes.Make("w2", null, -20, 0, 20).transform, Scenes.Make("w3", null, 0, 0, 35).transform };
        (alien.speed_idle, alien.speed_chase, alien.speed_killingplayer) = (2, 5, 8);
        (alien.killRadius_default, alien.killRadius_hidearea, alien.killRadius_doornavmesh) = (1.5f, 0.5f, 3);
        (alien.hearingRadius, alien.evasionCountdown, alien.distanceRangeTrigger) = (8, 3, 1);
        Box("alien collider", 0, 1, 0, false, body).layer = 2;

        GameObject cone = Box("alien cone", 0, 1, 0, true);
        cone.GetComponent<BoxCollider>().size = new Vector3(8, 4, 8);
        cone.layer = 2;
        alien.lineofsightScript = cone.AddComponent<lineofsight>();
        alien.lineofsightScript.player = player;
        return alien;
    }
}
