/*
 * Keeps four switches in step with saved PlayerPrefs values and opens the core door once all four
 * are down. Start either marks every switch up and saves that (when the first-entry flag is 1) or
 * loads each switch's saved state (when it is 0). Update then checks the four switches every
 * frame, and openCoreDoor uses coredoor_fs so the door opens only once.
 */
using UnityEngine;

public class coreSwitchManager : MonoBehaviour
{
    public doorManager coreDoor;
    public switchbranch switch1;
    public switchbranch switch2;
    public switchbranch switch3;
    public switchbranch switch4;
    /// <summary>
    /// Set true after the first openDoor call, so later frames that still see all switches down do
    /// not open the door again.
    /// </summary>
    private bool coredoor_fs = false;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("player entering first time") == 1)
        {
            switch1.switchUp = true;
            switch2.switchUp = true;
            switch3.switchUp = true;
            switch4.switchUp = true;
           
            PlayerPrefs.SetInt("switch1_up",1);
            PlayerPrefs.SetInt("switch2_up",1);
            PlayerPrefs.SetInt("switch3_up",1);
            PlayerPrefs.SetInt("switch4_up",1);
            
            PlayerPrefs.SetInt("player entering first time", 0);
        }
        else if(PlayerPrefs.GetInt("player entering first time") == 0)
        {
           checkSwitchStart();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The door opens only when every switch is down; a switch that is up again does not reset
        // coredoor_fs.
        if(switch1.switchUp == false && switch2.switchUp == false && switch3.switchUp == false && switch4.switchUp == false)
        {
            openCoreDoor();
        }

    }

    private void checkSwitchStart()
    {
        // Only a stored 0 counts as down; any other stored value sets the switch up.
        if(PlayerPrefs.GetInt("switch1_up")==0)
        {
            switch1.switchUp = false;
        }

        else
        {
            switch1.switchUp = true;
        }

        if(PlayerPrefs.GetInt("switch2_up") == 0)
        {
            switch2.switchUp = false;
        }

        else
        {
            switch2.switchUp = true;
        }

        if(PlayerPrefs.GetInt("switch3_up") == 0)
        {
            switch3.switchUp = false;
        }

        else
        {
            switch3.switchUp = true;
        }

        if (PlayerPrefs.GetInt("switch4_up") == 0)
        {
            switch4.switchUp = false;
        }

        else
        {
            switch4.switchUp = true;
        }
    }

   private void openCoreDoor()
    {
        if (coredoor_fs == false)
        {
            coreDoor.openDoor();
            coredoor_fs = true;
        }
    }

   private void switchData()
    {
    }

}
