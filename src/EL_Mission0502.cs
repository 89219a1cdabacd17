/*
 * Builds an autopilot mission. After intro messages and a takeoff with gear, panel 2 and flaps
 * steps, it switches to panel 3. It then walks through altitude, heading, vertical speed and speed
 * autopilot steps with waits between them, ending in success. After base.Awake, the mission target
 * is set to the airport looked up by ident LFMN before any step is built. Awake queues the four
 * phases in order into Steps; LateUpdate has only the shared early-return guards and makes no
 * jumps.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0502 : Level_BaseSummaryMission
{
	public enum Phases
	{
		INTRO,
		TAKEOFF,
		AUTOPILOT,
		FINISH
	}
	private LevelStep takeoffStep;
	

	private LevelPhase intro = new LevelPhase((int) Phases.INTRO);
	private LevelPhase takeoff = new LevelPhase((int) Phases.TAKEOFF);
	private LevelPhase autopilot = new LevelPhase((int) Phases.AUTOPILOT);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);

	protected override void Awake ()
	{
		aircraftState = new ChallengerAircraftState (Master.currentPlayBox.mission.scenario.startFling, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 2;
		startView = 0;
		
		base.Awake();
		
		NavigationManager.SetMissionTarget(new RoutePoint (MngMain.getAirport("LFMN")));	
		
		intro.Add(new LevelStep_Wait(2));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_intro2")));

		// Same step type as in EL_Mission0500, with a first value of 1000 instead of 1850 and the
		// same 200.
		takeoffStep = takeoff.Add(new LevelStep_TakeOff (TextMessageEntity.CreateLocalized("msg_mss_52_takeoff"), 1000f, 200f));
		takeoff.Add(new LevelStep_GearUp (TextMessageEntity.CreateLocalized("msg_mss_52_gear")));
		// Gear, panel, flaps and wait repeat the fly phase of EL_Mission0500 and reuse its
		// msg_mss_50 message keys; only the flaps message differs.
		takeoff.Add(new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized("msg_mss_50_closenose_panel2"), 2));
		takeoff.Add(new LevelStep_FlapsDown (TextMessageEntity.CreateLocalized("msg_mss_52_nose"), 35f, false, "2_Flaps", "up", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol2"))));
		takeoff.Add(new LevelStep_Wait(10));
		
		// Control names in this phase use the 3_ prefix, the same number passed to this panel
		// change.
		autopilot.Add(new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized("msg_mss_52_panel3"), 3));
		autopilot.Add(new LevelStep_Autopilot_ALT(TextMessageEntity.CreateLocalized("msg_mss_52_alt1"), 1524f, false, "3_ALT", "rotation"));
		autopilot.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_alt1_ok")));
		autopilot.Add(new LevelStep_Wait(2));
		autopilot.Add(new LevelStep_Autopilot_HDG(TextMessageEntity.CreateLocalized("msg_mss_52_hdg"), "3_HDG", "rotation"));
		autopilot.Add(new LevelStep_Wait(2));

		// The two VS steps share the values 2286 and 15.24. The first names the 3_VS control with
		// its third flag false; the second sets that flag true and names no control.
		autopilot.Add(new LevelStep_Autopilot_VS(TextMessageEntity.CreateLocalized("msg_mss_52_vs"), 2286f, 15.24f, false, true, "3_VS", "rotation"));
		autopilot.Add(new LevelStep_Autopilot_VS(TextMessageEntity.CreateLocalized("msg_mss_52_vsquota"), 2286f, 15.24f, true, true));
		// Toggle steps pass an AutoPilot mode and a state: VS with false here, ALT with true after
		// the wait.
		autopilot.Add(new LevelStep_Autopilot(TextMessageEntity.CreateLocalized("msg_mss_52_vsoff"), LevelStep_Autopilot.AutoPilot.VS, false, "3_VS", "click0"));
		autopilot.Add(new LevelStep_Wait(5));
		autopilot.Add(new LevelStep_Autopilot(TextMessageEntity.CreateLocalized("msg_mss_52_alt2"), LevelStep_Autopilot.AutoPilot.ALT, true, "3_ALT", "click0"));
		autopilot.Add(new LevelStep_Wait(5));

		autopilot.Add(new LevelStep_Autopilot_SPD(TextMessageEntity.CreateLocalized("msg_mss_52_spd"), 462.9996f, false, "3_SPD", "rotation"));
		autopilot.Add(new LevelStep_Wait(10));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_52_end")));
		
		
		Steps.AddRange(intro);
		Steps.AddRange(takeoff);
		Steps.AddRange(autopilot);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate ()
	{
		// Returns early when there is no current step, while a GUI message is being processed, or
		// during a stall.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage ()) return;
		
		if (isStallInProgress ()) return;
	}


}
