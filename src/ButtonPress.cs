/*
 * Casts a ray from PlayerCamera along its forward axis every frame. CanPressButton stays true only
 * while the first collider hit within RayCastDistance carries the tag "button".
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour
{
   public float RayCastDistance;
   public Camera PlayerCamera;
   private bool CanPressButton;
   // Start is called before the first frame update
   void Start()
   {
       
   }

   // Update is called once per frame
   void Update()
   {
       RaycastHit hit; 

       bool DidRayCastHit = Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, RayCastDistance);

       if(DidRayCastHit)
       {
           string TagName = hit.collider.tag;

           if(TagName == "button")
           {
               CanPressButton = true;
           }else 
           {
               CanPressButton = false;
           }
       }else if(CanPressButton == true) 
        {
           // A miss also clears the flag, so turning away from a button cannot leave it pressable.
           CanPressButton = false;
       }

       bool PressInput = Input.GetButtonDown("Fire1");

       if(PressInput == true && CanPressButton == true)
       {

       }
   }
}
