/*
 * Casts a ray each frame from the camera along its forward direction, up to interactionDistance.
 * The crosshair becomes opaque while the ray hits a collider tagged "interactable" and dims
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class crosshair : MonoBehaviour
{
    public Camera playerCamera;
    public float interactionDistance = 4f;
    public Image crosshairPanel;
    public Color32 crosshairColor;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

       // The colour is applied before this frame's alpha is set below, so an alpha change shows on
       // the next frame.
       crosshairPanel.color = crosshairColor;

        RaycastHit hit;
        if(Physics.Raycast(playerCamera.transform.position,playerCamera.transform.forward,out hit,interactionDistance))
        {
            if(hit.collider.tag == "interactable")
            {
                // Color32 alpha runs from 0 to 255, so 255 is fully opaque and 80 is about one
                // third.
                crosshairColor.a = 255;
            }

            else
            {
                crosshairColor.a = 80;
            }
        }

        else
        {
            crosshairColor.a = 80;
        }

    }

    
}
