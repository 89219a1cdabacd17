/*
 * Builds a mission that starts with controls disabled and every child of the first control panel
 * hidden, plays timed waits and look-up and reset view steps, then hands control back and
 * continues with messages around a world element loaded from the a340Landing resource. Awake
 * queues intro, check, fly, land and finish; the dodge phase, which holds nearStep, is inserted
 * only by LateUpdate. LateUpdate jumps to finish once landStep is accomplished. It also replaces
 * Steps with dodge, fly, land and finish when a CHECK step is current and nearStep is not
 * accomplished. The intro's LevelStep_Do step undoes what InstantiateControls and Awake switched
 * off.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0603 : Level_BaseSummaryMission {
	public EL_Mission0603 () {
	}
	
	public enum Phases {
		INTRO = 0,
		CHECK = 1,
		DODGE = 2,
		FLY = 3,
		LAND = 4,
		FINISH = 5
	}
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase check = new LevelPhase((int)Phases.CHECK);
	private LevelPhase dodge = new LevelPhase((int)Phases.DODGE);
	private LevelPhase fly = new LevelPhase((int)Phases.FLY);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
	

	/// <summary>
	/// The takeoff-type step of the dodge phase; its isAccomplished state decides in LateUpdate
	/// when check gives way to dodge.
	/// </summary>
	private LevelStep nearStep;
	private LevelStep landStep;
	
	/// <summary>
	/// Unless remote controlled, builds the base controls, then hides the panel selector and every
	/// child of ControlPanels[0]; the intro's LevelStep_Do step shows them again. The
	/// remote-controlled case skips base.InstantiateControls entirely.
	/// </summary>
	protected override void InstantiateControls() {
		Debug.Log("Instantiate Controls");
		if (!Master.RemoteControlled) {
			base.InstantiateControls();
			Manager.instance.showPanelSelector(false, false);
			for (int i = 0; i < ControlPanels[0].transform.childCount; i++) { 
				ControlPanels[0].transform.GetChild(i).gameObject.SetActive(false);
			}
			Manager.instance.showPanelSelector(false, false);
		}
	}
	
	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		aircraftState.startPotenza = 0.125f;
		
		startPanel = 0;
		startView = 0;
		
		// Placed using the scenario's reverse flag unchanged, with position vector (600, 1000,
		// 600).
		this.worldLevelElements.Add(new World_LevelElement(
			Master.currentPlayBox.mission.scenario.airportIdent,
			Master.currentPlayBox.mission.scenario.reverse,
			new Vector3(600, 1000, 600),
			new Vector3(0, 0, 0),
			"Elements/Buildings/a340Landing",
			false,
			0,
			false,
			"crashAirplane"));
		
		base.Awake();
		// Controls stay disabled through the opening message, waits and look steps until the
		// LevelStep_Do step below re-enables them.
		ActiveAircraft.ControlsDisabled = true;
		
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro1", TextMessageEntity.Expression.Normal, TextMessageEntity.MessageUrgency.Normal, 2.0f, true)));
		intro.Add(new LevelStep_WaitMoment(8.0f));
		intro.Add(new LevelStep_LookAt(LevelStep_LookAt.Lookable.Up));
		intro.Add(new LevelStep_WaitMoment(13.0f));
		intro.Add(new LevelStep_LookAt(LevelStep_LookAt.Lookable.Reset));
		// Re-enables controls, recalibrates input, and restores the panel selector and the panel
		// children hidden by InstantiateControls. It reaches ControlPanels through
		// Level.ActiveLevel because it runs later from the step list.
		intro.Add(new LevelStep_Do(delegate {
			Level.ActiveLevel.ActiveAircraft.ControlsDisabled = false;
			InputManager.ActiveInputManager.SetCalibration();
			Manager.instance.showPanelSelector(true, true);
			for (int i = 0; i < Level.ActiveLevel.ControlPanels[0].transform.childCount; i++) { 
				Level.ActiveLevel.ControlPanels[0].transform.GetChild(i).gameObject.SetActive(true);
			}
			
		}));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro3")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro5")));
		intro.Add(new LevelStep_WaitMoment(70.0f));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_crash")));
		
		// If LateUpdate swaps to dodge while a check step is current, the remaining check steps
		// are dropped with the old list.
		check.Add(new LevelStep_WaitMoment(75.0f));
		check.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_crash2")));
		
		nearStep = dodge.Add(new LevelStep_TakeOff (TextMessageEntity.CreateLocalized("msg_mss_63_crash1"), 
		                                       1000.0f, 400.0f));
		dodge.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_fly1")));
		
		fly.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_fly2")));
		fly.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_fly3")));
		
		landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_63_land"), Master.currentPlayBox.mission.scenario.airportIdent));
		finish.Add(new LevelStep_Success(
			TextMessageEntity.CreateLocalized("msg_mss_63_finish")
		));
		
		// dodge is not queued here; LateUpdate inserts it once a check step is current.
		Steps.AddRange(intro);
		Steps.AddRange(check);
		Steps.AddRange(fly);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate() { 
		// Any phase except FINISH counts here. After this block the current step is in FINISH, so
		// the CHECK test below cannot also fire in the same frame.
		if (CurrentStep != null && ! (CurrentStep.levelPhaseID == (int)Phases.FINISH) && landStep.isAccomplished()) {
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(finish);
			SetStep(0);
		}
		
		// Replaces the remaining check steps with dodge onward as soon as a CHECK step is current
		// while nearStep is not accomplished.
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.CHECK && !nearStep.isAccomplished()) {
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(dodge);
			Steps.AddRange(fly);
			Steps.AddRange(land);
			Steps.AddRange(finish);
			SetStep(0);
		}
		
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) 
			return;
		
		if (isStallInProgress()) 
			return;
	}
}
