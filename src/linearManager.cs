/*
 * Drives level progression through a fixed chain of rooms 0 to 5. Every frame, Update polls each
 * room's completion method, and each method reads trigger, door and alien state from the
 * referenced components. When a room's conditions hold, it sets levelManagerScript.activeRoom to
 * the next room number and calls ChangeLevel. Rooms 1 and 3 advance in one step, while rooms 2, 4
 * and 5 first lock the end door and stop the music, then advance when the player stands in the
 * completion trigger with the door shut. Each room's completed flag stops its method from acting
 * again, and the _fs flags stop the lock step from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.AI;

    /// <summary>
    /// Every reference is assigned in the Inspector and none is looked up in code, so a missing
    /// reference throws from Update each frame while that room's checks still read it.
    /// </summary>
    public class linearManager : MonoBehaviour
    {
    // - GLOBAL FIELDS | START
    [Header("GLOBAL FIELDS")]
        public alienHost alienScript;
        public levelManager levelManagerScript;
        public keycardIndex keycardScript;
    // - GLOBAL FIELDS | END

    [Header("ROOM 0 FIELDS")]
        public bool room0_completed;
        public completionChecker room0_completionChecker;
        /// <summary>
        /// Set in the same step as room0_completed, so either flag alone blocks the room 0
        /// transition.
        /// </summary>
        public bool room0_fs;
    [Header("ROOM 1 FIELDS")]
        public bool room1_completed;

        public doorManager room1_doorEnd;
        public doorBreach room1_doorEndBreach;

        public completionChecker room1_completionChecker;

        public musicPlayer room1_musicplayer;
    public bool room1_fs;
    [Header("ROOM 2 FIELDS")]
        public bool room2_completed;

        public doorManager room2_doorEnd;
        public doorBreach room2_doorEndBreach;

        public completionChecker room2_completionChecker;
        /// <summary>
        /// Second trigger for room 2: if the end door is still open when the player reaches it, the
        /// door is closed and locked from here.
        /// </summary>
        public completionChecker room2_completionDoorCloser;

        public musicPlayer room2_musicplayer;
    public bool room2_fs;
    [Header("ROOM 3 FIELDS")]
        public bool room3_completed;

        public doorManager room3_doorEnd;
        public doorBreach room3_doorEndBreach;

        public completionChecker room3_completionChecker;

        public musicPlayer room3_musicplayer;
    public bool room3_fs;
    [Header("ROOM 4 FIELDS")]
        public bool room4_completed;

        public doorManager room4_doorEnd;
        public doorBreach room4_doorEndBreach;

        public completionChecker room4_completionChecker;
        public completionChecker room4_completionDoorCloser;

        public musicPlayer room4_musicplayer;
    public bool room4_fs;
    [Header("ROOM 5 FIELDS")]
        public bool room5_completed;

        public doorManager room5_doorEnd;
        public doorBreach room5_doorEndBreach;

        public completionChecker room5_completionChecker;
        public completionChecker room5_completionDoorCloser;

        public musicPlayer room5_musicplayer;
    public bool room5_fs;

    /// <summary>
    /// All six checks run every frame in this order. If one frame satisfies several rooms,
    /// ChangeLevel is called once for each, and the last assignment to activeRoom wins.
    /// </summary>
    void Update()
    {
        Completion_Room0();

        Completion_Room1();
        Completion_Room2();
        Completion_Room3();
        Completion_Room4();
        Completion_Room5();
    }

    public void Completion_Room0()
        {
            // basic checks
            if (!room0_completed
            && room0_completionChecker.playerIsInTrigger == true

            && !room0_fs)
                {
                    // Room 0 needs only the player in its trigger. Entering it sets activeRoom to
                    // 1, calls ChangeLevel, and sets both flags so later frames skip the room.
                    levelManagerScript.activeRoom = 1;
                    levelManagerScript.ChangeLevel();

                room0_completed = true;
                room0_fs = true;
                }
        }
    /// <summary>
    /// Room 1 advances only when the end door is shut, the alien is not casting, the player is in
    /// the completion trigger and the door breach check has passed, all in the same frame.
    /// </summary>
    public void Completion_Room1()
        {
            // basic checks
            if (!room1_completed
            && room1_doorEnd.doors_open == false
            && alienScript.playerCasting == false
            && room1_completionChecker.playerIsInTrigger == true
            && room1_doorEndBreach.doorChecked == true

            && !room1_fs)
                {
                    levelManagerScript.activeRoom = 2;
                    levelManagerScript.ChangeLevel();

                // After the level change, the music fades and the door is locked with a new
                // combination so it stays shut behind the player.
                room1_musicplayer.StopMusic();

                room1_doorEnd.doorLocked = true;
                room1_doorEnd.doorCombination = 493584;

                room1_completed = true;
                room1_fs = true;
                }
        }
    /// <summary>
    /// Room 2 works in two phases: a one-time lock step guarded by room2_fs, then an advance check
    /// guarded only by room2_completed.
    /// </summary>
    public void Completion_Room2()
        {
            // basic checks
            if (!room2_completed)
            {
            // trigger checks
                if (room2_doorEnd.doors_open == false
                && room2_completionChecker.playerIsInTrigger == true
                && !room2_fs)
                {
                    room2_doorEnd.doorLocked = true;
                    room2_doorEnd.doorCombination = 3;
                    room2_musicplayer.StopMusic();
                    room2_fs = true;
                }
                else if (room2_doorEnd.doors_open == true
                && room2_completionDoorCloser.playerIsInTrigger == true
                && !room2_fs)
                {
                    // The player reached the closer trigger with the door open, so the door is
                    // shut before being locked, and advancing waits for a frame where doors_open
                    // reads false.
                    room2_doorEnd.closeDoor();
                    room2_doorEnd.doorLocked = true;
                    room2_doorEnd.doorCombination = 3;
                    room2_musicplayer.StopMusic();
                    room2_fs = true;
                }


            // otherwise...
                if (room2_doorEnd.doors_open == false
                && room2_completionChecker.playerIsInTrigger == true)
                    {
                    // This check has no _fs guard and runs in the same frame as the lock step. If
                    // the door is already shut and the player is in the completion trigger,
                    // locking and advancing happen together, and activeRoom becomes 3.
                    levelManagerScript.activeRoom = 3;
                    levelManagerScript.ChangeLevel();

                    room2_completed = true;
                    }
            }
        }
    /// <summary>
    /// Same rule set as room 1, using room 3's door, breach and trigger; success sets activeRoom to
    /// 4.
    /// </summary>
    public void Completion_Room3()
        {
            // basic checks
            if (!room3_completed
            && room3_doorEnd.doors_open == false
            && alienScript.playerCasting == false
            && room3_completionChecker.playerIsInTrigger == true
            && room3_doorEndBreach.doorChecked == true

            && !room3_fs)
                {
                    levelManagerScript.activeRoom = 4;
                    levelManagerScript.ChangeLevel();

                room3_musicplayer.StopMusic();

                room3_doorEnd.doorLocked = true;
                room3_doorEnd.doorCombination = 5401382;

                room3_completed = true;
                room3_fs = true;
                }                
        }
    /// <summary>
    /// Nothing in room 4 runs, including the lock step, unless the held keycard value is exactly
    /// 1234. After that it follows the same two phases as room 2 and advances to room 5.
    /// </summary>
    public void Completion_Room4()
        {
            // basic checks
            if (!room4_completed
            && keycardScript.playerHeldKeycard == 1234) //special keycard
            {
                print("baba");

            // trigger checks
                if (room4_doorEnd.doors_open == false
                && room4_completionChecker.playerIsInTrigger == true
                && !room4_fs)
                {
                    room4_doorEnd.doorLocked = true;
                    room4_doorEnd.doorCombination = 3;
                    room4_musicplayer.StopMusic();
                    room4_fs = true;
                }
                else if (room4_doorEnd.doors_open == true
                && room4_completionDoorCloser.playerIsInTrigger == true
                && !room4_fs)
                {
                    room4_doorEnd.closeDoor();
                    room4_doorEnd.doorLocked = true;
                    room4_doorEnd.doorCombination = 3;
                    room4_musicplayer.StopMusic();
                    room4_fs = true;
                }


            // otherwise...
                if (room4_doorEnd.doors_open == false
                && room4_completionChecker.playerIsInTrigger == true)
                    {
                    levelManagerScript.activeRoom = 5;
                    levelManagerScript.ChangeLevel();

                    room4_completed = true;
                    }
            }
        }
    /// <summary>
    /// Same two-phase flow as room 2, using room 5's components; completion sets activeRoom to 6.
    /// </summary>
    public void Completion_Room5()
        {
            // basic checks
            if (!room5_completed)
            {
            // trigger checks
                if (room5_doorEnd.doors_open == false
                && room5_completionChecker.playerIsInTrigger == true
                && !room5_fs)
                {
                    room5_doorEnd.doorLocked = true;
                    room5_doorEnd.doorCombination = 3;
                    room5_musicplayer.StopMusic();
                    room5_fs = true;
                }
                else if (room5_doorEnd.doors_open == true
                && room5_completionDoorCloser.playerIsInTrigger == true
                && !room5_fs)
                {
                    room5_doorEnd.closeDoor();
                    room5_doorEnd.doorLocked = true;
                    room5_doorEnd.doorCombination = 3;
                    room5_musicplayer.StopMusic();
                    room5_fs = true;
                }


            // otherwise...
                if (room5_doorEnd.doors_open == false
                && room5_completionChecker.playerIsInTrigger == true)
                    {
                    levelManagerScript.activeRoom = 6;
                    levelManagerScript.ChangeLevel();

                    room5_completed = true;
                    }
            }
        }

    }
