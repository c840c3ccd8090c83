/*
 * Sets up the current room at start from PlayerPrefs. It places the room 3 spawn by the checkpoint
 * flag, reads the active level, applies that room's alien settings, then moves the player to the
 * room's spawn. Per-room arrays are indexed by activeRoom. Each frame it writes the "just started"
 * flag that elevatorHost_intro reads. While awaitingEntrance is set, it also watches for the
 * alienEntered signal from the enter triggers and brings the alien in through one of three
 * alienHost calls.
 */
using UnityEngine;
using UnityEngine.AI;

public class levelManager : MonoBehaviour
{
    public GameObject blowtorchObject;
    public GameObject alien;
    public GameObject player;
    public NavMeshAgent agentAI;
    public alienHost alienHostScript;
    bool levelChanged;
    public bool playerIsRespawning;
    public bool awaitingEntrance;
    public bool alienEntered;
    public bool alienEntered_chasing;
    public int activeRoom;
    /// <summary>
    /// Each per-room array needs more entries than activeRoom, or ChangeLevel throws. For example,
    /// room 4 needs length 5.
    /// </summary>
    [Space] public bool[] alienRoaming;
    public bool alienRoaming_active;
    [Space] public bool[] alienHasEntrance;
    public bool alienHasEntrance_active;
    [Space] public bool[] alienHasSound;
    public bool alienHasSound_active;
    [Space] public bool[] alienChasingAfterEntrance;
    public bool alienChasingAfterEntrance_active;
    [Header("ALIEN SPAWN LOCATIONS")] public Transform[] spawnLocations;
    public Transform spawnLocation_active;
    /// <summary>
    /// ChangeLevel picks the active player spawn from this array by room.
    /// </summary>
    [Header("PLAYER SPAWN LOCATIONS")] public Transform[] playerSpawnLocations;
    public Transform playerSpawnLocation_active;
    [Header("PLAYER CHECKPOINTS")] 
    public GameObject playerSpawn_room3;
    public Transform cp_room3_start;
    public Transform cp_room3_end;
    [Header("ALIEN FIRST DESTINATIONS")] public Transform[] firstDestinations;
    [Header("ALIEN IDLE WAYPOINTS")] 
    public Transform[] idleWaypoints_room0;
    public Transform[] idleWaypoints_room1;
    public Transform[] idleWaypoints_room2;
    public Transform[] idleWaypoints_room3;
    public Transform[] idleWaypoints_room4;
    public Transform[] idleWaypoints_room5;
    public Transform[] idleWaypoints_room6;
    [Header("DISABLE ALIEN FIELDS")]
    public Transform[] disable_idlepoint;
    public GameObject disable_spawnpoint;

    public void Start()
    {
        // An unset key reads as 0, so a fresh save uses the start point. enterTrigger_collision
        // writes 1.
        if(PlayerPrefs.GetInt("player reached room 3 checkpoint") == 0){
            playerSpawn_room3.transform.position = cp_room3_start.transform.position;
            playerSpawn_room3.transform.rotation = cp_room3_start.transform.rotation;
        }
        else if(PlayerPrefs.GetInt("player reached room 3 checkpoint") == 1){
            blowtorchObject.SetActive(false);
            playerSpawn_room3.transform.position = cp_room3_end.transform.position;
            playerSpawn_room3.transform.rotation = cp_room3_end.transform.rotation;
        }
        // An unset key gives 0, so a new save starts in room 0. ChangeLevel must run before
        // respawnPlayer, because it sets the spawn that respawnPlayer reads.
        activeRoom = PlayerPrefs.GetInt("active level");
        ChangeLevel();
        respawnPlayer();
    }

    public void Update()
    {
        // This is rewritten every frame, so it always reflects the current room.
        if(activeRoom != 0){
            PlayerPrefs.SetInt("player just started game", 0);
        }
        else{
            PlayerPrefs.SetInt("player just started game", 1);
        }

        // ChangeLevel sets this and nothing here clears it, so the check runs every frame. Each
        // branch resets alienEntered, so one signal causes one action.
        if(awaitingEntrance == true){
            alienEntrance();
        }
    }

    /// <summary>
    /// Branches are tested in order, and only one runs per call. With entrance and chasing both
    /// true, only enableAlien_firstDestination runs. With both false, enableAlien runs. Nothing
    /// happens until alienEntered is true.
    /// </summary>
    public void alienEntrance()
    {
        if(alienHasEntrance_active == false && alienChasingAfterEntrance_active == false && alienEntered == true){
            alienHostScript.enableAlien();
            alienEntered = false;
            alienEntered_chasing = false;
        }
        else if(alienHasEntrance_active == true && alienEntered == true){
            alienHostScript.enableAlien_firstDestination();
            alienEntered = false;
            alienEntered_chasing = false;
        }
        else if(alienChasingAfterEntrance_active == true && alienEntered == true){
            alienHostScript.goToChaseState();
            alienEntered = false;
            alienEntered_chasing = false;
        }
    }

    /// <summary>
    /// This uses the spawn chosen in ChangeLevel, so it must be called after it.
    /// </summary>
    public void respawnPlayer()
    {
        player.transform.position = playerSpawnLocation_active.position;
        player.transform.rotation = playerSpawnLocation_active.rotation;
    }

    public void ChangeLevel()
    {
        // The alien's state flags are reset to idle before the room's settings are applied.
        alienHostScript.speaker_scream.minDistance = 0;
        alienEntered = false;
        alienHostScript.idling = true;
        alienHostScript.chasingplayer = false;
        alienHostScript.chasingidle = false;
        alienHostScript.killingplayer = false;
        alienRoaming_active = alienRoaming[activeRoom];
        alienHasEntrance_active = alienHasEntrance[activeRoom];
        awaitingEntrance = true;
        alienHasSound_active = alienHasSound[activeRoom];
        alienChasingAfterEntrance_active = alienChasingAfterEntrance[activeRoom];
        // In a roaming room, the alien is warped to its room spawn and disabled until an entrance
        // signal. Otherwise it is parked at disable_spawnpoint. Warp moves the agent without
        // pathing.
        if(alienRoaming_active == true){
            spawnLocation_active = spawnLocations[activeRoom];
            agentAI.Warp(spawnLocation_active.position);
            alienHostScript.disableAlien();
        }else{
            agentAI.Warp(disable_spawnpoint.transform.position);
        }
        playerSpawnLocation_active = playerSpawnLocations[activeRoom];
        levelChanged = false;
        if(alienRoaming_active == true){
            // Rooms outside 0–6 hit the default case, leaving the previous waypoints in place.
            switch(activeRoom){
            default:
                break;
            case 0:
                alienHostScript.idleWaypoints_active = idleWaypoints_room0;
                break;
            case 1:
                alienHostScript.idleWaypoints_active = idleWaypoints_room1;
                break;
            case 2:
                alienHostScript.idleWaypoints_active = idleWaypoints_room2;
                break;
            case 3:
                alienHostScript.idleWaypoints_active = idleWaypoints_room3;
                break;
            case 4:
                alienHostScript.idleWaypoints_active = idleWaypoints_room4;
                break;
            case 5:
                alienHostScript.idleWaypoints_active = idleWaypoints_room5;
                break;
            case 6:
                alienHostScript.idleWaypoints_active = idleWaypoints_room6;
                break;
            }
        }else{
            // A non-roaming room leaves the alien disabled at the parked point.
            alienHostScript.disableAlien();
        }
    }
}
