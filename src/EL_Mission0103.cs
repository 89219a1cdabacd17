/*
 * Scripts a total engine-loss tutorial in daylight, starting at full power and speed 150. The
 * starting phase fails engines 1 and 2 with messages and waits between them, then engines 0 and 3,
 * before the APU step and a no-engine message. A landing-and-stop at the airport follows. The
 * finish phase has a success step followed by one more message. LateUpdate only holds back while
 * there is no current step, a message is processing or a stall is in progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0103 : Level_BaseMission {
	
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

	
	public EL_Mission0103() {
	}
	
	protected override void LoadWeatherSet() {
		string weatherPath="WeatherSets/DAY";
		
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
		
		StartPotenza=1;
		StartSpeed=150;
		
		// scelgo aeroporto
		
		airport=SetupForAirport("Tutorial 10","VTBD",0,null);
		
		base.Awake();

		Transform target=InstantiateNavigationManager(airport,true,false);
		// The navigation target returned just above is passed on, so the two calls must stay in
		// this order.
		setForFly(target,8000,true,10000,-1);

		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_welcome")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_welcome1")));
		// Damage amount 1 is applied to engines in order 1, 2, 0, 3, with waits of 5, 5, 7 and 2
		// placed before each damage step.
		starting.Add(new LevelStep_Wait(5));
		starting.Add(new LevelStep_DamageMotor(1,LevelStep_DamageMotor.DamageType.Damage,1));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_broke")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_engine")));
		starting.Add(new LevelStep_Wait(5));
		starting.Add(new LevelStep_DamageMotor(2,LevelStep_DamageMotor.DamageType.Damage,1));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_brokeother")));
		starting.Add(new LevelStep_Wait(7));
		starting.Add(new LevelStep_DamageMotor(0,LevelStep_DamageMotor.DamageType.Damage,1));
		starting.Add(new LevelStep_Wait(2));
		starting.Add(new LevelStep_DamageMotor(3,LevelStep_DamageMotor.DamageType.Damage,1));
		// The APU prompt comes only after all four damage steps.
		starting.Add(new LevelStep_ApuOn(TextMessageEntity.CreateLocalized("msg_mss_13_apu")));
		starting.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_noengine")));
		
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_13_stop"),airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_13_finish")));
		// The success step is followed by a further message in the same FINISH phase.
		finish.Add(new LevelStep (TextMessageEntity.CreateLocalized("msg_mss_13_finish1")));
		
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
