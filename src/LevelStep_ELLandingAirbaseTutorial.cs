/*
 * Waits for the aircraft to land at a named target and coaches the approach while it waits.
 * isAccomplished checks the aircraft state and the landing place. chechForOtherSolicitMessage
 * compares Speed and Altitude with the navigation targets. Each call it shows at most one approach
 * hint plus a separate sink-rate hint. Every hint has its own TextMessagePool built in the
 * constructor.
 */
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step di attesa landing con target
/// </summary>
public class LevelStep_ELLandingAirbaseTutorial : LevelStep
{
    //Target per cui attendere il landing
    string target;

    TextMessagePool tooSpeed;
    TextMessagePool lowSpeed;
    TextMessagePool tooAlt;
    TextMessagePool lowAlt;
    TextMessagePool tooVSpeed;
    TextMessagePool noILS;
    TextMessagePool inLine;


    public LevelStep_ELLandingAirbaseTutorial(TextMessageEntity me, string _target) :
        base(me)
    {
        target = _target;


        tooSpeed = new TextMessagePool(15, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_toospeed",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
        lowSpeed = new TextMessagePool(15, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_lowspeed",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
        tooAlt = new TextMessagePool(15, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_tooalt",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
        lowAlt = new TextMessagePool(15, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_lowalt",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
        tooVSpeed = new TextMessagePool(25, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_toovspeed",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_toovspeed_a",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
        noILS = new TextMessagePool(35, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_noILS",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
        inLine = new TextMessagePool(35, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_00_landing_sol_ok",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)});
    }

    /// <summary>
    /// Attende l'atterraggio di LA su AIRBASE/CARRIER
    /// </summary>
    /// <returns></returns>
    public override bool isAccomplished()
    {
        // Accepts ATERRA or ATTERRATOBASE, but only when AtterratoIn equals target exactly. A
        // landing anywhere else never completes the step.
        return ((Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA || Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE) && Level.ActiveLevel.ActiveAircraft.AtterratoIn == target);
    }

    public override void chechForOtherSolicitMessage()
    {
        NavigationManager.NavigationState missionNavigationState = StateManager.ActiveStateManager.MissionNavigationState;
        // Speed and altitude hints need both isInRange and isAlignedForLanding. Aligned but out of
        // range gives no approach hint. Not aligned gives noILS whatever the range.
        if (missionNavigationState.isInRange && missionNavigationState.isAlignedForLanding)
        {
            // The checks stop at the first hit, so speed outranks altitude. For example,
            // targetSpeed 70 and Speed 45 give 25, which is over 20, so lowSpeed shows even if
            // altitude is also off. A speed difference within 20 either way moves on to altitude,
            // where the margin is 150.
            if (missionNavigationState.targetSpeed - StateManager.ActiveStateManager.Speed > 20)
            {
                lowSpeed.ShowIfCan();
            }
            else if (missionNavigationState.targetSpeed - StateManager.ActiveStateManager.Speed < -20)
            {
                tooSpeed.ShowIfCan();
            }
            else if (missionNavigationState.targetAltitude - StateManager.ActiveStateManager.Altitude > 150)
            {
                lowAlt.ShowIfCan();
            }
            else if (missionNavigationState.targetAltitude - StateManager.ActiveStateManager.Altitude < -150)
            {
                tooAlt.ShowIfCan();
            }
            else
            {
                // Reached only when speed is within 20 of its target and altitude within 150, both
                // limits inclusive.
                inLine.ShowIfCan();
            }
        }
        else if (!missionNavigationState.isAlignedForLanding)
        {
            noILS.ShowIfCan();
        }

        // This check is independent of the branches above, so the hint can appear alongside any
        // other, including noILS.
        if (StateManager.ActiveStateManager.VerticalSpeed < -30.48f)
        {
            tooVSpeed.ShowIfCan();
        }
    }
}
