/*
 * Builds a speed and landing mission: a throttle-up and two speed targets, a LevelStep_UseInversor
 * step, a fly-to step, landing preparation on panel 2, then a landing stop at the scenario airport
 * and success. Awake queues the seven phases in order into Steps. Once the inversor phase is
 * reached, LateUpdate checks whether the first speed target was met. If it was not, it rewrites
 * the throttle step's message and restarts the list at the power phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0501 : Level_BaseSummaryMission
{

	public enum Phases
	{
		INTRO,
		POWER,
		INVERSOR,
		FLYTO,
		PREPARELAND,
		STOP,
		FINISH
	}
	private LevelStep stepStop;
	
	private LevelStep stepUltrasonic;
	
	private LevelPhase intro = new LevelPhase((int) Phases.INTRO);
	private LevelPhase power = new LevelPhase((int) Phases.POWER);
	private LevelPhase inversor = new LevelPhase((int) Phases.INVERSOR);
	private LevelPhase flyto = new LevelPhase((int) Phases.FLYTO);
	private LevelPhase prepareLand = new LevelPhase((int) Phases.PREPARELAND);
	private LevelPhase stopping = new LevelPhase((int) Phases.STOP);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);
	private LevelStep newFastSpeed;
	
	protected override void Awake ()
	{
		// The first argument comes from the scenario's startFling flag; the state fields are
		// assigned before base.Awake runs.
		aircraftState = new ChallengerAircraftState (Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		aircraftState.startPotenza = 0.18f;
		startPanel = 0;
		startView = 0;
		StartFlap = 40;
		
		base.Awake();
		
		intro.Add(new LevelStep_Wait(2));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_51_intro1")));

		// Kept in newFastSpeed so LateUpdate can swap its message before a replay.
		newFastSpeed = power.Add(new LevelStep_ELThrottleUp(TextMessageEntity.CreateLocalized("msg_mss_51_power"), 0.999f, "0_Throttle", "up", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_51_power_sol1"), TextMessageEntity.CreateLocalized("msg_mss_51_power_sol2"))));
		// The 345 target is kept in stepUltrasonic; this step, not the later 480 one, decides
		// whether the power phase is replayed.
		stepUltrasonic = power.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_51_wow"), 345));
		power.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_51_bang")));
		power.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_51_fast"), 480, null, null, new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_51_power_sol2"), TextMessageEntity.CreateLocalized("msg_mss_51_fast"))));

		
		inversor.Add(new LevelStep_UseInversor(TextMessageEntity.CreateLocalized("msg_mss_51_inversori"), 346));
		flyto.Add(new LevelStep_FlyTo (TextMessageEntity.CreateLocalized("msg_mss_51_to"), 18057f));
		
		// Control names in this phase use the 2_ prefix, the same number passed to this panel
		// change.
		prepareLand.Add(new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized("msg_mss_51_panel2"), 2));
		prepareLand.Add(new LevelStep_FlapsUp (TextMessageEntity.CreateLocalized("msg_mss_51_nose"), "2_Flaps", "down"));
		prepareLand.Add(new LevelStep_Speed(TextMessageEntity.CreateLocalized("msg_mss_51_break"), "2_SimpleBrakeBR", "down"));
		prepareLand.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_51_gear"), "2_GearSwitch", "click0"));
		
		stepStop = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_51_landinfo"), Master.currentPlayBox.mission.scenario.airportIdent, null, null, null));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_51_end")));
		
		Steps.AddRange(intro);
		Steps.AddRange(power);
		Steps.AddRange(inversor);
		Steps.AddRange(flyto);
		Steps.AddRange(prepareLand);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
	}
	
	private void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;
		
		if (isStallInProgress()) return;
		
		// Example: if the 345 step is not accomplished when the inversor step becomes current, the
		// new list starts with newFastSpeed, now showing msg_mss_51_power_redo, and intro is not
		// replayed.
		if ((CurrentStep.levelPhaseID == (int) Phases.INVERSOR && !stepUltrasonic.isAccomplished()))
		{
			CurrentStep.Stop();
			// Changed before SetStep(0) so the restarted throttle step shows the redo message
			// instead of the first one.
			newFastSpeed.message = TextMessageEntity.CreateLocalized("msg_mss_51_power_redo");
			
			Steps = new List<LevelStep>();
			Steps.AddRange(power);
			Steps.AddRange(inversor);
			Steps.AddRange(flyto);
			Steps.AddRange(prepareLand);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			
			SetStep(0);
		}
	}
}
