/*
 * Runs an icing mission that starts on panel 5 and drops the sea-level temperature to -25 after
 * base setup. A delayed action step turns on the ice condition, messages lead to panel 4, then an
 * anti-ice step, a landing stop and finish follow. Awake queues the main event, ice, stopping and
 * finish phases in that order. While a main-event step is current, LateUpdate jumps to finish if
 * the stop step is accomplished. It jumps to stopping plus finish if the anti-ice step is
 * accomplished, skipping the remaining main-event steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Foreword.
public class EL_Mission0202 : Level_BaseSummaryMission
{
    // Phases of mission.
    public enum Phases
    {
        /// <summary>
        /// ICE is 3 even though it plays second, because phase IDs follow enum values, not play
        /// order.
        /// </summary>
        MAINEVENT,
        STOPPING,
        FINISH,
        ICE,
    }

    // Range to target aeroporto.
    private LevelStep stopStep;

    // Ice 
    private LevelStep iceStep;

    // Wathever is visible.
    private LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    /// <summary>
    /// The order of these fields does not matter; play order comes from the AddRange calls in
    /// Awake.
    /// </summary>
    private LevelPhase ice = new LevelPhase((int)Phases.ICE);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);


    // Configure specific ranges.
    protected override void Awake()
    {
        // Configi aircraft state.
        aircraftState = new ChallengerAircraftState(true, true);

        // Start state.
        aircraftState.startTankLeft = 0.9f;
        // Both tanks start at 0.9, and startPotenza at 0.5.
        aircraftState.startTankRight = 0.9f;
        aircraftState.startPotenza = 0.5f;

        // Start from panel 5.
        startPanel = 5;

        // Additional standard setup.
        base.Awake();

        // Alter temperature.
        TempAtSeaLevel = -25f;


        // Prepare steps.
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_welcome1")));
        // The ice condition is set as a step, 2 after that step starts, rather than at load.
        LevelStep s = mainevent.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.ActiveAircraft.damageManager.IceCondition = true;
        }));
        s.delayFromStart = 2;
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_ice")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_ice1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_ice2")));
        // Panel 4 is selected here, which matches the "4_" prefix of the anti-ice control on the
        // next step.
        mainevent.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_22_icepanel"), 4));


        // iceStep is kept so LateUpdate can detect an early anti-ice action.
        iceStep = ice.Add(new LevelStep_AntiIce_Ok(TextMessageEntity.CreateLocalized("msg_mss_22_antiice"), "4_AntiICE", "click0"));
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_22_land"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_22_finish")));

        // Add level phases.
        Steps.AddRange(mainevent);
        // The ice phase sits between the main event and the landing stop.
        Steps.AddRange(ice);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);
    }

    // Processing missions.
    void LateUpdate()
    {

        // Check actual step.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        // Main step in progress, delay mission step.
        if (isStallInProgress())
            return;

        // Check if asm ended.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            // If this fires, the queue holds only the finish phase from now on.
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
        // This runs after the branch above in the same frame and reads whatever CurrentStep is at
        // that point. The phase test keeps it from firing once a finish step is current.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && iceStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            // The ice phase is left out because its only step is already accomplished. Stopping
            // stays so the landing stop still has to happen.
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
