/*
 * Builds a takeoff mission: intro messages and a flap step on panel 2, engine start on panel 1, a
 * takeoff step, then gear, flaps and a wait before success. Awake queues the five phases in order
 * into Steps after base.Awake has run. LateUpdate keeps the takeoff step in line with the phase
 * flow. It rewinds to takeoff if the fly phase is reached before takeoff is done. It jumps ahead
 * to takeoff if takeoff is already done while the engine phase is still current.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0500 : Level_BaseSummaryMission
{

	public enum Phases
	{
		INTRO,
		ENGINEON,
		TAKEOFF,
		FLY,
		FINISH
	}
	private LevelStep takeoffStep;
	

	private LevelPhase intro = new LevelPhase((int) Phases.INTRO);
	private LevelPhase engineon = new LevelPhase((int) Phases.ENGINEON);
	private LevelPhase takeoff = new LevelPhase((int) Phases.TAKEOFF);
	private LevelPhase fly = new LevelPhase((int) Phases.FLY);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);

	protected override void Awake ()
	{
		// Set before base.Awake, along with the state fields below, so they are already assigned
		// when it runs.
		Master.Aircraft = Master.currentPlayBox.mission.aircraft;
		
		aircraftState = new ChallengerAircraftState (false, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 0;
		startView = 1;
		StartFlap = 40;
		
		base.Awake();

		
		// Done after base.Awake; removes the Audio_sonicboom object found under Audios on the
		// active aircraft.
		Destroy(ActiveAircraft.transform.Find("Audios").Find("Audio_sonicboom").gameObject);
		
		
		intro.Add(new LevelStep_Wait(2));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_50_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_50_intro2")));
		// The panel number passed here matches the 2_ prefix of the control named by the next
		// step.
		intro.Add(new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized("msg_mss_50_panel2"), 2));
		intro.Add(new LevelStep_FlapsUp (TextMessageEntity.CreateLocalized("msg_mss_50_nose"), "2_Flaps", "down", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_50_nose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_nose_sol2"))));

		engineon.Add(new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized("msg_mss_50_panel1"), 1));
		engineon.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_50_engineon"), true, true));
		
		// Kept in takeoffStep so LateUpdate can check it while other phases are current.
		takeoffStep = takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_50_fly"), 1850, 200));
		
		fly.Add(new LevelStep_GearUp (TextMessageEntity.CreateLocalized("msg_mss_50_gear")));
		fly.Add(new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized("msg_mss_50_closenose_panel2"), 2));
		fly.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_50_closenose"), 35f, false, "2_Flaps", "up", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol2"))));
		fly.Add(new LevelStep_Wait(10));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_50_end")));
		
		
		Steps.AddRange(intro);
		Steps.AddRange(engineon);
		Steps.AddRange(takeoff);
		Steps.AddRange(fly);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage ()) return;
		
		if (isStallInProgress ()) return;
		
		// Both branches rebuild Steps starting at the takeoff phase and restart at index 0, which
		// is takeoffStep. Intro and engineon are left out, so they are never replayed.
		if (CurrentStep.levelPhaseID == (int) Phases.FLY && !takeoffStep.isAccomplished())
		{
			CurrentStep.Stop ();
			Steps = new List<LevelStep> ();
			Steps.AddRange (takeoff);
			Steps.AddRange (fly);
			Steps.AddRange (finish);
			SetStep (0);
		}
		
		// Skips any remaining engine-start steps when takeoff is already reported done.
		if (CurrentStep.levelPhaseID == (int) Phases.ENGINEON && takeoffStep.isAccomplished())
		{
			CurrentStep.Stop ();
			Steps = new List<LevelStep> ();
			Steps.AddRange (takeoff);
			Steps.AddRange (fly);
			Steps.AddRange (finish);
			SetStep (0);
		}
	}
}
