/*
 * Invisible trigger volume. When the player first enters, it tells the level manager the alien may
 * enter. In room 3 it also saves a checkpoint and locks that room's door.
 */
using UnityEngine;

public class enterTrigger_collision : MonoBehaviour
{
    public doorManager room3_doorScript;
    public MeshRenderer trigRenderer;
    public GameObject player;
    public GameObject levelManagerHolder;
    public levelManager levelManagerScript;

    void Start()
    {
        // Only the mesh is hidden; the collider still fires.
        trigRenderer = gameObject.GetComponent<MeshRenderer>();
        trigRenderer.enabled = false;
        player = GameObject.Find("player");
        levelManagerHolder = GameObject.Find("level manager");
        levelManagerScript = levelManagerHolder.GetComponent<levelManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            if (levelManagerScript.activeRoom == 3){
                // levelManager.Start reads this flag, moving the room 3 spawn to its end point and
                // hiding the blowtorch.
                PlayerPrefs.SetInt("player reached room 3 checkpoint", 1);
                room3_doorScript.doorLocked = true;
                room3_doorScript.doorCombination = 342054023;
            }
            levelManagerScript.alienEntered = true;
            // Deactivating the object makes the trigger fire only once.
            gameObject.SetActive(false);
        }
    }
}
