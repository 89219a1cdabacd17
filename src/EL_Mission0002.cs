/*
 * Scripted R340 mission near TNCM in which an engine fails in flight and the player goes through
 * restart, alignment and landing steps. Awake fills five LevelPhase lists with steps and queues
 * motore through finish in Steps, while the fire phase and a separate broken-engine step are built
 * but held back. Each LateUpdate, once no GUI message is being processed and no stall is in
 * progress, polls a few kept step references. When one of them reports an unexpected state, it
 * stops the current step, rebuilds Steps from a chosen phase onward and restarts at index 0.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RDNavigationData;
using UnityEngine;

public class EL_Mission0002 : Level_BaseMission {

	/// <summary>
	/// LateUpdate compares these ordinal values with &lt; and &gt;, so reordering the members
	/// changes which branches fire; FIRE is only ever tested for equality.
	/// </summary>
	public enum Phases {
		MOTORE = 0,
		ALLINEAMENTO,
		ATTERRAGGIO,
		STOPPING,
		FINISH,
		FIRE
	};

	LevelPhase motore = new LevelPhase((int)Phases.MOTORE);

	LevelPhase allineamento = new LevelPhase((int)Phases.ALLINEAMENTO);
	/// <summary>
	/// Kept so LateUpdate can test whether alignment finished and swap its message before the phase
	/// is queued again.
	/// </summary>
	LevelStep  stepAllineamento;
	LevelPhase atterragio   = new LevelPhase((int)Phases.ATTERRAGGIO);
	LevelStep  stepAtterraggio;
	LevelPhase stopping     = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish       = new LevelPhase((int)Phases.FINISH);
	LevelPhase fire         = new LevelPhase((int)Phases.FIRE);
	LevelStep  stepFire;
	/// <summary>
	/// Never placed in Steps; LateUpdate only reads its isAccomplished state to decide whether to
	/// cut the engine-restart steps short.
	/// </summary>
	LevelStep  stepMotoreRotto;

	protected override void LoadWeatherSet() {	
		string ws = "WeatherSets/DAY";
		
		//Settaggi iniziali, da usare per editare le meteo
		SettingsWind          = 0.0f;
		SettingsWindDirection = 0.0f;
		SettingsClouds        = 0.0f;
		SettingsFog           = 0.0f; 
		SettingsCloudsHeight  = 0.7f;
		SettingsStorm         = false;
		SettingsRain          = false; 
		
		Instantiate(Resources.Load(ws));
	}

	/// <summary>
	/// Controls are created only for local play; when remote-controlled, both the base setup and
	/// the panel-selector call are skipped.
	/// </summary>
	protected override void InstantiateControls() {
		if (!Master.RemoteControlled) {
			base.InstantiateControls();
			Manager.instance.showPanelSelector(false, false);
		}
	}
	
	/// <summary>
	/// Mission parameters are assigned before base.Awake(), so anything the base reads during Awake
	/// sees them. The start point lies 0.2 degrees north and 0.2 degrees west of the map origin
	/// (18.241001 - 18.041 ≈ 0.2; -63.3089 - -63.1089 = -0.2).
	/// </summary>
	protected override void Awake() {
		Master.Aircraft        = "R340";
		
		StartPotenza           = 0.4f;
		StartSpeed             = 200f;
		
		MapStartLatitude       = 18.041f;
		MapStartLongitude      = -63.1089f;

		StartLatitude          = 18.241001f;
		StartLongitude         = -63.3089f;
		
		StartRotationY         = 160f;

		base.Awake();

		MngAirport epdp = MngMain.getAirport("TNCM");
		InstantiateNavigationManager(epdp, false, true);

		// questo è correlato a fuoco, motore rotto, allineamento per atterraggio
		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_welcome")));
		
		// e avviso problema motore
		motore.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Stop ));
		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_damage")));

		// chiedo all'utente di andare sul pannello 1 (e puo' anche saltare)
		motore.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_panel1"),1));
		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_engineprob")));
		motore.Add(new LevelStep_EngineOneStart(TextMessageEntity.CreateLocalized("msg_mss_02_enginetryon"), 2));
		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok1")));
		motore.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Stop, 0.01f));
		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_damag1")));
		motore.Add(new LevelStep_EngineOneStart(TextMessageEntity.CreateLocalized("msg_mss_02_enginetryon1"), 2));

		// Besides its own message, this step gets a control name and verb, plus a TextMessagePool
		// of two alternative localized messages built with 15.0f.
		motore.Add(new LevelStep_EngineDown(TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok2"), 2 , 0.3f, "1_Engine3", "down",

			new TextMessagePool(15.0f,
				TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok2_sola"),
				TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok2_solb")
		    )));

		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_lowpow")));
		motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_prepland")));
		
		// qui verifica di allineamento
		allineamento.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_panel2"), 5));
		// The returned step is stored so LateUpdate can check it and replace its message when
		// alignment must be redone.
		stepAllineamento = allineamento.Add(new LevelStep_ELAlignForLanding(TextMessageEntity.CreateLocalized("msg_mss_02_align"), "5_02_ND_MaskAndInfo", "Evidence",
			new TextMessagePool(24.0f,
				TextMessageEntity.CreateLocalized("msg_mss_02_align_sol_a"),
				TextMessageEntity.CreateLocalized("msg_mss_02_align_sol_b")
		    )));

		// poi stanno fare l'atterraggio come un normale atterraggio
		atterragio.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_align_ok"),2));

		atterragio.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_02_prepare"), "0_Gear_And_AirBrakeBR", "gear"));
		// This step is the landing test for LateUpdate; its state decides both the jump to the
		// stopping phase and the takeoff restart.
		stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_02_pfd"), "TNCM"));

		// poi controllo da fermo
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_02_landed"), "TNCM"));

		// poi esci
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_02_finish")));

		// questo è il link all'incendio
		fire.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_fire")));
		fire.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_fire_panel1"),1));
		stepFire = fire.Add(new LevelStep_EngineFire (TextMessageEntity.CreateLocalized("msg_mss_02_fire_fireoff"), 2));

		// Created outside any phase, so it has no place in any Steps list; the list queued below
		// covers only the normal path, and fire appears only if LateUpdate switches to it.
		stepMotoreRotto = new LevelStep_EngineBroked(2);
		
		// caricamento steps a seconda del tipo di malfunzionamento
		Steps.AddRange(motore);
		Steps.AddRange(allineamento);
		Steps.AddRange(atterragio);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
	}
	
	/// <summary>
	/// The three checks in the final else are separate ifs, so more than one can run in the same
	/// frame, each reading CurrentStep as it stands after any earlier rebuild.
	/// </summary>
	void LateUpdate() { 
		
		// Nothing is rerouted while no step is active or a message is being processed.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) {
			return;
		}

		if (isStallInProgress()) {
			return;
		}

		// Fire takes precedence over every other check; the debug line logs on every frame this
		// holds, including frames already in the FIRE phase, where nothing is rebuilt.
		if (!stepFire.isAccomplished() ) {
			Debug.Log("A fuoco!");
			//esegue la fase di fuoco + allineamento + atterraggio
			if (CurrentStep.levelPhaseID != (int)Phases.FIRE) {
				CurrentStep.Stop();
				
				Steps = new List<LevelStep>();
				Steps.AddRange(fire);
				Steps.AddRange(allineamento);
				Steps.AddRange(atterragio);
				Steps.AddRange(stopping);
				Steps.AddRange(finish);
													   
				// Restarting at index 0 runs the fire steps first, then alignment, landing,
				// stopping and finish.
				SetStep(0);
			}
		} else
		if (!stepMotoreRotto.isAccomplished() && CurrentStep.levelPhaseID < (int)Phases.ALLINEAMENTO) {
			// Reached only in MOTORE, since 0 is the only phase value below ALLINEAMENTO. The
			// remaining engine steps are dropped and replaced by one broken-engine message.
			Debug.Log("rotto!");
			CurrentStep.Stop();
			
			Steps = new List<LevelStep>();
			Steps.Add (new LevelStep(
				TextMessageEntity.CreateLocalized("msg_mss_02_brokeengine")));
			Steps.AddRange(allineamento);
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
						
			SetStep(0);
		} else {
			// Only ATTERRAGGIO (2) lies strictly between ALLINEAMENTO (1) and STOPPING (3), so
			// this catches a player who reached the landing steps without completing alignment.
			if (CurrentStep.levelPhaseID > (int)Phases.ALLINEAMENTO && CurrentStep.levelPhaseID < (int)Phases.STOPPING && !stepAllineamento.isAccomplished()) {
				Debug.Log("Nuovo allineamento");
	            CurrentStep.Stop();
	            
	            Steps = new List<LevelStep>();
				// The kept step's message is changed before its phase is queued again, so the
				// repeat pass shows a different text.
				stepAllineamento.message = TextMessageEntity.CreateLocalized("msg_mss_02_align_new");
				Steps.AddRange(allineamento);
				Steps.AddRange(atterragio);
				Steps.AddRange(stopping);
				Steps.AddRange(finish);
							
				SetStep(0);
			}
			if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished()) {
				Debug.Log("Riparto dal takeoff");
	            CurrentStep.Stop();
	            
				// questo serve per bypassare lo stop all'ultimo momento
				Steps = new List<LevelStep>();
				LevelStep takeOff = new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_02_takeoff"), 2000.0f, 200.0f);
				// Tagging the takeoff as ALLINEAMENTO keeps it out of the engine branch, which
				// needs a value below 1, and out of the realignment branch, which needs a value
				// above 1.
				takeOff.levelPhaseID = (int)Phases.ALLINEAMENTO;
				Steps.Add (takeOff);
				Steps.AddRange(allineamento);
				Steps.AddRange(atterragio);
				Steps.AddRange(stopping);
				Steps.AddRange(finish);
							
				SetStep(0);
			}
			// A landing completed in any earlier phase skips straight to the stopping and finish
			// steps and discards whatever steps remained.
			if (CurrentStep.levelPhaseID < (int)Phases.STOPPING && stepAtterraggio.isAccomplished()) {
				Debug.Log("Atterrato avvio gli step di stop");
				CurrentStep.Stop();
				
				Steps = new List<LevelStep>();
				Steps.AddRange(stopping);
				Steps.AddRange(finish);
				
				SetStep(0);
			}
		}
    }
}
