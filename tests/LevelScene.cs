// Test support: the scene of a level, built from the game's real classes, and the frames that fly it.
// Use: Support.Fresh(); PlayBox box = PlayBox.GetMission(0, 0); Level l = LevelScene.Start(box); LevelScene.Run(5f);
// - Start(box, aircraft[, inspector: sets the level prefab's fields]) resets the game's statics, builds what the level looks up by name (LevelCache with
//   Shadow<M> (ShadowFollow)/Cockpit<M>, GUI with GUI_Alarm_Manager and AudioRadio, MainCamera, CameraGroup, CockpitCamera,
//   innercockpitcamera, Terrains with RNavigator and its 9 TerrainParts, Waypoints, Airs, MenuMaster with the views
//   InGame/Start/Pause/Win/End/Map/Replay, GameGlobal through GameGlobalInstantiator), registers the prefabs the game
//   loads by path (Levels/<level>, Aircrafts/<R340|RU145|RN123>/Aircraft, WeatherSets/*, Scene/NavigationManager[Tutorial],
//   Aircrafts/Shared/BlobShadowHD, GameGlobal), creates "Manager" last (it instantiates the level) and runs the first frame: the level is PLAYING.
// - Run(seconds) runs frames. Errors holds the errors and exceptions the game logged since Start.
// - The world builds its airports from the details data: Elements/Airports/airport (AntiZFighting, named by the ident)
//   and Elements/Runways/runway0..9|runwayTemp are registered here: a "runway" surface collider, an "over_runway"
//   zone trigger, platform, taxiroad, TakeoffTag, le_ident/he_ident (ILS anchors).
// - OnRunway(ident): the aircraft at rest at the TakeoffTag of that airport. Ground(y, name): a flat ground collider.
// - A Contatti component plays the physics engine's part for the aircraft each fixed step: wheels at or below the
//   ground collider under the aircraft get it as WheelCollider ground hit (Wheel.Update -> Aircraft.Atterraggio) and
//   hold the aircraft up; a fuselage at the ground with no wheel under it meets it (Collisione.OnTriggerEnter); the
//   aircraft's Collisione enters and leaves the "over_*" zones as the aircraft moves over them.
// - Physics.Raycast finds nothing: ground starts of a level (setChallengerPosition, setOverTakeoffTag) stay high.
// - Start(..., controls: true) also registers the six control panels, with their KeyBinders, and the tutorials (Controls());
//   SwitchR/SwitchL choose panels through GUI_PanelManager. Without them the aircraft's inputs are only what a test writes.
// Extend by small additions: control panels (Prefab("Aircrafts/Shared/Controls_Panel<i>", ...)), terrain data.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// a class of tests of levels: after each test, the game logged no error or exception (thrown in its frames, they show
// nowhere else)
public abstract class LevelTests : IDisposable
{
	/// <summary>
	/// xUnit calls Dispose after each test, so every test in a derived class ends with this check.
	/// Each logged entry is cut to its first 200 characters (a 1000-character exception text shows
	/// only its start), and comparing against an empty array makes a failure print the remaining
	/// entries.
	/// </summary>
	public void Dispose() { Assert.Equal(new string[0], LevelScene.Errors.ConvertAll(e => e.Substring(0, Math.Min(200, e.Length))).ToArray()); }
}

public static class LevelScene
{
	/// <summary>
	/// Filled by the handler that the static constructor subscribes, and emptied at the start of
	/// each Start call, so it holds only what was logged since the last Start.
	/// </summary>
	public static readonly List<string> Errors = new List<string>();
	/// <summary>
	/// The order here is the order of MenuMaster.Views. BuildMenu looks up a class named "MenuView"
	/// plus each entry and falls back to MenuView itself when none exists.
	/// </summary>
	public static readonly string[] Views = { "InGame", "Start", "Pause", "Win", "End", "Map", "Replay" };

