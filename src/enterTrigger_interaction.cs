/*
 * Sends the same alien-entry signal as the collision trigger, but only when the player looks at
 * this object within interactionDistance and presses E.
 */
using UnityEngine;

public class enterTrigger_interaction : MonoBehaviour
{
    public Camera playerCamera;
    public float interactionDistance = 4;
    public GameObject levelManagerHolder;
    public levelManager levelManagerScript;

    void Start()
    {
        playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        levelManagerHolder = GameObject.Find("level manager");
        levelManagerScript = levelManagerHolder.GetComponent<levelManager>();
    }

    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, interactionDistance))
        {
            if (Input.GetKeyDown("e"))
            {
                // The key counts only when the ray's first hit is this object itself.
                if(hit.collider.gameObject == gameObject)
                {
                    levelManagerScript.alienEntered = true;
                    // Disabling the component stops Update, so the signal is sent once, while the
                    // object stays visible.
                    gameObject.GetComponent<enterTrigger_interaction>().enabled = false;
                }
            }
        }  
    }
}
