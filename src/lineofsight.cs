/*
 * Tracks whether the assigned player object is inside this trigger collider, setting playerInCone
 * on enter and clearing it on exit; other colliders are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class lineofsight : MonoBehaviour {
    public GameObject player;
    public bool playerInCone;

    void OnTriggerEnter(Collider other){
      if (other.gameObject == player) {
        playerInCone = true;
      }
    }

    void OnTriggerExit(Collider other){
      if (other.gameObject == player) {
        playerInCone = false;
      }
    }
}
