/*
 * Runs a high-speed training mission. After the intro messages, the player must reach a speed
 * target and pass a fast-brake step, then fly a landing sequence to a stop at the scenario
 * airport. Awake prepares the aircraft (fuel, flaps, throttle setting) before the base setup and
 * queues the phases in order. LateUpdate restarts from the speed phase, with a failure message
 * first, when the speed falls too low during the brake phase.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0505 : Level_BaseSummaryMission
{
	public enum Phases
	{
		INTRO,
		SPEED,
		BRAKE,
		LAND,
		FINISH
	}

	private LevelPhase intro = new LevelPhase(Phases.INTRO.GetHashCode());

	private LevelPhase speed = new LevelPhase(Phases.SPEED.GetHashCode());

	private LevelPhase brake = new LevelPhase(Phases.BRAKE.GetHashCode());

	private LevelPhase land = new LevelPhase(Phases.LAND.GetHashCode());

	private LevelPhase finish = new LevelPhase(Phases.FINISH.GetHashCode());

	private LevelStep speedStep;

	protected override void Awake()
	{
		// Flap angle and startPotenza are set alongside the fuel values, all ahead of
		// base.Awake(), so the base setup starts from them.
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		base.startPanel = 0;
		base.startView = 0;
		StartFlap = 40f;
		aircraftState.startPotenza = 0.45f;
		base.Awake();
		intro.Add(new LevelStep_Wait(2f));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_intro2")));
		speed.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_55_1000"), 514.444f));
		speed.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_1000_ok")));
		brake.Add(new LevelStep_FastBreak(TextMessageEntity.CreateLocalized("msg_mss_55_up")));
		land.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_up_ok")));
		land.Add(new LevelStep_DamageEngineAtAlt(TextMessageEntity.CreateLocalized("msg_mss_55_map"), 152.40001f));
		land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_55_eng"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_55_finish")));
		Steps.AddRange(intro);
		Steps.AddRange(speed);
		Steps.AddRange(brake);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}

	private void LateUpdate()
	{
		// The retry fires only when no GUI message is being shown, no stall is in progress, and
		// the current step belongs to the brake phase with speed under 149.18875. The brake step
		// is then stopped, and Steps is rebuilt as the msg_mss_55_up_ko message followed by speed,
		// brake, land and finish, so the player repeats the speed target.
		if (CurrentStep != null && !Manager.instance.GUIMessage.isProcessingAMessage() && !isStallInProgress() && CurrentStep != null && CurrentStep.levelPhaseID == Phases.BRAKE.GetHashCode() && StateManager.ActiveStateManager.Speed < 149.18875f)
		{
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_up_ko")));
			Steps.AddRange(speed);
			Steps.AddRange(brake);
			Steps.AddRange(land);
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
