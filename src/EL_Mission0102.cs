/*
 * Sets up an ASM-failure tutorial with two endings. Awake injects an ASM damage configured through
 * a Damage object, then queues a landing-and-stop followed by the no-repair success message. The
 * ASM phase holds stepASM but is never appended to Steps, so that step is only polled. When
 * LateUpdate sees the STOPPING phase with stepASM accomplished, it replaces Steps with a landing
 * step and the repaired-ending success.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0102 : Level_BaseMission {
	
	public enum Phases {
		STARTING,
		ASM,
		STOPPING,
		FINISH
	};
	
	
	LevelStep stepStopConAsm;
	LevelStep stepStopSenzaAsm;
	LevelStep stepASM;
	/// <summary>
	/// Kept as a field because LateUpdate needs airport.Ident when it rebuilds Steps.
	/// </summary>
	MngAirport airport;

	LevelPhase starting=new LevelPhase((int)Phases.STARTING);
	LevelPhase asm=new LevelPhase((int)Phases.ASM);
	LevelPhase stopping=new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish=new LevelPhase((int)Phases.FINISH);

	
	public EL_Mission0102() {
	}
	
	protected override void LoadWeatherSet() {
		string weatherPath="WeatherSets/DAWN";
		
		SettingsWind=1;
		SettingsWindDirection=11;
		SettingsClouds=0;
		SettingsFog=0.2f;
		SettingsCloudsHeight=0.7f;
		SettingsStorm=false;
		SettingsRain=false;
		
		Object.Instantiate(Resources.Load(weatherPath));
	}
	
	
	protected override void Awake() {
		Master.Aircraft="R340";
		
		StartPotenza=0.65f;
		StartSpeed=80;
		
		// scelgo aeroporto
		
		airport=SetupForAirport("Tutorial 7","VTBD",0,null);
		
		base.Awake();

		Transform target=InstantiateNavigationManager(airport,true,false);
		setForFly(target,14000,false,0,-1);

		// The damage starts active, with 3 recovery attempts and a recoverable probability of 0.1,
		// and is handed to the ASM damage step below.
		Damage setupDameg=new Damage(false);
		setupDameg.isCurrentyDamaged=true;
		setupDameg.numberOfAttemForRecovery=3;
		setupDameg.recoverableProbability=0.1f;


		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_12_welcome")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_12_welcome1")));
		starting.Add(new LevelStep_Wait(5));
		starting.Add(new LevelStep_Damage(DamagesManager.DamageMask.ASM,setupDameg));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_12_nobalance")));
		starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_12_panel4"),4));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_12_asm")));
		
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_12_choice"),airport.Ident));

		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_12_finish_norepair")));
		
		// asm is never added to Steps; this step exists so LateUpdate can test isAccomplished on
		// it.
		stepASM=asm.Add(new LevelStep_ASM_Ok(null));
		
		Steps.AddRange(starting);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
		
	}
	
	void LateUpdate() {
		
		if (CurrentStep==null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		
		// problema di stallo cabrato
		if (isStallInProgress())
			return;
				
		// asm riparato correttamente !
		if (CurrentStep.levelPhaseID==(int)Phases.STOPPING && stepASM.isAccomplished()) {

			// The new list holds only the repaired landing and the success step, so SetStep(0)
			// goes straight to the landing.
			Debug.Log("Asm riparato");
			CurrentStep.Stop();
			Steps=new List<LevelStep>();
			Steps.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_12_repair"),airport.Ident));
			Steps.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_12_finish")));
			SetStep(0);
		}
		
	}
}
