/*
 * Builds a rudder failure mission: timed intro messages, a step that marks the rudder as damaged
 * followed by guidance messages, then a landing stop at the scenario airport and success. Awake
 * queues the four phases in order into Steps; LateUpdate only has the shared guards and makes no
 * jumps.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0503 : Level_BaseSummaryMission
{
	public enum Phases
	{
		INTRO,
		MAINEVENT,
		LAND,
		FINISH
	}

	private LevelPhase intro = new LevelPhase((int) Phases.INTRO);
	private LevelPhase mainevent = new LevelPhase((int) Phases.MAINEVENT);
	private LevelPhase land = new LevelPhase((int) Phases.LAND);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);
	
	protected override void Awake ()
	{
		aircraftState = new ChallengerAircraftState (Master.currentPlayBox.mission.scenario.startFling, true);
		// Starts with a lower startPotenza than the 0.18 used in EL_Mission0501.
		aircraftState.startPotenza = 0.12f;
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 0;
		startView = 0;

		base.Awake();
	
		intro.Add(new LevelStep_Wait(10));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_intro1")));
		intro.Add(new LevelStep_Wait(5));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_intro2")));
		intro.Add(new LevelStep_Wait(5));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_intro3")));

		// The lambda is not run in Awake. It reads Level.ActiveLevel only when the step invokes
		// it, after the intro steps, so the rudder damage appears at this point in the sequence.
		mainevent.Add(new LevelStep_Do(()=>{
			Level.ActiveLevel.ActiveAircraft.damageManager.rudder.isCurrentyDamaged = true;
			Level.ActiveLevel.ActiveAircraft.damageManager.rudder.damageAmount = -1;
		}));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_broke")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_rudder")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_calma")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_ala")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_memo")));
		
		land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_53_land"), Master.currentPlayBox.mission.scenario.airportIdent, null, null, null));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_53_finish")));

		Steps.AddRange(intro);
		Steps.AddRange(mainevent);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate ()
	{
		// Returns early when there is no current step, while a GUI message is being processed, or
		// during a stall.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;
		
		if (isStallInProgress()) return;
	}
}
