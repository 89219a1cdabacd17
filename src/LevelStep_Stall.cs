/*
 * A level step accomplished whenever the stall alarm is not active; getWithDefaultMessages builds
 * one with the standard localized stall message and two reminders.
 */
using UnityEngine;

public class LevelStep_Stall : LevelStep
{
    public LevelStep_Stall(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }

    public override bool isAccomplished()
    {
        // There is no other condition, so the step counts as accomplished on any check made while
        // no stall alarm is on.
        return !GUI_Alarm_Manager.instance.isInAlarm(GUI_Alarm_Manager.ALR_STALL);
    }

    public static LevelStep_Stall getWithDefaultMessages()
    {
        return new LevelStep_Stall(TextMessageEntity.CreateLocalized("msg_mss_stall"), null, null, 
            new TextMessagePool(5f, TextMessageEntity.CreateLocalized("msg_mss_stall_sol1"), TextMessageEntity.CreateLocalized("msg_mss_stall_sol2")));
    }

}
