/*
 * Scripts a timed mission with 0.99 efficiency on all engines. After a 300-second timer starts, it
 * runs LevelStep_EngineStartAll, LevelStep_TakeOff and LevelStep_FlyFrom steps and ends in
 * success, or on timeout in GameOver with a localized message. LateUpdate has two jobs. It skips
 * to the finish phase when the fly-from step is accomplished while the main phase is still
 * current. It also inserts one reminder message when under 60 seconds remain and another when
 * under 10 remain.
 */
using UnityEngine;
using System;
using KGFUtils;

public class EL_Mission0301 : Level_BaseSummaryMission
{
    public enum Phases
    {
        MAINEVENT,
        TAKEOFF,
        FINISH
    }
    LevelStep takeoffStep;

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    public override void MissionTimeOut()
    {
        GameOver(Localization.Get("msg_mss_31_timeout"));
    }

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState(false, false);
        aircraftState.setEfficencyForAllEngines(0.99f);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        startPanel = 1;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome1")));
        mainevent.Add(new LevelStep_Do(delegate ()
        {
            Level.ActiveLevel.ActivateTimer(300f);
        }));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome4"))); //m4
        mainevent.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_31_engineon"),true,true));    //m6
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_engine"))); //m8
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_engine1"))); //m10

        takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_31_takeoff"), 500f, 200f)); ; //m11
        // 160 * 185.2f evaluates to 29632, the value passed to LevelStep_FlyFrom; this step, not
        // the takeoff step, is the one LateUpdate polls.
        takeoffStep = takeoff.Add(new LevelStep_FlyFrom(TextMessageEntity.CreateLocalized("msg_mss_31_takeoffinfo"), 160 * 185.2f));  //m11

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_31_finish1"))); //m12

        Steps.AddRange(mainevent);
        Steps.AddRange(takeoff);
        Steps.AddRange(finish);

    }

    void LateUpdate()
    {
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        //se sta sollecitando non procedere
        if (isStallInProgress())
        {
            return;
        }

        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT)
        {
            if (takeoffStep.isAccomplished())
            {
                CurrentStep.Stop();

                Steps = new System.Collections.Generic.List<LevelStep>();
                Steps.AddRange(finish);
                SetStep(0);
            }
        }

        #region SOLLECITO
        // The missionTimer null check keeps this region idle until a timer exists.
        if (!sollecitoTimeout60 && missionTimer != null && missionTimer.getResidualTime() < 60)
        {
            // The reminder is inserted at the current step's index, which pushes that step one
            // slot later; SetStep(t) then shows the reminder, with the interrupted step right
            // after it. Example: a current step at index 6 moves to index 7 and the reminder takes
            // index 6.
            int t = Steps.IndexOf(CurrentStep);

            CurrentStep.Stop();
            Steps.Insert(t, new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_timeout_sol_60")));
            SetStep(t);

            // Set after the insert so each reminder is added once, however many frames stay under
            // the limit.
            sollecitoTimeout60 = true;
        }
        if (!sollecitoTimeout10 && missionTimer != null && missionTimer.getResidualTime() < 10)
        {
            int t = Steps.IndexOf(CurrentStep);

            CurrentStep.Stop();
            Steps.Insert(t, new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_timeout_sol_10")));
            SetStep(t);

            sollecitoTimeout10 = true;
        }
        #endregion
    }

    bool sollecitoTimeout60 = false;
    bool sollecitoTimeout10 = false;
}
