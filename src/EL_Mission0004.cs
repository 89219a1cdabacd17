/*
 * R340 mission starting at rest at LXGB: a takeoff, then a phase of timed audio messages and
 * fuel-panel steps that defuel both tanks, then landing and a final stop step. Awake configures
 * the airport through SetupForAirport before base.Awake and queues six phases in order. LateUpdate
 * works only when no message is being processed and no stall is in progress. It reroutes on the
 * landing step's state: a landing during MALATO skips to stopping, and reaching stopping without
 * landing restarts from the landing phase.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RDNavigationData;
using UnityEngine;

public class EL_Mission0004 : Level_BaseMission {
	
	/// <summary>
	/// LateUpdate compares these values with &lt; and &gt;, so their order decides which phases
	/// each branch covers.
	/// </summary>
	public enum Phases {
		STARTING = 0,
		MALATO,
		DEFUEL_OK,
		ATTERRAGGIO,
		STOPPING,
		FINISH
	};
	
	LevelPhase starting     = new LevelPhase((int)Phases.STARTING);
	LevelPhase malato       = new LevelPhase((int)Phases.MALATO);
	LevelPhase defuel_ok    = new LevelPhase((int)Phases.DEFUEL_OK);
	LevelPhase atterragio   = new LevelPhase((int)Phases.ATTERRAGGIO);
	LevelStep  stepAtterraggio;
	LevelPhase stopping     = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish       = new LevelPhase((int)Phases.FINISH);
	
	protected override void LoadWeatherSet() {	
		string ws = "WeatherSets/DAY";
		
		//Settaggi iniziali, da usare per editare le meteo
		SettingsWind = 2.0f;
		SettingsWindDirection = 0.0f;
		SettingsClouds = 0.2f;
		SettingsFog = 0.0f; 
		SettingsCloudsHeight = 0.7f;
		SettingsStorm = false;
		SettingsRain = false; 
		
		Instantiate(Resources.Load(ws));
	}
	
	protected override void Awake() {
		
		Master.Aircraft       = "R340";
		// Zero power and zero speed start the aircraft at rest, which is why the first phase
		// includes a takeoff step.
		StartPotenza          = 0.0f;
		StartSpeed            = 0.0f;
		
		// Called before base.Awake(). The returned airport's Ident is then reused for the takeoff
		// tag and the landing and stop steps, and the airport itself is passed to the navigation
		// manager.
		MngAirport lxgb = SetupForAirport("Tutorial 5", "LXGB", 0.0f);
		
		base.Awake();
		
		setOverTakeoffTag(lxgb.Ident);
		
		InstantiateNavigationManager(lxgb, true, true);
		
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_welcome")));
		starting.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_04_takeoff"), 600f, 200f));
		
		// Kept in locals only to give each step an audio clip and a delayFromAudioClip of 10 and
		// 12 respectively.
		LevelStep sick = malato.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_aid")));
		sick.audioClipName = "sick";
		sick.delayFromAudioClip = 10.0f;
		LevelStep error = malato.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_controltower")));
		error.audioClipName = "sick_mayday";
		error.delayFromAudioClip = 12.0f;
		
        malato.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_04_panel4"), 4));
		malato.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_04_fuelgauge"), "4_FuelPanel", "EvidenceQty"));
		// The left and right tanks are defuelled in two separate steps, both with 0.5, with a
		// fuel-panel evidence step between them.
		malato.Add(new LevelStep_Defuel (TextMessageEntity.CreateLocalized("msg_mss_04_defuel"), FuelManager.TankPosition.Left, .5f));
		malato.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_04_asy"), "4_FuelPanel", "EvidenceAsy"));
		malato.Add(new LevelStep_Defuel (TextMessageEntity.CreateLocalized("msg_mss_04_defuel_r"), FuelManager.TankPosition.Right, .5f));

		defuel_ok.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_04_defuel_ok")));

		atterragio.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_04_panel5"), 5));
		stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_04_land"), lxgb.Ident));

		stopping.Add(new LevelStep_InversoriTutorial(TextMessageEntity.CreateLocalized("msg_mss_04_stop"), lxgb.Ident));
		
		// poi esci
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_04_finish")));
		
		Steps.AddRange(starting);
		Steps.AddRange(malato);
		Steps.AddRange(defuel_ok);
		Steps.AddRange(atterragio);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
	}
	
	void LateUpdate() { 
		
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) {
			return;
		}

		if (isStallInProgress()) {
			return;
		}

		// The phase must be above STARTING (0) and below DEFUEL_OK (2), which leaves only MALATO.
		// Landing there drops the remaining fuel steps and shows a no-fuel landing message before
		// stopping.
		if (CurrentStep.levelPhaseID > (int)Phases.STARTING && CurrentStep.levelPhaseID < (int)Phases.DEFUEL_OK && stepAtterraggio.isAccomplished() ) {
			Debug.Log("Atterraggio senza finire la parte precedente");
			CurrentStep.Stop();
			
			Steps = new List<LevelStep>();
			Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_landnofuel")));
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			
			SetStep(0);
		}
		// This restart puts a message first and then queues the whole landing phase again,
		// including its panel change.
		if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished() ) {
			Debug.Log("Riparto dal takeoff");
            CurrentStep.Stop();
            
            Steps = new List<LevelStep>();
			
			Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_newland")));
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);

			SetStep(0);
		}
    }
}
