using UnityEngine;

/// <summary>
/// Moves the camera between the standing and crouching anchor objects and resizes the
/// CharacterController to match. The head check stops the player from starting or ending a crouch
/// under an obstacle.
/// </summary>
public class crouching : MonoBehaviour
{
    public CharacterController controller;
    public PlayerMovement playerMovementScript;
    public headCheck headCheckScript;
    public Camera playerCamera;

    public Vector3 standingPosition;
    public Vector3 crouchPosition;
    public Vector3 currentPosition;

    public float standing_height = 2.5f;
    public float standing_center = 0.28f;

    public float crouching_height = 1.53f;
    public float crouching_center = -0.22f;

    public GameObject standingPositionObject;
    public GameObject crouchPositionObject;

    public float distanceBetween_standing;
    public float distanceBetween_crouching;

    public float crouchDuration = 3;
    public float standDuration = 6;

    public float elapsedTime;
    public float percentageComplete;

    public bool crouchHeldDown;
    public bool crouchKeyDown;
    public bool playerCrouching;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Check how close the player is from the crouchposition and the standposition
        distanceBetween_standing = Vector3.Distance(playerCamera.transform.position, standingPosition);
        // These distances use the anchor positions from the previous frame, because the anchors
        // are refreshed further down.
        distanceBetween_crouching = Vector3.Distance(playerCamera.transform.position, crouchPosition);

        // Toggle between heights
        if (crouchHeldDown == false)
        {
            controller.height = standing_height;
            controller.center = new Vector3(controller.center.x, standing_center, controller.center.z);
        }
        // The short collider is only applied once the camera is within 0.01 of the crouch anchor.
        // Because this runs after the standing branch, it wins while both conditions hold.
        if (distanceBetween_crouching < 0.01f)
        {
            controller.height = crouching_height;
            controller.center = new Vector3(controller.center.x, crouching_center, controller.center.z);
        }
        playerCrouching = crouchHeldDown;

        crouchPosition = crouchPositionObject.transform.position;
        standingPosition = standingPositionObject.transform.position;

        // Reset the 'elapsedTime' and 'percentageComplete' values to 0
        if(Input.GetKeyDown(KeyCode.LeftControl) && headCheckScript.isColliding == false)
        {
            elapsedTime = 0;
            percentageComplete = 0;
        }
        
        // If 'crouchHeldDown' is false, lerp to the 'standingPosition'.
        if(crouchHeldDown == false)
        {
            // Lerping from the current position with a growing fraction eases the camera in
            // quickly. For example, at 0.6 s with standDuration 6 the fraction is 0.1.
            elapsedTime = elapsedTime + Time.deltaTime;
            percentageComplete = elapsedTime / standDuration;

            playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, standingPosition, percentageComplete);
        }

        // if the 'headcheck' says 'exited is true' but 'crouchKeyDown' is false --> lerp the camera position back to the standing position!
        if(headCheckScript.exited == true && crouchKeyDown == false)
        {
            // Reset the 'elapsedTime' and 'percentageComplete' values to 0
            elapsedTime = 0;
            // Because the timer was just zeroed, this step lerps by only one frame's fraction.
            percentageComplete = 0; 

            elapsedTime = elapsedTime + Time.deltaTime;
            percentageComplete = elapsedTime / standDuration;

            playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, standingPosition, percentageComplete);

            crouchHeldDown = false;

            headCheckScript.exited = false;
        }

        // This is read at the end of Update, so the head-check branch above sees the previous
        // frame's key state.
        crouchKeyDown = Input.GetKey(KeyCode.LeftControl);  // Only check if the key is held down in the Update function, otherwise it would break


    }

    /// <summary>
    /// The crouch lerp runs in LateUpdate, after Update's stand lerp. While the key is held, the
    /// crouch placement is the one that sticks.
    /// </summary>
    void LateUpdate()
    {
        // To check if the player wants to crouch, the 'LeftControl' button has to be held down
        if (Input.GetKey(KeyCode.LeftControl) && headCheckScript.isColliding == false)
        {
            crouchHeldDown = true;
            elapsedTime = elapsedTime + Time.deltaTime;
            percentageComplete = elapsedTime / crouchDuration;

            // This is an absolute lerp from stand to crouch. With crouchDuration 3 the fraction
            // reaches 1 at 3 s, and larger values stay at the crouch point.
            playerCamera.transform.position = Vector3.Lerp(standingPosition, crouchPosition, percentageComplete);
        }

        // if the player lets go of the key, the crouchheldDown gets set to false, elsapedTime gets reset
        if (Input.GetKeyUp(KeyCode.LeftControl) && headCheckScript.isColliding == false)
        {
            crouchHeldDown = false;
            elapsedTime = 0;
            percentageComplete = 0;
        }
    }
}
