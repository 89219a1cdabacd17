/*
 * Sets up a night, snowy tutorial mission. Awake builds a starting phase of messages that injects
 * a speed-sensor failure and then an altitude-sensor failure. A landing-and-stop step at the
 * chosen airport and a success step follow, all concatenated into Steps in phase order. LateUpdate
 * only holds back while no step is current, a GUI message is processing or a stall is in progress,
 * and it never changes the step list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0100 : Level_BaseMission {
	
	public enum Phases {
		STARTING,
		STOPPING,
		FINISH
	};
	
	
	LevelStep stepAtterraggio;
	
	LevelPhase starting=new LevelPhase((int)Phases.STARTING);
	LevelPhase stopping=new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish=new LevelPhase((int)Phases.FINISH);
	
	
	
	public EL_Mission0100() {
	}
	
	protected override void LoadWeatherSet() {
		string weatherPath="WeatherSets/NIGHT";
		
		SettingsWind=7;
		SettingsWindDirection=0;
		SettingsClouds=0.99f;
		SettingsFog=1f;
		SettingsCloudsHeight=0.7f;
		SettingsStorm=false;
		SettingsRain=false;
		SettingsSnow=true;
		Object.Instantiate(Resources.Load(weatherPath));
	}
	
	
	protected override void Awake() {
		Master.Aircraft="R340";
		
		StartPotenza=0.5f;
		StartSpeed=80;
		
		// scelgo aeroporto

		MngAirport airport=SetupForAirport("Tutorial 7","ENBO",200,"67.316268, 14.112740");
		
		base.Awake();
		
		// Uses the airport returned by SetupForAirport, so this call must stay after that setup.
		InstantiateNavigationManager(airport,false,false);

		setForFly(null,8000,false,0,-1);
		
		
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_10_welcome")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_10_welcome1")));
		// Each failure is a step of its own, placed in the sequence after the messages that
		// precede it.
		starting.Add(new LevelStep_Damage(DamagesManager.DamageMask.SpeedSensor));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_10_speedfail")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_10_landisbetter")));
		starting.Add(new LevelStep_Damage(DamagesManager.DamageMask.AltitudeSensor));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_10_altfail")));
		
		// The STOPPING phase holds only this step, aimed at the same airport ident.
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_10_land"),airport.Ident));
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_10_finish")));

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
		
		
	}
	
}
