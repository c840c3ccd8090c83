/*
 * Stores the held keycard number and each frame derives playerIsHoldingKeycard, treating 0 as no
 * card.
 */
using UnityEngine;

public class keycardIndex : MonoBehaviour
{
    public int playerHeldKeycard;
    public bool playerIsHoldingKeycard;

    void Start()
    {
    }

    void Update()
    {
        if(playerHeldKeycard == 0){
            playerIsHoldingKeycard = false;
        }
        else{
            playerIsHoldingKeycard = true;
        }
    }
}
