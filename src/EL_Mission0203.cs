/*
 * Runs a mission that starts on panel 5 with both tanks at 0.6 and keeps panel 3 from being
 * selected. After welcome messages, a thunder step plays and an action step hides nine display
 * controls across panels 5, 2 and 0. The same action turns on the second child under three LCD
 * panels. Awake queues the main event, stopping and finish phases in that order. LateUpdate jumps
 * to finish once the stop step is accomplished while a main-event step is current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Foreword.
public class EL_Mission0203 : Level_BaseSummaryMission
{
    // Phases of mission.
    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH,
    }

    // Range to target aeroporto.
    private LevelStep stopStep;

    // Wathever is visible.
    private LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    /// <summary>
    /// This override returns false only for index 3. For example, 5 gives true and 3 gives false.
    /// </summary>
    public override bool canSelectControlPanel(int index)
    {
        return index != 3; // Panel disabled.
    }

    // Configure specific ranges.
    protected override void Awake()
    {

        // Configi aircraft state.
        aircraftState = new ChallengerAircraftState(true, true);

        // Start state.
        aircraftState.startTankLeft = 0.6f;
        // Both tanks start at 0.6, lower than in the neighbouring missions that use 0.9.
        aircraftState.startTankRight = 0.6f;
        aircraftState.startPotenza = 0.5f;

        // Start from panel 5.
        startPanel = 5;

        // Additional standard setup.
        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome1")));
        // Panel 5 is selected again at this point in the sequence, whatever panel the player chose
        // during the welcome messages.
        mainevent.Add(new LevelStep_Do(() =>
        {
            CurrentPanelIndex = 5;
        }));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome4")));
        // The thunder step is created with all four arguments null.
        mainevent.Add(new LevelStep_Thunder(null, null, null, null));
        // Like every LevelStep_Do, the lambda runs when the step is reached. Each named control
        // must exist, because the loop dereferences every result.
        mainevent.Add(new LevelStep_Do(() =>
        {
            // Disable displays.
            SingleControlManager[] monitors = new SingleControlManager[] { 
                Manager.instance.getControl("5_01_ND_Radar"), 
                Manager.instance.getControl("5_02_ND_MaskAndInfo"),
                Manager.instance.getControl("5_01_PFD_HorizontalDisplay"),
                Manager.instance.getControl("5_02_PFD_MaskAndInfo"),
                Manager.instance.getControl("2_01_HorizontalDisplay"),
                Manager.instance.getControl("2_01_MaskAndInfo"),
                Manager.instance.getControl("0_Radar"),
                Manager.instance.getControl("0_Speed"),
                Manager.instance.getControl("0_Altitude"),
            };
            // Deactivating the GameObject hides each display together with all of its children.
            foreach (SingleControlManager mon in monitors)
                mon.gameObject.SetActive(false);

            // Activate second child of each LCD panel.
            Manager.instance.getControl("5_00_PFD_LCD_Panel").transform.GetChild(1).gameObject.SetActive(true);
            Manager.instance.getControl("5_00_ND_LCD_Panel").transform.GetChild(1).gameObject.SetActive(true);
            Manager.instance.getControl("2_00_LCD_Panel").transform.GetChild(1).gameObject.SetActive(true);

        }));
        // After the displays go dark, five message steps follow in order.
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_thunder")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia4")));


        // stopStep is referenced so LateUpdate can test it.
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_23_stop"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_23_finish1")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_finish2")));

        // Add level phases.
        Steps.AddRange(mainevent);
        // The phases play in enum order: main event, stopping, finish.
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
            // If the landing stop is accomplished during the main event, the remaining main-event
            // messages are skipped and play resumes at the first finish step.
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
