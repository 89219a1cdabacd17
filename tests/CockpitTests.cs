// Cockpit: control panels, controls that write the aircraft's inputs, instruments, flying from the keyboard.
using System;
using UnityEngine;
using Xunit;

public class CockpitTests : LevelTests
{
	// a free flight (the landing start: in flight, engines on, gear up) with the aircraft, the screen and the keys of InputKeys at their defaults
	static Level Fly(string aircraft = "R340", int width = 1136, int height = 640)
	{
		Support.Fresh();
		Screen.SetResolution(width, height, true);
		Level l = LevelScene.Start(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.Land, false), aircraft, null, true);
		LevelScene.Run(0.5f);
		return l;
	}

	// whether the condition held at some frame in the next seconds
	static bool Seen(Func<bool> condition, float seconds)
	{
		bool seen = false;
		for (float t = 0f; t < seconds; t += EngineLoop.FrameTime)
		{
			EngineLoop.Frame();
			seen |= condition();
		}
		return seen;
	}

	static SingleControlManager C(string name) { return Manager.instance.getControl(name); }
	static T C<T>(string name) { return C(name).GetComponent<T>(); }
	static string Text(Component c, string path) { return c.transform.Find(path).GetComponent<UILabel>().text; }

	// the aircraft in a steady flight: its velocity and nothing else moves it
	static Aircraft Steady(Vector3 velocity, float altitude)
	{
		Aircraft a = Level.ActiveLevel.ActiveAircraft;
		a.enabled = false;
		a.rigidbody.useGravity = false;
		a.transform.rotation = Quaternion.identity;
		a.SetPosition(new Vector3(a.transform.position.x, altitude, a.transform.position.z));
		a.rigidbody.velocity = velocity;
		a.rigidbody.angularVelocity = Vector3.zero;
		LevelScene.Run(2f);
		return a;
	}

	// the aircraft at rest on a flat ground under it, gear down
	static void Landed(Aircraft a)
	{
		a.LandingGearState = eGearState.DOWN;
		LevelScene.Ground(0f).transform.position = new Vector3(a.transform.position.x, -0.5f, a.transform.position.z);
		a.transform.rotation = Quaternion.identity;
		a.SetPosition(new Vector3(a.transform.position.x, LevelScene.RestHeight(a) + 0.01f, a.transform.position.z));
		a.rigidbody.velocity = Vector3.zero;
		LevelScene.Run(1f);
	}

	[Theory]
	[InlineData(1136, 640, 0.3f)]	// phone
	[InlineData(1024, 768, 0.5f)]	// tablet
	public void PanelsArePlacedForTheScreenFadeAndAreChosenWithTheSelectors(int width, int height, float share)
	{
		Level l = Fly("R340", width, height);
		Assert.Equal(new[] { true, false, false, false, false, false }, Array.ConvertAll(l.ControlPanels, p => p.activeSelf));
		// a throttle 100 px high becomes share × 768 virtual px high, in the bottom left corner
		SingleControlManager throttle = C("0_Throttle");
		Assert.Equal(share * 7.68f, throttle.transform.localScale.x, 3);
		Assert.Equal(new Vector3(-384f * width / height, -384f, 0f), throttle.transform.localPosition);
		// faded until pressed, solid while pressed, faded again after the sustain
		UIWidget background = throttle.transform.Find("Background").GetComponent<UIWidget>();
		Assert.Equal(0.3f, background.alpha, 2);
		throttle.SendMessage("OnPress", true);
		LevelScene.Run(0.5f);
		Assert.Equal(1f, background.alpha, 2);
		throttle.SendMessage("OnPress", false);
		LevelScene.Run(4f);
		Assert.Equal(0.3f, background.alpha, 2);
		// a drag sideways on SwitchR picks its middle panel; down on SwitchL picks the last one
		Select("SwitchR", new Vector2(20f, 2f));
		Assert.Equal(1, l.CurrentPanelIndex);
		Assert.Equal(new[] { false, true }, new[] { l.ControlPanels[0].activeSelf, l.ControlPanels[1].activeSelf });
		Select("SwitchL", new Vector2(1f, -20f));
		Assert.Equal(5, l.CurrentPanelIndex);
		Assert.Equal(SingleControlManager_Selector.NOSELECTION, l.SwitchR.SelectedIndex);
		Assert.Equal(2, l.SwitchL.SelectedIndex);
	}

	[Fact]
	public void APanelTheLevelForbidsIsNotChosenAndTheSelectorGoesBack()
	{
		Support.Fresh();
		Level l = LevelScene.Start(PlayBox.GetMission(2, 3), "R340", null, true);	// the map (panel 3) is off in this mission
		LevelScene.Run(0.5f);
		Assert.Equal(5, l.CurrentPanelIndex);
		Select("SwitchL", new Vector2(0f, 20f));
		Assert.Equal(5, l.CurrentPanelIndex);
		Assert.Equal(2, l.SwitchL.SelectedIndex);
	}

	static void Select(string selector, Vector2 drag)
	{
		SingleControlManager s = C(selector);
		s.SendMessage("OnPress", true);
		s.SendMessage("OnDrag", drag);
		s.SendMessage("OnPress", false);
		LevelScene.Run(0.2f);
	}

	[Theory]
	[InlineData("2_GearSwitch", "click0", "click0")]					// the child named by the verb: a finger that presses
	[InlineData("0_Throttle", "up", "Thumb/up")]						// sliders: an arrow on the thumb
	[InlineData("0_Gear_And_AirBrakeBR", "brake", "Thumb/brakeEvidence")]
	[InlineData("SwitchR", "Tut2", "Tut2")]							// selectors: the led of the panel to pick
	[InlineData("4_FuelPanel", "EvidenceAsy", "EvidenceAsy")]			// a part of a panel
	public void AStepHighlightsItsControlUntilStopped(string control, string verb, string part)
	{
		Level l = Fly();
		SingleControlManager c = C(control);
		GameObject shown = c.transform.Find(part).gameObject;
		l.StartDisplayCurrentstepMessage(0f, null, 0f, null, c, verb);
		Assert.True(Seen(() => shown.activeSelf, 1f));
		Assert.True(c.gameObject.activeSelf);
		c.StopEvidence();
		Assert.False(shown.activeSelf);
	}

	[Fact]
	public void ThrottleZonesSetThePowerAndTheReversersAsTheAircraftAllows()
	{
		Level l = Fly();
		InputManager input = InputManager.ActiveInputManager;
		Aircraft a = l.ActiveAircraft;
		SingleControlManager throttle = C("0_Throttle");
		UISlider slider = throttle.GetComponent<UISlider>();
		// forward zone: the share above the idle detent (0.2) is the power the engines are asked for
		slider.value = 0.6f;
		LevelScene.Run(4f);
		Assert.Equal(0.5f, input.Potenza, 2);
		Assert.Equal(0.5f, a.goEngineManager[3].requestPower, 2);
		// held in the reverse zone in flight: no reversers, idle
		throttle.SendMessage("OnPress", true);
		slider.value = 0.05f;
		LevelScene.Run(4f);
		Assert.Equal(0f, input.Potenza, 2);
		Assert.Equal(0f, a.inversori);
		// on the ground the reversers open as far as the lever goes, with the aircraft's reverse power
		Landed(a);
		Assert.Equal(eAereoState.ATERRA, a.Stato);
		slider.value = 0f;
		LevelScene.Run(4f);
		Assert.Equal(1f, a.inversori);
		Assert.Equal(a.PotenzaInversori, input.Potenza, 2);
		// released, the lever springs back to the idle detent and the reversers close
		throttle.SendMessage("OnPress", false);
		LevelScene.Run(3f);
		Assert.Equal(0.2f, slider.value);
		Assert.Equal(new[] { 0f, 0f }, new[] { input.Inversori, input.Potenza });
		// an engine's own lever (panel 1) moves that engine only
		l.CurrentPanelIndex = 1;
		LevelScene.Run(0.1f);
		C<UISlider>("1_Engine2").value = 1f;
		LevelScene.Run(4f);
		Assert.Equal(new[] { 0f, 1f }, new[] { a.goEngineManager[0].requestPower, Mathf.Round(a.goEngineManager[1].requestPower * 100f) / 100f });
	}

	[Theory]
	[InlineData("0_Gear_And_AirBrakeBR", "OnSwitchClick", 0)]
	[InlineData("2_GearSwitch", "OnClick", 2)]
	public void GearLeverIsRefusedOverItsSpeedLimitAndCyclesTheGearUnderIt(string name, string click, int panel)
	{
		Level l = Fly();
		Aircraft a = l.ActiveAircraft;
		l.CurrentPanelIndex = panel;
		SingleControlManager lever = C(name);
		Func<bool> down = () => lever is SingleControlManager_Switch ? ((SingleControlManager_Switch)lever).Checked : ((SingleControlManager_Slider_And_Switch)lever).Checked;
		a.Velocita = 160f;
		LevelScene.Run(0.5f);
		lever.SendMessage(click);
		Assert.Equal(eGearState.UP, a.LandingGearState);
		Assert.False(down());
		Assert.True(lever.transform.Find("GearFailAudio").audio.isPlaying);
		Assert.True(C("Tutorial_GenericInfo").transform.Find("GearLimit").gameObject.activeSelf);
		a.Velocita = 120f;
		LevelScene.Run(0.5f);
		lever.SendMessage(click);
		Assert.Equal(eGearState.TODOWN, a.LandingGearState);
		Assert.True(down());
		l.CurrentPanelIndex = 2;
		LevelScene.Run(a.TempoCarrello + 0.5f);
		Assert.Equal(eGearState.DOWN, a.LandingGearState);
		Assert.Equal(Color.green, C("2_GearSwitch").transform.parent.Find("GUI_GearLightLeft").GetComponent<UIWidget>().color);
	}

	[Fact]
	public void PanelControlsReachTheAircraft()
	{
		Level l = Fly();
		Aircraft a = l.ActiveAircraft;
		Engine[] e = a.goEngineManager.engines;
		a.LandingGearState = eGearState.DOWN;
		a.damageManager.gear.isCurrentyDamaged = true;
		a.damageManager.gearInvolved = DamagesManager.GearInvolved.Left;
		float heading = 0f;
		bool[] before = { e[1].EngineSwitch, a.AntiIceOn, a.AsmOn };
		var checks = new (string control, Func<object> value, object expected)[] {
			("1_EngineSwitch2", () => e[1].EngineSwitch, !before[0]),
			("1_EngineStarter3", () => e[2].StarterRunnig, true),
			("1_Fire1", () => e[0].AntiFire, true),
			("2_Flaps", () => a.Flaps, 25f),
			("2_Rudder", () => a.RudderValue, 0.5f),
			("2_SimpleBrakeBR", () => a.AirBrake, 0.25f),
			("2_GearRepairLeft", () => a.LandingGearState, eGearState.UNLOCK),
			("4_APU", () => InputManager.ActiveInputManager.isApuOn, true),
			("4_AntiICE", () => a.AntiIceOn, !before[1]),
			("4_ASM", () => a.AsmOn, !before[2]),
			("4_DefuelRight", () => a.defuelRight, true),
			("4_MoveFuel", () => a.FuelMoveValue, 0.5f),
			("5_NavigationSwitch", () => NavigationManager.MissionTargetSelected + Text(C("5_02_ND_MaskAndInfo"), "GUI_Target_Distance_Mission_Label"), "False - - -"),
			("5_Gear_And_AirBrakeBR", () => a.AirBrake, 0.5f),
			("3_HDG", () => Mathf.DeltaAngle(heading, a.AutoPilot.hdgTarget), 18f) };	// a step of 1° each 5° of turn; last: leaving the map needs MapInGame
		LevelScene.Run(a.TempoCarrello);
		foreach (var check in checks)
		{
			l.CurrentPanelIndex = check.control[0] - '0';
			LevelScene.Run(0.3f);
			SingleControlManager c = C(check.control);
			if (c is SingleControlManager_Slider || c is SingleControlManager_Slider_And_Switch)
			{
				c.SendMessage("OnPress", true);
				c.GetComponentInChildren<UISlider>().value = c is SingleControlManager_Slider_And_Switch ? 0.5f : 0.75f;
			}
			else if (c is SingleControlManager_Button)
				c.SendMessage("OnPress", true);
			else if (check.control == "3_HDG")
			{
				heading = Mathf.Round(a.transform.eulerAngles.y);
				Turn(c, 92f);
			}
			else
			{
				c.SendMessage("OnClick");
				LevelScene.Run(0.3f);
				if (c is SingleControlManager_Fire)
					c.SendMessage("OnClick");
			}
			LevelScene.Run(1f);
			Assert.Equal(check.control + " " + check.expected, check.control + " " + check.value());
		}
		// the map panel's screen of the external view: the cameras draw into its rectangle, over the interface
		Assert.NotEqual(new Rect(0f, 0f, 0f, 0f), l.cameraMapLcdRect);
		Assert.Equal(l.cameraMapLcdRect, l.MainCamera.camera.rect);
		Assert.Equal(100f, l.MainCamera.camera.depth);
	}

	// a knob turned clockwise by a drag around its centre, as NGUI sends it
	static void Turn(SingleControlManager knob, float degrees)
	{
		Camera camera = NGUITools.FindCameraForLayer(knob.gameObject.layer);
		UIWidget w = knob.GetComponentInChildren<UIWidget>();
		Vector2 centre = camera.WorldToScreenPoint((w.worldCorners[0] + w.worldCorners[2]) / 2f);
		UICamera.lastTouchPosition = centre + Vector2.up * 100f;
		knob.SendMessage("OnPress", true);
		for (int i = 1; i <= 4; i++)
		{
			float d = degrees * i / 4f * Mathf.Deg2Rad;
			UICamera.lastTouchPosition = centre + new Vector2(Mathf.Sin(d), Mathf.Cos(d)) * 100f;
			knob.SendMessage("OnDrag", Vector2.zero);
		}
		knob.SendMessage("OnPress", false);
	}

	[Fact]
	public void Rn123NoseAndRampSwitchesShowTheAircraftsRefusalInFlight()
	{
		Level l = Fly("RN123");
		l.CurrentPanelIndex = 4;
		LevelScene.Run(0.3f);
		foreach (string name in new[] { "4_Nose", "4_Pedana" })
		{
			SingleControlManager_Switch c = (SingleControlManager_Switch)C(name);
			c.SendMessage("OnClick");
			LevelScene.Run(0.5f);
			Assert.Equal(new[] { false, false, true }, new[] { name == "4_Nose" ? l.ActiveAircraft.OptionA : l.ActiveAircraft.OptionB, c.Checked, c.transform.Find("label").audio.isPlaying });
		}
		Assert.False(((Aircraft_RN123)l.ActiveAircraft).NoseIsOpened());
	}

	[Fact]
	public void LabelsShowTheFlightInTheirUnitsAndErrWhileTheirSensorIsDamaged()
	{
		Level l = Fly();
		Aircraft a = Steady(new Vector3(0f, 5.1f, 102.889f), 3048f);	// 200 kt, 1004 fpm from 10000 ft, heading north
		Transform info2 = C("2_01_MaskAndInfo").transform, info5 = C("5_02_ND_MaskAndInfo").transform;
		Assert.Equal("200", Text(C("0_Speed"), "Value"));
		Assert.InRange(int.Parse(C<UILabel>("0_Altitude").text), 10000, 10060);
		l.CurrentPanelIndex = 2;
		LevelScene.Run(0.3f);
		string fpm = Text(info2, "GUI_CurrentVerticalSpeed_Label");
		Assert.Equal(' ', fpm[0]);
		Assert.InRange(int.Parse(fpm), 950, 1060);	// the physics steps and the frames don't meet: some jitter
		Assert.Equal("0", Text(info2, "GUI_CurrentHeading_Label"));
		l.CurrentPanelIndex = 5;
		LevelScene.Run(0.3f);
		string nm = Text(info5, "GUI_Target_Distance_Mission_Label");
		Assert.EndsWith(" nm", nm);
		Assert.Equal(StateManager.ActiveStateManager.MissionNavigationState.distance / 1852f, float.Parse(nm.Split(' ')[0], Master.SysCulture), 0.1f);
		// a damaged sensor blinks ERR instead of its value
		a.damageManager.speedSensor.isCurrentyDamaged = a.damageManager.altitudeSensor.isCurrentyDamaged = true;
		l.CurrentPanelIndex = 0;
		UILabel speed = C("0_Speed").transform.Find("Value").GetComponent<UILabel>(), altitude = C<UILabel>("0_Altitude");
		Assert.True(Seen(() => speed.text == "ERR" && altitude.text == "ERR", 1.1f));
		Assert.True(Seen(() => speed.text == "" && altitude.text == "", 1.1f));
		l.CurrentPanelIndex = 2;
		Assert.True(Seen(() => Text(info2, "GUI_CurrentVerticalSpeed_Label") == "ERR" && Text(info2, "GUI_Target_Speed_Label") == "ERR", 1.1f));
		// panel 4: position, temperature, wind
		l.CurrentPanelIndex = 4;
		LevelScene.Run(0.3f);
		Assert.Matches(@"^LAT -?\d+\.\d\d LON -?\d+\.\d\d$", C("4_FuelPanel").transform.parent.Find("GUI_Current_Coordinate").GetComponent<UILabel>().text);
		Assert.Matches(@"^-?\d+°C / -?\d+°F$", C("4_FuelPanel").transform.parent.Find("GUI_TempLabel").GetComponent<UILabel>().text);
		Assert.Equal(l.SettingsWind + " KNOTS", C("4_FuelPanel").transform.parent.Find("GUI_Wind_Amount").GetComponent<UILabel>().text);
	}

	[Fact]
	public void DialsTapesAndTheTargetNeedleFollowTheFlight()
	{
		Level l = Fly();
		UnityEngine.Object.FindObjectOfType<NavigationManager>().enabled = false;
		Aircraft a = Steady(new Vector3(0f, 0f, 170f * 0.514444f), 762f);	// 170 kt at 2500 ft, heading north
		NavigationManager.NavigationState target = default(NavigationManager.NavigationState);
		target.targetPosition = a.transform.position + Vector3.forward * 5000f;
		StateManager.ActiveStateManager.CurrentNavigationState = target;
		LevelScene.Run(0.5f);
		// target ahead: the needle points up and the heading is right
		Transform needle = C("0_Radar").transform.Find("targetPivot");
		Assert.Equal(0f, Mathf.DeltaAngle(0f, needle.localEulerAngles.z), 1);
		Assert.True(GUI_Compass_Target.hasCorrectHeading());
		// target to the right: the needle stops at the edge of its arc (65° right)
		target.targetPosition = a.transform.position + Vector3.right * 5000f;
		StateManager.ActiveStateManager.CurrentNavigationState = target;
		LevelScene.Run(0.2f);
		Assert.Equal(295f, needle.localEulerAngles.z, 1);
		Assert.False(GUI_Compass_Target.hasCorrectHeading());
		// panel 2: altimeter needle 36° per 1000 ft, airspeed needle 0.5625° per kt over 20, speed tape labels every 20 kt
		l.CurrentPanelIndex = 2;
		LevelScene.Run(5f);
		Transform display = C("2_01_HorizontalDisplay").transform;
		Assert.Equal(90f, display.Find("AnalogicAlt").localEulerAngles.z, 0);
		Assert.Equal(84.375f, display.Find("AnalogicSpeed").localEulerAngles.z, 0);
		UILabel[] tape = C("2_01_MaskAndInfo").transform.Find("GUI_Ruler_Speed").GetComponentsInChildren<UILabel>();
		Assert.Equal(new[] { "210", "190", "170", "150", "130" }, Array.ConvertAll(tape, t => t.text));
		// a broken radar hides the target needle
		l.ActiveAircraft.damageManager.radar.isCurrentyDamaged = true;
		l.CurrentPanelIndex = 0;
		LevelScene.Run(0.2f);
		Assert.False(needle.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("GUI_Alarm_ASM")]
	[InlineData("FuelPanel/GUI_Alarm_Fuelleft")]
	[InlineData("FuelPanel/GUI_Alarm_Fuelasy")]
	[InlineData("GUI_Alarm_Manager_Led")]	// the master alarm: here a brake asked for while broken
	public void AlarmLightFollowsItsCondition(string light)
	{
		Level l = Fly();
		Aircraft a = l.ActiveAircraft;
		FuelManager fuel = a.fuelManager;
		l.CurrentPanelIndex = 4;
		UIWidget w = l.ControlPanels[4].transform.Find(light).GetComponent<UIWidget>();
		float left = fuel.leftQuantity;
		Action<bool> condition = light switch
		{
			"GUI_Alarm_ASM" => on => a.damageManager.asm.isCurrentyDamaged = on,
			"FuelPanel/GUI_Alarm_Fuelleft" => on => fuel.leftQuantity = on ? 0f : left,
			"FuelPanel/GUI_Alarm_Fuelasy" => on => fuel.leftQuantity = on ? fuel.rightQuantity * 0.8f : fuel.rightQuantity,
			_ => on => { a.damageManager.airBrake.isCurrentyDamaged = true; C("4_Gear_And_AirBrakeBR").SendMessage("OnPress", on); C("4_Gear_And_AirBrakeBR").GetComponentInChildren<UISlider>().value = on ? 0f : 1f; },
		};
		condition(false);
		LevelScene.Run(0.5f);
		Assert.Equal(Color.white, w.color);
		condition(true);
		LevelScene.Run(0.5f);
		Assert.Equal(Color.red, w.color);
		condition(false);
		Assert.True(Seen(() => w.color == Color.white, 20f));
	}

	[Fact]
	public void EngineAndFuelGaugesShowTheValueOrTheEnginesState()
	{
		Level l = Fly();
		Aircraft a = l.ActiveAircraft;
		Engine[] e = a.goEngineManager.engines;
		l.CurrentPanelIndex = 1;
		LevelScene.Run(3f);
		Transform panel = l.ControlPanels[1].transform;
		Func<int, string> label = i => panel.Find("GUI_Engine_PSI_Label" + (i + 1)).GetComponent<UILabel>().text;
		UISprite dial = panel.Find("GUI_Engine_PSI_Display1").GetComponent<UISprite>();
		// running: the pressure times 321 and a dial filled from 0.03 to 0.5
		Assert.Equal(((int)(321 * e[0].getCurrentPSI())).ToString(), label(0));
		Assert.True(dial.enabled);
		Assert.Equal(0.03f + 0.47f * e[0].getCurrentPSI(), dial.fillAmount, 3);
		// the left tank empty stops its engines (NF), a broken engine shows XXX, a switched off one dashes
		a.fuelManager.leftQuantity = 0f;
		e[2].BrokeEngine(1f);
		InputManager.ActiveInputManager.setEngineSwitch(3, false);
		Assert.True(Seen(() => label(0) == "NF" && label(2) == "XXX" && label(3) == "---", 1.2f));
		Assert.False(dial.enabled);
		// fuel panel: tank quantity in percent
		l.CurrentPanelIndex = 4;
		LevelScene.Run(0.5f);
		Transform fuel = C("4_FuelPanel").transform;
		Assert.Equal("0", Text(fuel, "GUI_Fuel_Label_QtyLeft"));
		Assert.Equal(((int)(a.fuelManager.getTankRatio(FuelManager.TankPosition.Right) * 99.9f)).ToString(), Text(fuel, "GUI_Fuel_Label_QtyRight"));
	}

	[Fact]
	public void IlsShowsTheApproachDeviationsAndItsSounds()
	{
		Level l = Fly();
		UnityEngine.Object.FindObjectOfType<NavigationManager>().enabled = false;
		StateManager.ActiveStateManager.CurrentNavigationState = default(NavigationManager.NavigationState);
		Steady(new Vector3(0f, 0f, 80f), 500f);
		l.CurrentPanelIndex = 5;
		LevelScene.Run(0.3f);
		GUI_PFD_ILS ils = C<GUI_PFD_ILS>("5_00_PFD_LCD_Panel");
		Assert.False(ils.hLine.gameObject.activeSelf);
		NavigationManager.NavigationState approach = default(NavigationManager.NavigationState);
		approach.isILSAvailable = approach.isInRange = approach.isTo = approach.isAlignedForLanding = true;
		approach.hAngle = 0.5f;
		approach.vAngle = -2f;
		approach.targetAltitude = 500f - 100f * 0.3048f;
		approach.targetSpeed = 80f + 20f * 0.514444f;
		StateManager.ActiveStateManager.CurrentNavigationState = approach;
		LevelScene.Run(3f);
		Assert.True(ils.hLine.gameObject.activeSelf && ils.ILSAlignedActivateObjects[0].activeSelf);
		Assert.Equal("ILS TO ALIGN", ils.label.text);
		Assert.Equal(new Vector2(40f, -60f), new Vector2(Mathf.Round(ils.hLine.localPosition.y), Mathf.Round(ils.vLine.localPosition.x)));
		Assert.Equal(ils.IlsOnClip, ils.audio.clip);
		// panel 2: 100 ft above the glide path and 20 kt slow
		l.CurrentPanelIndex = 2;
		LevelScene.Run(0.3f);
		Transform info = C("2_01_MaskAndInfo").transform;
		Assert.Equal("+100", Text(info, "GUI_ILS_DeltaLabel_Alt/DeltaValue"));
		Assert.Equal("-20", Text(info, "GUI_ILS_DeltaLabel_Speed/DeltaValue"));
		Assert.True(info.Find("GUI_ILS_DeltaLabel_Speed/up").gameObject.activeSelf);
		// out of range: the ILS goes off with its sound
		l.CurrentPanelIndex = 5;
		approach.isInRange = false;
		StateManager.ActiveStateManager.CurrentNavigationState = approach;
		LevelScene.Run(1.5f);
		Assert.False(ils.hLine.gameObject.activeSelf);
		Assert.Equal(ils.IlsOffClip, ils.audio.clip);
	}

	[Fact]
	public void KeysMoveWhatTheyAreBoundToOnTheShownPanel()
	{
		Level l = Fly();
		Aircraft a = l.ActiveAircraft;
		InputManager input = InputManager.ActiveInputManager;
		a.Velocita = 120f;
		// panel 0: the throttle lever down 0.5 a second, a little faster as the key is held (and the power with it), gear down, a flap step, brake and rudder while held
		UISlider throttle = C<UISlider>("0_Throttle");
		float lever = throttle.value;
		Key(KeyCode.A, 0.5f);
		Assert.InRange(throttle.value, lever - 0.27f, lever - 0.25f);
		LevelScene.Run(3f);
		Assert.Equal((throttle.value - 0.2f) / 0.8f, input.Potenza, 2);
		Key(KeyCode.G, 0f);
		Assert.Equal(eGearState.TODOWN, a.LandingGearState);
		Key(KeyCode.Plus, 0f);
		Assert.Equal(10f, input.Flaps);
		Key(KeyCode.B, 1f);
		Assert.InRange(input.Airbrake, 0.9f, 1f);
		Key(KeyCode.N, 0.5f);
		Assert.InRange(input.RudderValue, 0.25f, 0.5f);
		LevelScene.Run(3f);
		Assert.Equal(new[] { 0f, 0f }, new[] { Mathf.Round(input.Airbrake * 100f), Mathf.Round(input.RudderValue * 100f) });
		// the help key shows, while held, the keys by their controls and the keyboard help
		Input.SetKey(KeyCode.Space, true);
		LevelScene.Run(0.1f);
		Transform help = l.ControlPanels[0].GetComponent<KeyBinder>().HelpObjects.transform;
		Assert.True(help.gameObject.activeSelf && l.ControlPanels[0].transform.Find("ShowHelp/Keyboard").gameObject.activeSelf);
		Assert.Equal(new[] { "Q", "A" }, Array.ConvertAll(help.GetComponentsInChildren<UILabel>(), t => t.text));
		Input.SetKey(KeyCode.Space, false);
		LevelScene.Run(0.1f);
		Assert.False(help.gameObject.activeSelf);
		// panel 1: an engine switch; panel 2: the flaps lever a step
		l.CurrentPanelIndex = 1;
		LevelScene.Run(0.3f);
		bool on = a.goEngineManager[1].EngineSwitch;
		Key(KeyCode.U, 0.5f);
		Assert.Equal(!on, a.goEngineManager[1].EngineSwitch);
		l.CurrentPanelIndex = 2;
		LevelScene.Run(0.3f);
		Key(KeyCode.Plus, 0.5f);
		Assert.Equal(0.5f, C<UISlider>("2_Flaps").value);
		Assert.Equal(15f, input.Flaps);
	}

	// a key pressed for some seconds
	static void Key(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		LevelScene.Run(Mathf.Max(seconds, 0.01f));
		Input.SetKey(key, false);
		EngineLoop.Frame();
	}

	[Fact]
	public void RefuelBannerAsksToStopTheEnginesThenCountsDownAndFills()
	{
		Level l = Fly();
		Aircraft a = l.ActiveAircraft;
		GameObject airport = new GameObject("TEST", typeof(AntiZFighting));
		airport.transform.position = a.transform.position;
		BoxCollider zone = LevelScene.Go("over_runway", airport.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
		zone.isTrigger = true;
		zone.size = new Vector3(100f, 10000f, 100f);
		float half = a.fuelManager.leftQuantity /= 2f;
		C<UISlider>("0_Throttle").value = 0.2f;
		C("0_Gear_And_AirBrakeBR").SendMessage("OnPress", true);
		C("0_Gear_And_AirBrakeBR").GetComponentInChildren<UISlider>().value = 0f;
		Landed(a);
		LevelScene.Run(2f);
		Assert.Equal(eAereoState.ATTERRATOBASE, a.Stato);
		SingleControlManager_Hider banner = l.ControlPanels[0].transform.Find("Refuel").GetComponent<SingleControlManager_Hider>();
		UILabel text = banner.GetComponent<UILabel>();
		Assert.Equal("REFUEL_TURNOFF", text.text);	// Localization.Get gives back the key: the project holds no language text
		Assert.False(banner.isHide);
		for (int i = 0; i < 4; i++)
			InputManager.ActiveInputManager.setEngineSwitch(i, false);
		LevelScene.Run(1f);
		Assert.Equal("REFUEL_START", text.text);
		LevelScene.Run(6f);
		Assert.Equal("REFUEL_DOING", text.text);
		Assert.True(a.fuelManager.leftQuantity > half);
	}
}
