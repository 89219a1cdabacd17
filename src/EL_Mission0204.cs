/*
 * Scripts a mission that places the aircraft above the "RJBB" world element with both tanks at
 * 0.05, plays eight localized messages, then runs a landing-stop step and a two-step finish. Awake
 * configures the aircraft, calls base.Awake(), fills three phases and appends them to Steps in
 * enum order. LateUpdate watches for the stop step being accomplished while the main phase is
 * still running, and then skips straight to the finish phase.
 */
using KGFUtils;
using UnityEngine;

public class EL_Mission0204 : Level_BaseSummaryMission
{
    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH
    }
    /// <summary>
    /// Held so that LateUpdate can poll the stop step even while a main-phase step is current.
    /// </summary>
    LevelStep stopStep;

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        worldLevelElements.Add(new World_LevelElement("RJBB", true, new Vector3(0, 4000, 0), new Vector3(270, 0, 0),"Scene/Crash", false, 0, false, null));

        aircraftState = new ChallengerAircraftState(true, true);
        aircraftState.startTankLeft = 0.05f;
        aircraftState.startTankRight = 0.05f;
        aircraftState.startPotenza = 0.5f;

        startPanel = 5;

        // The aircraft state and start panel are assigned before this call, and all steps are
        // built only after it.
        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome1"))); 
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome4")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome5")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome6")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome7")));
          //m4
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_24_stop"), mission.airport.Ident));
        //m6
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_24_finish1"))); //m7
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_finish2")));  //m9

        Steps.AddRange(mainevent);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);
    }

    void LateUpdate()
    {
        // No step change happens while a message is still being processed or no step is current.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        //se sta sollecitando non procedere
        if(isStallInProgress())
        {
            return;
        }

        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT)
        {
            if (stopStep.isAccomplished())
            {
                CurrentStep.Stop();

                // A new list holding only the finish phase replaces the plan, so SetStep(0)
                // selects its LevelStep_Success and every leftover main or stopping step is
                // dropped.
                Steps = new System.Collections.Generic.List<LevelStep>();
                Steps.AddRange(finish);
                SetStep(0);
            }
        }
    }
}
