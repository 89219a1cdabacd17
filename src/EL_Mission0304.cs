/*
 * Scripts a mission with the turn control marked damaged: both tanks start at 0.25, panel 0 is
 * shown, five messages play, then a landing-stop step and a two-step finish follow. The three
 * phases are appended to Steps in enum order after base.Awake(). LateUpdate watches the stop step
 * while the main phase is current and, once it is accomplished, drops the plan and continues from
 * the first finish step.
 */
using KGFUtils;
public class EL_Mission0304 : Level_BaseSummaryMission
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
        // Set on the state before base.Awake(), like the tank levels.
        aircraftState.damageStatus.turn.isCurrentyDamaged = true;
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;

        startPanel = 0;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_left"))); //m6


        //m4
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_34_stop"), mission.airport.Ident));
        //m6
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_34_finish1"))); //m7
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_finish2")));  //m9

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

                // The new list holds only the two finish steps, so index 0 is LevelStep_Success
                // and index 1 is the closing message.
                Steps = new System.Collections.Generic.List<LevelStep>();
                Steps.AddRange(finish);
                SetStep(0);
            }
        }
    }
}
