/*
 * A level step accomplished while the airbrake alarm is active, so it holds until that alarm
 * starts.
 */
using UnityEngine;

public class LevelStep_WaitAirbrakeFail : LevelStep
{
    public LevelStep_WaitAirbrakeFail(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message,_tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }

    public override bool isAccomplished()
    {
        return GUI_Alarm_Manager.instance.isInAlarm(GUI_Alarm_Manager.ALR_AIRBRAKE);
    }
}
