/*
 * Completes once engines 0 to 3 are all Started. Two constructor flags decide whether the step
 * carries its own solicit reminders and whether it shows the noPower hint while Potenza is above
 * 0.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EngineStartAll : LevelStep
{
    TextMessagePool noPower;
    public LevelStep_EngineStartAll(TextMessageEntity _message, bool showPowerAlert = true, bool showSolicit = true) :
        base(_message)
    {
        // When showPowerAlert is false, noPower stays null and chechForOtherSolicitMessage shows
        // nothing.
        if (showPowerAlert)
        {
            noPower = new TextMessagePool(14, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_power_a",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_power_b",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
        });
        }

        // When showSolicit is false, the solicit pool is not replaced here.
        if (showSolicit)
        {
            solicitMessagesPool = new TextMessagePool(14, new TextMessageEntity[]{
                TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_sol_a",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
                TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall_sol_b",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
            });
        }
    }

    public override bool isAccomplished()
    {
        // Indexes 0 to 3 are read directly, so the aircraft must have at least four engines. Any
        // one of them not Started keeps the step open.
        bool state = Level.ActiveLevel.ActiveAircraft.goEngineManager[0].CurrentEngineState == Engine.EngineState.Started &&
                        Level.ActiveLevel.ActiveAircraft.goEngineManager[1].CurrentEngineState == Engine.EngineState.Started &&
                        Level.ActiveLevel.ActiveAircraft.goEngineManager[2].CurrentEngineState == Engine.EngineState.Started &&
                        Level.ActiveLevel.ActiveAircraft.goEngineManager[3].CurrentEngineState == Engine.EngineState.Started;
        return state;
    }

    public override void chechForOtherSolicitMessage()
    {
        if (noPower != null)
        {
            if (InputManager.ActiveInputManager.Potenza > 0)
            {
                noPower.ShowIfCan();
            }
        }
    }
}
