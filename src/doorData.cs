/*
 * After a half-second delay, closes this door silently and locks it with a fixed combination when
 * closeOn matches the level manager's activeRoom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class doorData : MonoBehaviour
{
    public levelManager levelManagerScript;
    public doorManager doorManagerScript;

    public int closeOn;

    // Start is called before the first frame update
    void Start()
    {
        // The coroutine starts before the references are fetched; its 0.5 s wait lets both be
        // assigned before it reads them.
        StartCoroutine(doShitWithDelay());
        levelManagerScript = GameObject.Find("level manager").GetComponent<levelManager>();
        doorManagerScript = gameObject.GetComponent<doorManager>();
    }

    public IEnumerator doShitWithDelay()
    {
        yield return new WaitForSeconds(0.5f);

        if( closeOn == levelManagerScript.activeRoom)
        {
            doorManagerScript.closeDoorWithoutSound();
            doorManagerScript.doors_open = false;
            doorManagerScript.doorLocked = true;
            doorManagerScript.doorCombination = 80085;
        }
    }
}
