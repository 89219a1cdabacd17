/*
 * Runs a tutorial flight in the R340: a step acts on the left tank, messages guide the player to
 * panels 1 and 4, the player moves fuel, and the flight ends with a landing stop and a success
 * step. LoadWeatherSet supplies fixed day weather. Awake sets the aircraft and start values, lets
 * the base setup run, then fills the phases with steps and queues them in play order. LateUpdate
 * runs every frame. When no message is showing, no stall is in progress and a starting-phase step
 * is current, it checks whether the stop step is accomplished and, if so, replaces the queue with
 * only the finish phase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using KGFUtils.Settings;

// Foreword.
public class EL_Mission0105 : Level_BaseMission
{
    // Phases of mission.
    public enum Phases
    {
        /// <summary>
        /// Cast to int, these values become the phase IDs (0 to 3) that LateUpdate compares with
        /// CurrentStep.levelPhaseID, so reordering them changes the comparison.
        /// </summary>
        STARTING,
        ASM,
        STOPPING,
        FINISH
    }

    // Range to target aeroporto.
    private LevelStep stepStop;

    // MngAirport
    private MngAirport airport;

    // Wathever is visible.
    private LevelPhase starting = new LevelPhase((int)Phases.STARTING);
    private LevelPhase asm = new LevelPhase((int)Phases.ASM);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    // Initialize weather set.
    protected override void LoadWeatherSet()
    {
        // Resources.Load takes a path relative to a Resources folder, without a file extension.
        string path = "WeatherSets/DAY";
        SettingsWind = 1f;
        SettingsWindDirection = 11f;
        SettingsClouds = 0f;
        SettingsFog = 0.2f;
        SettingsCloudsHeight = 0.7f;
        SettingsStorm = false;
        SettingsRain = false;
        // If the resource is missing, Resources.Load returns null and Object.Instantiate throws an
        // ArgumentException.
        UnityEngine.Object.Instantiate(Resources.Load(path));
    }

    // Preload data.
    protected override void Awake()
    {

        // Setup parameters.
        Master.Aircraft = "R340";
        // These are assigned before base.Awake() is called, so the base setup sees these values.
        StartPotenza = 0.75f;
        StartSpeed = 120f;
        // The returned airport is used twice below: for the navigation manager and, through
        // airport.Ident, for the landing stop step.
        airport = SetupForAirport("Tutorial 10", "VRMM", 0f, null);

        // Additional standard setup.
        base.Awake();

        // Create and setup nav.manager.
        Transform nav_manager = InstantiateNavigationManager(airport, true, false);
        setForFly(nav_manager, 8000f, true, 2000f, 45f);

        // Steps in a phase play in the order they are added here.
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_welcome")));
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_welcome1")));
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_welcome2")));
        starting.Add(new LevelStep_Wait(5f));
        // Only the left tank is targeted, which leads into the fuel-panel steps that follow.
        starting.Add(new LevelStep_RemoveFuel(FuelManager.TankPosition.Left));
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_engine")));
        starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_15_panel1"), 1));
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_nofuel")));
        starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_15_panel4"), 4)); // 4=FuelPanel
        starting.Add(new LevelStep_Wait(1f));
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_fuel")));
        // The "4_" prefix on the control name matches panel 4, which the panel step above selects.
        starting.Add(new LevelStep_ASY(TextMessageEntity.CreateLocalized("msg_mss_15_move"), "4_MoveFuel", "down")); // 4=FuelPanel

        // Wait to land.
        stepStop = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_15_stop"), airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_15_finish")));

        // Add level phases.
        Steps.AddRange(starting);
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
        if (CurrentStep.levelPhaseID == (int)Phases.STARTING && stepStop.isAccomplished())
        {
            // Stopping the current step before the list is replaced ends it properly instead of
            // leaving it running. SetStep(0) then starts the first finish step, so any starting
            // steps still pending are skipped.
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
