// Challenges and FastLand: the catalogue, records and medals, the result panels, FastLand's points and its
// purchase-gated draw, and every challenge family played through Level_StandardChallenger.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ChallengesTests
{
	// a fresh engine, no record, the challenge statics of an earlier play cleared
	static void Fresh()
	{
		Support.Fresh();
		StopZoneDetector.aircraftIsInside = false;
		FlyPathCollider.recordActive = false;
		ChallengerController_FlyPath.instance = null;
	}

	// the PlayerPrefs key of a challenge's record
	static string Sign(ChallengerBase ch)
	{
		return (string)typeof(ChallengerBase).GetField("challengerSign", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ch);
	}

	static string Text(UILabelWriter writer) { return writer.GetComponent<UILabel>().text; }

	static InputManager Im { get { return InputManager.ActiveInputManager; } }
	static Aircraft Plane { get { return Level.ActiveLevel.ActiveAircraft; } }
	static GUI_Challenger Hud { get { return Manager.instance.guiChallenger; } }

	// a challenge level started as the menu starts it (record: one already saved; limit: its time limit cut short), with the
	// prefabs that it places: targets, three fly-path gates (root/Gate<i>/Lod1/3dRect) 1 km apart, the stop zone
	static ChallengerBase Play(int scenario, int index, float record = -1f, float limit = 0f)
	{
		Fresh();
		GameServers.Start();
		lock (GameServers.ReceivedForms)
			GameServers.ReceivedForms.Clear();
		if (record != -1f)
		{
			PlayerPrefs.SetFloat(Sign(ChallengerBase.getChallenger(scenario, index)), record);
			ChallengerBase.ResetAll();
		}
		foreach (string target in new[] { "Scene/TargetCylinder", "HedgeHopping/HedgeHopping0" })
		{
			GameObject cylinder = LevelScene.Prefab(target, typeof(ChallengerObjectTarget), typeof(TargetAnimation));
			LevelScene.Go("Drawing", cylinder.transform, typeof(MeshRenderer)).renderer.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
		}
		foreach (string path in new[] { "Scene/FlyPath0", "Scene/FlyPathLandingCompetition" })
		{
			GameObject root = LevelScene.Prefab(path);
			FlyPathCollider next = null;
			for (int i = 2; i >= 0; i--)
			{
				GameObject gate = LevelScene.Go("Gate" + i, root.transform);
				gate.transform.localPosition = new Vector3(0f, 1000f * i, -100f);
				GameObject rect = LevelScene.Go("3dRect", LevelScene.Go("Lod1", gate.transform).transform, typeof(BoxCollider));
				rect.collider.isTrigger = true;
				FlyPathCollider collider = rect.AddComponent<FlyPathCollider>();
				collider.next = next;
				next = collider;
			}
		}
		LevelScene.Prefab("Scene/StopHere0", typeof(BoxCollider), typeof(StopZoneDetector)).collider.isTrigger = true;
		PlayBox box = PlayBox.GetChallenger(scenario, index);
		if (limit > 0f)
			box.challenge.timeLimit = limit;
		LevelScene.Start(box);
		// the start: weather, aircraft state and damages, position on the ILS, the HUD aiming at bronze
		ChallengerBase ch = box.challenge;
		ChallengerAircraftState state = ch.aircraftState;
		Transform ils = GameObject.Find("NavigationManager(Clone)").transform;
		Assert.Equal(ch.weatherCondition.getWeatherSetString() + "(Clone)", WeatherSet.ActiveWeatherSet.name);
		Assert.Same(state.damageStatus, Plane.damageManager);
		Assert.Equal(state.startGearState, Plane.LandingGearState);
		Assert.Equal(state.startTankLeft, Plane.fuelManager.leftQuantity / Plane.fuelManager.FuelCapacity * 2f, 2);
		if (ch.scenario.startFling)
		{
			Assert.InRange(Vector3.Distance(ils.position + Vector3.up * ch.scenario.altitude, Plane.transform.position) - ch.scenario.distance, -5f, 5f);
			Assert.Equal(0f, Mathf.DeltaAngle(ils.eulerAngles.y + 180f + ch.scenario.directionAngle, Plane.transform.eulerAngles.y), 0);
		}
		if (record == -1f)
			Assert.Equal((ch.formatValue(ch.targets.bronze), "Airplane_1"), (Hud.targetValue.text, Hud.capSprite.spriteName));
		return ch;
	}

	// power and airbrake, through the levers of panel 0 when the level has its control panels (throttle: 0.2 = idle
	// detent; the airbrake lever held away from its rest at 1)
	static void Levers(float power, float airbrake)
	{
		SingleControlManager c;
		if (Level.ActiveLevel.SingleControls.TryGetValue("0_Throttle", out c))
			c.GetComponent<UISlider>().value = 0.2f + 0.8f * power;
		if (airbrake > 0f && Level.ActiveLevel.SingleControls.TryGetValue("0_Gear_And_AirBrakeBR", out c))
		{
			c.SendMessage("OnPress", true);
			c.GetComponentInChildren<UISlider>().value = 1f - airbrake;
		}
		Im.Potenza = power;
		Im.Airbrake = airbrake;
	}

	// the runway of that airport nearest the ILS: the aircraft, gear down, 15 m over it 100 m past the threshold at 75 m/s;
	// run to the touchdown (the aircraft's position and sink rate then given back, with the nearest it came to the
	// challenge's target), then airbrake to a stop
	static (Vector3 at, float sink, float nearest) Land(string ident)
	{
		Aircraft a = Plane;
		a.wind = Vector3.zero;	// calm air: the test flies no correction
		a.rafficaStrength = 0f;
		float nearest = 500f;
		System.Func<bool> track = () =>
		{
			if (ChallengerObjectTarget.instance != null)
				nearest = Mathf.Min(nearest, Vector3.Distance(ChallengerObjectTarget.instance.transform.position, a.transform.position));
			return a.Stato != eAereoState.INVOLO;
		};
		Levers(0.3f, 0f);
		Im.Flaps = 40f;
		Im.AnimLandingGearDown();
		System.Func<BoxCollider, float, Vector3> end = (b, side) => b.transform.position + b.transform.forward * side * b.size.z / 2f;
		for (int i = 0; i < 2; i++)	// placed again, low, once the world has moved its origin to the aircraft
		{
			Vector3 ils = GameObject.Find("NavigationManager(Clone)").transform.position;
			BoxCollider runway = GameObject.Find(ident).GetComponentsInChildren<BoxCollider>().Where(b => b.name == "runway")
				.OrderBy(b => Mathf.Min(Vector3.Distance(end(b, 1f), ils), Vector3.Distance(end(b, -1f), ils))).First();
			Vector3 along = Vector3.Scale(runway.transform.forward, new Vector3(1f, 0f, 1f)).normalized;
			if (Vector3.Distance(end(runway, 1f), ils) < Vector3.Distance(end(runway, -1f), ils))
				along = -along;
			float top = runway.transform.TransformPoint(runway.center + Vector3.up * runway.size.y / 2f).y;
			Vector3 start = runway.transform.position - along * (runway.size.z / 2f - 100f);
			a.SetPosition(new Vector3(start.x, top + LevelScene.RestHeight(a) + (i == 0 ? 300f : 15f), start.z));
			a.transform.eulerAngles = new Vector3(2f, Mathf.Atan2(along.x, along.z) * Mathf.Rad2Deg, 0f);
			a.Velocita = 75f;
			if (i == 0)
				LevelScene.Until(() => { track(); return false; }, a.TempoCarrello + 0.5f);
		}
		LevelScene.Until(track, 30f);
		var touchdown = (a.transform.position, -StateManager.ActiveStateManager.VerticalSpeed, nearest);
		Levers(0f, 1f);
		LevelScene.Until(() => a.Stato == eAereoState.ATTERRATOBASE, 60f);
		return touchdown;
	}

	// a level's ground start finds no ground in the stand-in physics (the aircraft stays at 9000 m): the aircraft is put at
	// rest at the airport's TakeoffTag, on a flat ground when it is to roll at that heading (turned to turn at 20 m/s);
	// engines running, flaps 15, full power: the roll, run to the lift-off
	static float TakeOff(string ident, float heading = -1f, float turn = 0f)
	{
		Aircraft a = Plane;
		LevelScene.OnRunway(ident);
		float ground = a.transform.position.y;
		if (heading >= 0f)
		{
			LevelScene.Ground(a.transform.position.y - LevelScene.RestHeight(a));
			a.transform.eulerAngles = new Vector3(0f, heading, 0f);
		}
		LevelScene.EnginesRunning();
		Im.Flaps = 15f;
		Im.Potenza = 1f;
		LevelScene.Until(() => a.Velocita > 20f, 30f);
		a.transform.Rotate(0f, turn, 0f);
		LevelScene.Until(() => a.Stato == eAereoState.INVOLO || Master.GameState != eGameState.PLAYING, 60f);
		return ground;
	}

	static float Seconds(UILabel label)
	{
		string[] ms = label.text.Split(':');
		return int.Parse(ms[0]) * 60 + float.Parse(ms[1], System.Globalization.CultureInfo.InvariantCulture);
	}

	// the statistics form that the level posted to the servers' replacement (its answer takes real time)
	static (string, string) Stat(System.Func<Dictionary<string, string>, (string, string)> fields)
	{
		for (int i = 0; i < 300 && GameServers.ReceivedForms.Count == 0; i++)
			System.Threading.Thread.Sleep(10);
		lock (GameServers.ReceivedForms)
			return fields(GameServers.ReceivedForms.Single().fields);
	}

	// the level won, the record saved as the last play (or kept, when the play was worse) and shown on the HUD
	static void AssertWon(ChallengerBase ch, float expected, float tolerance, bool saved = true)
	{
		LevelScene.Until(() => Master.GameState != eGameState.PLAYING, 10f);
		LevelScene.Run(3f);
		Assert.True(LevelScene.Errors.Count == 0, string.Join("|", LevelScene.Errors) + Level.ActiveLevel.EndMessage);
		Assert.Equal((eGameState.WIN, "Win"), (Master.GameState, MenuMaster.instance.ActiveMenuView.name));
		Assert.True(Mathf.Abs(ch.targets.lastPlay - expected) <= tolerance, ch.targets.lastPlay + " for " + expected);
		if (ch.challengerType != ChallengerBase.ChallengerType.LandingCompetition)	// whose count still runs when the level ends
			Assert.Equal(ch.formatValue(ch.targets.lastPlay), Hud.currentValue.text);
		Assert.Equal(saved, ch.targets.userRecord == ch.targets.lastPlay);
		Assert.Equal(ch.targets.userRecord, PlayerPrefs.GetFloat(Sign(ch)));
		Assert.Equal(("1", ch.challengerID), Stat(f => (f["success"], f["challengerId"])));
		MenuViewWin win = (MenuViewWin)MenuMaster.instance.ActiveMenuView;
		Assert.EndsWith(saved ? "_first" : "_norecord", win.challengerResultDesc.GetComponent<UILabel>().text);
	}

	[Fact]
	public void CatalogueHolds168ChallengesOf17TypesInSevenScenariosWithTheirRecords()
	{
		Fresh();
		PlayerPrefs.SetFloat(Sign(ChallengerBase.getChallenger(4, 2)), 10000f);
		ChallengerBase.ResetAll();
		List<ChallengerBase> all = ChallengerBase.getAllChallengers();
		Assert.Equal(168, all.Count);
		Assert.Equal(17, all.Select(c => c.challengerType).Distinct().Count());
		Assert.Equal(new[] { 18, 24, 24, 24, 30, 24, 24 }, Enumerable.Range(0, 7).Select(s => ChallengerBase.getChallengers(s).Count));
		Assert.Equal(new[] { "R340", "RU145", "RN123" }, new[] { 4, 5, 6 }.Select(s => ChallengerBase.getChallengers(s).Select(c => c.aircraft).Distinct().Single()));
		Assert.All(all, c => Assert.Equal(c.scenario.airportIdent, c.airport.Ident));
		Assert.Equal(new[] { "0100", "0200", "0300", "0400", "0401", "0402" }, all.Where(c => c.isOnline).Select(c => c.challengerID).OrderBy(i => i));

		PlayBox box = PlayBox.GetChallenger(4, 2);
		Assert.Equal("Level_StandardChallenger", box.SelectedLevelName);
		Assert.Equal(ChallengerBase.ChallengerType.Planing, box.challenge.challengerType);
		Assert.Equal(10000f, box.challenge.targets.userRecord);
		Assert.True(box.challenge.hasBronze() && !box.challenge.hasSilver());
		Assert.Equal(1, ChallengerBase.getSumOfStarsOf(ChallengerBase.getChallengers(4)));
		Assert.Equal("5.40 nm", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Planing));
		Assert.Equal("------ pt", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FlyPath));

		// a record saved by a play is read back by the next catalogue; a failed play restores it
		ChallengerBase soft = ChallengerBase.getChallenger(0, 3);
		soft.SaveLastValue(2.5f);
		soft.targets.userRecord = 9f;
		soft.InvalidLastPlay();
		Assert.Equal(2.5f, soft.targets.userRecord);
		ChallengerBase.ResetAll();
		Assert.Equal(3, ChallengerBase.getChallenger(0, 3).starsAcquired);
		Assert.Equal(4, ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers()));
	}

	// FastLand 0000 (lower is better: 90/100/120 s) and HighPoint 0100 (higher is better: 9144/8534.4/7620 m)
	[Theory]
	[InlineData("0000", -1f, 0)]
	[InlineData("0000", 120f, 0)]
	[InlineData("0000", 100f, 1)]
	[InlineData("0000", 90f, 2)]
	[InlineData("0000", 89.5f, 3)]
	[InlineData("0100", 7620f, 0)]
	[InlineData("0100", 7621f, 1)]
	[InlineData("0100", 9144f, 2)]
	[InlineData("0100", 9145f, 3)]
	public void MedalNeedsAStrictlyBetterValueThanItsTarget(string id, float record, int stars)
	{
		Fresh();
		ChallengerBase challenger = ChallengerBase.getAllChallengers().Single(c => c.challengerID == id);
		challenger.targets.userRecord = record;
		Assert.Equal(stars, challenger.starsAcquired);
		Assert.Equal(stars == 3, challenger.hasGold(record));
		Assert.Equal(-1, challenger.compareValue(-1, record));
		Assert.Equal(record == -1 ? -1 : 1, challenger.compareValue(record, -1));
		Assert.Equal(record == -1 ? -1 : 0, challenger.compareValue(record, record));
	}

	[Theory]
	[InlineData(ChallengerBase.ChallengerType.FastLand, 95.75f, "01:35.750", 9575)]
	[InlineData(ChallengerBase.ChallengerType.FastSpeed, 100f, "194.38 kn", 19438)]
	[InlineData(ChallengerBase.ChallengerType.LowFly, 9260f, "5.00 nm", 500)]
	[InlineData(ChallengerBase.ChallengerType.HighPoint, 3048f, "10,000.00 ft", 1000000)]
	[InlineData(ChallengerBase.ChallengerType.SoftLand, 1.524f, "5.00 ft/s", 500)]
	[InlineData(ChallengerBase.ChallengerType.LandingCompetition, 12345f, "12,345 pt", 12345)]
	[InlineData(ChallengerBase.ChallengerType.FlyPath, -1f, "------ pt", 0)]
	public void ValuesAreShownAndScoredInTheUnitsOfTheirType(ChallengerBase.ChallengerType type, float value, string shown, long score)
	{
		Assert.Equal(shown, ChallengerBase.formatValue(value, type));
		Assert.Equal(score, ChallengerBase.scoredValue(value, type));
	}

	[Fact]
	public void FastLandScoresByDamageAndTimeAndKeepsTheLastTenLandingsAndTheBestTotal()
	{
		Fresh();
		FastLand fastLand = PlayBox.GetFastLand(2).fastland;
		Assert.Equal(new[] { 240, 160, 40 }, new[] { 0f, 120f, 900f }.Select(t => fastLand.calculatePoint(t)));
		fastLand.DamageLevel = 6;
		Assert.Equal(640 + 640 * 4, fastLand.calculatePoint(60f));

		for (int i = 1; i <= 12; i++)
		{
			fastLand.updateLandsPoints(i * 100);
			Assert.True(fastLand.NewRecord);
		}
		Assert.Equal(Enumerable.Range(3, 10).Select(i => i * 100), Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("LandScore" + i)));
		fastLand.updateLandsPoints(0);
		Assert.False(fastLand.NewRecord);
		Assert.Equal("7,500 pt", FastLand.getFormattedBestPoint());

		// the report: the newest landing first and in green, five to a column
		FastLand.FastLandReportStrings report = fastLand.getLandsPointReports();
		Assert.Equal("[7CFC00]10: [b]0[/b] pts\n[FFFFFF]09: [b]1,200[/b] pts\n[FFFFFF]08: [b]1,100[/b] pts\n[FFFFFF]07: [b]1,000[/b] pts\n[FFFFFF]06: [b]900[/b] pts\n", report.col1);
		Assert.Equal("05: [b]800[/b] pts\n04: [b]700[/b] pts\n03: [b]600[/b] pts\n02: [b]500[/b] pts\n01: [b]400[/b] pts\n", report.col2);
	}

	// the draw of a FastLand takes only the airports and aircraft of what is owned; unpaid: the four free airports and the R340
	[Theory]
	[InlineData("", 4, "R340")]
	[InlineData("scenario3_4", 14, "R340")]
	[InlineData("scenario6_7", 13, "R340 RU145 RN123")]
	[InlineData("scenario5", -1, "R340 RU145 RN123")]
	public void FastLandDrawsAirportsAndAircraftFromWhatIsOwned(string product, int airports, string aircraft)
	{
		Fresh();
		try
		{
			Support.Own(product == "" ? new string[0] : new[] { product });
			string[] list = FastLand.getAirportsList();
			Assert.Equal(airports == -1 ? MngMain.LoadAirports().Count : airports, list.Distinct().Count());
			Assert.Equal(new[] { "LICJ", "TNCM", "LXGB", "EGBB" }, list.Take(4));
			Assert.Equal(aircraft.Split(' '), AircraftsData.getAvailableAircraft());
			for (int i = 0; i < 40; i++)
			{
				FastLand drawn = PlayBox.GetFastLand(3).fastland;
				Assert.Contains(drawn.airport.Ident, list);
				Assert.Contains(drawn.aircraft, aircraft.Split(' '));
				Assert.Equal(3, drawn.DamageLevel);
			}
		}
		finally { Support.Own(); }
	}

	// the briefing of a challenge: targets, the record counted down to over a second with its medal checks, the last record, the weather
	[Fact]
	public void BriefingShowsTargetsCountsTheRecordAndColoursTheMedalsItEarned()
	{
		Fresh();
		ChallengerBase soft = ChallengerBase.getChallenger(0, 3);
		soft.targets.userRecord = 4f;
		soft.targets.lastRecord = 5f;
		StartPanelManager panel = MenuScene.Fill(new GameObject("StartPanel").AddComponent<StartPanelManager>());
		foreach (Component c in new Component[] { panel.menuMapManager, panel.menuSuggerimentoManager, panel.menuWeatherManager, panel.challengerResultManager })
			MenuScene.Fill(c);
		ChallengerResultManager result = panel.challengerResultManager;

		panel.initFromChallenger("Scenario", soft, true);
		EngineLoop.Step(0.5f);
		float shown = float.Parse(Text(result.currentRecordLabel).Split(' ')[0]) * 0.3048f;
		Assert.InRange(shown, 4.1f, 6.858f * 1.05f);
		Assert.Equal(Color.gray, result.goldCheck.color);
		EngineLoop.Step(1.5f);
		Assert.Equal("Scenario - Birmingham", Text(panel.menuMapManager.airportTitle));
		Assert.Equal(new[] { "10.00 ft/s", "15.00 ft/s", "22.50 ft/s", "13.12 ft/s", "16.40 ft/s", "challenge_retry" },
			new[] { result.goldLabel, result.silverLabel, result.bronzeLabel, result.currentRecordLabel, result.lastRecordLabel, result.message }.Select(Text));
		Assert.Equal(new[] { Color.green, Color.green, Color.gray }, new[] { result.BronzeCheck.color, result.silverCheck.color, result.goldCheck.color });
		Assert.Equal("dawn", panel.menuWeatherManager.SprMeteo.spriteName);
		Assert.StartsWith("meteo_DAWN\nmeteo_NORMAL", Text(panel.menuWeatherManager.LblMeteo));
		Assert.Equal(1f, panel.buttons.alpha);
		Assert.True(panel.challengerInfoBox.activeSelf && !panel.fastLandSettingBox.activeSelf);

		// not played yet: no record, no message, no check
		soft.targets.userRecord = soft.targets.lastRecord = -1;
		result.initFromChallenger(soft, false);
		Assert.Equal(new[] { "--.-- ft/s", "" }, new[] { result.currentRecordLabel, result.message }.Select(Text));
		Assert.False(result.lastRecordLabel.gameObject.activeSelf);
		Assert.Equal(Color.gray, result.BronzeCheck.color);
	}

	// landing family: the value measured at the touchdown (or over the roll) is saved when the aircraft stops at the airport
	[Theory]
	[InlineData(0, 1, -1f)]		// HitPoint TNCM: distance from the target at the touchdown
	[InlineData(0, 3, 0.5f)]	// SoftLand EGBB: sink rate at the touchdown, worse than the 0.5 m/s record
	[InlineData(0, 2, -1f)]		// ShorterLand LXGB: the roll from the touchdown to the stop
	[InlineData(0, 0, -1f)]		// FastLand LICJ: time to the stop
	[InlineData(2, 4, -1f)]		// HedgeHopping SPIM: the nearest pass by the target before the touchdown
	public void LandingChallengeMeasuresTheTouchdownAndSavesWhenItStops(int scenario, int index, float record)
	{
		ChallengerBase ch = Play(scenario, index, record);
		float start = Time.time;
		var touchdown = Land(ch.airport.Ident);
		float stop = Time.time;
		Assert.Equal((eAereoState.ATTERRATOBASE, ch.airport.Ident), (Plane.Stato, Plane.AtterratoIn));
		switch (ch.challengerType)
		{
			case ChallengerBase.ChallengerType.HitPoint:
				AssertWon(ch, Vector3.Distance(touchdown.at, ChallengerObjectTarget.instance.transform.position), 3f);
				break;
			case ChallengerBase.ChallengerType.SoftLand:
				AssertWon(ch, touchdown.sink, 0.3f, false);
				break;
			case ChallengerBase.ChallengerType.ShorterLand:
				AssertWon(ch, Vector3.Distance(touchdown.at, Plane.transform.position), 5f);
				break;
			case ChallengerBase.ChallengerType.HedgeHopping:
				AssertWon(ch, touchdown.nearest, 3f);
				break;
			default:
				AssertWon(ch, stop - start + 2f, 0.2f);
				break;
		}
	}

	// take-off family: from the roll to the lift-off or the climb; the two-leg ones then land, the HUD time running on
	[Theory]
	[InlineData(1, 1)]	// FastTakeOff VTBD: distance from the start of the roll to 3000 ft above it
	[InlineData(1, 2)]	// FastTimeTakeOff VRMM: time to 3500 ft above the start
	[InlineData(3, 0)]	// LateTakeOff VHHH: distance rolled to the lift-off, the heading kept within 90° across north
	[InlineData(1, 7)]	// TakeOffAndLanding VTBD: time to 3000 ft and back to a stop
	[InlineData(5, 0)]	// Airport2Airport EPWA: time to a stop at the nearest airport, EPMO
	public void TakeOffChallengeMeasuresTheRollTheClimbOrTheWholeFlight(int scenario, int index)
	{
		ChallengerBase ch = Play(scenario, index);
		Aircraft a = Plane;
		float startY = a.transform.position.y;
		bool late = ch.challengerType == ChallengerBase.ChallengerType.LateTakeOff;
		float ground = TakeOff(ch.airport.Ident, late ? 5f : -1f, late ? -10f : 0f);
		Assert.Equal(eAereoState.INVOLO, a.Stato);
		float expected = StateManager.ActiveStateManager.distanceFlied, tolerance = 0.5f;
		switch (ch.challengerType)
		{
			case ChallengerBase.ChallengerType.FastTakeOff:
				LevelScene.Until(() => StateManager.ActiveStateManager.Altitude - ground >= 914.4f, 150f);
				expected = StateManager.ActiveStateManager.distanceFlied;
				tolerance = 50f;
				break;
			case ChallengerBase.ChallengerType.FastTimeTakeOff:
			case ChallengerBase.ChallengerType.TakeOffAndLanding:
				// the start point is the level's own start, 9000 m up (no ground found): the aircraft is lifted over it
				LevelScene.Run(0.5f);
				a.SetPosition(new Vector3(a.transform.position.x, startY + 1100f, a.transform.position.z));
				LevelScene.Run(0.1f);
				expected = Time.time - 2f;
				break;
		}
		if (ch.challengerType == ChallengerBase.ChallengerType.TakeOffAndLanding || ch.challengerType == ChallengerBase.ChallengerType.Airport2Airport)
		{
			LevelScene.Run(0.1f);
			Assert.InRange(Seconds(Hud.currentValue) - Seconds(Hud.addValue), 0f, 0.5f);
			Land(ch.challengerType == ChallengerBase.ChallengerType.Airport2Airport ? "EPMO" : ch.airport.Ident);
			expected = Time.time - 2f;
		}
		AssertWon(ch, expected, tolerance);
	}

	// in-flight family, the time limit cut to 20 s: the highest altitude or speed, or the distance glided, kept to the end
	[Theory]
	[InlineData(1, 0)]	// HighPoint ENBO
	[InlineData(2, 0)]	// FastSpeed RJBB
	[InlineData(4, 2)]	// Planing LXGB
	public void InFlightChallengeKeepsItsBestUntilTheTimeIsUp(int scenario, int index)
	{
		ChallengerBase ch = Play(scenario, index, -1f, 20f);
		StateManager state = StateManager.ActiveStateManager;
		float value = 0f;
		Im.Potenza = 1f;
		LevelScene.Until(() =>
		{
			if (ch.challengerType == ChallengerBase.ChallengerType.Planing)
				value = state.distanceFlied;
			else
				value = Mathf.Max(value, ch.challengerType == ChallengerBase.ChallengerType.HighPoint ? state.Altitude : state.Speed);
			return Level.ActiveLevel.CurrentStep == null;
		}, 30f);
		Assert.InRange(Time.time, 17f, 18.1f);
		AssertWon(ch, value, 3f);
	}

	// a failed play ends the level with its reason and leaves the record as it was
	[Theory]
	[InlineData(0, 0, "challenge_failfor_time")]		// FastLand, 10 s given: no landing
	[InlineData(1, 0, "challenge_failfor_stall")]		// HighPoint: slowed to a stall
	[InlineData(3, 0, "challenge_failfor_heading")]		// LateTakeOff: turned by 100° on the roll
	[InlineData(4, 1, "challenge_failfor_toohigh")]		// LowFly: left at its 120 m start
	[InlineData(4, 17, "challenge_failfor_oversea")]	// LowFly: down to 60 m, over the sea (the terrain here has no height)
	public void FailedChallengeEndsWithItsReasonAndKeepsTheRecord(int scenario, int index, string reason)
	{
		ChallengerBase ch = Play(scenario, index, 1f, reason == "challenge_failfor_time" ? 10f : 0f);
		Aircraft a = Plane;
		if (reason == "challenge_failfor_stall")
		{
			Im.Potenza = 0f;
			a.Velocita = 30f;
		}
		else if (reason == "challenge_failfor_heading")
			TakeOff(ch.airport.Ident, -1f, 100f);
		else if (reason == "challenge_failfor_oversea")
			a.SetPosition(new Vector3(a.transform.position.x, 60f, a.transform.position.z));
		LevelScene.Until(() => Master.GameState != eGameState.PLAYING, 20f);
		LevelScene.Run(3f);
		Assert.Empty(LevelScene.Errors);
		Assert.Equal((eGameState.GAMEOVER, "End", reason), (Master.GameState, MenuMaster.instance.ActiveMenuView.name, Level.ActiveLevel.EndMessage));
		Assert.Equal(reason, ((MenuViewEnd)MenuMaster.instance.ActiveMenuView).debrifing.GetComponent<UILabel>().text);
		Assert.Equal(1f, ch.targets.userRecord);
		Assert.Equal(1f, PlayerPrefs.GetFloat(Sign(ch)));
		Assert.Equal(("0", "-1.00000"), Stat(f => (f["success"], f["value"])));
		if (reason == "challenge_failfor_time")
			Assert.Equal(("00:00", Color.red), (Hud.timeLabel.text, Hud.timeLabel.color));
	}

	// the gates passed as the nose trigger enters them (the first and the expected next count double), the touchdown
	// and the stop: FlyPath and LandingCompetition points; StopHere: the time to a stop inside the zone
	[Theory]
	[InlineData(1, 3)]	// FlyPath ENBO
	[InlineData(4, 0)]	// LandingCompetition LICJ
	[InlineData(6, 0)]	// StopHere LXGB
	public void CourseChallengeCountsTheGatesTheTouchdownAndTheStop(int scenario, int index)
	{
		ChallengerBase ch = Play(scenario, index);
		Aircraft a = Plane;
		Collider nose = a.transform.Find("NoseTrigger").collider;
		FlyPathCollider[] gates = Object.FindObjectsOfType<FlyPathCollider>().OrderBy(g => g.transform.parent.parent.name).ToArray();
		foreach ((int gate, float off) in gates.Length == 0 ? new (int, float)[0] : new[] { (0, 0f), (2, 4f) })
		{
			a.SetPosition(gates[gate].transform.position + Vector3.right * off);
			gates[gate].SendMessage("OnTriggerEnter", nose);
		}
		LevelScene.Run(0.1f);
		Assert.True(gates.Length == 0 || gates[0] == null && gates[1] != null && gates[2] == null);
		Land(ch.airport.Ident);
		float expected = 1020 + 502;
		if (ch.challengerType == ChallengerBase.ChallengerType.StopHere)
		{
			LevelScene.Run(1f);
			Assert.Equal(eGameState.PLAYING, Master.GameState);
			Object.FindObjectOfType<StopZoneDetector>().SendMessage("OnTriggerEnter", nose);
			expected = Time.time + 2f;
		}
		else if (ChallengerController_FlyPath.instance is ChallengerController_LandingCompetition lc)
		{
			LevelScene.Run(0.1f);
			Assert.True(lc.pointForVerticalSpeed > 0 && lc.pointForShorterLand > 0 && lc.pointForFastLand > 0);
			expected = 1020 / 3 + 502 / 3 + lc.pointForHitPoint + lc.pointForVerticalSpeed + lc.pointForShorterLand + lc.pointForFastLand;
		}
		AssertWon(ch, expected, 0.1f);
	}

	// FastLand through its level: the points of the landing (base 10 at level 0 and the time bonus) join the last ten;
	// a timeout scores 0 and shows the ten on the End view
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FastLandLevelAddsTheLandingToTheLastTen(bool landed)
	{
		Fresh();
		for (int i = 1; i <= 10; i++)
			PlayerPrefs.SetInt("LandScore" + i, i);
		PlayerPrefs.SetInt("StatBestScore", 55);
		Level level = LevelScene.Start(PlayBox.GetFastLand(0), controls: true);
		FastLand fastLand = Master.currentPlayBox.fastland;
		FastLandResultManager result;
		LevelScene.Run(6f);
		if (landed)
		{
			Land(fastLand.airport.Ident);
			LevelScene.Until(() => Master.GameState != eGameState.PLAYING, 10f);
			LevelScene.Run(3f);
			Assert.Equal((eGameState.WIN, "Win"), (Master.GameState, MenuMaster.instance.ActiveMenuView.name));
			Assert.Equal((10, (int)((300f - level.LevelTime) / 60f * 10f)), (fastLand.levelPoint, fastLand.timeBonus));
			result = ((MenuViewWin)MenuMaster.instance.ActiveMenuView).fastLandResultManager;
			Assert.Equal(fastLand.formatPoint(fastLand.totalPoint), Text(result.LblTotalPoint));
			Assert.True(fastLand.NewRecord && result.NewRecord.activeSelf);
		}
		else
		{
			level.missionTimer.missionTime = 1f;
			LevelScene.Until(() => Master.GameState != eGameState.PLAYING, 10f);
			LevelScene.Run(3f);
			Assert.Equal((eGameState.GAMEOVER, "End", "fastland_result_timeout"), (Master.GameState, MenuMaster.instance.ActiveMenuView.name, level.EndMessage));
			result = ((MenuViewEnd)MenuMaster.instance.ActiveMenuView).fastLandResultManager;
			Assert.Equal("0 pt", Text(result.LblTotalPoint));
			Assert.False(result.NewRecord.activeSelf);
		}
		Assert.Empty(LevelScene.Errors);
		int[] lastTen = Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("LandScore" + i)).ToArray();
		Assert.Equal(landed ? fastLand.totalPoint : 0, lastTen[9]);
		Assert.Equal(2, lastTen[0]);
		Assert.StartsWith("[7CFC00]10: [b]" + lastTen[9].ToString("#,##0") + "[/b] pts", result.LblReportCol1.text);
		Assert.Equal(landed ? 54 + fastLand.totalPoint : 55, PlayerPrefs.GetInt("StatBestScore"));
	}
}
