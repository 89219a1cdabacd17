/*
 * Completes when the mission target's distance exceeds Distance. A heading reminder shows whenever
 * hasCorrectHeadingToEscape is false. After the base constructor runs, the constructor clears the
 * tutorial control, verb and solicit pool, leaving headingControl as the step's own hint source.
 */
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Messaggio di allontanamento da un punto
/// </summary>
public class LevelStep_FlyFrom : LevelStep
{
    float Distance;
    TextMessagePool headingControl;

    public LevelStep_FlyFrom(TextMessageEntity _message, float _distance)
        : base(_message)
    {
        message = _message;
        tutorialControlName = null;
        tutorialVerb = null;
        solicitMessagesPool = null;

        Distance = _distance;

        headingControl = new TextMessagePool(20, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_flyfrom_sol_a"),
            TextMessageEntity.CreateLocalized("msg_flyfrom_sol_b"),
            TextMessageEntity.CreateLocalized("msg_flyfrom_sol_c")});
    }

    public override bool isAccomplished()
    {
        return StateManager.ActiveStateManager.MissionNavigationState.distance > Distance;
    }

    public override void chechForOtherSolicitMessage()
    {
        if (!GUI_Compass_Target.hasCorrectHeadingToEscape())
        {
            headingControl.ShowIfCan();
        }
    }
}
