/*
 * Scripts a tutorial mission as an ordered list of steps. Awake fills four LevelPhase lists and
 * concatenates them into Steps: welcome messages and a panel change, then a landing step, a
 * stopping step and a success step. LateUpdate rewrites Steps when the landing outcome and the
 * current phase disagree. Both branches test the stepAtterraggio reference, and it stays
 * meaningful across rebuilds because the same phase objects are re-added.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0005 : Level_BaseMission {

	/// <summary>
	/// Member order matters. The values become phase IDs, and LateUpdate compares them with &lt;,
	/// so STARTING (0) must stay below ATTERRAGGIO (1).
	/// </summary>
	public enum Phases {
		STARTING,
		ATTERRAGGIO,
		STOPPING,
		FINISH
	};


	LevelStep stepAtterraggio;

	LevelPhase starting=new LevelPhase((int)Phases.STARTING);
	LevelPhase atterragio=new LevelPhase((int)Phases.ATTERRAGGIO);
	LevelPhase stopping=new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish=new LevelPhase((int)Phases.FINISH);
	


	public EL_Mission0005() {
	}

	protected override void LoadWeatherSet() {
		string weatherPath="WeatherSets/OVERCAST";
		
		SettingsWind=7;
		SettingsWindDirection=0;
		SettingsClouds=0.99f;
		SettingsFog=1f;
		SettingsCloudsHeight=0.7f;
		SettingsStorm=false;
		SettingsRain=true;
		
		Object.Instantiate(Resources.Load(weatherPath));
	}


	protected override void Awake() {
		Master.Aircraft="R340";

		StartPotenza=0.5f;
		StartSpeed=80;


		WeatherTemplate=1;
		
		// scelgo aeroporto
		MngAirport airport=SetupForAirport("Tutorial 6","EGBB",148,"52.568321, -1.870622");
		
		base.Awake();

		setForFly(null,8000,false,0,-1);

			
		InstantiateNavigationManager(airport,false,true);


		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_05_welcome")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_05_welcome2")));
   		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_05_welcome3")));
		starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_05_panel5"),5));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_05_meteo")));

		// Add returns the step, and it is kept so LateUpdate can poll it whichever step is
		// current.
		stepAtterraggio=atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_05_land"),airport.Ident));
		stopping.Add(new LevelStep_InversoriTutorial(TextMessageEntity.CreateLocalized("msg_mss_05_stop"),airport.Ident));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_05_finish")));
		
		Steps.AddRange(starting);
		Steps.AddRange(atterragio);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

	}

	void LateUpdate() {

		// Mission logic waits while no step is current or a GUI message is still being processed.
		if (CurrentStep==null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;

		// problema di stallo cabrato
		if (isStallInProgress())
			return;


		// atterraggio anticipato
		if (CurrentStep.levelPhaseID<(int)Phases.ATTERRAGGIO && stepAtterraggio.isAccomplished()) {

			// The aircraft landed while still in STARTING, so the remaining briefing is dropped
			// and the run resumes at the first stopping step. The check below then sees STOPPING
			// with the landing accomplished, so it does not fire in the same frame.
			Debug.Log("Atterraggio anticipato");
			CurrentStep.Stop();
			Steps=new List<LevelStep>();
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}



		// STOPPING was reached without the landing accomplished, so the list restarts from an
		// extra message followed by the landing, stopping and finish phases again.
		if (CurrentStep.levelPhaseID==(int)Phases.STOPPING && !stepAtterraggio.isAccomplished()) {
			
			Debug.Log("Riparto dal takeoff");
			CurrentStep.Stop();
			Steps=new List<LevelStep>();
			Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_05_newland")));
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}


	}
	
}
