/*
 * Scripts a mission with a 120-second limit. It plays welcome and smoke messages, starts a timer
 * partway through the smoke messages, and then runs a landing-stop step and a single success step.
 * When the timer runs out, MissionTimeOut calls Collisione("fuococabina") on the active aircraft
 * instead of GameOver, so the outcome rests on how the aircraft handles that string. LateUpdate
 * jumps to the success step once the stop step is accomplished during the main phase.
 */
using KGFUtils;
using UnityEngine;

public class EL_Mission0303 : Level_BaseSummaryMission
{
    public override void MissionTimeOut()
    {
        ActiveAircraft.Collisione("fuococabina");
    }

    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH
    }
    LevelStep stopStep;

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState(true, true);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;

        startPanel = 5;

        // Aircraft settings come before base.Awake(), and the step list is built after it.
        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_welcome"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_welcome1"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_welcome2"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke"))); //m1

        mainevent.Add(new LevelStep_Do(delegate()
        {
            // Started after the first smoke message, so the 120 seconds count from there and not
            // from mission start.
            Level.ActiveLevel.ActivateTimer(120f);
        })); //m0
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke1"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke2"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke3")));  //m3
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke4")));  //m3

        //m4
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_33_stop"), mission.airport.Ident));
        //m6
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_33_finish1"))); //m7

        Steps.AddRange(mainevent);
        Steps.AddRange(stopping);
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
            if (stopStep.isAccomplished())
            {
                CurrentStep.Stop();

                // Only the finish phase's one step survives the rebuild, so index 0 is the success
                // step.
                Steps = new System.Collections.Generic.List<LevelStep>();
                Steps.AddRange(finish);
                SetStep(0);
            }
        }
    }
}
