/*
 * Drives a NavMeshAgent enemy as a flag-based state machine. idling and chasingidle roam random
 * idle waypoints, chasingplayer follows waypointPlayer, and killingplayer follows it at kill
 * speed. Each Update kills the player inside the current kill radius and picks that radius from
 * reachChanger's triggers. It detects the player through the vision cone plus an unobstructed
 * linecast, or through sprinting within hearing range. In evasion rooms, a lost chase falls back
 * to the last known position and then to idling once a countdown runs out. chaseDuration lowers
 * that countdown, and the public methods switch states from outside Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class alienHost : MonoBehaviour
{
    public levelManager levelManagerScript;
    public death deathScript;
    public reachChanger killRadiusChangerScript;
    public PlayerMovement playerMovementScript;
    public lineofsight lineofsightScript;
    public GameObject player, linecasttransmitter, linecastreceiver;
    public Transform alienPos;
    public NavMeshAgent alien;
    public GameObject alienHeadPuller;
    public GameObject alienHeadPuller_snap;
    public GameObject alienHeadTrue;
    public Animator alienAnimator;
    public float animationModifier;
    public bool alienEnabled;
    public AudioSource speaker_scream;
    public AudioSource speaker_jumpscream;
    public float speakerVol_scream_chase;
    public float speakerVol_scream_idle;
    public float speed_true, speed_idle, speed_chase, speed_killingplayer;
    public Transform waypointPlayer;
    public Transform[] idleWaypoints_active;
    public GameObject waypointTrue;
    public Vector3 lastPlayerPosition;
    public int waypointIndex;
    public float distanceToWaypoint;
    public float distanceRangeTrigger; //the distance at which the alien changes from walk to idle
    public bool idling, chasingplayer, killingplayer, chasingidle;
    public float distanceBetweenPlayer;
    public float killRadiusTrue;
    public float killRadius_default;
    public float killRadius_hidearea;
    public float killRadius_doornavmesh;
    public float hearingRadius;
    public bool justStartedIdling, justStartedChasingIdling;
    public bool playerCasting, playerInRange, playerSpotted, playerHidden;
    public bool evadingChase;
    public bool alienGoingToLastKnownPosition;
    public bool alienGoingToFirstDestination; //goes to levelmanagerscript firstDestinations[] and sets the destination, after reaching destination, sets this variable to false, and starts the enableAlien() function, to start the level.
    /// <summary>
    /// evasionCountdown is the full countdown length. evasionCountdownTrue is the live counter that
    /// chaseDuration lowers by one roughly every second.
    /// </summary>
    public int evasionCountdown, evasionCountdownTrue;
    public bool evasionCountingDown;
    /// <summary>
    /// One-shot flags, so the last known position is recorded, and the countdown started, once per
    /// loss of sight.
    /// </summary>
    public bool evasion_fs, countdown_fs;
    // Start is called before the first frame update
    void Start()
    {
        // With evadingChase true, the chaseDuration loop keeps running. Update decides whether its
        // decrements matter by refilling the counter whenever no countdown is active.
        evadingChase = true;
        StartCoroutine(chaseDuration());
        alienPos = transform;
        // Animation speed tracks agent speed at one third; for example, an agent speed of 6 plays
        // the animator at 2.
        alienAnimator.speed = alien.speed / 3;
        this.chasingplayer = false;
    }

    // Update is called once per frame
    void Update()
    {
        this.waypointTrue.transform.position = this.alien.destination;
        this.distanceBetweenPlayer = Vector3.Distance(player.transform.position, alien.transform.position);
        // Only the chase and kill states are lethal. An idling or roaming alien can come within
        // the radius without killing.
        if (this.distanceBetweenPlayer < killRadiusTrue)
        {
            if (this.chasingplayer)
            {
                this.deathScript.killPlayer();
            }
            if (this.killingplayer)
            {
                this.deathScript.killPlayer();
            }

        }
        //CHANGE KILL RADIUS TO HIDE AREA KILL RADIUS OR DOOR NAVMESH KILL RADIUS
        if (this.killRadiusChangerScript.playerInTrigger_hide)
        {
            killRadiusTrue = killRadius_hidearea;
        }
        if (this.killRadiusChangerScript.playerInTrigger_doorNavMeshObstacle)
        {
            killRadiusTrue = killRadius_doornavmesh;
        }
        // If both triggers are active, the door radius wins because it is assigned last. The
        // radius chosen here is used by the kill check on the next frame.
        if (!this.killRadiusChangerScript.playerInTrigger_doorNavMeshObstacle && !this.killRadiusChangerScript.playerInTrigger_hide)
        {
            killRadiusTrue = killRadius_default;
        }

        bool isRoomWithEvasion = false;
        // Rooms 1 and 3 run no countdown and no last-known-position fallback. Every other room
        // index uses the evasion logic below.
        if(levelManagerScript.activeRoom == 1 || levelManagerScript.activeRoom == 3)
        {
            isRoomWithEvasion = false;
        }
        else
        {
            isRoomWithEvasion = true;
        }

        if (isRoomWithEvasion)
        {
            // On the first frame of a chase without sight, the alien records where the player is
            // right now and heads there instead of following waypointPlayer.
            if ((chasingplayer) && !playerSpotted && !evasion_fs)
            {
                lastPlayerPosition = player.transform.position;
                alien.destination = lastPlayerPosition;
                alienGoingToLastKnownPosition = true;
                evasion_fs = true;
            }
            if((chasingplayer) && !playerSpotted && !countdown_fs)
            {
                evasionCountdownTrue = evasionCountdown;
                evasionCountingDown = true;
                countdown_fs = true;
            }
            // A fresh sighting refills the counter and re-arms countdown_fs, so the next loss of
            // sight starts a full countdown again.
            if(playerSpotted && !playerHidden)
            {
                evasionCountdownTrue = evasionCountdown;
                countdown_fs = false;
            }
            // While no countdown is active, the counter is pinned at full, so chaseDuration's
            // decrements only count while evasionCountingDown is set.
            if (!evasionCountingDown)
            {
                evasionCountdownTrue = evasionCountdown;
            }
            // Example: with evasionCountdown 10, the chase is dropped for idling about ten seconds
            // after sight is lost, unless the player is spotted in between.
            if(evasionCountdownTrue == 0)
            {
                evasionCountingDown = false;
                chasingplayer = false;
                chasingidle = false;
                idling = true;
                justStartedIdling = true;
                alienGoingToLastKnownPosition = false;
                countdown_fs = false;
            }
        }

        
        // Coming within 4 units of the last known position ends the detour. Without sight the
        // alien roams idle waypoints at chase speed; with sight it resumes the direct chase.
        if (alienGoingToLastKnownPosition && (Vector3.Distance(alien.transform.position, lastPlayerPosition) < 4))
        {
            if (!playerSpotted)
            {
                chasingplayer = false;
                chasingidle = true;
                alienGoingToLastKnownPosition = false;
                evasion_fs = false;
            }
            else if (playerSpotted)
            {
                chasingplayer = true;
                alienGoingToLastKnownPosition = false;
                evasion_fs = false;
            }
        }
        // Spotting the player mid-detour cancels it, so the chase branch further down targets
        // waypointPlayer again.
        if(alienGoingToLastKnownPosition && playerSpotted)
        {
            alienGoingToLastKnownPosition = false;
            evasion_fs = false;
        }
        //CODE TO MAKE CHASINGIDLE PROPERLY ROAM LEVEL *USING IDLING WAYPOINTS OFCOURSE*
        if (chasingidle)
        {
            speaker_scream.volume = speakerVol_scream_chase;
            if (this.justStartedChasingIdling)
            {
                // Integer Random.Range excludes the upper bound, so any index of
                // idleWaypoints_active can be chosen. The array must not be empty.
                waypointIndex = Random.Range(0, idleWaypoints_active.Length);
                this.alien.destination = idleWaypoints_active[waypointIndex].position;
                justStartedChasingIdling = false;
            }
            // distanceToWaypoint holds last frame's value, computed at the end of Update, so a new
            // waypoint is picked one frame after coming within 0.5 units.
            if (!this.justStartedChasingIdling && distanceToWaypoint < 0.5f)
            {
                waypointIndex = Random.Range(0, idleWaypoints_active.Length);
                this.alien.destination = idleWaypoints_active[waypointIndex].position;
            }
        }
        //DETECT IF PLAYER IS IN PLAYER CASTING
        RaycastHit linecastPlayerTrigger;
        // playerCasting is true only when the first thing the line hits is the player object. If
        // the line hits nothing, the previous value stays.
        if (Physics.Linecast(linecasttransmitter.transform.position, player.transform.position, out linecastPlayerTrigger))
        {
            playerCasting = linecastPlayerTrigger.collider.gameObject == player ? true : false;
        }

        //DETECT IF PLAYER IS IN CONE OF VISION
        playerInRange = lineofsightScript.playerInCone;
        // Being spotted needs both the vision cone and an unobstructed line.
        playerSpotted = playerInRange && playerCasting;
        //DETECT IF PLAYER IS SPRINTING WITHIN HEARING RADIUS
        if (this.distanceBetweenPlayer < this.hearingRadius && this.playerCasting && this.playerMovementScript.playerSprinting)
        {
            goToChaseState();
        }
        // Clearing alienEnabled stops only this roaming branch.
        if (idling && alienEnabled)
        {
            speaker_scream.volume = speakerVol_scream_idle;
            if (this.justStartedIdling)
            {
                waypointIndex = Random.Range(0, idleWaypoints_active.Length);
                this.alien.destination = idleWaypoints_active[waypointIndex].position;
                justStartedIdling = false;
            }
            if (!this.justStartedIdling && distanceToWaypoint < 0.5f)
            {
                waypointIndex = Random.Range(0, idleWaypoints_active.Length);
                this.alien.destination = idleWaypoints_active[waypointIndex].position;
            }
        }
        // On reaching this room's first destination, the alien switches to idling through
        // enableAlien.
        if(alienGoingToFirstDestination && Vector3.Distance(this.alien.transform.position, levelManagerScript.firstDestinations[levelManagerScript.activeRoom].position) < 0.5f)
        {
            enableAlien();
            alienGoingToFirstDestination = false;
        }

        // A hidden player is not chased, even when inside the cone with a clear line.
        if (playerSpotted && !playerHidden)
        {
            goToChaseState();
        }
        if (chasingplayer && !alienGoingToLastKnownPosition)
        {
            speaker_scream.volume = speakerVol_scream_chase;
            this.alien.destination = waypointPlayer.position;
        }
        else  if (chasingplayer && alienGoingToLastKnownPosition)
        {
            // While detouring, the destination stays at the last known position; only the scream
            // volume is set.
            speaker_scream.volume = speakerVol_scream_chase;
        }

        if (killingplayer)
        {
            this.alien.destination = waypointPlayer.position;
        }



        //BULK SPEED CHANGE (distanceToWaypoint is checked further below)
        this.alien.speed = speed_true;
        if (idling)
        {
            speed_true = speed_idle;
        }
        if (chasingplayer)
        {
            speed_true = speed_chase;
        }
        if (chasingidle)
        {
            speed_true = speed_chase;
        }
        if (killingplayer)
        {
            speed_true = speed_killingplayer;
        }

        //BULK ANIMATION CHANGE
        if (distanceToWaypoint < distanceRangeTrigger)
        {
            alienAnimator.SetBool("goingIdle", true);
            alienAnimator.SetBool("exitIdle", false);
        }
        else 
        {
            alienAnimator.SetBool("goingIdle", false);
            alienAnimator.SetBool("exitIdle", true);
        }

        //BULK LOOKAT
        this.alienHeadPuller_snap.transform.LookAt(this.alien.destination);
        if (chasingplayer)
        {
            alienHeadTrue.transform.localRotation = Quaternion.Euler(alienHeadTrue.transform.localRotation.eulerAngles.x, alienHeadPuller_snap.transform.localRotation.eulerAngles.y, alienHeadTrue.transform.localRotation.eulerAngles.z);
        }
        else
        {
            alienHeadTrue.transform.localRotation = Quaternion.Euler(alienHeadTrue.transform.localRotation.eulerAngles.x, alienHeadPuller.transform.localRotation.eulerAngles.y, alienHeadTrue.transform.localRotation.eulerAngles.z);
        }

        //BULK DISTANCE CHECK FOR *ANYTHING*
        this.distanceToWaypoint = Vector3.Distance(this.alienPos.position, this.alien.destination);

        //ANIMATION SPEED UP / SLOW DOWN
        alienAnimator.speed = alien.speed / 3;
    }
    public void disableAlien()
    {
        this.alienEnabled = false;
        // Setting the destination to the agent's own position halts it in place, and the state
        // flags are left unchanged.
        this.alien.destination = this.alien.transform.position;
        speaker_scream.minDistance = 0f;
    }
    public void enableAlien()
    {
        // Resets into a fresh idle roam; justStartedIdling makes the next Update pick a random
        // waypoint. The scream's minDistance is restored only when the level manager marks the
        // alien as audible.
        this.killingplayer = false;
        this.alienEnabled = true;
        chasingidle = false;
        chasingplayer = false;
        idling = true;
        justStartedIdling = true;
        if (levelManagerScript.alienHasSound_active)
        {
            speaker_scream.minDistance = 1f;
        }
    }
    public void enableAlien_firstDestination()
    {
        this.alienEnabled = true;
        chasingidle = false;
        chasingplayer = false;
        idling = false;
        justStartedIdling = false;
        // The destination is indexed by the active room, so firstDestinations needs an entry for
        // that room. Idling stays off until arrival.
        this.alien.destination = levelManagerScript.firstDestinations[levelManagerScript.activeRoom].position;
        alienGoingToFirstDestination = true;
        if (levelManagerScript.alienHasSound_active)
        {
            speaker_scream.minDistance = 1f;
        }
    }
    public void goToChaseState()
    {
        // Ignored once killingplayer is set, so a kill in progress cannot turn back into a chase.
        if (!killingplayer)
        {
            chasingplayer = true;
            idling = false;
            this.alienGoingToLastKnownPosition = false;
            evasion_fs = false;
            // In room 1, the scream range is restored whether or not alienHasSound_active is set.
            if (levelManagerScript.activeRoom == 1)
            {
                speaker_scream.minDistance = 1f;
            }
        }
    }
    public void killingPlayer()
    {
        // The kill state is exclusive: every other movement flag is cleared.
        chasingplayer = false;
        idling = false;
        chasingidle = false;
        killingplayer = true;
    }

    //COROUTINES
    public IEnumerator chaseDuration()
    {
        // Lowers the live counter about once per second for as long as evadingChase stays true.
        // The extra yield adds one frame to each step.
        while (evadingChase)
        {
            yield return new WaitForSeconds(1);
            evasionCountdownTrue--;
            yield return null;
        }
        yield return null;
    }
}
