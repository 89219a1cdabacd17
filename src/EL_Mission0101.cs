/*
 * Builds a ground-start tutorial where the aircraft begins with zero power and speed, tagged for
 * takeoff at the airport. Steps runs takeoff and gear-up, then stops the four engines by index,
 * switches to panel 4 and asks for the APU. An engine restart, a landing-and-stop at the same
 * airport and success follow. Phases are appended to Steps in enum order. LateUpdate only pauses
 * the mission logic for a missing step, a processing GUI message or a stall.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0101 : Level_BaseMission {
	
	public enum Phases {
		STARTING,
		APU,
		ENGINE,
		STOPPING,
		FINISH
	};
	
	
	LevelStep stepAtterraggio;

	LevelPhase starting=new LevelPhase((int)Phases.STARTING);
	LevelPhase apu=new LevelPhase((int)Phases.APU);
	LevelPhase engine=new LevelPhase((int)Phases.ENGINE);
	LevelPhase stopping=new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish=new LevelPhase((int)Phases.FINISH);

	
	
	public EL_Mission0101() {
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
		
		StartPotenza=0f;
		StartSpeed=0;
		
		// scelgo aeroporto
		MngAirport airport=SetupForAirport("Tutorial 7","ENBO",0,null);
		
		base.Awake();
		
		InstantiateNavigationManager(airport,true,false);

		// Reads airport.Ident, so this call must come after SetupForAirport.
		setOverTakeoffTag(airport.Ident);
		
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_11_welcome")));
		starting.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_11_takeoff"),300,200));
		starting.Add(new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_11_gear")));
		
		// The wait separates gear-up from the engine shutdowns, and the four stops run in index
		// order 1, 2, 0, 3.
		apu.Add(new LevelStep_Wait(5));
		apu.Add(new LevelStep_DamageMotor(1,LevelStep_DamageMotor.DamageType.Stop));
		apu.Add(new LevelStep_DamageMotor(2,LevelStep_DamageMotor.DamageType.Stop));
		apu.Add(new LevelStep_DamageMotor(0,LevelStep_DamageMotor.DamageType.Stop));
		apu.Add(new LevelStep_DamageMotor(3,LevelStep_DamageMotor.DamageType.Stop));
		apu.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_11_engineoff")));
		apu.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_11_panel4"),4));
		apu.Add(new LevelStep_ApuOn(TextMessageEntity.CreateLocalized("msg_mss_11_Apu"),"4_APU","click0"));
		// The ENGINE phase holds a single step that covers restarting all engines.
		engine.Add(new LevelStep_EngineStartAll (TextMessageEntity.CreateLocalized("msg_mss_11_align")));
		
		
		
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_11_land"),airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_11_finish")));
		
		Steps.AddRange(starting);
		Steps.AddRange(apu);
		Steps.AddRange(engine);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
		
		
	}
	
	void LateUpdate() {
		
		if (CurrentStep==null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		
		// problema di stallo cabrato
		if (isStallInProgress())
			return;
		
		
	}
}
