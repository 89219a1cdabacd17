/*
 * Builds a landing mission whose intro is a long message sequence, with one LevelStep_Do step that
 * sets the aircraft's ice condition, followed by a landing-and-stop step and a success step. Steps
 * are queued in the order intro, land, finish. LateUpdate watches landStep, so a landing completed
 * while intro steps are still playing skips the rest of the intro and the land phase and starts
 * finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0604 : Level_BaseSummaryMission {
	public EL_Mission0604 () {
	}
	
	public enum Phases {
		INTRO = 0,
		LAND = 1,
		FINISH = 2
	}
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
	
	private LevelStep landStep;
	
	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		
		startPanel = 0;
		startView = 0;
		
		base.Awake();
		
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro3"))); 
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro5")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro6")));
		// LevelPhase.Add returns the step it adds, which lets delayFromStart be set after
		// construction; here it is 2.
		LevelStep frost = intro.Add(new LevelStep_Do(delegate {
			Level.ActiveLevel.ActiveAircraft.damageManager.IceCondition = true;
		}));
		// Only this step gets a delay; every other intro step keeps its default.
		frost.delayFromStart = 2;
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro7")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro8")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro9")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro10")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro11")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro12")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro13")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro14")));
		
		// Kept so LateUpdate can check it while intro steps are still current.
		landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_64_land"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(
			TextMessageEntity.CreateLocalized("msg_mss_64_finish")
		));
		
		Steps.AddRange(intro);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate() { 
		// Only the INTRO phase is tested; once a land step is current, the list order already
		// leads into finish.
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.INTRO && landStep.isAccomplished()) {
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(finish);
			SetStep(0);
		}
		
		// After the skip check, LateUpdate does nothing more than return early when no step is
		// current, a GUI message is being processed, or a stall is in progress.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) 
			return;
		
		if (isStallInProgress()) 
			return;
	}
	
}
