/*
 * Builds a short landing mission: a run of localized messages, a landing-and-stop step at the
 * mission airport, then a success step, all queued in order into Steps during Awake. While the
 * messages are still playing, LateUpdate checks the stop step. Once that step reports done, it
 * drops the rest of the list and jumps straight to the finish phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0305 : Level_BaseSummaryMission
{
	public enum Phases
	{
		MAINEVENT,
		STOPPING,
		FINISH
	}


	private LevelStep stopStep;
	
	private LevelPhase mainevent = new LevelPhase((int) Phases.MAINEVENT);
	private LevelPhase stopping = new LevelPhase((int) Phases.STOPPING);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);

	protected override void Awake ()
	{
		// The lower fog density is in effect while base.Awake runs; it is raised to 0.01 right
		// after.
		RenderSettings.fogDensity = 0.001f;

		aircraftState = new ChallengerAircraftState (true, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 5;

		base.Awake();

		RenderSettings.fogDensity = 0.01f;

		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome1")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome2")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf1")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf2")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf3")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf4")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf5")));


		// Kept in stopStep so LateUpdate can poll it while earlier message steps are still
		// current.
		stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_35_stop"), mission.airport.Ident, null, null, null));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_35_finish1")));


		Steps.AddRange(mainevent);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;
		
		if (isStallInProgress()) return;
	
		// Example: if the stop step is done during msg_mss_35_sf2, the remaining messages and the
		// stopping phase are skipped, and SetStep(0) starts the only step left, the finish step.
		if (CurrentStep.levelPhaseID == (int) Phases.MAINEVENT && stopStep.isAccomplished())
		{
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(finish);
			SetStep (0);
		}
	}
}
