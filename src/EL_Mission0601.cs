/*
 * Scripts a navigation mission in which the radar fails during the intro and the player must find
 * the scenario airport and land there. Awake sets fuel and start panel/view before base.Awake(),
 * then points navigation at MIZONE4. It queues a long intro, a fly-to step with no message, the
 * landing step and a success step. LateUpdate skips the rest of the intro once the fly-to step is
 * accomplished.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0601 : Level_BaseSummaryMission
{
	public enum Phases
	{
		INTRO,
		NEAR,
		LAND,
		FINISH
	}

	private LevelPhase intro = new LevelPhase(Phases.INTRO.GetHashCode());

	private LevelPhase near = new LevelPhase(Phases.NEAR.GetHashCode());

	private LevelPhase land = new LevelPhase(Phases.LAND.GetHashCode());

	private LevelPhase finish = new LevelPhase(Phases.FINISH.GetHashCode());

	private LevelStep landStep;

	/// <summary>
	/// Kept so LateUpdate can check the fly-to step while the intro messages are still playing.
	/// </summary>
	private LevelStep nearStep;

	protected override void Awake()
	{
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		base.startPanel = 0;
		base.startView = 0;
		base.Awake();
		NavigationManager.SetMissionTarget(new RoutePoint(MngMain.getAirport("MIZONE4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro3")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_search")));
		// The radar is marked damaged partway through the intro, so the messages after this step
		// play with it already failed.
		intro.Add(new LevelStep_Do(delegate
		{
			Level.ActiveLevel.ActiveAircraft.damageManager.radar.isCurrentyDamaged = true;
		}));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_error")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_radar")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_map")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro5")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro6")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro7")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro8")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro9")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro10")));
		// Takes null text, so it shows no message of its own while the player flies.
		nearStep = near.Add(new LevelStep_FlyTo(null, 3000f));
		landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_61_find"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_61_finish")));
		Steps.AddRange(intro);
		Steps.AddRange(near);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}

	private void LateUpdate()
	{
		// If the fly-to step reports accomplished while an intro step is still current, the intro
		// and near phases are dropped. Steps becomes just land and finish, and SetStep(0) moves
		// straight to the landing step.
		if (CurrentStep != null && CurrentStep.levelPhaseID == Phases.INTRO.GetHashCode() && nearStep.isAccomplished())
		{
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(land);
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
