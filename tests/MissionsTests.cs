// Missions: the campaign missions and the level's step engine: steps, prompts, stall recovery, win and game over,
// mission countdown, time acceleration, weather of the level, text messages.
using System;
using UnityEngine;
using Xunit;

public class MissionsTests : LevelTests
{
	static InputManager Im { get { return InputManager.ActiveInputManager; } }
	static GUIMessage Msg { get { return Manager.instance.GUIMessage; } }

	// a campaign mission started from its PlayBox, as the menu starts it; its prefab starts the engines running
	static Level Mission(int scenario, int index, Action<Level> inspector = null)
	{
		Support.Fresh();
		PlayBox box = PlayBox.GetMission(scenario, index);
		return LevelScene.Start(box, box.mission.aircraft, p => { p.StartEngineState = Engine.EngineState.Started; inspector?.Invoke(p); }, true);
	}

	// runs until the mission is at the step of that type or message
	static void To(Type step, float max = 60f)
	{
		Assert.True(LevelScene.Until(() => Level.ActiveLevel.CurrentStep != null && Level.ActiveLevel.CurrentStep.GetType() == step, max), "no " + step.Name + " at " + Level.ActiveLevel.CurrentStep);
	}

	static void To(string message, float max = 60f)
	{
		Assert.True(LevelScene.Until(() => Level.ActiveLevel.CurrentStep != null && Level.ActiveLevel.CurrentStep.message != null && Step == message, max), "no " + message + " at " + Level.ActiveLevel.CurrentStep);
	}

	static string Step { get { return Level.ActiveLevel.CurrentStep.message.text; } }

	// cold engines on the runway (the prefab has the gear down): panel, engine switch, start; no take-off yet on the ground
	[Fact]
	public void TakeOffTutorialFollowsThePanelsAndTheEngineSwitches()
	{
		Level l = Mission(0, 1, p => p.StartCarrello = eGearState.DOWN);
		LevelScene.OnRunway("LICJ");
		To(typeof(LevelStep_ELChangePanel));
		Assert.Equal("msg_mss_01_panel1", Step);
		LevelScene.Run(10f);
		Assert.Equal(eAereoState.ATTERRATOBASE, l.ActiveAircraft.Stato);
		Assert.Equal(1, l.CurrentStepIndex);
		l.CurrentPanelIndex = 1;
		To(typeof(LevelStep_EngineOneOn));
		Im.setEngineSwitch(0, true);
		To(typeof(LevelStep_EngineOneStart));
		// airborne before the tutorial's take-off: the mission goes on from after the take-off
		l.ActiveAircraft.SetPosition(l.ActiveAircraft.transform.position + Vector3.up * 300f);
		l.ActiveAircraft.Velocita = 120f;
		To("msg_mss_01_selftakeoff", 10f);
		Assert.Equal("msg_mss_01_selftakeoff_panel2", l.Steps[l.CurrentStepIndex + 1].message.text);
		Assert.IsType<LevelStep_GearUp>(l.Steps[l.CurrentStepIndex + 2]);
	}

