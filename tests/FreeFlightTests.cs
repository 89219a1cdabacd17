// Free flight: the world map and the flight plan, the flight simulator level and its steps, navigation, real weather.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FreeFlightTests
{
	// The menu scene's world map: MenuMaster with the "World" view (map camera, two map copies, detail, route, popup)
	// and a "FlightSimulator" view; the map spans 4 x 2.625 units as MapDetail's tiles say.
	class WorldMap
	{
		public MenuMaster menu;
		public MenuViewWorld view;
		public MapManager map;
		public AirportPopUp popup;

		public WorldMap()
		{
			GameObject root = new GameObject("MenuScene");
			root.SetActive(false);
			menu = MenuScene.Child(root, "Menu").AddComponent<MenuMaster>();
			menu.CrossFade = MenuScene.CrossFade(MenuScene.Child(menu.gameObject, "CrossFade"), menu.gameObject);
			menu.NGUICamera = MenuScene.Child(menu.gameObject, "NGUICamera").AddComponent<Camera>();
			view = MenuScene.Child(root, "World").AddComponent<MenuViewWorld>();
			MenuView sim = MenuScene.Child(root, "FlightSimulator").AddComponent<MenuView>();
			menu.Views = new MenuView[] { view, sim };
			view.gameObject.SetActive(false);
			sim.gameObject.SetActive(false);

			MapMoveWorld move = MapCamera<MapMoveWorld>(view.gameObject);
			map = move.GetComponent<MapManager>();
			Camera camera = map.camera;
			camera.orthographicSize = 0.6f;
			MapRoute route = move.gameObject.AddComponent<MapRoute>();
			GameObject map1 = move.Map1;
			move.Map2 = MenuScene.Child(view.gameObject, "Map2");
			move.Map2.transform.localScale = map1.transform.localScale;
			move.NGuiCamera = menu.NGUICamera;
			GameObject detail = MenuScene.Child(map1, "Detail");
			detail.AddComponent<MeshRenderer>();
			move.mapDetail = detail.AddComponent<MapDetail>();
			move.mapDetail.cameraRef = camera;
			move.mapDetail.mapMove = move;
			move.mapDetail.map = map1.transform;
			move.mapDetail.emptyElevationMap = new TextAsset();
			GameObject line = new GameObject("mapline");
			line.AddComponent<MeshRenderer>();
			Resources.Register("Menu/mapline", line);
			GameObject label = new GameObject("AirportLabel");
			Resources.Register("Menu/AirportLabel", label);
			label.AddComponent<PinBase>().Main = MenuScene.Child(label, "Main");
			MapLines lines = MenuScene.Child(map1, "Lines").AddComponent<MapLines>();
			lines.RefCamera = camera;
			route.Map1 = view.Map1 = map1.transform;
			route.mapManager = view.mapManager = map;
			route.lineRendererMap1 = MenuScene.Child(view.gameObject, "Route").AddComponent<RLineRender>();
			route.lineRendererMap1.Normal = Vector3.back;
			view.waypointMap = MenuScene.Child(view.gameObject, "Waypoints").AddComponent<MngWaypointRender>();
			view.confirmButton = MenuScene.Child(view.gameObject, "Confirm");

			GameObject pop = MenuScene.Child(view.gameObject, "AirportPopUp");
			SingleControlManager panel = pop.AddComponent<SingleControlManager>();
			MenuScene.Child(pop, "Background").AddComponent<UISprite>();
			pop.AddComponent<SingleControlManager_Hider>().target = panel;
			view.airportPopup = popup = pop.AddComponent<AirportPopUp>();
			popup.menuViewWorld = view;
			popup.title = MenuScene.Child(pop, "Title").AddComponent<UILabel>();
			popup.description = MenuScene.Child(pop, "Description").AddComponent<UILabel>();
			popup.detail = MenuScene.Child(pop, "Detail").AddComponent<UILabel>();
			popup.pointType = MenuScene.Child(pop, "PointType").AddComponent<UISprite>();
			popup.ButtomAdd = MenuScene.Child(pop, "Add");
			popup.ButtomRemove = MenuScene.Child(pop, "Remove");
			root.SetActive(true);
			EngineLoop.Frame();
		}

		public Camera camera { get { return map.camera; } }

		// where an airport is on the screen, and a tap there (mouse press and release, as MapMove reads it)
		public Vector3 ScreenOf(string ident)
		{
			MngAirport a = MngMain.getAirport(ident);
			return camera.WorldToScreenPoint(map.CalculatePosition(a.Latitude, a.Longitude));
		}

		public void Tap(Vector3 screen)
		{
			Input.mousePosition = screen;
			Input.SetMouseButton(0, true);
			EngineLoop.Frame();
			Input.SetMouseButton(0, false);
			EngineLoop.Step(3f);
		}

		public string[] Shown { get { return map.PinsHolder.Cast<Transform>().Select(t => t.name).ToArray(); } }
		public MapPin Pin(string id) { return map.Pins.Single(p => p.Id == id); }
		public string[] Plan { get { return Master.FlyPlan.Points.Select(p => p.Ident).ToArray(); } }
		public int RouteVertices { get { return map.GetComponent<MapRoute>().lineRendererMap1.vertices.Length; } }
	}

	// the map camera (MapManager, the map's MapMove, MapZoom) over the world map Map1 of parent, at the menu map's scale
	static T MapCamera<T>(GameObject parent) where T : MapMove
	{
		GameObject cam = MenuScene.Child(parent, "MapCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>().orthographic = true;
		MapManager map = cam.AddComponent<MapManager>();
		T move = cam.AddComponent<T>();
		cam.AddComponent<MapZoom>();
		move.Map1 = MenuScene.Child(parent, "Map1");
		move.Map1.transform.localScale = new Vector3(4f, 2.625f, 1f);
		map.PinsHolder = MenuScene.Child(move.Map1, "PinsHolder").transform;
		move.Polar = false;
		move.MapSizePixelsX = move.WorldWidthPixels;
		move.MapSizePixelsY = move.WorldHeightPixels;
		return move;
	}

	static WorldMap OpenMap()
	{
		Support.Fresh();
		WorldMap w = new WorldMap();
		Master.requestAutoSetMap = true;
		w.menu.LoadView("World");
		EngineLoop.Step(2f);
		return w;
	}

	[Fact]
	public void WorldMapOpensOnTheCurrentAirportAndPans()
	{
		WorldMap w = OpenMap();
		MapMove move = w.map.MapMove;
		Assert.Same(w.view, w.menu.ActiveMenuView);
		Assert.Equal(0.2f, w.camera.orthographicSize, 3);
		Assert.Equal(13.09f, move.CurrentPosition.x, 1);
		Assert.Equal(38.18f, move.CurrentPosition.y, 1);
		Assert.False(w.map.FirstMoved);
		// cities within the view have a pin, airports only from zoom 0.04 down; the route's start always
		string[] shown = w.Shown;
		Assert.Contains("CITY__Palermo", shown);
		Assert.Contains("ROUTELICJ", shown);
		Assert.DoesNotContain("CITY__London", shown);
		Assert.DoesNotContain("LICJ", shown);

		// a slow drag to the left, held still before the release, moves the map east by as much
		for (int i = 0; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(600f - 5f * i, 400f);
			Input.SetMouseButton(0, true);
			EngineLoop.Frame();
		}
		EngineLoop.Frame();
		Input.SetMouseButton(0, false);
		EngineLoop.Step(1f);
		Assert.True(w.map.FirstMoved);
		Assert.Equal(13.09f + 50f / 1024f * 4f / 3f / 4f * 2f * 0.2f * 360f, move.CurrentPosition.x, 1);
		// zoomed in, the airports and the relief come out
		w.map.Zoom(43.6f, 7.1f, 0.03f);
		EngineLoop.Step(2f);
		Assert.Contains("LFMN", w.Shown);
		Assert.DoesNotContain("CITY__Palermo", w.Shown);
		Assert.True(((MapMoveWorld)move).mapDetail.renderer.enabled);
		PinBase nice = w.map.PinsHolder.Find("LFMN").GetComponent<PinBase>();
		Assert.Same(w.Pin("LFMN"), nice.MapPin);
		Assert.Equal(360f - 40f, nice.Main.transform.eulerAngles.z, 1);
		// the grid's lines keep a screen width
		Assert.Equal(0.03f / Screen.width, move.Map1.transform.Find("Lines").GetChild(0).localScale.x, 6);
	}

	[Fact]
	public void MapTapsSelectAirportsThatBuildTheFlyPlan()
	{
		WorldMap w = OpenMap();
		Vector3 cannes = w.ScreenOf("LFMD"), nice = w.ScreenOf("LFMN");
		w.Tap(Vector3.Lerp(cannes, nice, 0.3f));
		Assert.Equal("LFMD", w.popup.title.text);
		Assert.Equal("Cannes Mandelieu", w.popup.description.text);
		Assert.Contains("PINSELECTION", w.Shown);
		Assert.True(w.popup.ButtomAdd.activeSelf);
		// the same tap again gives the next pin that overlaps there
		w.Tap(Vector3.Lerp(cannes, nice, 0.3f));
		Assert.Equal("LFMN", w.popup.title.text);

		w.popup.Add();
		Assert.Equal(new[] { "LICJ", "LFMN" }, w.Plan);
		Assert.Equal("fp_land", w.popup.pointType.spriteName);
		Assert.Equal(MapPin.ForceType.ForceHide, w.Pin("LFMN").Force);
		Assert.Equal("RoutePointEnd", w.Pin("ROUTELFMN").ResourceName);
		Assert.Equal(3 * 4, w.RouteVertices);
		Assert.True(w.view.confirmButton.activeSelf);
		w.Tap(cannes);
		w.popup.Add();
		Assert.Equal(new[] { "LICJ", "LFMN", "LFMD" }, w.Plan);
		Assert.Equal("RoutePointMiddle", w.Pin("ROUTELFMN").ResourceName);
		Assert.Equal(3 * 2 * 4, w.RouteVertices);
		w.popup.Remove();
		Assert.Equal(new[] { "LICJ", "LFMN" }, w.Plan);
		Assert.DoesNotContain(w.map.Pins, p => p.Id == "ROUTELFMD");
		Assert.Equal(MapPin.ForceType.DontMatchColliding, w.Pin("LFMD").Force);
		Assert.Equal(3 * 4, w.RouteVertices);

		// confirm saves the plan and goes back to the flight simulator; reset empties it, home loads it back
		w.view.Confirm();
		EngineLoop.Step(2f);
		Assert.Equal("LICJ", Master.CurrentAirport);
		Assert.Equal("FlightSimulator", w.menu.ActiveMenuView.name);
		w.menu.LoadView("World");
		EngineLoop.Step(2f);
		w.view.Reset();
		Assert.Empty(w.Plan);
		Assert.Equal(0, w.RouteVertices);
		Assert.False(w.view.confirmButton.activeSelf);
		w.view.Home();
		EngineLoop.Step(2f);
		Assert.Equal(new[] { "LICJ", "LFMN" }, w.Plan);
		Assert.Equal("FlightSimulator", w.menu.ActiveMenuView.name);
	}

	// a flight simulator level from the plan LICJ, then the given points, as the menu starts it
	static Level StartFlight(FlightSimulator.FlightSimulatorType type, params RoutePoint[] points)
	{
		Support.Fresh();
		Master.FlyPlan.Points.AddRange(points);
		return LevelScene.Start(PlayBox.GetFlightSimulator(type, false));
	}

	static RoutePoint Point(string ident) { return new RoutePoint(MngMain.getAirport(ident)); }

	// a navaid of the route: the plan can hold points that are not airports
	static RoutePoint Waypoint(string ident, float latitude, float longitude)
	{
		RoutePoint p = Point("LICJ");
		p.Ident = p.uid = ident;
		p.Latitude = latitude;
		p.Longitude = longitude;
		p.routepointType = RoutePointType.Waypoint;
		return p;
	}

	static Transform Ils { get { return UnityEngine.Object.FindObjectOfType<NavigationManager>().transform; } }
	static NavigationManager.NavigationState Mission { get { return StateManager.ActiveStateManager.MissionNavigationState; } }

	// failures come at random in flight at the chosen probability (0.01% a step per level), none at 0 or on the ground
	[Fact]
	public void RandomFailuresComeByTheChosenProbability()
	{
		Level l = StartFlight(FlightSimulator.FlightSimulatorType.Land);
		int failures = 0;
		Application.LogCallback count = (text, stack, type) => { if (text.StartsWith("Damage:")) failures++; };
		Application.logMessageReceived += count;
		try
		{
			foreach (int probability in new[] { 0, 3 })
			{
				Master.FlightSimulatorFailureProbability = probability;
				for (int i = 0; i < 50000; i++)
					l.ActiveAircraft.damageManager.DamagePool();
				Assert.True(probability == 0 ? failures == 0 : failures > 0);
			}
			l.ActiveAircraft.Stato = eAereoState.ATERRA;
			failures = 0;
			for (int i = 0; i < 50000; i++)
				l.ActiveAircraft.damageManager.DamagePool();
			Assert.Equal(0, failures);
		}
		finally
		{
			Application.logMessageReceived -= count;
		}
	}

	[Theory]
	[InlineData(FlightSimulator.FlightSimulatorType.TakeOff, "LICJ", 0f, 15f)]
	[InlineData(FlightSimulator.FlightSimulatorType.Land, "LFMN", 9000f, 13200f)]
	[InlineData(FlightSimulator.FlightSimulatorType.FastLand, "LFMN", 4900f, 5100f)]
	public void FlightSimulatorStartsWhereItsTypeSays(FlightSimulator.FlightSimulatorType type, string airport, float min, float max)
	{
		Level l = StartFlight(type, Point("LFMN"));
		Aircraft a = l.ActiveAircraft;
		bool fly = type != FlightSimulator.FlightSimulatorType.TakeOff;
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Assert.Equal(airport, Master.currentPlayBox.flightSimulator.airport.Ident);
		Assert.Equal(airport, MngMain.GetNearestAirport(RNavigator.ActiveNavigator.CurrentLatitude, RNavigator.ActiveNavigator.CurrentLongitude).Ident);
		// take-off on the ground at a runway's end (the height comes from a ray the stand-in doesn't hit), landings in flight out of one
		float d = GameObject.Find(airport).GetComponentsInChildren<Transform>().Where(t => t.name.EndsWith("_ident"))
			.Min(t => fly ? Vector3.Distance(a.transform.position, t.position) : Vector2.Distance(new Vector2(a.transform.position.x, a.transform.position.z), new Vector2(t.position.x, t.position.z)));
		Assert.InRange(d, min, max);
		Assert.Equal(fly ? 125f : 0f, a.Velocita, 0);
		Assert.Equal(fly ? eGearState.UP : eGearState.DOWN, a.LandingGearState);
		Assert.Equal(fly ? Engine.EngineState.Started : Engine.EngineState.Off, a.goEngineManager[0].state);
		Assert.Equal("LFMN", NavigationManager.MissionTarget.Ident);
		Assert.Empty(LevelScene.Errors);
	}

	[Fact]
	public void FlightStepFollowsThePlanByWaypointsAndLandings()
	{
		// PAL is 2.5 km from the runway, NORTH 19 km
		Level l = StartFlight(FlightSimulator.FlightSimulatorType.TakeOff, Waypoint("PAL", 38.1531f, 13.1006f), Waypoint("NORTH", 38.35f, 13.091f), Point("LICJ"));
		Aircraft a = l.ActiveAircraft;
		LevelScene.OnRunway("LICJ");
		LevelScene.Run(1f);
		Assert.Equal("NORTH", NavigationManager.MissionTarget.Ident);
		Assert.InRange(Mission.distance, 18000f, 21000f);
		Assert.Equal(eAereoState.ATTERRATOBASE, a.Stato);

		a.SetPosition(RNavigator.ActiveNavigator.WorldPositionFromCoords(38.33f, 13.091f) + Vector3.up * 500f);
		a.Velocita = 100f;
		LevelScene.Run(0.5f);
		Assert.Equal("LICJ", NavigationManager.MissionTarget.Ident);
		Assert.NotNull(l.CurrentStep);
		// landed at the last point: the plan is done and the flight won
		LevelScene.OnRunway("LICJ");
		LevelScene.Run(6f);
		Assert.Null(l.CurrentStep);
		Assert.Equal(eGameState.WIN, Master.GameState);
	}

	// the map panel of a level: MapInGame with its map camera (MapManager, MapMove, MapZoom) and the aircraft's pin, known
	// to the InGame view that the map's taps reach
	static MapInGame InGameMap()
	{
		GameObject root = new GameObject("MapPanel");
		root.SetActive(false);
		MapInGame m = root.AddComponent<MapInGame>();
		m.mapManager = MapCamera<MapMove>(root).GetComponent<MapManager>();
		PinAircraft pin = m.pinAircraft = MenuScene.Child(root, "PinAircraft").AddComponent<PinAircraft>();
		pin.Main = MenuScene.Child(pin.gameObject, "Main");
		pin.aircraft = new[] { MenuScene.Child(pin.gameObject, "Aircraft").transform };
		pin.compass = MenuScene.Child(pin.gameObject, "Compass").transform;
		pin.compassText = MenuScene.Child(pin.gameObject, "CompassText").AddComponent<TextMesh>();
		pin.targetHeading = MenuScene.Child(pin.gameObject, "TargetHeading").transform;
		pin.targetHeadingText = MenuScene.Child(pin.gameObject, "TargetHeadingText").AddComponent<TextMesh>();
		pin.targetLine = MenuScene.Child(pin.gameObject, "TargetLine").AddComponent<MeshRenderer>();
		pin.targetLine.material = new Material((Shader)null);
		((MenuViewInGame)MenuMaster.instance.GetView("InGame")).mapInGame = m;
		root.SetActive(true);
		return m;
	}

	[Fact]
	public void NavigationGivesDistanceAndBearingAndTheMapPicksTheCustomTarget()
	{
		StartFlight(FlightSimulator.FlightSimulatorType.TakeOff, Point("LIRF"));
		LevelScene.OnRunway("LICJ");
		MapInGame m = InGameMap();
		LevelScene.Run(1f);
		StateManager sm = StateManager.ActiveStateManager;
		// no runway of LIRF in the world around: great-circle distance (m) and initial bearing from LICJ
		Assert.Equal("LIRF", sm.CurrentNavigationState.targetIdent);
		Assert.False(sm.CurrentNavigationState.isILSAvailable);
		Assert.InRange(sm.CurrentNavigationState.distance, 407000f, 412000f);
		Assert.InRange(sm.CurrentNavigationState.targetHeading, -10.5f, -9.5f);
		Assert.Equal("LICJ", NavigationManager.CustomTarget.Ident);

		// the map follows the aircraft; a tap on an airport makes it the custom target, which the switch brings up
		Vector2 here = new Vector2(RNavigator.ActiveNavigator.CurrentLongitude, RNavigator.ActiveNavigator.CurrentLatitude);
		Assert.True(Vector2.Distance(here, m.mapManager.MapMove.CurrentPosition) < 0.01f);
		Assert.True(Vector3.Distance(m.mapManager.CalculatePosition(here.y, here.x), m.pinAircraft.transform.position) < 0.001f);
		MngAirport nice = MngMain.getAirport("LFMN");
		Input.mousePosition = m.mapManager.camera.WorldToScreenPoint(m.mapManager.CalculatePosition(nice.Latitude, nice.Longitude));
		Input.SetMouseButton(0, true);
		LevelScene.Run(0.1f);
		Input.SetMouseButton(0, false);
		LevelScene.Run(0.5f);
		Assert.Equal("LFMN", NavigationManager.CustomTarget.Ident);
		Assert.Equal("LIRF", sm.CurrentNavigationState.targetIdent);
		Assert.False(NavigationManager.SwitchMissionCustom());
		Assert.Equal("LFMN", sm.CurrentNavigationState.targetIdent);
		Assert.InRange(sm.CurrentNavigationState.distance, 781000f, 786000f);
		Assert.InRange(sm.CurrentNavigationState.targetHeading, -37.6f, -36.6f);
		Assert.Empty(LevelScene.Errors);
	}

	[Fact]
	public void IlsGuidesTheApproachAndFollowsTheRunwayChange()
	{
		Aircraft a = StartFlight(FlightSimulator.FlightSimulatorType.FastLand, Point("LFMN")).ActiveAircraft;
		Transform ils = Ils;
		ils.camera.farClipPlane = 15000f;
		// 4 km out on the approach, heading for the runway: in range, aligned, no deviation
		a.SetPosition(ils.position + ils.forward * 4000f);
		a.transform.rotation = Quaternion.LookRotation(-ils.forward);
		LevelScene.Run(0.02f);
		NavigationManager.NavigationState s = Mission;
		Assert.True(s.isILSAvailable && s.isInRange && s.isTo && s.isAlignedForLanding);
		Assert.Equal("LFMN", s.targetIdent);
		Assert.StartsWith("Runway ", s.targetFullDescription);
		Assert.InRange(Mathf.Abs(s.vAngle) + Mathf.Abs(s.hAngle), 0f, 0.02f);
		Assert.Equal(s.targetIdent, StateManager.ActiveStateManager.CurrentNavigationState.targetIdent);
		// 300 m to the right of the axis the localizer shows it; turned away from the runway it is no longer aligned
		a.SetPosition(ils.position + ils.forward * 4000f + ils.right * 300f);
		a.transform.rotation = Quaternion.LookRotation(ils.forward);
		LevelScene.Run(0.02f);
		Assert.InRange(Mission.vAngle, 0.05f, 0.2f);
		Assert.False(Mission.isAlignedForLanding);

		// the other end of the runway
		Vector3 before = ils.position;
		NavigationManager.ChangeRunwayToCurrentTarget();
		LevelScene.Run(0.02f);
		Assert.InRange(Vector3.Distance(before, ils.position), 1000f, 5000f);
		Assert.NotEqual(s.targetFullDescription, Mission.targetFullDescription);
		Assert.Empty(LevelScene.Errors);
	}

	// a reversed start faces runway end 1: the flight step targets the same airport and keeps that runway's ILS
	[Fact]
	public void ReversedFastLandIsGuidedToTheRunwayItFaces()
	{
		Support.Fresh();
		Master.FlyPlan.Points.Add(Point("LFMN"));
		PlayBox box = PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.FastLand, true);
		box.flightSimulator.scenario.reverse = true;
		Aircraft a = LevelScene.Start(box).ActiveAircraft;
		Ils.camera.farClipPlane = 15000f;
		LevelScene.Run(0.02f);
		Assert.True(Mission.isILSAvailable && Mission.isInRange && Mission.isTo);
		Assert.InRange(Vector3.Distance(a.transform.position, Ils.position), 4900f, 5100f);
	}

	// real weather: the level takes the Meteo line of the airport nearest to its start, or a stormy default without one
	[Theory]
	[InlineData("LFMN;290.1;12.7;200;60;501", 12f, 0.6f * 0.3f + 0.6f, "Rain")]
	[InlineData("LICJ;295.4;5.1;270;20;501", 4f, 0.8f / 100f * 0.3f + 0.7f, "Storm")]
	public void RealWeatherComesFromTheNearestAirportsMeteo(string line, float wind, float clouds, string effect)
	{
		Support.Fresh();
		PlayerPrefs.SetString("weatherengine", "real");
		PlayerPrefs.SetString("Meteo", "ident;temp;wind;dir;clouds;code\n" + line + "\n");
		Master.FlyPlan.AddTarget(MngMain.getAirport("LFMN"));
		Level l = LevelScene.Start(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.FastLand, false));
		Assert.Equal("OVERCAST", WeatherSet.ActiveWeatherSet.Name);
		Assert.Equal(wind, WeatherSet.ActiveWeatherSet.Wind);
		Assert.Equal(wind, l.ActiveAircraft.wind.magnitude, 3);
		Assert.Equal(clouds, l.SettingsClouds, 4);
		Assert.True(WeatherSet.ActiveWeatherSet.Rain);
		Assert.NotNull(GameObject.Find(effect + "(Clone)"));
		Assert.Equal(ChallengerWeatherCondition.WeatherState.RAIN, Master.currentPlayBox.flightSimulator.weatherCondition.weatherState);
	}

	// the turbulence map of a level with a weather template (mission 5: template 1, at EGBB): the template's alpha in
	// bands across x, 256 px over 33336 units around the weather reference runway
	[Fact]
	public void TurbulenceRiskFollowsTheWeatherTemplateUnderTheAircraft()
	{
		Support.Fresh();
		Texture2D template = new Texture2D(256, 256);
		template.SetPixels(Enumerable.Range(0, 256 * 256).Select(i => new Color(1f, 1f, 1f, (i % 256) / 51 * 0.2f + 0.1f)).ToArray());
		Resources.Register("WeatherTemplate/WeatherTemplate01", template);
		Aircraft a = LevelScene.Start(PlayBox.GetMission(0, 5)).ActiveAircraft;
		Transform reference = NavigationManager.WeatherCenterReference;
		Assert.Equal("EGBB", MngMain.GetNearestAirport(RNavigator.ActiveNavigator.CurrentLatitude, RNavigator.ActiveNavigator.CurrentLongitude).Ident);
		float[] risks = { 0f, 0.02f, 0.4f, 0.6f, 0.8f, 0f };
		for (int band = 0; band < risks.Length; band++)
		{
			a.SetPosition(reference.TransformPoint(new Vector3((band * 51 + 25 - 128) * 33336f / 256f, 0f, 0f)));
			LevelScene.Run(0.3f);
			Assert.Equal(risks[band], a.weatherManager.targetRisk);
		}
	}
}
