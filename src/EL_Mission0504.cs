/*
 * Builds a scripted mission as a fixed sequence of steps grouped into phases. The sequence is
 * intro messages, a speed target, a deflated-wheel takeoff, a run of explanation messages, a
 * landing with stop, and a success step. Awake sets the starting aircraft state, runs the base
 * setup, fills each LevelPhase and appends them in order to Steps. LateUpdate restarts the
 * sequence at the deflate phase if the speed target is met while the intro is still showing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0504 : Level_BaseSummaryMission
{
	public enum Phases
	{
		INTRO,
		SPEED,
		DEFLATE,
		SPIEGA,
		LAND,
		FINISH
	}

	/// <summary>
	/// Each phase is tagged with its enum value's hash code, the same value LateUpdate compares
	/// against CurrentStep.levelPhaseID to tell which phase is running.
	/// </summary>
	private LevelPhase intro = new LevelPhase(Phases.INTRO.GetHashCode());

	private LevelPhase speed = new LevelPhase(Phases.SPEED.GetHashCode());

	private LevelPhase deflate = new LevelPhase(Phases.DEFLATE.GetHashCode());

	private LevelPhase spiega = new LevelPhase(Phases.SPIEGA.GetHashCode());

	private LevelPhase land = new LevelPhase(Phases.LAND.GetHashCode());

	private LevelPhase finish = new LevelPhase(Phases.FINISH.GetHashCode());

	/// <summary>
	/// Kept so LateUpdate can ask whether the speed target has been met.
	/// </summary>
	private LevelStep speedStep;

	protected override void Awake()
	{
		// Aircraft state and start panel/view are assigned before base.Awake(), so they already
		// hold these values when the base setup runs.
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		base.startPanel = 1;
		base.startView = 0;
		base.Awake();
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_intro2")));
		speedStep = speed.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_54_takeoff"), 50f));
		// Marks the wheel as damaged when this step runs, so the two takeoff steps that follow are
		// flown with it deflated.
		deflate.Add(new LevelStep_Do(delegate
		{
			Level.ActiveLevel.ActiveAircraft.damageManager.wheelDeflated.isCurrentyDamaged = true;
		}));
		deflate.Add(new LevelStep_TakeOff(null, 1f, 10f));
		deflate.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_detriti")));
		deflate.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_54_deflate"), 1000f, 300f));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_turn")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_tempo")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_norun")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_slow")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_speed")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_vs")));
		land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_54_go"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_54_finish")));
		Steps.AddRange(intro);
		Steps.AddRange(speed);
		Steps.AddRange(deflate);
		Steps.AddRange(spiega);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}

	private void LateUpdate()
	{
		// Reaching the speed target during the intro drops both the intro and the speed phase.
		// Steps is replaced with a new list that starts at the deflate phase, and SetStep(0) jumps
		// to its first step.
		if (CurrentStep != null && CurrentStep.levelPhaseID == Phases.INTRO.GetHashCode() && speedStep.isAccomplished())
		{
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(deflate);
			Steps.AddRange(spiega);
			Steps.AddRange(land);
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
