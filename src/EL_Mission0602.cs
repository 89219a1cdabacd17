/*
 * Builds a scripted landing mission that starts with tank values of 0.25, a start potenza of 0 and
 * a net element placed at the airport, then flags the reverser and brakes as damaged after the
 * intro. Awake fills six LevelPhase lists and queues intro, takeoff, speach, land and finish into
 * Steps; tryStop is entered only from LateUpdate. LateUpdate reads the current step's phase and,
 * by stopping it, replacing Steps and calling SetStep(0), either jumps to finish once landStep is
 * accomplished or switches between the tryStop branch and the takeoff-onward sequence as fastSpeed
 * changes state.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0602 : Level_BaseSummaryMission {
	public EL_Mission0602 () {
	}

	public enum Phases {
		INTRO = 0,
		TAKEOFF = 1,
		TRY_STOP = 2,
		SPEACH = 3,
		LAND = 4,
		FINISH = 5
	}
	
	/// <summary>
	/// Each phase is built with its enum value, and LateUpdate compares CurrentStep.levelPhaseID
	/// against these same values, so each enum value and its phase must stay paired.
	/// </summary>
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
	private LevelPhase speach = new LevelPhase((int)Phases.SPEACH);
	private LevelPhase tryStop = new LevelPhase((int)Phases.TRY_STOP);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
	
	/// <summary>
	/// Kept so LateUpdate can ask whether the landing step is accomplished while other steps are
	/// current.
	/// </summary>
	private LevelStep landStep;
	/// <summary>
	/// Held outside every phase; LateUpdate only reads its isAccomplished state to choose between
	/// the takeoff and tryStop branches.
	/// </summary>
	private LevelStep fastSpeed;
	
	protected override void Awake() {
		// aircraftState must be filled before base.Awake, because Level_BaseSummaryMission reads
		// its potenza, speed, gear and tank values in PreMissionSummaryAwake.
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		aircraftState.startPotenza = 0.0f;
		
		startPanel = 0;
		startView = 0;
		
		// Registered before base.Awake, and placed using the inverse of the scenario's reverse
		// flag.
		this.worldLevelElements.Add(new World_LevelElement(
			Master.currentPlayBox.mission.scenario.airportIdent,
			!Master.currentPlayBox.mission.scenario.reverse,
			new Vector3(0, 10, 0),
			new Vector3(0, 0, 0),
			"Elements/Buildings/Rete",
			false,
			1,
			true,
			"Rete"));
	
		base.Awake();
		// Set only after base.Awake, once the base setup has put ActiveAircraft in place.
		ActiveAircraft.FattorePotenzaFreni = 0.000001f;
		
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_intro2")));
		intro.Add(new LevelStep_UseGearBrake());
		// Comes after the gear-brake step, so the reverser and brakes are flagged damaged only
		// once the intro messages and that step have run.
		intro.Add(new LevelStep_Do(delegate {
			Level.ActiveLevel.ActiveAircraft.damageManager.inversor.isCurrentyDamaged = true;
			Level.ActiveLevel.ActiveAircraft.damageManager.brake.isCurrentyDamaged = true;
		}));
		
		takeoff.Add(new LevelStep_TakeOff(
			TextMessageEntity.CreateLocalized("msg_mss_62_brake"),
			1000.0f, 300.0f, null, null,
			new TextMessagePool(7, 
		                        TextMessageEntity.CreateLocalized("msg_mss_62_brake_sola"),
		                        TextMessageEntity.CreateLocalized("msg_mss_62_brake_solb")
		                        )));

		fastSpeed = new LevelStep_ReachSpeed (null, 30);
		
		tryStop.Add (new LevelStep_ELLandingStopTutorial (null, Master.currentPlayBox.mission.scenario.airportIdent));
		tryStop.Add (new LevelStep_Success (
			TextMessageEntity.CreateLocalized("msg_mss_62_finish2")
		));
		
		speach.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_pain")));
		speach.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_radio")));
		speach.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_radio2")));
		speach.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_loop")));
		speach.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_all")));
		speach.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_net")));
		
		landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_62_desert"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(
			TextMessageEntity.CreateLocalized("msg_mss_62_finish")
		));
		
		// tryStop is not queued here; it is reached only when LateUpdate swaps the list.
		Steps.AddRange(intro);
		Steps.AddRange(takeoff);
		Steps.AddRange(speach);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate() { 
		// If landStep is accomplished while the current step is outside LAND, TRY_STOP and FINISH,
		// the current step is stopped and Steps becomes finish alone, so SetStep(0) starts its
		// success step.
		if (CurrentStep != null && ! (
				CurrentStep.levelPhaseID == (int)Phases.LAND ||
				CurrentStep.levelPhaseID == (int)Phases.TRY_STOP ||
				CurrentStep.levelPhaseID == (int)Phases.FINISH)
			&& landStep.isAccomplished()) {
			Debug.Log ("finito!");
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(finish);
			SetStep(0);
		}
		
		// A takeoff step with fastSpeed not accomplished switches to the tryStop branch, and the
		// block below switches back when fastSpeed is accomplished during TRY_STOP. The two tests
		// need opposite fastSpeed states, so they cannot both fire in one frame.
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.TAKEOFF && !fastSpeed.isAccomplished()) { 
			Debug.Log ("Rallento!");
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(tryStop);
			SetStep(0);
		}
		// The whole takeoff-onward sequence is rebuilt, so takeoff restarts from its first step
		// rather than from where it was left.
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.TRY_STOP && fastSpeed.isAccomplished()) {
			Debug.Log ("Riacellero!");
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(takeoff);
			Steps.AddRange(speach);
			Steps.AddRange(land);
			Steps.AddRange(finish);
			SetStep(0);
		}
		
		// No further per-frame work runs while no step is current, while a GUI message is being
		// processed, or while a stall is in progress.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) 
			return;
		
		if (isStallInProgress()) 
			return;
	}

}
