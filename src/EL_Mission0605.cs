/*
 * Builds a heavy-load engine-failure mission. After base setup it adds 250000 to the fuel
 * manager's extra mass. The intro messages then lead into a takeoff step, set engines 1 to 3 on
 * fire, ask for a throttle reduction, and finally switch to panel 0 and break engine 0 slightly. A
 * landing-and-stop step and a success step follow. LateUpdate holds only early-return checks and
 * never changes the step list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0605 : Level_BaseSummaryMission {
	public EL_Mission0605 () {
	}
	
	public enum Phases {
		INTRO = 0,
		LAND = 1,
		FINISH = 2
	}
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
	
	private LevelStep speedStep;

	protected override void Awake()
	{
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		
		// Starts on panel 1; the last intro LevelStep_Do step moves to panel 0.
		startPanel = 1;
		startView = 0;
		
		base.Awake();
		// Set after base.Awake, once ActiveAircraft and its fuel manager are in place.
		ActiveAircraft.fuelManager.extraMass = 250000.0f;
		
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro3")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro5")));
		intro.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_65_5000"),
		                                1000, 1524));
		intro.Add(new LevelStep_Do(delegate {
			// Indexes 1 to 3 of goEngineManager; engine 0 is left alone until the final intro
			// step.
			Level.ActiveLevel.ActiveAircraft.goEngineManager[1].FireEngine(0.15f);
			Level.ActiveLevel.ActiveAircraft.goEngineManager[2].FireEngine(0.15f);
			Level.ActiveLevel.ActiveAircraft.goEngineManager[3].FireEngine(0.15f);
		}));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_engBroke")));
		intro.Add(new LevelStep_ELThrottleDown(
			TextMessageEntity.CreateLocalized("msg_mss_65_engOne"), 0.9f,
			new TextMessagePool(
				14.0f,
				TextMessageEntity.CreateLocalized("msg_mss_65_engOne_sol_a"),
				TextMessageEntity.CreateLocalized("msg_mss_65_engOne_sol_b")
			)));
		intro.Add(new LevelStep_Do(delegate {
			Level.ActiveLevel.CurrentPanelIndex = 0;
			// BrokeEngine takes a loss amount, since Level_BaseSummaryMission passes 1 minus
			// efficiency, so 0.001 matches an efficiency of 0.999.
			Level.ActiveLevel.ActiveAircraft.goEngineManager[0].BrokeEngine(0.001f);
		}));
		
		// No reference is kept to this step, so LateUpdate has no landing shortcut to finish in
		// this mission.
		land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_65_land"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(
			TextMessageEntity.CreateLocalized("msg_mss_65_finish")
		));
		
		Steps.AddRange(intro);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}

	void LateUpdate()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		
		if (isStallInProgress())
			return;
	}
}
