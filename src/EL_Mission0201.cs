/*
 * Runs a mission where, after the welcome message, an action step empties the left tank and marks
 * it damaged. The player is then guided through panels 1 and 4 before landing. Awake builds four
 * phases but queues only main event, stopping and finish; the nobenz phase is held back.
 * LateUpdate skips to finish once the stop step is accomplished during the main event. Whenever
 * both tanks read exactly zero and the current step is not a nobenz step, it swaps the queue to
 * the nobenz phase. That phase has its own landing stop and success steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Foreword.
public class EL_Mission0201 : Level_BaseSummaryMission
{
    // Phases of mission.
    public enum Phases
    {
        /// <summary>
        /// NOBENZ is 3. Awake never queues it; only the LateUpdate swap reaches it.
        /// </summary>
        MAINEVENT,
        STOPPING,
        FINISH,
        NOBENZ,
    }

    // Range to target aeroporto.
    private LevelStep stopStep;

    // Wathever is visible.
    private LevelPhase gear = new LevelPhase((int)Phases.MAINEVENT);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
    private LevelPhase nobenz = new LevelPhase((int)Phases.NOBENZ);

    // Configure specific ranges.
    protected override void Awake()
    {

        // Configi aircraft state.
        aircraftState = new ChallengerAircraftState(true, true);

        // Start state.
        aircraftState.startTankLeft = 0.9f;
        aircraftState.startTankRight = 0.9f;
        aircraftState.startPotenza = 0.5f;

        // Additional standard setup.
        base.Awake();


        // Prepare steps.


        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_welcome")));
        // The lambda runs when this step executes, not during Awake. From then on the left
        // quantity is 0f, which the empty-tank check in LateUpdate relies on.
        gear.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.ActiveAircraft.fuelManager.leftQuantity = 0f;
            Level.ActiveLevel.ActiveAircraft.damageManager.leftTank.isCurrentyDamaged = true;
        }));
        // delayFromStart is set to 2 on this message step.
        LevelStep s = gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_unluck")));
        s.delayFromStart = 2;
        gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_21_engine"), 1));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_tank")));
        gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_21_goback"), 4));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_resolv")));




        // stopStep is referenced so LateUpdate can test it.
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_21_land"), mission.airport.Ident));

        // The finish phase first selects panel 4, so the controls named "4_FuelPanel" and
        // "EvidencePsiLeft" on the next step belong to the panel being shown.
        finish.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.CurrentPanelIndex = 4; // FuelPanel
        }));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_21_finish_1"), "4_FuelPanel", "EvidencePsiLeft"));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_2")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_3")));

        // This branch repeats the panel-4 selection and the landing stop. It needs its own landing
        // step because stopStep is not in the list after the swap.
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_empty")));
        nobenz.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.CurrentPanelIndex = 4; // FuelPanel
        }));
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_empty1"), "4_FuelPanel", "EvidencePsiLeft"));
        nobenz.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_21_land1"), mission.airport.Ident));
        nobenz.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_21_finish_b_1")));
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_b_2")));
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_b_3")));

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
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            // The empty-tank check below still runs in this same frame against the new
            // CurrentStep. If both tanks are empty, it replaces the finish list just installed.
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }

        // Check if no benz availible.
        if (ActiveAircraft.fuelManager.leftQuantity == 0f && ActiveAircraft.fuelManager.rightQuantity == 0f && CurrentStep.levelPhaseID != (int)Phases.NOBENZ)
        {
            // Example: the left tank is already 0f from the action step, and the right tank starts
            // at 0.9 and drains. The frame it reads exactly 0f, this swap fires. Because a nobenz
            // step is then current, the check does not fire again.
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(nobenz);
            SetStep(0);
        }

    }
}
