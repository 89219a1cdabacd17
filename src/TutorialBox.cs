/*
 * On each enable, shows the localized COMPLETED text if a positive time is stored for MissionID;
 * otherwise it clears the label.
 */
using UnityEngine;

public class TutorialBox : MonoBehaviour {
    public UILabel LblTime;
    public string MissionID;
    void OnEnable()
    {
        float time = PlayerPrefs.GetFloat(string.Format("time_{0}", MissionID), 0);
        if (time > 0)
            LblTime.text = Localization.Get("COMPLETED");
        else
            LblTime.text = string.Empty;
    }

}
