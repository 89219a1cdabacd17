/*
 * Scripts a mission with welcome messages, then a switch to panel 5 for a message tied to
 * "5_02_ND_MaskAndInfo" and "EvidenceWind", then a switch to panel 2 for a message tied to
 * "2_Rudder" and "slider". It finishes with a landing-stop step and a two-step finish. Awake sets
 * up the aircraft before base.Awake() and builds the phases afterwards, concatenating them into
 * Steps. LateUpdate jumps to the finish phase as soon as the stop step reports accomplished while
 * a main-phase step is still current.
 */
using KGFUtils;
public class EL_Mission0300 : Level_BaseSummaryMission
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
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        aircraftState.startPotenza = 0.55f;

        startPanel = 5;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_welcome"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_welcome1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_welcome2")));
        mainevent.Add(new LevelStep_Do(delegate ()
        {
            // Runs as its own step right before the message that names "5_02_ND_MaskAndInfo",
            // whose leading 5 matches the index set here; the same pairing holds for panel 2 and
            // "2_Rudder" below.
            CurrentPanelIndex = 5;
        }));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind"),"5_02_ND_MaskAndInfo","EvidenceWind")); //m6
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind2"))); 
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind3")));
        mainevent.Add(new LevelStep_Do(delegate ()
        {
            CurrentPanelIndex = 2;
        }));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind4"), "2_Rudder", "slider")); //m6
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind5")));

        //m4
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_30_stop"), mission.airport.Ident));
        //m6
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_30_finish1"))); //m7
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_finish2")));  //m9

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

                // Rebuilding Steps from the finish phase alone makes index 0 its LevelStep_Success
                // and discards any remaining main and stopping steps.
                Steps = new System.Collections.Generic.List<LevelStep>();
                Steps.AddRange(finish);
                SetStep(0);
            }
        }
    }
}
