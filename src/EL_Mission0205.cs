/*
 * Scripts an engine-failure mission. After welcome messages and a takeoff step, it attaches a
 * "Scene/VulcanoEffect" instance to the aircraft, waits two seconds, breaks every engine with 0.6,
 * shows a smoke message, sets every engine on fire with 1, and then runs a LevelStep_EngineFire
 * step. The plan then continues into a landing-stop step and a two-step finish. LateUpdate here
 * only runs its early-return checks and makes no phase jump, so the steps run in the order they
 * sit in Steps.
 */
using KGFUtils;
using UnityEngine;

public class EL_Mission0205 : Level_BaseSummaryMission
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
        // Both tanks start at 0.25 with start panel 0, and no startPotenza is set in this mission.
        aircraftState = new ChallengerAircraftState(false, true);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;

        startPanel = 0;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_welcome"))); //m1
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_welcome1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_welcome2")));    //m3
        mainevent.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_25_takeoff"), 2000f, 914.4f)); //m4

        mainevent.Add(new LevelStep_Do(delegate ()
        {
            GameObject vulcano = (GameObject)GameObject.Instantiate(Resources.Load("Scene/VulcanoEffect"));
            // Parenting to the aircraft and zeroing local position and rotation makes the effect
            // sit at the aircraft's origin and move with it.
            vulcano.transform.parent = ActiveAircraft.transform;
            Vector3 zero = Vector3.zero;
            vulcano.transform.localPosition = zero;
            vulcano.transform.localEulerAngles = zero;

        }));
        mainevent.Add(new LevelStep_Wait(2f));
        mainevent.Add(new LevelStep_Do(delegate ()
        {
            // Loops over the engines array by index, so an aircraft with an empty engines array is
            // left untouched.
            for (int i = 0; i< ActiveAircraft.goEngineManager.engines.Length;i++)
            {
                ActiveAircraft.goEngineManager.engines[i].BrokeEngine(0.6f);
            }
        }));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_smoke")));
        mainevent.Add(new LevelStep_Do(delegate ()
        {
            for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
            {
                ActiveAircraft.goEngineManager.engines[i].FireEngine(1f);
            }
        }));
 
        mainevent.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_25_enginefire"), -1));    //m8


        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_25_stop"), mission.airport.Ident));
        //m6

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_25_finish1"))); //m10
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_25_finish2")));  //m12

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
    }
}
