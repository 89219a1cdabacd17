/*
 * R340 mission near TNCM in which the right landing gear is flagged as damaged from the start and
 * the player goes through gear repair steps before landing. Awake moves the aircraft to world
 * coordinates derived from the start latitude and longitude, sets the gear damage fields and
 * queues the gear, landing, stopping and finish phases. LateUpdate works only when no message is
 * being processed and no stall is in progress. It watches the landing step: a landing while still
 * in the gear phase jumps to stopping, and reaching stopping without a landed state restarts the
 * landing phase.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RDNavigationData;
using UnityEngine;

public class EL_Mission0003 : Level_BaseMission {

	/// <summary>
	/// LateUpdate compares these values, but only GEAR and STOPPING are tested.
	/// </summary>
	public enum Phases {
		GEAR = 0,
		ATTERRAGGIO,
		STOPPING,
		FINISH
	};

	LevelPhase gear         = new LevelPhase((int)Phases.GEAR);
	LevelPhase atterragio   = new LevelPhase((int)Phases.ATTERRAGGIO);
	LevelStep  stepAtterraggio;
	LevelPhase stopping     = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish       = new LevelPhase((int)Phases.FINISH);

	protected override void LoadWeatherSet() {	
		string ws = "WeatherSets/DAY";
		
		//Settaggi iniziali, da usare per editare le meteo
		SettingsWind = 3.0f;
		SettingsWindDirection = 0.0f;
		SettingsClouds = 0.0f;
		SettingsFog = 0.0f; 
		SettingsCloudsHeight = 0.7f;
		SettingsStorm = false;
		SettingsRain = false; 
		
		Instantiate(Resources.Load(ws));
	}

	/// <summary>
	/// Panel 5 becomes the current panel only for local play.
	/// </summary>
	protected override void InstantiateControls() {
		if (!Master.RemoteControlled) {
			base.InstantiateControls();
			CurrentPanelIndex = 5;
		}
    }

    protected override void Awake() {

		Master.Aircraft       = "R340";
		StartPotenza          = 0.3f;
		StartSpeed            = 100f;
		
		MapStartLatitude      = 18.041f;
		MapStartLongitude     = -63.1089f;

		StartLatitude         = 18.020079f;
		StartLongitude        = -63.274372f;

		StartRotationY		  = 85.0f;

		base.Awake();

		// After base.Awake(), the start coordinates are converted to world X and Z through the
		// active navigator, and the aircraft is moved there while keeping StartY.
		Vector3 pos   = RNavigator.ActiveNavigator.WorldPositionFromCoords(StartLatitude, StartLongitude);
		StartX = pos.x;
		StartZ = pos.z;

		ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));

		MngAirport epdp = MngMain.getAirport("TNCM");
		InstantiateNavigationManager(epdp, false, true);

		// causa rottura carrello
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_03_welcome")));

		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_03_wind", 10f), "5_02_ND_MaskAndInfo", "EvidenceWind"));
		gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_03_panel1"), 2));
		gear.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_03_flap"), 35f, false, "2_Flaps", "down"));
		gear.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_03_gear"), "2_GearSwitch", "click0"));

		gear.Add(new LevelStep_GearRepair(TextMessageEntity.CreateLocalized("msg_mss_03_gearfail"), true, "2_GearSwitch", "clickr"));
		// Held as stillBad only to set its delayFromStart to 5.0; it differs from the previous
		// repair step by its false flag and by having no control or verb.
		LevelStep stillBad = gear.Add(new LevelStep_GearRepair(TextMessageEntity.CreateLocalized("msg_mss_03_gearfail2"), false));
		stillBad.delayFromStart = 5.0f;
		
		stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_03_ok"), "TNCM"));
		// uso un hack per fare evidenziare il rudder durante l'atterraggio
		stepAtterraggio.tutorialControlName = "2_Rudder";
		// The rudder highlight set here is attached to the landing step and cleared again in
		// LateUpdate before a retried landing.
		stepAtterraggio.tutorialVerb        = "slider";
		
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_03_stop"), "TNCM"));

		// poi esci
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_03_finish")));

		// Gear damage is set directly on the aircraft, with both probability fields at 1, three
		// recovery attempts and the right gear involved.
		ActiveAircraft.damageManager.gear.isCurrentyDamaged = true;
		ActiveAircraft.damageManager.gear.numberOfAttemForRecovery = 3;
		ActiveAircraft.damageManager.gear.probability = 1f;
		ActiveAircraft.damageManager.gear.recoverableProbability = 1f;
		ActiveAircraft.damageManager.gearInvolved = DamagesManager.GearInvolved.Right;
        
		Steps.AddRange(gear);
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

		// The landing step is queried even though it has not been reached yet; a landing during
		// GEAR replaces the remaining repair steps with a no-gear message before stopping.
		if (CurrentStep.levelPhaseID == (int)Phases.GEAR && stepAtterraggio.isAccomplished() ) {
			
			Debug.Log("Atterraggio senza carello");
			CurrentStep.Stop();

     				
			Steps = new List<LevelStep>();
			Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_03_landnogear")));
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
						
			SetStep(0);
		}
		// Reaching STOPPING without a landed state restarts at the landing phase with a new
		// message; no takeoff step is inserted here.
		if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished() ) {
			Debug.Log("Riparto dal takeoff");
            CurrentStep.Stop();
            
            Steps = new List<LevelStep>();

			stepAtterraggio.message = TextMessageEntity.CreateLocalized("msg_mss_03_newland");
			// Both hint fields are nulled, so the retried landing no longer highlights the rudder.
			stepAtterraggio.tutorialControlName = null;
			stepAtterraggio.tutorialVerb        = null;

			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);

			SetStep(0);
		}
    }
}