	[Fact]
	public void MissionTimerRemindsAndTimesOutAsTheMissionSays()
	{
		Level l = Mission(3, 1);
		LevelScene.OnRunway("HKJK");
		Assert.True(LevelScene.Until(() => l.timerEnabled));
		UILabel label = l.missionTimer.timeLabel;
		LevelScene.Run(0.5f);
		Assert.Equal("04:57", label.text);
		// the engines' step asks again every 14 s, in turn, while the engines are off
		To(typeof(LevelStep_EngineStartAll));
		LevelScene.Run(l.CurrentStep.soundAndTextFinishTime - Time.time + 15f);
		Assert.Equal("msg_mss_01_enginestartall_sol_a", Msg.Label.text);
		LevelScene.Run(14f);
		Assert.Equal("msg_mss_01_enginestartall_sol_b", Msg.Label.text);
		for (int i = 0; i < 4; i++)
			l.ActiveAircraft.goEngineManager[i].initFromState(Engine.EngineState.Started);
		LevelScene.Run(1f);
		Assert.Equal("msg_mss_31_engine", Step);
		// a minute before the end the mission reminds it, then time runs out: game over with the mission's message
		l.missionTimer.missionTime += 62f - l.missionTimer.getResidualTime();
		Assert.True(LevelScene.Until(() => Step == "msg_mss_31_timeout_sol_60", 5f));
		Assert.Equal(Color.white, label.color);
		Assert.True(LevelScene.Until(() => label.color == Color.red, 60f));
		Assert.Equal("00:09", label.text);
		Assert.True(LevelScene.Until(() => Master.GameState == eGameState.GAMEOVER, 15f));
		Assert.Equal("00:00", label.text);
		Assert.Equal("msg_mss_31_timeout", l.EndMessage);
		Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0301_keyTriedAlmostOne"));
		Assert.Equal(0, PlayerPrefs.GetInt("el_mission_0301_Success"));
	}

	[Fact]
	public void StallInsertsItsRecoveryBeforeTheCurrentStep()
	{
		Level l = Mission(1, 0, p => { p.StartY = 1500f; p.StartEngineState = Engine.EngineState.Off; });
		Assert.True(LevelScene.Until(() => l.CurrentStepIndex == 1));
		LevelStep current = l.CurrentStep;
		l.ActiveAircraft.Velocita = 30f;
		To(typeof(LevelStep_Stall), 5f);
		int i = l.CurrentStepIndex;
		Assert.Equal("msg_mss_stall", Step);
		Assert.Equal("msg_mss_stall_ok", l.Steps[i + 1].message.text);
		Assert.Same(current, l.Steps[i + 2]);
		LevelScene.Run(l.CurrentStep.soundAndTextFinishTime - Time.time + 6f);
		Assert.Equal("msg_mss_stall_sol1", Msg.Label.text);
		l.ActiveAircraft.Velocita = 150f;
		Assert.True(LevelScene.Until(() => l.CurrentStep == current, 20f));
		Assert.Equal(i + 2, l.CurrentStepIndex);
	}

	// a crash ends the mission after 3 s with the collision's message, once: a cabin fire at the end of the countdown is one
	[Theory]
	[InlineData(1, false)]
	[InlineData(3, true)]
	public void CrashEndsTheMissionInGameOverWithTheCollisionsMessage(int index, bool fire)
	{
		Level l = Mission(3, index);
		Assert.True(LevelScene.Until(() => l.timerEnabled));
		if (fire)
			l.missionTimer.missionTime += 3f - l.missionTimer.getResidualTime();
		else
			l.ActiveAircraft.Collisione("terrain");
		Assert.True(LevelScene.Until(() => l.ActiveAircraft.Stato == eAereoState.ESPLOSO, 6f));
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Assert.True(LevelScene.Until(() => Master.GameState == eGameState.GAMEOVER, 4f));
		// the countdown of a crashed mission ends nothing more
		l.missionTimer.missionTime += 1f - l.missionTimer.getResidualTime();
		LevelScene.Run(3f);
		Assert.Equal("mission_fail_collision\n\n" + (fire ? "fuococabina" : "terrain"), l.EndMessage);
		Assert.True(MenuMaster.instance.GetView("End").gameObject.activeSelf);
		Assert.Equal(l.FlightTime, PlayerPrefs.GetFloat("flighttime"));
		Assert.Equal(1, PlayerPrefs.GetInt("el_mission_030" + index + "_keyTriedAlmostOne"));
		Assert.Equal(0, PlayerPrefs.GetInt("el_mission_030" + index + "_Success"));
	}

