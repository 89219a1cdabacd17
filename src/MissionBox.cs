/*
 * Mission button that, on each enable, unlocks itself when its PlayerPrefs flag is 1 or its ID
 * contains "Mission01", and shows the stored time when that time is above zero.
 */
using UnityEngine;

public class MissionBox : MonoBehaviour
{
    public UILabel LblTime;
    public UISprite SprLocked;
    public string MissionID;
    
    void OnEnable()
    {
        int missionUnlocked = PlayerPrefs.GetInt("locked_" + MissionID, 0);
        if (missionUnlocked == 1 || MissionID.Contains("Mission01"))
        {
            SprLocked.enabled = false;
            GetComponentInChildren<UIButton>().isEnabled = true;
        }

        float time = PlayerPrefs.GetFloat("time_" + MissionID, 0);
        if (time > 0)
            LblTime.text = string.Format("TIME: {0}", Master.FormatTime(time));
        else
            LblTime.text = string.Empty;
    }
}
