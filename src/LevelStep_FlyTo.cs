/*
 * Completes when the mission target's distance drops below Distance. One of three heading
 * reminders shows whenever hasCorrectHeading is false. After the base constructor runs, the
 * constructor clears the tutorial control, verb and solicit pool, leaving headingControl as the
 * step's own hint source.
 */
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Messaggio di avvicinamento a un punto
/// </summary>
public class LevelStep_FlyTo : LevelStep
{
    float Distance;
    TextMessagePool headingControl;

    public LevelStep_FlyTo(TextMessageEntity _message, float _distance)
        : base(_message)
    {
        message = _message;
        tutorialControlName = null;
        tutorialVerb = null;
        solicitMessagesPool = null;

        Distance = _distance;

        headingControl = new TextMessagePool(20, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_flyto_sol_a"),
            TextMessageEntity.CreateLocalized("msg_flyto_sol_b"),
            TextMessageEntity.CreateLocalized("msg_flyto_sol_c")});
    }

    public override bool isAccomplished()
    {
        return StateManager.ActiveStateManager.MissionNavigationState.distance < Distance;
    }

    public override void chechForOtherSolicitMessage()
    {
        if (!GUI_Compass_Target.hasCorrectHeading())
        {
            headingControl.ShowIfCan();
        }
    }
}
