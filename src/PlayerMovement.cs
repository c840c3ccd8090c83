using UnityEngine;

/// <summary>
/// Moves the player's CharacterController along its facing with the "Horizontal" and "Vertical"
/// axes. Holding LeftShift while moving sprints.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;
    public float speed = 4f;
    public float sprintSpeed = 7f;
    public bool playerSprinting;

    void Start()
    {
        controller = gameObject.GetComponent<CharacterController>();
    }

    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        Vector3 move = transform.right * x + transform.forward * z;

        // Sprinting only counts while the player is actually moving.
        playerSprinting = Input.GetKey(KeyCode.LeftShift) && move.magnitude > 0;
        float currentSpeed = playerSprinting ? sprintSpeed : speed;

        controller.Move(move * currentSpeed * Time.deltaTime);
    }
}