	static LevelScene()
	{
		// The static constructor runs once, so the handler is subscribed once. Only Error and
		// Exception entries are kept; warnings, asserts and plain logs are dropped.
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error || type == LogType.Exception) Errors.Add(text); };
	}

	/// <summary>
	/// box.SelectedLevelName must name both a registered path under Levels/ and a class in Level's
	/// assembly, because the level component's type is looked up by that same string. Every prefab
	/// is registered before "Manager" is built, since that object's Awake instantiates the level.
	/// </summary>
	public static Level Start(PlayBox box, string aircraft = "R340", Action<Level> inspector = null, bool controls = false)
	{
		// Cleared first, so errors from earlier tests or earlier Start calls never count against
		// this one.
		Errors.Clear();
		Master.currentPlayBox = box;
		Master.Aircraft = aircraft;
		Master.GameState = eGameState.INTRO;
		Master.Paused = Master.Replay = Master.RemoteControlled = false;
		Master.CameraView = 0;
		Level.ActiveLevel = null;
		// The flag is private and static, so it can only be reset through reflection; without this
		// reset the value left by an earlier test carries over.
		typeof(GameGlobalInstantiator).GetField("alreadyInstantiate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

		// All three aircraft prefabs are registered whatever aircraft is chosen, so a level that
		// loads another model still finds one.
		foreach (string m in new[] { "R340", "RU145", "RN123" })
			BuildAircraft(m);
		if (controls)
			Controls();
		Prefab("Aircrafts/Shared/BlobShadowHD", typeof(CharacterShadow));
		foreach (string w in new[] { "DAY", "DAWN", "NIGHT", "OVERCAST" })
			Prefab("WeatherSets/" + w, typeof(WeatherSet)).GetComponent<WeatherSet>().OceanMaterial = new Material((Shader)null);
		foreach (string n in new[] { "Scene/NavigationManager", "Scene/NavigationManagerTutorial" })
			Go("ILS", Prefab(n, typeof(Camera)).transform).transform.parent.gameObject.AddComponent<NavigationManager>();
		Level level = (Level)Prefab("Levels/" + box.SelectedLevelName).AddComponent(typeof(Level).Assembly.GetType(box.SelectedLevelName));
		level.WeatherSets = new[] { "DAY", "DAWN", "NIGHT", "OVERCAST" };
		if (inspector != null)
			inspector(level);	// the values the level prefab sets in the inspector
		// Music gets 8 mono clips of 44100 samples at 44100 Hz, each one second long. loopClip has
		// the same length and stays all false.
		GameObject global = Prefab("GameGlobal", typeof(AudioSource));
		BackgroundMusicManager music = global.AddComponent<BackgroundMusicManager>();
		music.audioClips = new AudioClip[8];
		for (int i = 0; i < 8; i++)
			music.audioClips[i] = AudioClip.Create("music" + i, 44100, 1, 44100, false, false);
		music.loopClip = new bool[8];
		global.AddComponent<InputManager>();
		global.AddComponent<StateManager>();

		// Contatti exists before any level. Its FixedUpdate returns at once while
		// Level.ActiveLevel is null.
		Go("Contatti", null, typeof(Contatti));
		Go("GameGlobalInstantiator", null, typeof(GameGlobalInstantiator));
		BuildScene();
		// This single frame runs the wake-up of everything built above. The return value is
		// whatever Level.ActiveLevel holds after it.
		EngineLoop.Frame();
		return Level.ActiveLevel;
	}

	public static void Run(float seconds)
	{
		EngineLoop.Step(seconds);
	}

	// runs frames until the condition holds (at most max seconds)
	public static bool Until(Func<bool> condition, float max = 60f)
	{
		// Time is counted in FrameTime steps and the condition is tested before each frame. With
		// max 1 and a FrameTime of 0.25, at most four frames run. The final call re-tests the
		// condition, so false means max ran out.
		for (float t = 0f; t < max && !condition(); t += EngineLoop.FrameTime)
			EngineLoop.Frame();
		return condition();
	}

	// every engine of the active aircraft switched on and running
	public static void EnginesRunning()
	{
		Aircraft a = Level.ActiveLevel.ActiveAircraft;
		// Each engine index gets both the input switch and a forced Started state, so the engine
		// array length decides how many pairs are set.
		for (int i = 0; i < a.goEngineManager.engines.Length; i++)
		{
			InputManager.ActiveInputManager.setEngineSwitch(i, true);
			a.goEngineManager[i].initFromState(Engine.EngineState.Started);
		}
	}

	// a flat ground (collider named "runway", or e.g. "terrain") whose top is at height y
	public static BoxCollider Ground(float y, string name = "runway")
	{
		// The box is 1 thick and its center is placed 0.5 below y, which puts its top face at y:
		// for y = 10 the center is at 9.5 and the top at 10. A name starting with "over_" would
		// make it a trigger zone instead of ground.
		BoxCollider ground = Box(name, null, new Vector3(20000f, 1f, 20000f), Vector3.zero);
		ground.transform.position = Vector3.up * (y - 0.5f);
		return ground;
	}

	// the aircraft at rest on the first runway of that airport, at its TakeoffTag (placed again once the camera has
	// followed it: AntiZFighting lifts the runway by the camera's distance)
	public static void OnRunway(string ident)
	{
		Aircraft a = Level.ActiveLevel.ActiveAircraft;
		Transform tag = Level.ActiveLevel.getTakeOffTag(ident).transform;
		// Two passes: the aircraft is placed, 0.5 s runs so the camera follows, then it is placed
		// again with the same rotation and height. No time runs after the second placement.
		for (int i = 0; i < 2; i++)
		{
			a.transform.rotation = tag.rotation;
			// The 0.01 keeps the lowest wheel's bottom just above the tag. With the wheels built
			// here (y -3, radius 0.6), RestHeight is 3.6, so the center sits 3.61 above the tag.
			a.SetPosition(tag.position + Vector3.up * (RestHeight(a) + 0.01f));
			// Zeroing both velocities removes any motion gathered during the half second, so each
			// pass starts at rest.
			a.rigidbody.velocity = a.rigidbody.angularVelocity = Vector3.zero;
			Level.ActiveLevel.CameraGroup.transform.position = a.transform.position;
			if (i == 0)
				Run(0.5f);
		}
	}

	// altezza del centro dell'aereo sopra la ruota più bassa
	public static float RestHeight(Aircraft a)
	{
		// Starting at 0 means an aircraft without wheels, or with every wheel above its center,
		// gets 0. The offsets are measured in world y, so they depend on the aircraft's current
		// rotation. An upright aircraft with a wheel at local y -3 and radius 0.6 gives 3.6.
		float h = 0f;
		foreach (WheelCollider w in a.GetComponentsInChildren<WheelCollider>())
			h = Mathf.Max(h, a.transform.position.y - w.transform.position.y + w.radius);
		return h;
	}

	// a prefab that the game loads by path: an asset, so its components wake in the copies only
	public static GameObject Prefab(string path, params Type[] components)
	{
		// The object is named after the last path segment ("Aircrafts/R340/Aircraft" gives
		// "Aircraft"). For a path without '/', LastIndexOf returns -1 and the whole path is kept,
		// as for "GameGlobal".
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Resources.Register(path, go);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static GameObject Go(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the child's local position at zero under the parent rather than
		// keeping its world position.
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static T Add<T>(string name, Transform parent, params Type[] before) where T : Component
	{
		// The types in `before` are added first and T last, so T finds them already present when
		// it is added.
		return (T)Go(name, parent, before).AddComponent(typeof(T));
	}

	static BoxCollider Box(string name, Transform parent, Vector3 size, Vector3 center)
	{
		BoxCollider box = Add<BoxCollider>(name, parent);
		box.size = size;
		box.center = center;
		// Triggers are decided only by the "over_" prefix. Contatti relies on the same prefix to
		// tell zones from ground.
		box.isTrigger = name.StartsWith("over_");
		return box;
	}

	static GameObject[] Gos(Transform parent, params string[] names)
	{
		return Array.ConvertAll(names, n => Go(n, parent));
	}

	// fills the named public fields of c with new children holding the field's type
	public static void Fill(Component c, params string[] fields)
	{
		foreach (string f in fields)
		{
			// GetField without flags finds only public fields; a name that is not one returns
			// null, and SetValue then throws. A GameObject field gets the child itself, and any
			// other field gets a new component of the field's type on the child.
			FieldInfo field = c.GetType().GetField(f);
			GameObject child = Go(f, c.transform);
			field.SetValue(c, field.FieldType == typeof(GameObject) ? child : child.AddComponent(field.FieldType));
		}
	}

	static void BuildScene()
	{
		// Each model gets an inactive shadow (with a second projector under LowShadow) and a
		// cockpit with an animated model. Every cached object is left inactive.
		LevelCache cache = Add<LevelCache>("LevelCache", null);
		List<GameObject> cached = new List<GameObject>();
		foreach (string m in new[] { "R340", "RU145", "RN123" })
		{
			GameObject shadow = Go("Shadow" + m, cache.transform);
			// The shadow is deactivated before its components are added, so their Awake is held
			// back while it stays inactive.
			shadow.SetActive(false);
			shadow.AddComponent<Projector>();
			shadow.AddComponent<ShadowFollow>().LowShadowProjector = Go("LowShadow", shadow.transform, typeof(Projector)).GetComponent<Projector>();
			cached.Add(shadow);
			GameObject cockpit = Go("Cockpit" + m, cache.transform);
			cockpit.AddComponent<CockpitModelReference>().animatedModel = Go("Model", cockpit.transform, typeof(Animation));
			cached.Add(cockpit);
		}
		cache.cachedObjects = cached.ToArray();
		cached.ForEach(o => o.SetActive(false));

		// AudioRadio's AudioSource is added before AudioRadio itself, so the source is present
		// when the script is added.
		GameObject gui = Go("GUI", null, typeof(GUI_Alarm_Manager));
		Go("AudioRadio", gui.transform, typeof(AudioSource), typeof(AudioRadio));
		GameObject group = Go("CameraGroup", null);
		group.SetActive(false);
		Go("MainCamera", group.transform, typeof(Camera));	// first child: the camera CameraSmooth pans around the aircraft
		GameObject cockpitCamera = Go("CockpitCamera", group.transform, typeof(Camera));
		Go("innercockpitcamera", cockpitCamera.transform, typeof(Camera), typeof(CameraCockpitTouch));
		foreach (Type t in new[] { typeof(CameraSmooth), typeof(CameraTouch), typeof(RotateAR2), typeof(CameraGroupReplayController) })
			group.AddComponent(t);
		// RotateAR2 is disabled before activation, so it gets no OnEnable or Update once the group
		// becomes active.
		group.GetComponent<RotateAR2>().enabled = false;
		group.SetActive(true);
		BuildTerrains();
		BuildMenu();

		GameObject controls = Go("AirplaneControls", null);
		// Both switches get the same sprite tree; only panelGroup differs, 0 for SwitchR and 3 for
		// SwitchL.
		foreach (string side in new[] { "SwitchR", "SwitchL" })
		{
			GameObject s = Go(side, controls.transform);
			Go("LedOn", Go("Background", s.transform, typeof(UISprite)).transform, typeof(UISprite));
			foreach (string w in new[] { "Panel", "finger", "Label0", "Label1", "Label2", "Led0", "Led1", "Led2", "Tut0", "Tut1", "Tut2" })
				Go(w, s.transform, typeof(UISprite));
			s.AddComponent<SingleControlManager_Selector>();
			s.AddComponent<GUI_PanelManager>().panelGroup = side == "SwitchL" ? 3 : 0;
		}
		MissionTimer timer = Add<MissionTimer>("MissionTimer", controls.transform, typeof(UILabel), typeof(AudioSource));
		// The UILabel is added by Add before MissionTimer, so GetComponent finds it. The timer
		// object is then left inactive.
		timer.timeLabel = timer.GetComponent<UILabel>();
		timer.gameObject.SetActive(false);
		// Manager stays inactive while its fields are filled, so its Awake sees AirplaneControls,
		// GUIMessage and guiChallenger already set.
		GameObject manager = new GameObject("Manager");
		manager.SetActive(false);
		Manager mg = manager.AddComponent<Manager>();
		mg.AirplaneControls = controls;
		mg.GUIMessage = Add<GUIMessage>("GUIMessage", manager.transform, typeof(AudioSource));
		Fill(mg.GUIMessage, "Label", "Expression");
		mg.GUIMessage.gameObject.SetActive(false);
		mg.guiChallenger = Add<GUI_Challenger>("GUIChallenger", manager.transform, typeof(AudioSource));
		Fill(mg.guiChallenger, "timeLabel", "capSprite", "targetValue", "currentValue", "addValue");
		mg.guiChallenger.timeLabel.gameObject.AddComponent<AudioSource>();	// the last ten seconds' ticks
		manager.SetActive(true);	// Manager.Awake instantiates the level
	}

	static void BuildMenu()
	{
		GameObject menu = new GameObject("Menu");
		menu.SetActive(false);
		menu.AddComponent<UIRoot>();
		MenuMaster master = menu.AddComponent<MenuMaster>();
		master.CrossFade = MenuScene.CrossFade(Go("CrossFade", menu.transform), menu);
		master.Views = new MenuView[Views.Length];
		for (int i = 0; i < Views.Length; i++)
		{
			Type type = typeof(MenuView).Assembly.GetType("MenuView" + Views[i]) ?? typeof(MenuView);
			MenuView view = (MenuView)Go(Views[i], menu.transform).AddComponent(type);
			view.gameObject.SetActive(false);
			master.Views[i] = view;
		}
		// GetView is looked up by name, so these casts depend on the MenuViewInGame, MenuViewEnd
		// and MenuViewWin classes having been found for those names above.
		MenuViewInGame ingame = (MenuViewInGame)master.GetView("InGame");
		Fill(ingame, "SkipButton");
		Gos(ingame.transform, "View", "Pause", "Alarm");
		Fill(master.GetView("End"), "title", "debrifing", "resultTitle", "MissionChallengResultBox", "fastLandResultManager");
		// The End view's fastLandResultManager is itself a child made by Fill, so its own fields
		// are filled in a second pass.
		Fill(((MenuViewEnd)master.GetView("End")).fastLandResultManager, "LblReportCol1", "LblReportCol2", "LblBestPoint", "LblLevelPoint", "LblTimeBonus", "LblTotalPoint", "NewRecord");
		Fill(master.GetView("Replay"), "CameraTitle", "ThumbReplay", "BtnRecStart", "BtnRecStop");
		MenuViewWin win = (MenuViewWin)master.GetView("Win");
		Fill(win, "nextButton", "MissionResult", "ChallengeResult", "FastLandResult", "menuMissionMapManager", "menuFastLandMapManager", "missionWeatherManager", "fastlandWeatherManager",
			"challengerResultManager", "challengerTitle", "challengerResultDesc", "challengerResult", "totalStars", "missionTitle", "fastLandResultManager");
		// Both map managers and both weather managers were created by the Fill of the Win view
		// just above, so they exist here.
		foreach (MenuMapManager map in new[] { win.menuMissionMapManager, win.menuFastLandMapManager })
			Fill(map, "pin", "texture", "airportTitle");
		foreach (MenuWeatherManager w in new[] { win.missionWeatherManager, win.fastlandWeatherManager })
			Fill(w, "SprMeteo", "LblMeteo");
		Fill(win.challengerResultManager, "goldLabel", "silverLabel", "bronzeLabel", "currentRecordLabel", "lastRecordLabel", "goldCheck", "silverCheck", "BronzeCheck", "message");
		Fill(win.fastLandResultManager, "LblReportCol1", "LblReportCol2", "LblBestPoint", "LblLevelPoint", "LblTimeBonus", "LblTotalPoint", "NewRecord");
		menu.SetActive(true);
	}

	static void BuildTerrains()
	{
		Prefab("Elements/Airports/airport", typeof(AntiZFighting));
		// The runway lengths run from 500 to 5000 in steps of 500 (runway0 is 500 m, runway9 is
		// 5000 m); runwayTemp is 1500.
		for (int n = 0; n <= 9; n++)
			Runway("runway" + n, 500f + 500f * n);
		Runway("runwayTemp", 1500f);
		Go("Waypoints", null);
		Go("Airs", null);
		GameObject terrains = Go("Terrains", null);
		RNavigator nav = terrains.AddComponent<RNavigator>();
		// The 65 by 65 texture matches the 65 heightmap resolution given to each part's
		// TerrainData below.
		nav.ext = new Texture2D(65, 65);
		// The public fields Terrain1 to Terrain9 are set by name through reflection, so the loop
		// bounds must match those field names.
		for (int i = 1; i <= 9; i++)
		{
			GameObject part = Go("Terrain" + i, terrains.transform);
			GameObject sd = Go("TerrainSD", part.transform);
			TerrainData data = new TerrainData();
			data.heightmapResolution = 65;
			data.alphamapResolution = 64;
			sd.AddComponent<Terrain>().terrainData = data;
			TerrainPart tp = part.AddComponent<TerrainPart>();
			tp.PartGOSD = sd;
			tp.CloudsTransform = Go("Clouds", part.transform).transform;
			tp.Elements = Go("Elements", part.transform).transform;
			typeof(RNavigator).GetField("Terrain" + i).SetValue(nav, tp);
		}
		GameObject ocean = Go("Ocean", terrains.transform, typeof(MeshRenderer));
		ocean.renderer.material = new Material((Shader)null);
		ocean.AddComponent<CyvavanWaterMove>();
		nav.Ocean = ocean.transform;
		nav.CloudsLayer1Transform = Go("CloudsLayer1", terrains.transform, typeof(MeshRenderer)).transform;
		nav.CloudsLayer2Transform = Go("CloudsLayer2", terrains.transform, typeof(MeshRenderer)).transform;
	}

	// a runway model L long: its surface ("runway"), the zone over it, both ends for the ILS (local y along the runway,
	// z down, as the level elements placed on them expect) and the TakeoffTag at the low end, facing along it
	static void Runway(string name, float length)
	{
		// Local z runs along the runway. The surface's center is 0.5 down, so its top is at local
		// y 0, and the zone reaches from there up to 60.
		GameObject runway = Prefab("Elements/Runways/" + name, typeof(AntiZFightingLevel));
		Transform t = runway.transform;
		Box("runway", t, new Vector3(45f, 1f, length), Vector3.down * 0.5f);
		Box("over_runway", t, new Vector3(60f, 60f, length), Vector3.up * 30f);
		// Only platform gets a MeshRenderer; taxiroad stays empty.
		Gos(t, "platform", "taxiroad")[0].AddComponent<MeshRenderer>();
		// The tag sits 100 m inside the low end. For L = 3000, it is at local z -1400, while the
		// end is at -1500.
		Go("TakeoffTag", t).transform.localPosition = Vector3.back * (length / 2f - 100f);
		foreach (string end in new[] { "le_ident", "he_ident" })
		{
			GameObject e = Go(end, t, typeof(TextMesh));
			// le_ident sits at -L/2 and he_ident at +L/2. Euler x 90 turns local y to +z and local
			// z to down; the extra y 180 on he_ident turns its y to -z, so both ends point along
			// the runway toward each other.
			e.transform.localPosition = Vector3.forward * (end == "le_ident" ? -length : length) / 2f;
			e.transform.localEulerAngles = new Vector3(90f, end == "le_ident" ? 0f : 180f, 0f);
		}
	}

	// the aircraft prefab: Rigidbody, model with its moving parts, 4 engines, fuel, wheels, colliders, lights, audio
	static void BuildAircraft(string model)
	{
		GameObject root = Prefab("Aircrafts/" + model + "/Aircraft", typeof(Rigidbody), typeof(AudioSource));
		root.name = "Aircraft" + model;
		Transform t = root.transform;
		// RU145 gets 45000 and both other models get 150000 as Rigidbody mass.
		root.rigidbody.mass = model == "RU145" ? 45000f : 150000f;
		// The aircraft class is looked up as "Aircraft_" plus the model, so each model name needs
		// such a class.
		Aircraft a = (Aircraft)root.AddComponent(typeof(Aircraft).Assembly.GetType("Aircraft_" + model));
		a.goModel = Go("Model", t, typeof(Animation));
		a.goModelDestroyed = Go("ModelDestroyed", t, typeof(AircraftBrokeManager));
		a.goModelDestroyed.SetActive(false);
		Transform m = a.goModel.transform;
		a.goAileronLeft = Go("AileronLeft", m);
		a.goAileronRight = Go("AileronRight", m);
		a.goRudder = Go("Rudder", m);
		a.goRudderV = Go("RudderV", m);
		a.goRudderVb = Go("RudderVb", m);
		a.goWheelMeshFront = Go("WheelMeshFront", m);
		a.goSpoilersx = Gos(m, "Spoiler1", "Spoiler2");
		a.goSpoilersy = Gos(m, "Spoiler3");
		a.goSpoilersym = Gos(m, "Spoiler4");
		a.goLandingMeshesOn = Gos(m, "GearDoors");
		// Four inversor transforms on each side, matching the four engines built below.
		a.InversorsPositive = Array.ConvertAll(Gos(m, "InvP1", "InvP2", "InvP3", "InvP4"), g => g.transform);
		a.InversorsNegative = Array.ConvertAll(Gos(m, "InvN1", "InvN2", "InvN3", "InvN4"), g => g.transform);
		a.goAudioFlap_Start = Go("AudioFlapStart", t, typeof(AudioSource));
		a.goAudioFlap_Loop = Go("AudioFlapLoop", t, typeof(AudioSource));
		a.goAudioFlap_End = Go("AudioFlapEnd", t, typeof(AudioSource));
		a.goAudioExplosion = Go("AudioExplosion", t, typeof(AudioSource));
		Go("Audio_sonicboom", Go("Audios", t).transform, typeof(AudioSource));
		a.CameraDistance = 40f;
		a.SpintaMassima = model == "RU145" ? 10f : 5f;	// the supersonic one reaches 1000 kt (mission 0505)
		// SetFlaps runs only after every moving part above is assigned.
		a.SetFlaps(0f);

		FuelManager fuel = Add<FuelManager>("Fuel", t, typeof(AudioSource));
		fuel.aircraftRigidBody = root.rigidbody;
		fuel.fuelMoveAudio = fuel.audio;
		fuel.centerOfMass = Go("CenterOfMass", t).transform;
		fuel.leftDefuel = Add<DefuelEffect>("DefuelLeft", t, typeof(TrailRenderer), typeof(AudioSource));
		fuel.rightDefuel = Add<DefuelEffect>("DefuelRight", t, typeof(TrailRenderer), typeof(AudioSource));
		EnginesManager engines = Add<EnginesManager>("Engines", t);
		engines.fuelManager = fuel;
		for (int i = 0; i < 4; i++)
		{
			Engine e = Add<Engine>("Engine" + (i + 1), engines.transform);
			// Engines 1 and 2 get balanceFactor -1, and engines 3 and 4 get +1.
			e.balanceFactor = i < 2 ? -1f : 1f;
			e.fan = Go("Fan", e.transform).transform;
			Go("Engine_Fire", e.transform, typeof(ParticleSystem));
			Go("Trail", Go("Engine_Smoke", e.transform, typeof(ParticleSystem), typeof(AudioSource)).transform, typeof(TrailRenderer));
			Go("Engine_Explosion", e.transform, typeof(ParticleSystem));
		}
		// All wheels are at local y -3 with radius 0.6, so their bottoms are 3.6 below the center,
		// the value RestHeight returns for an upright aircraft.
		a.wheelFront = Wheel("WheelFront", t, new Vector3(0f, -3f, 15f));
		a.wheelLeft = Wheel("WheelLeft", t, new Vector3(-4f, -3f, -2f));
		a.wheelRight = Wheel("WheelRight", t, new Vector3(4f, -3f, -2f));
		a.wheelBack = Wheel("WheelBack", t, new Vector3(0f, -3f, -3f));
		if (a is Aircraft_RN123 rn)
		{
			rn.otherFrontWheel = rn.referenceRightWheel = rn.referenceLeftWheel = Go("OtherWheel", m).transform;
			rn.cloneRightWheels = rn.cloneLeftWheels = new Transform[0];
			// Fill puts these children directly under the root. The loop below then adds an
			// AudioSource only to the root's direct children whose names start with "goAudio",
			// which leaves goRudderV2 and goRudderV2b without one.
			Fill(rn, "goAudioNose_Start", "goAudioNose_Loop", "goAudioNose_End", "goAudioPedana_Start", "goAudioPedana_Loop", "goAudioPedana_End", "goRudderV2", "goRudderV2b");
			foreach (Transform audio in t)
				if (audio.name.StartsWith("goAudio"))
					audio.gameObject.AddComponent<AudioSource>();
		}
		foreach (string c in new[] { "FuseCollider", "NoseTrigger" })
			Add<Collisione>(c, t, typeof(BoxCollider)).collider.isTrigger = true;
		GameObject lights = Go("LandingLights", t, typeof(Light));
		lights.tag = "LandingLights";
		Go("WeatherManager", t, typeof(WeatherManager)).GetComponent<WeatherManager>().meteoTexture = new Texture2D(256, 256);
	}

	static Wheel Wheel(string name, Transform parent, Vector3 position)
	{
		GameObject go = Go(name, parent, typeof(WheelCollider), typeof(AudioSource));
		go.transform.localPosition = position;
		// The collider radius and Wheel.WheelRadius are both 0.6. RestHeight and Contatti read the
		// collider's radius.
		go.GetComponent<WheelCollider>().radius = 0.6f;
		Go("SmokeEffect", go.transform, typeof(ParticleSystem));
		Go("TerrianEffect", go.transform, typeof(ParticleSystem), typeof(AudioSource));
		Wheel w = go.AddComponent<Wheel>();
		w.WheelMesh = Go("Mesh", go.transform).transform;
		w.WheelRMesh = Go("Rolling", w.WheelMesh).transform;
		w.WheelRadius = 0.6f;
		return w;
	}

	// control panels (Start(..., controls: true)): the prefabs Aircrafts/Shared/Controls_Panel0-5 (RN123's own panel 4 adds Nose and
	// Pedana) and the tutorials: the game's controls with the widgets they look up, its instruments, and a KeyBinder that binds keys of
	// InputKeys ("key type [value] [control]") to the controls of its panel. What a prefab's inspector fills gets a child or a default.
	static void Controls()
	{
		// n 0 to 5 are the shared panels; n 6 is RN123's own copy of panel 4, so i is 4 for it.
		// Each key entry reads "key type [value] [target path]", and entries are joined with
		// commas.
		Type sw = typeof(SingleControlManager_Switch), scm = typeof(SingleControlManager), lever = typeof(SingleControlManager_Slider_And_Switch);
		for (int n = 0; n < 7; n++)
		{
			int i = n < 6 ? n : 4;
			GameObject p = Prefab(n < 6 ? "Aircrafts/Shared/Controls_Panel" + i : "Aircrafts/RN123/Controls_Panel4");
			Transform t = p.transform;
			// Panel 2 drives brake, rudder and flaps through its sliders, so its keys are Slider
			// entries with targets. The other panels use the Brake, Rudder and Flap types with a
			// value only, and panel 3 adds the Throotle keys.
			string keys = "KeyGear Gear," + (i == 2 ? "KeyBrake Slider -1 SimpleBrakeBR,KeyRudderLeft Slider -1 Rudder,KeyRudderRight Slider 1 Rudder,KeyFlapsUp Slider 1 Flaps,KeyFlapsDown Slider -1 Flaps,"
				: "KeyBrake Brake,KeyRudderLeft Rudder -1,KeyRudderRight Rudder 1,KeyFlapsUp Flap 1,KeyFlapsDown Flap -1,") + (i == 3 ? "KeyThrottleUp Throotle .5,KeyThrottleDown Throotle -.5," : "");
			// Every panel except 1 and 3 gets the shared Throttle lever and its two keys.
			if (i != 1 && i != 3)
			{
				Slider(p, "Throttle", typeof(GUI_ThrottleSlider_NGUI), null);
				keys += "KeyThrottleUp Slider .5 Throttle,KeyThrottleDown Slider -.5 Throttle,";
			}
			// Panels 0, 4 and 5, and RN123's panel 4, get the gear lever. Its widget string
			// creates the "Slider" child that Ctl looks for.
			if (i == 0 || i > 3)
				Set(Ctl(p, "Gear_And_AirBrakeBR", lever, "Slider Thumb/brakeEvidence gearEvidence GearFailAudio", typeof(GUI_Gear_WithBrake_NGUI)).GetComponent(lever), "ReleasePosition", 1f);
			if (i == 0)
			{
				Ctl(p, "Altitude", typeof(SingleControlManager_Label), "", typeof(UILabel), typeof(GUI_CurrentAltidute_Label));
				// Gauges returns the created scripts in order, so [0] is the only instrument here
				// and is renamed "Value".
				Gauges(Ctl(p, "Speed", typeof(SingleControlManager_DeltaLabel), "").transform, "", typeof(GUI_CurrentSpeed_Label))[0].name = "Value";
				Transform radar = Ctl(p, "Radar", typeof(SingleControlManager_Radar), "targetPivot/PointTo TargetOrientation").transform;
				Gauges(radar, "", typeof(GUI_Compass), typeof(GUI_Compass_Target_Heading))[0].name = "Background";
				radar.Find("targetPivot").gameObject.AddComponent<GUI_Compass_Target>().PointTo = radar.Find("targetPivot/PointTo").GetComponent<UISprite>();
				Go("Keyboard", Go("ShowHelp", t, typeof(GUI_ShowHelp)).transform, typeof(UISprite)).SetActive(false);
				SingleControlManager_Hider hider = Ctl(p, "Refuel", scm, "Background", typeof(UILabel), typeof(SingleControlManager_Hider), typeof(GUI_Refuel_Label)).GetComponent<SingleControlManager_Hider>();
				// The hider targets the SingleControlManager on its own object, and the label gets
				// the hider back, so the two refer to each other.
				hider.target = hider.GetComponent<SingleControlManager>();
				hider.GetComponent<GUI_Refuel_Label>().hider = hider;
			}
			else if (i == 1)
				for (int e = 0; e < 4; e++)
				{
					string m = (e + 1).ToString();
					Set(Slider(p, "Engine" + m, typeof(GUI_Throttle_Single_NGUI), null).GetComponent<GUI_Throttle_Single_NGUI>(), "EngineIndex", e);
					Ctl(p, "EngineSwitch" + m, sw, "click0");
					Ctl(p, "EngineStarter" + m, typeof(SingleControlManager_Button), "");
					Set(Ctl(p, "Fire" + m, typeof(SingleControlManager_Fire), "").GetComponent<SingleControlManager_Fire>(), "engineIndex", e);
					foreach (Component g in Gauges(t, m, typeof(GUI_Engine_PSI_Display), typeof(GUI_Engine_Oil_Display), typeof(GUI_Engine_PSI_Label), typeof(GUI_Engine_Oil_Label), typeof(GUI_Engine_Temp_Label)))
						Set(g, "engineIndex", e);
					// The first engine's throttle keys have no number, and the later ones carry
					// it. For e = 1 the entries start "KeyThrottleUp2 Slider .5 Engine2".
					keys += string.Format("KeyThrottleUp{0} Slider .5 Engine{1},KeyThrottleDown{0} Slider -.5 Engine{1},KeyEngineSwitch{1} Switch 0 EngineSwitch{1},KeyEngineStart{1} Button 0 EngineStarter{1},KeyEngineFire{1} Switch 0 Fire{1},", e == 0 ? "" : m, m);
				}
			else if (i == 2)
			{
				Slider(p, "Flaps", null, null).GetComponent<UISlider>().numberOfSteps = 5;
				Ctl(p, "GearSwitch", sw, "click0 clickr GearFailAudio", typeof(GUI_Gear_NGUI));
				// One repair button, one gear light and one key are made for each GearInvolved
				// value, all named with that value.
				foreach (DamagesManager.GearInvolved g in Enum.GetValues(typeof(DamagesManager.GearInvolved)))
				{
					Set(Ctl(p, "GearRepair" + g, typeof(SingleControlManager_Button), "", typeof(GUI_GearRepair)).GetComponent<GUI_GearRepair>(), "gearInvolved", g);
					Set(Gauges(t, g.ToString(), typeof(GUI_GearLight))[0], "gearInvolved", g);
					keys += "KeyGear" + g + " Button 0 GearRepair" + g + ",";
				}
				Set(Gauges(t, "", typeof(GUI_Gear_MovingLight))[0], "isForUp", true);
				Ctl(p, "PFD_Label_Speed", typeof(SingleControlManager_Label), "", typeof(UILabel), typeof(GUI_CurrentSpeed_Label));
				Slider(p, "Rudder", typeof(GUI_Rudder), 0.5f);
				Slider(p, "SimpleBrakeBR", null, 1f);
				Lcd(p, "00_LCD_Panel");
				Gauges(Ctl(p, "01_HorizontalDisplay", scm, "Background").transform, "", typeof(AnalogicAlt), typeof(AnalogicSpeed), typeof(GUI_HorizontalHudTexture));
				foreach (Component g in Gauges(Ctl(p, "01_MaskAndInfo", scm, "Background").transform, "", typeof(GUI_CurrentVerticalSpeed_Label), typeof(GUI_CurrentHeading_Label), typeof(GUI_Target_Altidute_Label),
					typeof(GUI_Target_Speed_Label), typeof(GUI_Target_Name_Label), typeof(GUI_Compass_Target_Heading_Label), typeof(GUI_CurrentSpeedDelta), typeof(GUI_PFD_Vertical_Speed),
					typeof(GUI_Ruler_Alt), typeof(GUI_Ruler_Speed), typeof(GUI_ILS_DeltaLabel_Alt), typeof(GUI_ILS_DeltaLabel_Speed)))
					if (g is GUI_Ruler)
						for (int k = 0; k < 5; k++)
							Go("Tick" + k, k == 0 ? Go("Ticks", g.transform).transform : g.transform.GetChild(0), typeof(UILabel));
					else if (g is GUI_ILS_DeltaLabel)
						Ctl(Go("DeltaValue", g.transform, typeof(UILabel)).transform.parent.gameObject, null, null, "up down");
			}
			else if (i == 3)
			{
				// One rotary switch is made for each AutoPilot value, named after it, and given
				// that value in its autoPilot field.
				foreach (LevelStep_Autopilot.AutoPilot a in Enum.GetValues(typeof(LevelStep_Autopilot.AutoPilot)))
					Set(Ctl(p, a.ToString(), sw, "rotation click0", typeof(InputRotor), typeof(GUI_AutoPilot_NGUI)).GetComponent<GUI_AutoPilot_NGUI>(), "autoPilot", a);
				Gauges(t, "", typeof(GUI_ExternalCamera));
			}
			else if (i == 4)
			{
				Transform fuel = Ctl(p, "FuelPanel", scm, "Background EvidenceQty EvidenceAsy EvidencePsiLeft click_defuelLeft click_defuelRight").transform;
				foreach (FuelManager.TankPosition k in Enum.GetValues(typeof(FuelManager.TankPosition)))
					foreach (Component g in Gauges(fuel, k.ToString(), typeof(GUI_Fuel_Display_Qty), typeof(GUI_Fuel_Display_PSI), typeof(GUI_Fuel_Label_Qty), typeof(GUI_Fuel_Label_PSI)))
						Set(g, g is GUI_Fuel_Label ? "targetTank" : "tankTarget", k);
				foreach (GUI_Alarm_Fuel.AlarmType a in Enum.GetValues(typeof(GUI_Alarm_Fuel.AlarmType)))
					Set(Gauges(fuel, a.ToString(), typeof(GUI_Alarm_Fuel))[0], "alarmType", a);
				Gauges(t, "", typeof(GUI_Alarm_ASM), typeof(GUI_Alarm_FlapMoving), typeof(GUI_Alarm_Manager_Led), typeof(GUI_TempLabel), typeof(GUI_Wind_Amount), typeof(GUI_Current_Coordinate));
				foreach (GUI_Alarm_Base a in p.GetComponentsInChildren<GUI_Alarm_Base>(true))
					a.onColor = Color.red;
				p.GetComponentInChildren<GUI_Current_Coordinate>().latidute = p.GetComponentInChildren<GUI_Current_Coordinate>().longidute = true;
				foreach (string c in new[] { "APU", "AntiICE", "ASM", "DefuelLeft", "DefuelRight" })
					Ctl(p, c, sw, "click0");
				// Only RN123's copy (n 6) gets the Nose and Pedana switches; Anteriore is true for
				// Nose only.
				if (n == 6)
					foreach (string c in new[] { "Nose", "Pedana" })
						Ctl(p, c, sw, "click0 Fail label", typeof(GUI_RN123_Pedane)).GetComponent<GUI_RN123_Pedane>().Anteriore = c == "Nose";
				Slider(p, "MoveFuel", null, 0.5f);
				keys += "KeyAPU Switch 0 APU,KeyAntiIce Switch 0 AntiICE,KeyASM Switch 0 ASM,KeyFuelJetL Switch 0 DefuelLeft,KeyFuelJetR Switch 0 DefuelRight,KeyFuelMoveL Slider -.5 MoveFuel,KeyFuelMoveR Slider .5 MoveFuel,";
			}
			else
			{
				GUI_PFD_ILS ils = Lcd(p, "00_PFD_LCD_Panel").AddComponent<GUI_PFD_ILS>();
				ils.ILSActivateObjects = new[] { Go("hLine", ils.transform, typeof(UISprite)), Go("vLine", ils.transform, typeof(UISprite)) };
				ils.hLine = ils.ILSActivateObjects[0].transform;
				ils.vLine = ils.ILSActivateObjects[1].transform;
				ils.ILSAlignedActivateObjects = new[] { Go("Aligned", ils.transform, typeof(UISprite)) };
				ils.gameObject.AddComponent<AudioSource>();
				Gauges(Lcd(p, "00_ND_LCD_Panel").transform, "", typeof(GUI_ND_Airport));
				Ctl(p, "01_ND_Radar", typeof(SingleControlManager_Radar), "Background targetPivot/PointTo TargetOrientation");
				Transform info = Ctl(p, "02_ND_MaskAndInfo", scm, "Background Evidence EvidenceWind").transform;
				Component[] g = Gauges(info, "", typeof(GUI_Target_Mission_Name_Label), typeof(GUI_Target_Distance_Mission_Label), typeof(GUI_Target_Distance_Custom_Label), typeof(GUI_Target_Distance_Label), typeof(GUI_Target_Name_PFD_Label), typeof(GUI_Wind_Heading));
				GUI_NavigationManager_Switch nav = Ctl(p, "NavigationSwitch", sw, "", typeof(GUI_NavigationManager_Switch)).GetComponent<GUI_NavigationManager_Switch>();
				nav.missionTargetLabel = g[0].GetComponent<UILabel>();
				// The indexes follow the order of the types given to Gauges on the line above: 0
				// is the mission name label, 1 the mission distance and 2 the custom distance.
				nav.missionTargetDistanceLabel = (GUI_Target_Distance_Mission_Label)g[1];
				nav.customTargetDistanceLabel = (GUI_Target_Distance_Custom_Label)g[2];
				Ctl(p, "01_PFD_HorizontalDisplay", scm, "Background");
				Ctl(p, "02_PFD_MaskAndInfo", scm, "Background");
				// A click on the ILSRunway button calls changeRunway on the ILS script by name.
				Go("ILSRunway", t, typeof(BoxCollider), typeof(UIButton)).GetComponent<UIButton>().onClick.Add(new EventDelegate(ils, "changeRunway"));
				keys += "KeyILSRunway Switch 0 ILSRunway,";
			}
			KeyBinder binder = p.AddComponent<KeyBinder>();
			// The trailing comma is trimmed before splitting. Values are parsed with the invariant
			// culture, so ".5" reads as 0.5 on any locale. "KeyGear Gear" gets value 0 and no
			// target, while "KeyBrake Slider -1 SimpleBrakeBR" gets -1 and the SimpleBrakeBR
			// child. A target path missing under the panel makes Find return null and .gameObject
			// throw.
			binder.keyMapping = Array.ConvertAll(Array.ConvertAll(keys.TrimEnd(',').Split(','), k => k.Split(' ')), k => new KeyMapping { KeyCodeString = k[0], MapType = (KeyMapping.KeyMappingType)Enum.Parse(typeof(KeyMapping.KeyMappingType), k[1]),
				value = k.Length > 2 ? float.Parse(k[2], System.Globalization.CultureInfo.InvariantCulture) : 0f, target = k.Length > 3 ? t.Find(k[3]).gameObject : null });
			binder.HelpLabelReference = Go("HelpLabel", t, typeof(UILabel), typeof(UIAnchor));
			binder.HelpLabelReference.SetActive(false);
			// Inspector runs last, so it sees every component and child the panel got above.
			Inspector(p);
		}
		// Index 4 matches RN123's own Controls_Panel4 registered as n 6. Resources.Load returns
		// the aircraft prefab registered in Start.
		Resources.Load<GameObject>("Aircrafts/RN123/Aircraft").GetComponent<Aircraft>().ControlPanelPersonalizzati[4] = true;
		Ctl(Prefab("Tutorials/Tutorial_GenericInfo"), null, scm, "Background GearLimit");
		Ctl(Prefab("Tutorials/Tutorial_Roll_And_Pitch"), null, typeof(SingleControlManager_TutorialIndicators), "Background rotate_help pitch_help");
		// Both direction gauges get the same child name; only the second one gets isRight set to
		// true.
		Set(Gauges(Prefab("Tutorials/Tutorial_Direction").transform, "", typeof(GUI_TutorialDirection), typeof(GUI_TutorialDirection))[1], "isRight", true);
	}

	static void Set(Component c, string field, object value)
	{
		// Only public fields are found; a wrong name makes GetField return null and this call
		// throw.
		c.GetType().GetField(field).SetValue(c, value);
	}

	// instruments: a child named after each script (and the suffix), with the widget it draws on
	static Component[] Gauges(Transform parent, string suffix, params Type[] scripts)
	{
		// The widget type is chosen by the script's type name. A name matching Label, Coordinate
		// or Amount gets a UILabel; otherwise Ruler, Texture, Camera or LCD gives a UITexture, and
		// anything else a UISprite. The regex is tested first, so "GUI_ILS_DeltaLabel_Alt" gets a
		// UILabel. The widget is added before the script.
		return Array.ConvertAll(scripts, g => Go(g.Name + suffix, parent, System.Text.RegularExpressions.Regex.IsMatch(g.Name, "Label|Coordinate|Amount") ? typeof(UILabel) : g.Name.Contains("Ruler") || g.Name.Contains("Texture") || g.Name.Contains("Camera") || g.Name.Contains("LCD") ? typeof(UITexture) : typeof(UISprite)).AddComponent(g));
	}

	// what a prefab's inspector holds: sound sources that wait to be played, NGUI's trigger colliders, a child for an empty reference,
	// defaults for clips, gradients, curves, arrays and colours
	static void Inspector(GameObject p)
	{
		foreach (BoxCollider b in p.GetComponentsInChildren<BoxCollider>(true))
			b.isTrigger = true;
		foreach (AudioSource a in p.GetComponentsInChildren<AudioSource>(true))
		{
			a.playOnAwake = false;
			// Only sources whose object name ends in "Audio" get a one-second clip; the rest stay
			// without one.
			if (a.name.EndsWith("Audio"))
				a.clip = AudioClip.Create(a.name, 44100, 1, 44100, false, false);
		}
		foreach (MonoBehaviour c in p.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object v = f.GetValue(c);
				Type t = f.FieldType;
				// The Color test comes before the skip test, so a public Color left at (0,0,0,0)
				// becomes white even when it is HideInInspector.
				if (t == typeof(Color) && (Color)v == default(Color))
					f.SetValue(c, Color.white);
				else if (v != null && !(v is UnityEngine.Object o && !o) || f.IsDefined(typeof(HideInInspector)) || c is SingleControlManager && typeof(UnityEngine.Object).IsAssignableFrom(t))
					continue;
				else if (t == typeof(AudioClip) || t == typeof(Gradient) || t == typeof(AnimationCurve) || t.IsArray)
					f.SetValue(c, t == typeof(AudioClip) ? AudioClip.Create(f.Name, 44100, 1, 44100, false, false) : t == typeof(Gradient) ? new Gradient() : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : AnimationCurve.Linear(0f, 0f, 1f, 1f));
				else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
				{
					// A widget type is added when the child is created; other component types are
					// found on the child or added to it.
					GameObject child = Go(f.Name, c.transform, typeof(UIWidget).IsAssignableFrom(t) ? new[] { t } : new Type[0]);
					f.SetValue(c, t == typeof(GameObject) ? child : child.GetComponent(t) ?? child.AddComponent(t));
				}
			}
	}

	// a screen: child 0 the picture, child 1 the broken screen that missions show
	static GameObject Lcd(GameObject p, string name)
	{
		// Background is created before the GUI_LCD_Fail gauge, which is what makes them children 0
		// and 1. UIPanel is put before the control by Ctl.
		GameObject lcd = Ctl(p, name, typeof(SingleControlManager_ClippedPanel), "Background", typeof(UIPanel));
		Gauges(lcd.transform, "", typeof(GUI_LCD_Fail))[0].gameObject.SetActive(false);
		return lcd;
	}

	// a lever: a throttle (SliderZoneAutoReturn), one that goes back to its release position, else plain; onChange calls the script
	static GameObject Slider(GameObject p, string name, Type script, float? release)
	{
		// "Thumb/up Thumb/down" shares one Thumb child, because Ctl reuses any segment that Find
		// already locates.
		GameObject c = Ctl(p, name, null, "Background Foreground Thumb/up Thumb/down", typeof(UISlider), typeof(BoxCollider));
		UISlider s = c.GetComponent<UISlider>();
		s.fillDirection = UIProgressBar.FillDirection.BottomToTop;
		if (script != null)
			s.onChange.Add(new EventDelegate((MonoBehaviour)c.AddComponent(script), script == typeof(GUI_Rudder) ? "OnChange" : "OnSliderChange"));
		// Throttle-type scripts get the zone control; otherwise a release value picks the
		// auto-return slider. Of the calls here, Rudder (0.5) and SimpleBrakeBR (1) auto-return,
		// and Flaps and MoveFuel differ: Flaps is plain, while MoveFuel auto-returns to 0.5.
		c.AddComponent(script != null && script != typeof(GUI_Rudder) ? typeof(SingleControlManager_SliderZoneAutoReturn) : release != null ? typeof(SingleControlManager_SliderAutoReturn) : typeof(SingleControlManager_Slider));
		if (release != null)
			c.GetComponent<SingleControlManager_SliderAutoReturn>().ReleasePosition = release.Value;
		return c;
	}

	// a control (name null: the prefab itself) with its widgets by path (UISprite; "...Audio": AudioSource), the components
	// before the control class, then the scripts
	static GameObject Ctl(GameObject p, string name, Type control, string widgets, params Type[] components)
	{
		GameObject c = name == null ? p : Go(name, p.transform);
		if (control == typeof(SingleControlManager_Fire) || control == typeof(SingleControlManager_Switch) || control == typeof(SingleControlManager_Button) || control == typeof(SingleControlManager_Slider_And_Switch))
		{
			// Fire controls get six state sprites; switches, buttons and levers get Background and
			// Checkmark, and all of these get a BoxCollider.
			widgets += control == typeof(SingleControlManager_Fire) ? " closeStateOn closeStateOff openStateOn openStateOff pressedStateOn pressedStateOff" : " Background Checkmark";
			c.AddComponent<BoxCollider>();
		}
		foreach (string w in widgets.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			Transform at = c.transform;
			foreach (string part in w.Split('/'))
				at = at.Find(part) ?? Go(part, at, part.EndsWith("Audio") ? new[] { typeof(AudioSource) } : part == "label" ? new[] { typeof(UILabel), typeof(AudioSource) } : new[] { typeof(UISprite) }).transform;
		}
		if (control == typeof(SingleControlManager_Slider_And_Switch))
			foreach (string w in new[] { "Slider", "Background", "Checkmark" })
				c.transform.Find(w).gameObject.AddComponent(w == "Slider" ? typeof(UISlider) : typeof(BoxCollider));
		// Non-MonoBehaviour components (AudioSource, BoxCollider), widgets and UIPanel go first.
		// For Refuel the order is UILabel, SingleControlManager, SingleControlManager_Hider,
		// GUI_Refuel_Label.
		Type[] before = Array.FindAll(components, t => !typeof(MonoBehaviour).IsAssignableFrom(t) || typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIPanel));
		foreach (Type t in before)
			c.AddComponent(t);
		if (control != null)
			c.AddComponent(control);
		foreach (Type t in components)
			if (Array.IndexOf(before, t) < 0)
				c.AddComponent(t);
		return c;
	}
}

// the physics engine's part for the aircraft: wheels and fuselage on the "runway" (and other ground) colliders, the
// "over_*" zones it flies over
public class Contatti : MonoBehaviour
{
	/// <summary>
	/// These are the zones the aircraft is inside, kept across fixed steps. Add and Remove return
	/// true only on a change, so each entry and each exit sends one message.
	/// </summary>
	readonly HashSet<Collider> dentro = new HashSet<Collider>();

	static bool Sopra(BoxCollider b, Vector3 pos, bool quota)
	{
		// The point is taken into the box's local space relative to its center and compared with
		// half its size. With quota false the height is ignored, so the test covers a column above
		// and below the box: a Ground box passes for any |x| and |z| up to 10000.
		Vector3 p = b.transform.InverseTransformPoint(pos) - b.center;
		return Mathf.Abs(p.x) <= b.size.x / 2f && Mathf.Abs(p.z) <= b.size.z / 2f && (!quota || Mathf.Abs(p.y) <= b.size.y / 2f);
	}

	void FixedUpdate()
	{
		Level l = Level.ActiveLevel;
		Aircraft a = l != null ? l.ActiveAircraft : null;
		// No level, no aircraft, or a replay: nothing is touched, and the zone set keeps its
		// contents.
		if (a == null || Master.Replay)
			return;
		// Find searches the root's direct children by name, which is where BuildAircraft put
		// FuseCollider.
		Collisione fuse = a.transform.Find("FuseCollider").GetComponent<Collisione>();
		BoxCollider pista = null;
		float suolo = float.MinValue;
		foreach (BoxCollider b in FindObjectsOfType<BoxCollider>())
		{
			// Zones are tested in full 3D. Triggers not named "over_" fall through both branches
			// and are ignored.
			if (b.isTrigger && b.name.StartsWith("over_"))
			{
				bool over = Sopra(b, a.transform.position, true);
				if (over && dentro.Add(b))
					fuse.SendMessage("OnTriggerEnter", b);
				else if (!over && dentro.Remove(b))
					fuse.SendMessage("OnTriggerExit", b);
			}
			else if (!b.isTrigger && b.transform.root != a.transform && Sopra(b, a.transform.position, false))
			{
				// The top is the box's local top center taken to world space, which for an upright
				// box is its top face: a Ground(10) box gives 10.
				float top = b.transform.TransformPoint(b.center + Vector3.up * b.size.y / 2f).y;
				// The highest top below 2 m above the aircraft's center wins. At y 5, a top at 3
				// is chosen over one at 0, and a top at 8 is ignored.
				if (top > suolo && top < a.transform.position.y + 2f)
				{
					suolo = top;
					pista = b;
				}
			}
		}
		if (pista == null || a.Stato == eAereoState.ESPLOSO)
			return;
		float sotto = 0f;
		bool ruote = false;
		foreach (WheelCollider w in a.GetComponentsInChildren<WheelCollider>())
		{
			float fondo = w.transform.position.y - w.radius;
			// A wheel touches when its bottom is within 0.05 of the ground or under it. Disabled
			// wheels never touch, and non-touching wheels get their hit cleared.
			if (fondo <= suolo + 0.05f && w.enabled)
			{
				WheelHit hit = new WheelHit();
				hit.collider = pista;
				hit.point = new Vector3(w.transform.position.x, suolo, w.transform.position.z);
				w.SetGroundHit(hit);
				// sotto is the deepest penetration. With ground at 0 and a wheel center at 0.4
				// with radius 0.6, the bottom is -0.2 and sotto is 0.2.
				sotto = Mathf.Max(sotto, suolo - fondo);
				ruote = true;
			}
			else
				w.ClearGroundHit();
		}
		if (ruote)
		{
			// Raising the aircraft by the deepest penetration puts its lowest wheel on the ground.
			// Only downward vertical speed is cancelled, so a climb is kept.
			a.transform.position += Vector3.up * sotto;
			if (a.rigidbody.velocity.y < 0f)
				a.rigidbody.velocity = new Vector3(a.rigidbody.velocity.x, 0f, a.rigidbody.velocity.z);
		}
		else if (a.transform.position.y - 1f <= suolo)
			fuse.SendMessage("OnTriggerEnter", pista);
	}
}