	// landed and stopped before the mission asks for it: the mission skips to its ending, then wins
	[Theory]
	[InlineData(3, 0, "HKJK")]
	[InlineData(6, 4, "ENBO")]
	public void LandedAndStoppedTheMissionSkipsToItsEndAndWins(int scenario, int index, string airport)
	{
		Level l = Mission(scenario, index);
		l.ActiveAircraft.LandingGearState = eGearState.DOWN;
		LevelScene.OnRunway(airport);
		To(typeof(LevelStep_Success), 15f);
		Assert.Equal(0, l.CurrentStepIndex);
		Assert.False(GUI_Alarm_Manager.instance.alarmMusicEnabled);
		Assert.True(LevelScene.Until(() => l.CurrentStep == null, 20f));
		MenuViewInGame inGame = (MenuViewInGame)MenuMaster.instance.GetView("InGame");
		Assert.True(inGame.SkipButton.activeSelf);
		LevelScene.Run(1f);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		inGame.Skip();
		LevelScene.Run(0.1f);
		Assert.Equal(eGameState.WIN, Master.GameState);
		Assert.True(MenuMaster.instance.GetView("Win").gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0" + (scenario * 100 + index) + "_Success"));
		Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0" + (scenario * 100 + index) + "_keyTriedAlmostOne"));
		Assert.Equal(l.FlightTime, PlayerPrefs.GetFloat("flighttime"));
	}

	// the time acceleration button of the instruments: its hider, its led and the controller the button calls
	static GUI_Timer_Controller FastTimer()
	{
		Transform controls = Manager.instance.AirplaneControls.transform;
		GameObject button = LevelScene.Go("FastTimerButton", controls, typeof(UISprite));
		button.SetActive(false);
		SingleControlManager control = button.AddComponent<SingleControlManager>();
		control.manageSizeAndPos = false;
		button.AddComponent<SingleControlManager_Hider>().target = control;
		button.SetActive(true);
		GameObject go = LevelScene.Go("FastTimer", controls);
		go.SetActive(false);
		GUI_Timer_Controller timer = go.AddComponent<GUI_Timer_Controller>();
		timer.FastTimerButtonHider = button.GetComponent<SingleControlManager_Hider>();
		timer.FastTimerLed = LevelScene.Go("FastTimerLed", go.transform);
		go.SetActive(true);
		return timer;
	}

	[Fact]
	public void TimeAccelerationHoldsAltitudeAndHeadingInFreeFlightOnly()
	{
		Support.Fresh();
		Level l = LevelScene.Start(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.Land, false));
		GUI_Timer_Controller fast = FastTimer();
		Assert.False(fast.FastTimerButtonHider.isHide);
		fast.SendMessage("OnAutoPilotClick");
		Assert.Equal(1f + QualitySet.TimeMultiply, Time.timeScale);
		Assert.True(fast.FastTimerLed.activeSelf);
		Assert.True(Im.isAutoPilot_ALT_On && Im.isAutoPilot_HDG_On);
		Assert.Equal(StateManager.ActiveStateManager.Altitude, l.ActiveAircraft.AutoPilot.altTarget, 1f);
		// switching an autopilot off ends it and gives the autopilots back as they were
		Im.setAutoPilot_HDG_On(false);
		LevelScene.Run(0.3f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(fast.FastTimerLed.activeSelf || Im.isAutoPilot_ALT_On);
		// a second click ends it too
		Im.setAutoPilot_HDG_On(true);
		fast.SendMessage("OnAutoPilotClick");
		Assert.Equal(1f + QualitySet.TimeMultiply, Time.timeScale);
		fast.SendMessage("OnAutoPilotClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Im.isAutoPilot_HDG_On);
		Assert.False(Im.isAutoPilot_ALT_On);
		// a mission has no time acceleration
		Mission(0, 2);
		fast = FastTimer();
		Assert.True(fast.FastTimerButtonHider.isHide);
		fast.SendMessage("OnAutoPilotClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Im.isAutoPilot_ALT_On);
	}

	static Level FreeFlight(string weather)
	{
		Support.Fresh();
		PlayerPrefs.SetString("weatherengine", weather);
		PlayerPrefs.SetFloat("weatherwind", 0.5f);
		PlayerPrefs.SetFloat("weatherclouds", 0.75f);
		PlayerPrefs.SetString("weathertime", "dawn");
		return LevelScene.Start(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.Land, false));
	}

	[Fact]
	public void LevelWeatherComesFromTheSettingsTheRealWeatherOrTheMission()
	{
		// the settings: 10 kt of wind, clouds enough for rain and dawn under them is overcast, landing lights off
		Level l = FreeFlight("settings");
		WeatherSet w = WeatherSet.ActiveWeatherSet;
		Assert.Equal("OVERCAST", w.Name);
		Assert.True(w.Rain);
		Assert.NotNull(GameObject.Find("Rain(Clone)"));
		Assert.Equal(10f, l.ActiveAircraft.wind.magnitude, 3);
		Assert.False(l.AircraftLights.activeSelf);
		// at random one of the level's sets
		l = FreeFlight("random");
		Assert.Contains(WeatherSet.ActiveWeatherSet.Name, l.WeatherSets);
		// a mission's own: Bodo at night in the snow, lights on
		l = Mission(2, 2);
		Assert.Equal("NIGHT", WeatherSet.ActiveWeatherSet.Name);
		Assert.NotNull(GameObject.Find("Snow(Clone)"));
		Assert.True(l.AircraftLights.activeSelf);
		// the sun at Palermo on the longest day: 75 degrees up at its noon, 28 under the horizon at its midnight
		Assert.InRange(SolarZenith.ComputeSolarZenith(38.18f, 13.09f, new DateTime(2024, 6, 21, 11, 8, 0)), 14f, 16f);
		Assert.InRange(SolarZenith.ComputeSolarZenith(38.18f, 13.09f, new DateTime(2024, 6, 21, 23, 8, 0)), 117f, 120f);
	}

	[Fact]
	public void EmptiedLeftTankIsBalancedWithTheFuelMove()
	{
		Level l = Mission(1, 5);
		FuelManager fuel = l.ActiveAircraft.fuelManager;
		To("msg_mss_15_panel1");
		Assert.Equal(0f, fuel.leftQuantity);
		Assert.True(fuel.isAsyState);
		l.CurrentPanelIndex = 1;
		To("msg_mss_15_panel4");
		l.CurrentPanelIndex = 4;
		To(typeof(LevelStep_ASY));
		SingleControlManager move = Manager.instance.getControl("4_MoveFuel");
		move.SendMessage("OnPress", true);
		move.GetComponent<UISlider>().value = 0f;
		Assert.True(LevelScene.Until(() => !fuel.isAsyState, 120f));
		LevelScene.Run(0.5f);
		Assert.Equal("msg_mss_15_stop", Step);
	}

	[Fact]
	public void StuckGearComesDownAndTheRepairIsTried()
	{
		Level l = Mission(2, 0);
		Aircraft a = l.ActiveAircraft;
		To(typeof(LevelStep_GearDown));
		Im.AnimLandingGearDown();
		To(typeof(LevelStep_GearRepair), 10f);
		Assert.Equal(eGearState.DOWN, a.LandingGearState);
		// while the leg stays stuck the step asks again every 10 s
		LevelScene.Run(l.CurrentStep.soundAndTextFinishTime - Time.time + 11f);
		Assert.Equal("msg_mss_20_gear_sola", Msg.Label.text);
		l.CurrentPanelIndex = 2;
		Manager.instance.getControl("2_GearRepairLeft").SendMessage("OnSwitch");
		Assert.Equal(eGearState.UNLOCK, a.LandingGearState);
		LevelScene.Run(0.1f);
		Assert.Equal("msg_mss_20_gear1", Step);
		Assert.True(a.damageManager.gear.isCurrentyDamaged);
	}

	[Fact]
	public void SupersonicTrainerRaisesItsNoseBeforeStartingTheEngines()
	{
		Level l = Mission(5, 0);
		Assert.Equal("RU145", l.AircraftModel);
		LevelScene.OnRunway("EPWA");
		To("msg_mss_50_panel2");
		l.CurrentPanelIndex = 2;
		To(typeof(LevelStep_FlapsUp));
		Assert.Equal(40f, l.ActiveAircraft.Flaps);
		Manager.instance.getControl("2_Flaps").GetComponent<UISlider>().value = 0f;
		To("msg_mss_50_panel1", 20f);
		Assert.Equal(0f, l.ActiveAircraft.Flaps);
		l.CurrentPanelIndex = 1;
		To(typeof(LevelStep_EngineStartAll));
		Assert.Equal(eAereoState.ATTERRATOBASE, l.ActiveAircraft.Stato);
	}

	[Fact]
	public void WithTheRadarBrokenReachingTheZoneSkipsTheBriefing()
	{
		Level l = Mission(6, 1);
		Assert.Equal("RN123", l.AircraftModel);
		Assert.Equal("MIZONE4", NavigationManager.MissionTarget.Ident);
		To("msg_mss_61_error");
		Assert.True(l.ActiveAircraft.damageManager.radar.isCurrentyDamaged);
		// over the zone during the briefing: the mission goes on to the landing
		MngAirport zone = MngMain.getAirport("MIZONE4");
		l.ActiveAircraft.SetPosition(RNavigator.ActiveNavigator.WorldPositionFromCoords(zone.Latitude, zone.Longitude) + new Vector3(1000f, 600f, 0f));
		LevelScene.Run(1f);
		Assert.Equal("msg_mss_61_find", Step);
		Assert.Equal(2, l.Steps.Count);
	}

	public static TheoryData<int, int> Missions()
	{
		TheoryData<int, int> all = new TheoryData<int, int>();
		foreach (MissionSummary m in MissionSummary.getAllMissions())
			all.Add(m.scenarioIndex, m.missionIndex);
		return all;
	}

	// each mission builds its phases in Awake and plays its opening steps (hard-coded starts fly at their prefab's height)
	[Theory, MemberData(nameof(Missions))]
	public void EveryMissionStartsAndPlaysItsOpening(int scenario, int index)
	{
		Level l = Mission(scenario, index, p => p.StartY = 1500f);
		Assert.Equal(string.Format("EL_Mission{0:00}{1:00}", scenario, index), l.GetType().Name);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		LevelStep first = l.CurrentStep;
		Assert.NotNull(first);
		LevelScene.Run(11f);
		Assert.NotSame(first, l.CurrentStep);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
	}

	[Fact]
	public void EngineFailureCallsOnTheRadioAndAFireTurnsTheMissionToItsFirePhase()
	{
		Level l = Mission(0, 2);
		Aircraft a = l.ActiveAircraft;
		To("msg_mss_02_damage");
		Assert.Equal("engineOff", l.Gui.GetComponentInChildren<AudioRadio>().audio.clip.name);
		Assert.False(((SingleControlManager_Switch)Manager.instance.getControl("1_EngineSwitch3")).Checked);
		Assert.False(Im.getEngineSwitch(2));
		// a tap on the message ends a step that only talks
		LevelScene.Run(1f);
		Msg.SendMessage("OnClick");
		LevelScene.Run(0.1f);
		Assert.Equal("msg_mss_02_panel1", Step);
		// engine 3 on fire: the mission goes to its fire phase, then on to the landing once it is put out
		a.goEngineManager[2].FireEngine();
		To("msg_mss_02_fire", 6f);
		To("msg_mss_02_fire_panel1");
		l.CurrentPanelIndex = 1;
		To(typeof(LevelStep_EngineFire));
		SingleControlManager fire = Manager.instance.getControl("1_Fire3");
		fire.SendMessage("OnClick");
		LevelScene.Run(0.3f);
		fire.SendMessage("OnClick");
		To("msg_mss_02_panel2", 2f);
		Assert.Equal(Engine.EngineState.Broken, a.goEngineManager[2].CurrentEngineState);
		Assert.Equal(eAereoState.INVOLO, a.Stato);
	}

	[Fact]
	public void LandingTutorialHandsOverTheControlsAndStartsTheApproachAgainWhenTooFar()
	{
		Level l = Mission(0, 0);
		Aircraft a = l.ActiveAircraft;
		Assert.True(a.ControlsDisabled);
		Assert.False(l.ControlPanels[0].transform.GetChild(0).gameObject.activeSelf);
		To("msg_mss_00_pitch");
		Assert.False(a.ControlsDisabled);
		Transform arrows = Manager.instance.AirplaneControls.transform.Find("Tutorial_Direction");
		Assert.True(arrows.gameObject.activeSelf);
		// in flight the arrow of the side to turn to lights up
		a.transform.Rotate(0f, 90f, 0f);
		LevelScene.Run(1f);
		Assert.Contains(arrows.GetComponentsInChildren<GUI_TutorialDirection>(), d => d.GetComponent<UISprite>().color.a > 0.5f);
		// already near the airport the approach step passes at once; flown away again, the approach starts over
		To(typeof(LevelStep_ELAlignForLanding));
		MngAirport licj = MngMain.getAirport("LICJ");
		Vector3 airport = RNavigator.ActiveNavigator.WorldPositionFromCoords(licj.Latitude, licj.Longitude);
		a.SetPosition(a.transform.position + (a.transform.position - airport).normalized * 10000f);
		To("msg_mss_00_flyto_new", 20f);
		Assert.Equal(0, l.CurrentStepIndex);
		Assert.Equal(10, l.Steps.Count);
		a.SetPosition(a.transform.position - (a.transform.position - airport).normalized * 10000f);
		To("msg_mss_00_align", 10f);
	}

	[Fact]
	public void CargoIsLoadedInTheZoneWithRampAndNoseOpenBehindABlackout()
	{
		Level l = Mission(6, 0, p =>
		{
			StopZoneDetector prefab = LevelScene.Prefab("Elements/Buildings/ZonaA", typeof(MeshRenderer), typeof(StopZoneDetector)).GetComponent<StopZoneDetector>();
			prefab.zoneTag = "ZonaA";
			prefab.renderes = new Renderer[] { prefab.renderer };
		});
		Aircraft_RN123 a = (Aircraft_RN123)l.ActiveAircraft;
		LevelScene.OnRunway("OM-0004");
		To(typeof(LevelStep_ReachZone));
		// the nose in the zone placed at the airstrip, the aircraft at rest
		StopZoneDetector zone = UnityEngine.Object.FindObjectOfType<StopZoneDetector>();
		zone.SendMessage("OnTriggerEnter", a.transform.Find("NoseTrigger").collider);
		To("msg_mss_60_load", 5f);
		Assert.False(zone.renderer.enabled);
		To(typeof(LevelStep_EnginesNoStart));
		for (int i = 0; i < 4; i++)
			Im.setEngineSwitch(i, false);
		To("msg_mss_60_panel4", 10f);
		l.CurrentPanelIndex = 4;
		To("msg_mss_60_open1");
		Manager.instance.getControl("4_Pedana").SendMessage("OnClick");
		To("msg_mss_60_open2", 20f);
		Manager.instance.getControl("4_Nose").SendMessage("OnClick");
		// the screen goes black while the cargo is loaded, then the step ends
		To(typeof(LevelStep_FadeOutFadeIn), 30f);
		Assert.True(a.NoseIsOpened() && a.PedanaIsOpened());
		UITexture black = null;
		Assert.True(LevelScene.Until(() => (black = l.Gui.GetComponentInChildren<UITexture>()) != null && black.alpha == 1f, 10f));
		To("msg_mss_60_loadfinish", 10f);
		Assert.Null(GameObject.Find("FADER"));
	}
}
