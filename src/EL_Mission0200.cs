/*
 * Runs a mission where the aircraft starts with its left gear marked damaged. The player is guided
 * through a gear-down step, a gear-repair step with hint messages, tank messages and a landing
 * stop. Awake writes aircraftState before base.Awake() runs, then builds three phases and queues
 * them in order. LateUpdate does nothing while a message is showing or a stall is in progress.
 * Otherwise, if a gear-phase step is current and the stop step is accomplished, it jumps straight
 * to the finish phase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base type supplies the members used below, such as aircraftState, mission, Steps and
/// CurrentStep.
/// </summary>
public class EL_Mission0200 : Level_BaseSummaryMission
{
    // Phases of mission.
    public enum Phases
    {
        /// <summary>
        /// The values 0, 1 and 2 are the phase IDs read in LateUpdate.
        /// </summary>
        GEAR,
        STOPPING,
        FINISH,
    }

    // Range to target aeroporto.
    private LevelStep stopStep;


    // Wathever is visible.
    private LevelPhase gear = new LevelPhase((int)Phases.GEAR);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    // Configure specific ranges.
    protected override void Awake()
    {

        // Configi aircraft state.
        aircraftState = new ChallengerAircraftState(true, true);

        // Damaged gear.
        aircraftState.damageStatus.gear.isCurrentyDamaged = true;
        // These values pair a large attempt count with a recovery probability of zero. The damage
        // applies to the left gear only.
        aircraftState.damageStatus.gear.numberOfAttemForRecovery = 9999;
        aircraftState.damageStatus.gear.recoverableProbability = 0.0f;
        aircraftState.damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;


        // Start state.
        aircraftState.startTankLeft = 0.9f;
        // Both tanks start at the fraction 0.9; these are set before base.Awake() consumes the
        // state.
        aircraftState.startTankRight = 0.9f;
        aircraftState.startPotenza = 0.5f;

        // Additional standard setup.
        base.Awake();


        // Prepare steps.

        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome")));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome1")));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome2")));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome3")));

        // The control name starts with "0_", so it refers to panel 0.
        gear.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_20_welcome4"), "0_Gear_And_AirBrakeBR", "gear"));
        // The repair step receives a pool of two hint messages together with the value 10f.
        gear.Add(new LevelStep_GearRepair(
            TextMessageEntity.CreateLocalized("msg_mss_20_gear"),
            true,
            _solicitMessagesPool: new TextMessagePool(10f, new TextMessageEntity[]
            {
            TextMessageEntity.CreateLocalized("msg_mss_20_gear_sola"),
            TextMessageEntity.CreateLocalized("msg_mss_20_gear_solb"),
            })
        ));

        // The explicit null cast selects the constructor overload that takes a TextMessagePool.
        // The variable s is kept only to set the delay below.
        LevelStep s = gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_gear1"), (TextMessagePool)null));
        s.delayFromStart = 5;

        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_tank")));
        gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_20_tank2"), 4));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_tank3")));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_tank4")));


        // This line reads mission.airport.Ident after base.Awake() has already run earlier in this
        // method.
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_20_land"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_20_finish")));

        // Add level phases.
        Steps.AddRange(gear);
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
        if (CurrentStep.levelPhaseID == (int)Phases.GEAR && stopStep.isAccomplished())
        {
            // This is the same shortcut as the stop check: end the current step, queue only the
            // finish phase and start at its first step.
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
