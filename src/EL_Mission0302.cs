/*
 * Scripts an airbrake mission. The aircraft starts with the airbrake marked damaged, both tanks at
 * 0.25, startPotenza 0.85 and startSpeed 200. The mission plays welcome messages and a
 * LevelStep_WaitAirbrakeFail step, then a landing-stop step and a single success step. LateUpdate
 * skips to that success step once the stop step is accomplished while the main phase is still
 * current.
 */
using UnityEngine;
using KGFUtils;
public class EL_Mission0302 : Level_BaseSummaryMission
{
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
        // The damage flag is set on the state before base.Awake() runs, together with the other
        // start values.
        aircraftState.damageStatus.airBrake.isCurrentyDamaged = true;
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        aircraftState.startPotenza = 0.85f;
        aircraftState.startSpeed = 200f;

        startPanel = 0;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_welcome1")));
        mainevent.Add(new LevelStep_WaitAirbrakeFail(TextMessageEntity.CreateLocalized("msg_mss_32_airbrake"), null, null, null));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_airbrake2")));

        //m4
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_32_stop"), mission.airport.Ident));
        //m6
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_32_finish1"))); //m7

        Steps.AddRange(mainevent);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);
    }

    void LateUpdate()
    {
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

                // Since finish holds just one step here, the rebuilt list has a single entry and
                // SetStep(0) selects the LevelStep_Success.
                Steps = new System.Collections.Generic.List<LevelStep>();
                Steps.AddRange(finish);
                SetStep(0);
            }
        }
    }
}
