using UnityEngine;

/// <summary>
/// Sits on the "Main Camera". The mouse turns the player's body left and right and pitches the
/// camera up and down, clamped to straight up and straight down.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public Transform playerBody;
    public bool playerCanLookAround = true;
    float xRotation;

    void Update()
    {
        // optionsManager clears playerCanLookAround while its panel is open.
        if (playerCanLookAround)
        {
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            xRotation = Mathf.Clamp(xRotation - mouseY, -90f, 90f);
            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
            playerBody.Rotate(Vector3.up * mouseX);
        }
    }
}
