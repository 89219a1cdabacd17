/*
 * Builds a two-engine fire tutorial. Engine 3 is damaged at 0.4, then after a wait it explodes and
 * its fire must be handled. Engine 2 repeats the same pattern, and messages announce each stage. A
 * landing-and-stop at the airport and a finish phase of success plus a last message follow, with
 * the phases concatenated into Steps in order. LateUpdate only pauses for a missing step, a
 * processing message or a stall.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0104 : Level_BaseMission {
	
	public enum Phases {
		STARTING,
		ASM,
		STOPPING,
		FINISH
	};
	
	
	LevelStep stepStopConAsm;
	LevelStep stepStopSenzaAsm;
	LevelStep stepASM;
	MngAirport airport;

	LevelPhase starting=new LevelPhase((int)Phases.STARTING);
	LevelPhase asm=new LevelPhase((int)Phases.ASM);
	LevelPhase stopping=new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish=new LevelPhase((int)Phases.FINISH);

	
	public EL_Mission0104() {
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
		
		StartPotenza=0.75f;
		StartSpeed=120;
		
		// scelgo aeroporto
		
		airport=SetupForAirport("Tutorial 10","VRMM",0,null);
		
		base.Awake();

		Transform target=InstantiateNavigationManager(airport,true,false);
		// The target from InstantiateNavigationManager feeds setForFly, so navigation must be set
		// up first.
		setForFly(target,8000,false,2000,45);


		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_welcome")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_welcome1")));
		starting.Add(new LevelStep_Wait(5));
		starting.Add(new LevelStep_DamageMotor(3,LevelStep_DamageMotor.DamageType.Damage,0.4f));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_noise")));
		starting.Add(new LevelStep_Wait(5));
		// The explosion follows the 0.4 damage on the same engine index, and the fire step below
		// names that same index.
		starting.Add(new LevelStep_DamageMotor(3,LevelStep_DamageMotor.DamageType.Explode));
		starting.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_14_fire"),3));
		starting.Add(new LevelStep_DamageMotor(2,LevelStep_DamageMotor.DamageType.Damage,0.4f));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_damage")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_damage1")));
		starting.Add(new LevelStep_Wait(5));
		starting.Add(new LevelStep_DamageMotor(2,LevelStep_DamageMotor.DamageType.Explode));
		starting.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_14_fire1"),2));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_reaction")));
		

		// The landing step targets airport.Ident from the field set in Awake.
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_14_stop"),airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_14_finish")));
		finish.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_14_finish1")));
		
		Steps.AddRange(starting);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
		
	}
	
	void LateUpdate() {
		
		// Nothing runs until a step is current and no GUI message is being processed.
		if (CurrentStep==null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		
		
		// problema di stallo cabrato
		if (isStallInProgress())
			return;
		
		
	}
}
