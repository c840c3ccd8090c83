/*
 * Reports whether this object overlaps colliders tagged door navmesh obstacle or hiding area,
 * setting the matching flag while in contact and clearing it on exit. Because OnTriggerStay sets
 * the flag again every physics step, leaving one of two overlapping same-tag areas clears it only
 * until the next step.
 */
using UnityEngine;
using TMPro;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class reachChanger : MonoBehaviour
{
	public bool playerInTrigger_hide;

	public bool playerInTrigger_doorNavMeshObstacle;

    void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "door navmesh obstacle")
		{
			playerInTrigger_doorNavMeshObstacle = true;
		}
		else if (other.gameObject.tag == "hiding area")
		{
			playerInTrigger_hide = true;
		}
	}

    void OnTriggerExit(Collider other)
    {
		if (other.gameObject.tag == "door navmesh obstacle")
		{
			playerInTrigger_doorNavMeshObstacle = false;
		}
		else if (other.gameObject.tag == "hiding area")
		{
			playerInTrigger_hide = false;
		}
    }
}
