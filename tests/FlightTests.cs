// Flight: a level starts and flies; Aircraft, engines, fuel, gear, flaps, autopilot, InputManager, StateManager, alarms.
using System;
using UnityEngine;
using Xunit;

public class FlightTests : LevelTests
{
	/// <summary>
	/// Reads InputManager.ActiveInputManager on every access instead of caching it, so after each
	/// fresh level start it returns the manager that is active at that moment.
	/// </summary>
	static InputManager Im { get { return InputManager.ActiveInputManager; } }

	// the flight simulator's take-off at LICJ, the aircraft at rest at the runway's TakeoffTag, engines off
	static Aircraft OnRunway(string model = "R340", float wind = 0f, bool controls = false)
	{
		// Both PlayerPrefs are written before LevelScene.Start. A positive wind selects "settings"
		// and stores wind / 20: for wind 10 that is 0.5, and WindDriftsTheAircraftAndGustsShakeIt
		// then expects a wind magnitude of 10. A wind of 0 selects "random" and stores 0.
		Support.Fresh();
		PlayerPrefs.SetString("weatherengine", wind > 0f ? "settings" : "random");
		PlayerPrefs.SetFloat("weatherwind", wind / 20f);
		PlayBox box = PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff, false);
		LevelScene.Start(box, model, null, controls);
		LevelScene.OnRunway("LICJ");
		return Level.ActiveLevel.ActiveAircraft;
	}

	// the same aircraft in level flight over the runway, at that height and speed, engines running
	static Aircraft Flying(float height = 1500f, float speed = 120f, float power = 0.6f, float wind = 0f)
	{
		// Built from the resting runway aircraft. It is lifted by height, given speed and the
		// INVOLO state, and power is set. The half second run at the end lets the running engines
		// and the new state take effect before the caller asserts anything.
		Aircraft a = OnRunway("R340", wind);
		LevelScene.EnginesRunning();
		a.SetPosition(a.transform.position + Vector3.up * height);
		a.Velocita = speed;
		a.Stato = eAereoState.INVOLO;
		Im.Potenza = power;
		LevelScene.Run(0.5f);
		return a;
	}

	/// <summary>
	/// Turns on the switch and starter of engines 0 to 3 together, runs for hold seconds, then
	/// releases the starters. The hold time decides the outcome: in
	/// EngineStartsOnlyWhenTheStarterIsReleasedInTime, 0.5 s ends Off with ToFast, 3 s ends
	/// Started, and 6 s ends Off with ToLate.
	/// </summary>
	static void StartEngines(float hold)
	{
		for (int i = 0; i < 4; i++)
		{
			Im.setEngineSwitch(i, true);
			Im.setEngineManualStarter(i, true);
		}
		LevelScene.Run(hold);
		for (int i = 0; i < 4; i++)
			Im.setEngineManualStarter(i, false);
	}

	[Theory]
	[InlineData("mission", "R340")]
	[InlineData("challenge", "R340")]
	[InlineData("fastland", "R340")]
	[InlineData("flightsim", "RU145")]
	[InlineData("flightsim", "RN123")]
	public void LevelStartsPlayingWithItsAircraftCamerasAndControls(string kind, string model)
	{
		Support.Fresh();
		// Any kind other than mission, challenge or fastland falls through to a flight simulator
		// take-off box.
		PlayBox box = kind == "mission" ? PlayBox.GetMission(0, 0) : kind == "challenge" ? PlayBox.GetChallenger(0, 0) : kind == "fastland" ? PlayBox.GetFastLand(0) : PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff, false);
		Level l = LevelScene.Start(box, model);
		Aircraft a = l.ActiveAircraft;
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Assert.Equal(box.SelectedLevelName, l.GetType().Name);
		Assert.Equal("Aircraft_" + Master.Aircraft, a.GetType().Name);
		Assert.Equal(l.StartCarrello, a.LandingGearState);
		LevelScene.Run(0.1f);
		// A precision of 0 compares the forward component of the velocity with StartSpeed after
		// rounding to whole units.
		Assert.Equal(l.StartSpeed, Vector3.Dot(a.Velocity, a.transform.forward), 0);
		Assert.Equal(a.Velocita, StateManager.ActiveStateManager.Speed, 0);
		LevelScene.Run(1f);
		Assert.Same(a.transform, l.CameraGroup.GetComponent<CameraSmooth>().Target);
		Assert.Equal("InGame", MenuMaster.instance.ActiveMenuView.name);
		Assert.Equal(6, l.ControlPanels.Length);
		Assert.True(a.goEngineManager.engines.Length == 4 && Time.timeScale == 1f);
	}

	[Theory]
	[InlineData(0.5f, Engine.EngineState.Off, Engine.EngineStartFailure.ToFast)]
	[InlineData(3f, Engine.EngineState.Started, Engine.EngineStartFailure.None)]
	[InlineData(6f, Engine.EngineState.Off, Engine.EngineStartFailure.ToLate)]
	public void EngineStartsOnlyWhenTheStarterIsReleasedInTime(float hold, Engine.EngineState state, Engine.EngineStartFailure failure)
	{
		// Every engine is checked against the same expected pair, so a single engine ending in a
		// different state or failure fails the case.
		Aircraft a = OnRunway();
		StartEngines(hold);
		LevelScene.Run(0.5f);
		foreach (Engine e in a.goEngineManager.engines)
			Assert.Equal((state, failure), (e.CurrentEngineState, e.LastEngineStartFailure));
		// Index 7 lies past the four engines started above. Reading it must give false, and
		// setting it must not throw, since any exception fails the test.
		Assert.False(Im.getEngineSwitch(7));
		Im.setEngineSwitch(7, true);
	}

	[Fact]
	public void FullPowerFromTheRunwayRollsLiftsOffAndClimbs()
	{
		Aircraft a = OnRunway();
		StartEngines(3f);
		// The step is initialised before power is applied, so the climb it watches for is measured
		// from the resting aircraft.
		LevelStep_TakeOff step = new LevelStep_TakeOff(null, 500f, 50f);
		step.Init();
		Im.Flaps = 15f;
		Im.Potenza = 1f;
		float speed = 0f;
		// For ten one-second runs the speed must rise strictly each second while the state stays
		// ATERRA, so lift-off before 10 s fails the test.
		for (int i = 0; i < 10; i++)
		{
			LevelScene.Run(1f);
			Assert.True(a.Velocita > speed, "the roll accelerates");
			Assert.Equal(eAereoState.ATERRA, a.Stato);
			speed = a.Velocita;
		}
		Assert.True(StateManager.ActiveStateManager.DeltaSpeed > 10f && StateManager.ActiveStateManager.GroundStructureTension > 0.5f);
		float ground = a.transform.position.y;
		LevelScene.Run(20f);
		Assert.Equal(eAereoState.INVOLO, a.Stato);
		Assert.True(a.transform.position.y > ground + 100f);
		Assert.True(StateManager.ActiveStateManager.VerticalSpeed > 2f);
		Assert.True(step.isAccomplished());
		// Left fuel must end below half of half the capacity. With a capacity of 10000 that means
		// under 2500.
		Assert.True(a.fuelManager.leftQuantity < 0.5f * a.fuelManager.FuelCapacity / 2f);
	}

	[Fact]
	public void GearAndFlapsMoveThroughTheirStates()
	{
		Aircraft a = Flying();
		Im.AnimLandingGearUp();
		Assert.Equal((eGearState.TOUP, true), (Im.StatoLandingGear, a.wheelFront.gameObject.activeSelf));
		LevelScene.Run(a.TempoCarrello + 0.5f);
		Assert.Equal((eGearState.UP, false), (Im.StatoLandingGear, a.wheelFront.gameObject.activeSelf));
		Im.AnimLandingGearDown();
		Assert.Equal((eGearState.TODOWN, true), (Im.StatoLandingGear, a.wheelFront.gameObject.activeSelf));
		LevelScene.Run(a.TempoCarrello + 0.5f);
		Assert.Equal(eGearState.DOWN, Im.StatoLandingGear);

		float stall = a.StallSpeed;
		// Flaps are set in increasing steps, and each step must strictly lower the stall speed
		// compared with the previous one.
		foreach (float flaps in new[] { 10f, 15f, 25f, 40f })
		{
			Im.Flaps = flaps;
			LevelScene.Run(0.5f);
			Assert.True(a.StallSpeed < stall);
			stall = a.StallSpeed;
		}
		// With the flaps damaged, a command of 0 leaves them at their last setting of 40.
		a.damageManager.flaps.isCurrentyDamaged = true;
		Im.Flaps = 0f;
		Assert.Equal(40f, a.Flaps);

		// a stuck gear (left leg) is shown without that wheel; a successful unlock brings it back
		a.damageManager.gear.isCurrentyDamaged = true;
		a.damageManager.gearInvolved = DamagesManager.GearInvolved.Left;
		a.damageManager.gear.recoverableProbability = 1f;
		a.damageManager.gear.numberOfAttemForRecovery = 1;
		a.ShowLandingGears();
		Assert.False(a.wheelLeft.gameObject.activeSelf);
		a.TryRepairGear(DamagesManager.GearInvolved.Left);
		Assert.Equal(eGearState.UNLOCK, a.LandingGearState);
		LevelScene.Run(a.TempoCarrello + 0.5f);
		Assert.Equal((eGearState.DOWN, false, true), (a.LandingGearState, a.damageManager.gear.isCurrentyDamaged, a.wheelLeft.gameObject.activeSelf));
	}

	[Fact]
	public void TouchdownAndStopOnTheRunwayLandsAtThatAirport()
	{
		// The aircraft starts 15 units up at speed 75 with power 0.3, and is pitched 2 degrees
		// about x with landing flaps. The loop waits up to 30 s for it to leave INVOLO.
		Aircraft a = Flying(15f, 75f, 0.3f);
		Im.Flaps = 40f;
		a.transform.eulerAngles = new Vector3(2f, a.transform.eulerAngles.y, 0f);
		// The stop step is created without Init and is only queried after the aircraft has come to
		// rest.
		LevelStep_ELLandingStopTutorial stop = new LevelStep_ELLandingStopTutorial(null, "LICJ", null, null, null);
		LevelScene.Until(() => a.Stato != eAereoState.INVOLO, 30f);
		Assert.Equal(eAereoState.ATERRA, a.Stato);
		Im.Potenza = 0f;
		LevelScene.Run(2f);
		Assert.True(a.wheelLeft.touchCount > 0 && a.wheelRight.touchCount > 0);
		Im.Airbrake = 1f;
		// Full airbrake is held until the state leaves ATERRA, with a 60 s limit. The expected end
		// state is ATTERRATOBASE at LICJ with the speed under 0.5.
		LevelScene.Until(() => a.Stato != eAereoState.ATERRA, 60f);
		Assert.Equal((eAereoState.ATTERRATOBASE, "LICJ"), (a.Stato, a.AtterratoIn));
		Assert.True(a.Velocita < 0.5f && a.GearBrake > 0f);
		Assert.True(stop.isAccomplished());
		Im.Airbrake = 0f;
		// Adding power after the stop puts the aircraft back into ATERRA within 3 s.
		Im.Potenza = 0.5f;
		LevelScene.Run(3f);
		Assert.Equal(eAereoState.ATERRA, a.Stato);
	}

	[Theory]
	[InlineData("terminal")]
	[InlineData("Engine")]
	[InlineData("runway")]
	public void CollisionExplodesTheAircraftAndEndsTheLevel(string with)
	{
		Aircraft a = Flying(200f);
		// Three routes lead to ESPLOSO. A trigger enter on FuseCollider from an object named
		// terminal, engine 2 held at 800 degrees for 21 s, or gear up with no power and a 20
		// degree pitch about x until impact. The name given to each route is also the Localization
		// key expected as CollisionDescription.
		if (with == "terminal")
			a.transform.Find("FuseCollider").SendMessage("OnTriggerEnter", new GameObject(with).AddComponent<BoxCollider>());
		else if (with == "Engine")
		{
			a.goEngineManager[2].currentTemp = 800f;
			LevelScene.Run(21f);
		}
		else
		{
			Im.AnimLandingGearUp();
			LevelScene.Run(a.TempoCarrello + 1f);
			Im.Potenza = 0f;
			a.transform.eulerAngles = new Vector3(20f, a.transform.eulerAngles.y, 0f);
			LevelScene.Until(() => a.Stato == eAereoState.ESPLOSO, 30f);
		}
		Assert.Equal(eAereoState.ESPLOSO, a.Stato);
		Assert.Equal(Localization.Get(with), a.CollisionDescription);
		Assert.True(a.goModelDestroyed.activeSelf && !a.goModel.activeSelf);
		// After 4 s the game is over, the End view is shown, and the level's end message finishes
		// with the collision description.
		LevelScene.Run(4f);
		Assert.Equal(eGameState.GAMEOVER, Master.GameState);
		Assert.Equal("End", MenuMaster.instance.ActiveMenuView.name);
		Assert.EndsWith(a.CollisionDescription, Level.ActiveLevel.EndMessage);
	}

	[Fact]
	public void FuelBurnsMovesBetweenTanksJettisonsAndRefuels()
	{
		Aircraft a = Flying();
		FuelManager f = a.fuelManager;
		float left = f.leftQuantity, right = f.rightQuantity;
		Im.Potenza = 1f;
		LevelScene.Run(10f);
		Assert.True(f.leftQuantity < left && f.rightQuantity < right);
		// Both tanks must burn the same amount to one decimal place while the fuel is not being
		// moved.
		Assert.Equal(left - f.leftQuantity, right - f.rightQuantity, 1);

		left = f.leftQuantity;
		right = f.rightQuantity;
		// Four seconds of fuel movement at value 1 must take over 2000 from the left tank into the
		// right tank and leave the tanks asymmetric.
		Im.moveFuelValue = 1f;
		LevelScene.Run(4f);
		Im.moveFuelValue = 0f;
		Assert.True(f.rightQuantity - right > 2000f && left - f.leftQuantity > 2000f && f.isAsyState);

		right = f.rightQuantity;
		Im.setDefuelRight(true);
		LevelScene.Run(5f);
		Im.setDefuelRight(false);
		Assert.True(Im.isDefuelingRight == false && right - f.rightQuantity > 1500f);

		// at rest in an airport of the flight simulator with every engine off: refuel after 6 s
		a = OnRunway();
		f = a.fuelManager;
		left = f.leftQuantity;
		LevelScene.Run(3f);
		Assert.Equal(FuelManager.RefuelStateEnum.InZoneStarting, f.RefuelState);
		LevelScene.Run(8f);
		Assert.Equal(FuelManager.RefuelStateEnum.InZoneRefueling, f.RefuelState);
		Assert.True(f.leftQuantity > left + 1000f);
		Im.setEngineSwitch(0, true);
		LevelScene.Run(0.5f);
		Assert.Equal(FuelManager.RefuelStateEnum.InZoneButEngineOn, f.RefuelState);
	}

	[Theory]
	[InlineData(LevelStep_Autopilot.AutoPilot.ALT)]
	[InlineData(LevelStep_Autopilot.AutoPilot.HDG)]
	[InlineData(LevelStep_Autopilot.AutoPilot.SPD)]
	[InlineData(LevelStep_Autopilot.AutoPilot.VS)]
	public void AutopilotHoldsEachTarget(LevelStep_Autopilot.AutoPilot mode)
	{
		Aircraft a = Flying();
		float altitude = a.transform.position.y;
		if (mode == LevelStep_Autopilot.AutoPilot.ALT)
		{
			// The value is divided by 0.3048 so that the stored altTarget comes back as altitude +
			// 300, which the ALT case asserts to whole units.
			Im.setAutoPilot_ALT_Value((altitude + 300f) / 0.3048f);
			Im.setAutoPilot_ALT_On(true);
		}
		else if (mode == LevelStep_Autopilot.AutoPilot.HDG)
		{
			// Mathf.Repeat keeps the target heading in 0 to 360. For example, 300 + 90 gives 30.
			Im.setAutoPilot_HDG_Value(Mathf.Repeat(a.transform.eulerAngles.y + 90f, 360f));
			Im.setAutoPilot_HDG_On(true);
		}
		else
		{
			if (mode == LevelStep_Autopilot.AutoPilot.VS)
				Im.setAutoPilot_ALT_On(true);	// engaging VS releases it
			// the panel's knob (InputRotor -> GUI_AutoPilot_NGUI) sets the value, its switch turns the mode on
			GameObject knob = new GameObject("knob");
			knob.AddComponent<GUI_AutoPilot_NGUI>().autoPilot = mode;
			// The knob is turned 22 for SPD and 51 for VS. The resulting targets are checked after
			// the 90 s run.
			knob.SendMessage("OnRotate", mode == LevelStep_Autopilot.AutoPilot.SPD ? 22f : 51f);
			// The switch is named "3_" plus the mode, gets Background and Checkmark sprites, and
			// is registered in SingleControls under that name before it receives the click.
			GameObject sw = new GameObject("3_" + mode);
			LevelScene.Go("Background", sw.transform, typeof(UISprite));
			LevelScene.Go("Checkmark", sw.transform, typeof(UISprite));
			Level.ActiveLevel.SingleControls.Add(sw.name, sw.AddComponent<SingleControlManager_Switch>());
			LevelScene.Run(0.1f);
			sw.SendMessage("OnClick");
		}
		// The speed is taken before the run because the expected SPD target is computed from it.
		float speed = a.Velocita;
		LevelScene.Run(90f);
		AircraftAutopilot p = a.AutoPilot;
		switch (mode)
		{
			case LevelStep_Autopilot.AutoPilot.ALT:
				Assert.True(Im.isAutoPilot_ALT_On);
				Assert.Equal(altitude + 300f, p.altTarget, 0);
				Assert.InRange(a.transform.position.y, p.altTarget - 20f, p.altTarget + 20f);
				break;
			case LevelStep_Autopilot.AutoPilot.HDG:
				Assert.True(Im.isAutoPilot_HDG_On);
				// DeltaAngle handles the wrap at 360. For example, headings of 359 and 1 differ by
				// 2, within the 3 degree band.
				Assert.InRange(Mathf.DeltaAngle(a.transform.eulerAngles.y, p.hdgTarget), -3f, 3f);
				break;
			case LevelStep_Autopilot.AutoPilot.SPD:
				Assert.True(Im.isAutoPilot_SPD_On);
				// The expected target comes from the starting speed. For speed 120: 120 / 0.514444
				// = 233.26, divided by 5 is 46.65, plus 4 is 50.65, which rounds to 51, then 51 *
				// 5 * 0.514444 = 131.18.
				Assert.Equal(Mathf.Round(speed / 0.514444f / 5f + 4f) * 5f * 0.514444f, p.spdTarget, 1);
				Assert.InRange(a.Velocita, p.spdTarget - 3f, p.spdTarget + 3f);
				break;
			default:
				Assert.True(Im.isAutoPilot_VS_On);
				// The expected VS target is 1000 * 0.00508 = 5.08, compared to one decimal place.
				Assert.Equal(1000f * 0.00508f, p.vsTarget, 1);
				Assert.InRange(StateManager.ActiveStateManager.VerticalSpeed, p.vsTarget - 1f, p.vsTarget + 1f);
				break;
		}
	}

	[Fact]
	public void WheelBrakesAndReversersShortenTheRollOutUnlessBroken()
	{
		float[] speed = new float[4];
		// Four roll-outs from speed 80 over 10 s. Case 0 uses nothing, case 1 uses the airbrake,
		// case 2 uses the reversers, and case 3 uses the airbrake with damaged brakes. Only case 2
		// starts with controls enabled.
		for (int how = 0; how < 4; how++)
		{
			Aircraft a = OnRunway("R340", 0f, how == 2);
			StartEngines(3f);
			a.Velocita = 80f;
			LevelScene.Run(0.5f);
			if (how == 1 || how == 3)
				Im.Airbrake = 1f;
			a.damageManager.brake.isCurrentyDamaged = how == 3;
			if (how == 2)
			{
				Assert.True(a.canUseInversor());
				// as a player opens them: the power-down key of panel 3, held at power 0
				Master.InputKeyboard = true;
				Level.ActiveLevel.CurrentPanelIndex = 3;
				Input.SetKey(InputKeys.getKeyCodeOf("KeyThrottleDown"), true);
			}
			LevelScene.Run(10f);
			Assert.True(how != 2 || Im.Inversori == 1f);
			Assert.Equal(eAereoState.ATERRA, a.Stato);
			speed[how] = a.Velocita;
		}
		// Both the airbrake and the reversers must end more than 10 below the unbraked speed. The
		// failure message lists all four speeds.
		Assert.True(speed[1] < speed[0] - 10f && speed[2] < speed[0] - 10f, string.Join(" ", speed));
		Assert.True(speed[3] > speed[1] + 5f, "broken brakes leave the spoilers only");
	}

	[Fact]
	public void WindDriftsTheAircraftAndGustsShakeIt()
	{
		Aircraft a = Flying(1500f, 120f, 0.6f, 10f);
		Assert.Equal(10f, a.wind.magnitude, 1);
		// Crossing the wind with up gives a horizontal direction square to the wind, whatever way
		// the wind blows.
		a.transform.rotation = Quaternion.LookRotation(Vector3.Cross(a.wind, Vector3.up));	// across the wind, whatever its direction
		a.Velocita = 120f;
		LevelScene.Run(20f);
		Vector3 nose = a.transform.forward;
		// For unit vectors, the cross magnitude is the sine of the angle between them. So the
		// airflow must lie within about 0.57 degrees of the nose, while the ground track must
		// differ from it by more than about 1.7 degrees.
		Assert.True(Vector3.Cross(nose, (a.Velocity - a.wind).normalized).magnitude < 0.01f, "the air flows along the nose");
		Assert.True(Vector3.Cross(nose, a.Velocity.normalized).magnitude > 0.03f, "the track drifts with the wind");
		a.rafficaStrength = 5f;
		a.rafficaDuration = 2f;
		// Fifty samples of 0.2 s cover 10 s and keep the largest gust effect and structure tension
		// seen.
		float gust = 0f, tension = 0f;
		for (int i = 0; i < 50; i++)
		{
			LevelScene.Run(0.2f);
			gust = Mathf.Max(gust, Mathf.Abs(a.effettoRafficaX));
			tension = Mathf.Max(tension, StateManager.ActiveStateManager.StructureTension);
		}
		Assert.True(gust > 0.5f && tension > 0.05f);
	}

	[Fact]
	public void StallAndFailedAirbrakeRaiseTheAlarms()
	{
		Aircraft a = Flying(1500f, 120f, 0.6f);
		GUI_Alarm_Manager alarms = GUI_Alarm_Manager.instance;
		Assert.False(alarms.isAlarmOn);
		// Dropping the speed to 40 sets the stall flag and the stall alarm within 0.3 s. Restoring
		// speed 120 and levelling the pitch clears the alarm.
		a.Velocita = 40f;
		LevelScene.Run(0.3f);
		Assert.True(a.Stallo && alarms.isInAlarm(GUI_Alarm_Manager.ALR_STALL));
		Assert.False(LevelStep_Stall.getWithDefaultMessages().isAccomplished());
		LevelScene.Run(3f);
		Assert.Equal("music3", GameObject.Find("GameGlobal(Clone)").audio.clip.name);
		a.Velocita = 120f;
		a.transform.eulerAngles = new Vector3(0f, a.transform.eulerAngles.y, 0f);
		LevelScene.Run(0.5f);
		Assert.False(alarms.isInAlarm(GUI_Alarm_Manager.ALR_STALL));

		// In flight, a working airbrake gives ATTERRAGGIO with no alarm. Marking it damaged
		// returns the state to INVOLO and raises the airbrake alarm.
		Im.Airbrake = 1f;
		LevelScene.Run(0.5f);
		Assert.Equal((eAereoState.ATTERRAGGIO, false), (a.Stato, alarms.isAlarmOn));
		a.damageManager.airBrake.isCurrentyDamaged = true;
		LevelScene.Run(0.5f);
		Assert.Equal((eAereoState.INVOLO, true), (a.Stato, alarms.isInAlarm(GUI_Alarm_Manager.ALR_AIRBRAKE)));
		Assert.True(new LevelStep_WaitAirbrakeFail(null).isAccomplished());
	}

	[Fact]
	public void FastBreakStepTimesItsClimbAgainAfterAMissedTry()
	{
		Aircraft a = Flying();
		LevelStep_FastBreak step = new LevelStep_FastBreak(null);
		step.Init();
		// The chained assignment sets both Airbrake and Inversori to 1.
		Im.Inversori = Im.Airbrake = 1f;
		Assert.False(step.isAccomplished());
		LevelScene.Run(14f);
		Assert.False(step.isAccomplished());	// 13 s gone without the climb: the try is over
		Assert.False(step.isAccomplished());	// reversers and airbrake still out: a new try starts
		// A 1000 unit climb inside the new try is what accomplishes the step.
		a.SetPosition(a.transform.position + Vector3.up * 1000f);
		LevelScene.Run(0.1f);
		Assert.True(step.isAccomplished());
	}

	/// <summary>
	/// Builds an acceleration vector for a device held at that pitch and roll. For pitch -50 and
	/// roll 0, p is -0.873 rad, giving (-0.643, 0, -0.766). Roll only changes y, as cos(p) *
	/// tan(roll).
	/// </summary>
	static Vector3 Tilt(float pitch, float roll)
	{
		float p = pitch * Mathf.Deg2Rad;
		return new Vector3(-Mathf.Cos(p), Mathf.Cos(p) * Mathf.Tan(roll * Mathf.Deg2Rad), Mathf.Sin(p));
	}

	[Fact]
	public void InputManagerPausesResumesSwitchesViewsAndSteers()
	{
		Aircraft a = Flying();
		Level l = Level.ActiveLevel;
		Im.SetPaused();
		Assert.True(Master.Paused && Time.timeScale == 0f && MenuMaster.instance.ActiveMenuView.name == "Pause");
		Im.SetResumed();
		LevelScene.Run(1f);
		Assert.True(!Master.Paused && Time.timeScale == 1f && MenuMaster.instance.ActiveMenuView.name == "InGame");
		Im.SetViewChanged();
		// Each SetViewChanged advances the level view. The first gives view 1 with the cockpit
		// camera active, the second gives view 2, while Master.CameraView reads 1 and then 0.
		Assert.Equal((1, 1, true, false), (l.CameraView, Master.CameraView, l.CockpitCamera.activeSelf, l.MainCamera.activeSelf));
		Assert.True(l.cockpit.activeSelf);
		Im.SetViewChanged();
		Assert.Equal((2, 0), (l.CameraView, Master.CameraView));
		// a drag in view 2 turns the cockpit camera as in view 1
		Master.InputKeyboard = true;
		// The drag moves the mouse 20 percent of the screen width to the right over about 1 s. The
		// cockpit camera's local yaw must end between 10 and 30 degrees.
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.SetMouseButton(0, true);
		LevelScene.Run(0.05f);
		Input.mousePosition += Vector3.right * Screen.width * 0.2f;
		LevelScene.Run(1f);
		Input.SetMouseButton(0, false);
		Assert.InRange(Mathf.DeltaAngle(0f, l.CockpitCamera.transform.localEulerAngles.y), 10f, 30f);
		Im.SetViewBase();
		Assert.Equal((0, false, true, false), (l.CameraView, l.CockpitCamera.activeSelf, l.MainCamera.activeSelf, l.cockpit.activeSelf));

		// by tilt: the calibrated attitude is neutral; the top toward the pilot pulls up, the right side down rolls right
		Master.InputKeyboard = false;
		Input.acceleration = Tilt(-50f, 0f);
		// Calibration stores the current pitch as OffsetPitch (-50 here), so the same tilt then
		// reads as zero input.
		Im.SetCalibration();
		Assert.Equal(-50f, PlayerPrefs.GetFloat("OffsetPitch"), 1);
		LevelScene.Run(0.1f);
		Assert.Equal((0f, 0f), (a.inputVertical, a.inputHorizontal));
		// Ten degrees of pitch past the calibration, with roll -10, must give a vertical input
		// over 0.2 and a horizontal input under -0.2. AsseV must follow the vertical input.
		Input.acceleration = Tilt(-40f, -10f);
		LevelScene.Run(0.1f);
		Assert.True(a.inputVertical > 0.2f && a.inputHorizontal < -0.2f && a.AsseV == a.inputVertical);
		float pull = a.inputVertical;
		// Raising Sensitivity to 1 must strictly increase the vertical input for the same tilt.
		Master.Sensitivity = 1f;
		LevelScene.Run(0.1f);
		Assert.True(a.inputVertical > pull);
		float pitch = a.transform.eulerAngles.x;
		LevelScene.Run(1f);
		Assert.True(Mathf.DeltaAngle(pitch, a.transform.eulerAngles.x) < -3f, "the nose rises");

		// by keyboard; controls disabled by a level leave the stick to nobody
		Master.InputKeyboard = true;
		Input.SetKey(KeyCode.DownArrow, true);
		Input.SetKey(KeyCode.LeftArrow, true);
		LevelScene.Run(1f);
		// Down and left arrows held for 1 s both read as +1.
		Assert.Equal((1f, 1f), (a.inputVertical, a.inputHorizontal));
		// Disabling controls zeroes AsseV and AsseH even while the keys stay held.
		a.ControlsDisabled = true;
		LevelScene.Run(0.1f);
		Assert.Equal((0f, 0f), (a.AsseV, a.AsseH));
	}

	[Fact]
	public void Rn123NoseOpensOnlyAtRestInAnAirportWithTheEnginesOff()
	{
		// The runway aircraft starts with the engines off, which this test relies on. Option A
		// opens the nose within 1 s, and clearing it closes the nose.
		Aircraft_RN123 a = (Aircraft_RN123)OnRunway("RN123");
		LevelScene.Run(1f);
		Im.setAircraftOptionA(true);
		LevelScene.Run(1f);
		Assert.True(Im.isAircraftOptionAOn && a.NoseIsOpened());
		Im.setAircraftOptionA(false);
		LevelScene.Run(1f);
		Assert.True(a.NoseIsClosed());
	}

	[Fact]
	public void EndViewReplaysTheFlightUpToTheCrash()
	{
		// The gear is raised and flaps are set to 15 before the crash, so the replay can be
		// checked to end with the same gear and flaps. The crash point recorded here must lie
		// within 10 units of where the replay explodes.
		Aircraft a = Flying();
		Im.AnimLandingGearUp();
		Im.Flaps = 15f;
		LevelScene.Run(10f);
		Vector3 crash = a.transform.position;
		a.transform.Find("FuseCollider").SendMessage("OnTriggerEnter", new GameObject("terminal").AddComponent<BoxCollider>());
		// The 4 s run brings up the End view whose Replay is invoked through the cast.
		LevelScene.Run(4f);
		((MenuViewEnd)MenuMaster.instance.ActiveMenuView).Replay();
		LevelScene.Run(1f);
		Assert.True(Master.Replay && a.rigidbody.isKinematic && MenuMaster.instance.ActiveMenuView.name == "Replay");
		Assert.Equal(eAereoState.INVOLO, a.Stato);
		Assert.True(a.goModel.activeSelf);
		LevelScene.Until(() => a.Stato == eAereoState.ESPLOSO, 20f);
		Assert.True(Vector3.Distance(crash, a.transform.position) < 10f);
		Assert.Equal((eGearState.UP, 15f, true), (a.LandingGearState, a.Flaps, a.goModelDestroyed.activeSelf));
	}

	[Fact]
	public void ReplayOfACrashInTheFirstSecondPlaysOnFromItsThirtiethFrame()
	{
		// The crash comes at once on the runway, within the first second. The replay then shows
		// ESPLOSO immediately with replayIndex between 31 and 60.
		Aircraft a = OnRunway();
		a.transform.Find("FuseCollider").SendMessage("OnTriggerEnter", new GameObject("terminal").AddComponent<BoxCollider>());
		LevelScene.Run(4f);
		((MenuViewEnd)MenuMaster.instance.ActiveMenuView).Replay();
		LevelScene.Run(1f);
		Assert.True(Master.Replay && a.Stato == eAereoState.ESPLOSO);
		Assert.InRange(((Level_Replay)Level.ActiveLevel).replayIndex, 31, 60);
	}
}
