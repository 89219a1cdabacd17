// World streaming around the aircraft, coordinates, airports data, replay, cameras, blur and anti z-fighting.
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a level from a mission, drives the engine with LevelScene.Run for a given span
/// of game time, then checks navigator, replay, camera and material state.
/// </summary>
public class WorldTests
{
	// mission 0003: in flight 17 km west of TNCM, placed by the coordinates service
	static Level Fly()
	{
		Support.Fresh();
		Level l = LevelScene.Start(PlayBox.GetMission(0, 3));
		// Lifts the aircraft 1000 units straight up from where the mission put it, keeping its
		// horizontal position.
		l.ActiveAircraft.SetPosition(l.ActiveAircraft.transform.position + Vector3.up * 1000f);
		return l;
	}

	// the mission's steps look for control panels this scene does not build: only exceptions count here
	static void NoExceptions()
	{
		// Only logged errors containing "Exception" fail a test; other errors from the mission
		// steps are tolerated.
		Assert.DoesNotContain(LevelScene.Errors, e => e.Contains("Exception"));
	}

	static Transform Airport(string ident)
	{
		// Searches the Elements children of every loaded terrain part for a transform named by the
		// ident; null when no loaded part holds it.
		foreach (TerrainPart p in RNavigator.ActiveNavigator.terrainPart)
			foreach (Transform e in p.Elements)
				if (e.name == ident)
					return e;
		return null;
	}

	// the recorded flight, then game over and the End view's Replay button
	static MenuViewReplay Replay(Level l)
	{
		// The view is taken first so that the ReplayBar child can be added before recording
		// starts.
		MenuViewReplay view = (MenuViewReplay)MenuMaster.instance.GetView("Replay");
		LevelScene.Go("Bar", view.transform, typeof(ReplayBar));
		// Four seconds of flight give the frames that the replay test expects, between 90 and 110.
		LevelScene.Run(4f);
		l.GameOver("");
		LevelScene.Run(0.5f);
		// The End view's Replay handler is reached by message, and after one more second the
		// Replay view must be the active one.
		MenuMaster.instance.GetView("End").SendMessage("Replay");
		LevelScene.Run(1f);
		Assert.Same(view, MenuMaster.instance.ActiveMenuView);
		return view;
	}

	static Vector3 Recorded(Level l, int index)
	{
		// Reads the private frame list of Level_Replay by reflection, then returns the aircraft
		// position stored in the given frame.
		var frames = (System.Collections.Generic.List<ReplayFrame>)typeof(Level_Replay).GetField("replayFrames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l);
		return frames[index].ObjectFrames[l.ActiveAircraft.gameObject].Position;
	}

	[Fact]
	public void WorldLoadedAtCoordinatesPutsAircraftAirportsAndRunwaysThere()
	{
		Level l = Fly();
		RNavigator nav = RNavigator.ActiveNavigator;
		LevelScene.Run(0.1f);
		NoExceptions();
		// The coordinates service must place the flight within 0.002 degrees of the mission's
		// point.
		Assert.Equal(18.020079f, nav.CurrentLatitude, 0.002f);
		Assert.Equal(-63.274372f, nav.CurrentLongitude, 0.002f);
		// The world is centred near the aircraft: it lies within one longitude width of the
		// origin.
		Assert.InRange(l.ActiveAircraft.transform.position.magnitude, 0f, nav.longitudeWidth);
		Assert.Equal(new[] { "TNCM", "TNCS" }, nav.Airports.ConvertAll(a => a.Ident));
		Transform tncm = Airport("TNCM");
		// Uses the airport's own height, so only the horizontal placement of TNCM is compared,
		// with 250 units allowed.
		Assert.True(Vector3.Distance(nav.WorldPositionFromCoords(18.041f, -63.1089f, tncm.position.y), tncm.position) < 250f);
		// The airport must sit in the centre part, [1, 1], of the 3 by 3 grid.
		Assert.Same(nav.terrainPart[1, 1].Elements, tncm.parent);
		Assert.Equal("oriental", nav.terrainPart[1, 1].PartData.splatPrototypes[0].texture.name);
		Assert.Equal("10", Level.FindGO(tncm.gameObject, "le_ident").GetComponent<TextMesh>().text);
		Assert.NotNull(Level.FindGO(tncm.gameObject, "controltower1(Clone)"));
		Assert.Equal(new Color(1f, 0f, 1f), nav.OceanMap.GetPixel(24, 24));
		NavigationManager.NavigationState ils = StateManager.ActiveStateManager.CurrentNavigationState;
		// With TNCM's runway in reach, ILS is on, and the target reads runway ident then airport
		// on two lines.
		Assert.True(ils.isILSAvailable);
		Assert.Equal("Runway 10\nTNCM", ils.targetFullDescription);
	}

	[Fact]
	public void FlyingPastAPartEdgeShiftsTheGridAndKeepsTheCoordinates()
	{
		Level l = Fly();
		RNavigator nav = RNavigator.ActiveNavigator;
		Transform a = l.ActiveAircraft.transform;
		LevelScene.Run(0.1f);
		TerrainPart north = nav.terrainPart[1, 0];
		// Puts the aircraft 550 units past the north edge of the centre part; one step later the
		// grid shifts south by a latitudeHeight, so z becomes 550 minus half of it.
		a.position = new Vector3(0f, 1000f, nav.latitudeHeight / 2f + 550f);
		Vector3 toAirport = Airport("TNCM").position - a.position;
		LevelScene.Run(0.05f);
		float lat = nav.CurrentLatitude, lon = nav.CurrentLongitude;
		Assert.Equal(550f - nav.latitudeHeight / 2f, a.position.z, 10f);
		Assert.Same(north, nav.terrainPart[1, 1]);
		// Right after the shift the new row is still streaming; it finishes within the next 3.5
		// seconds.
		Assert.True(nav.Loading);
		LevelScene.Run(0.05f);
		// Across the shift the coordinates hold within 0.001 degrees, and the vector to TNCM
		// changes by under 50 units, so the airport moved with the grid.
		Assert.Equal(lat, nav.CurrentLatitude, 0.001f);
		Assert.Equal(lon, nav.CurrentLongitude, 0.001f);
		Assert.True(Vector3.Distance(toAirport, Airport("TNCM").position - a.position) < 50f);
		LevelScene.Run(3.5f);
		Assert.False(nav.Loading);

		// at the top tile row the grid goes polar: latitude and longitude measured from the pole
		nav.LoadWorld(75.3f, 14f);
		// The world and its terrains are reloaded for the new point before the aircraft is placed
		// there.
		nav.LoadTerrains(75.3f, 14f);
		// The forward term sets z to exactly half a latitudeHeight plus 550, whatever z the point
		// itself maps to.
		a.position = nav.WorldPositionFromCoords(75.3f, 14f, 1000f) + Vector3.forward * (nav.latitudeHeight / 2f + 550f - nav.WorldPositionFromCoords(75.3f, 14f).z);
		LevelScene.Run(0.05f);
		lat = nav.CurrentLatitude;
		Assert.True(nav.Polar);
		// Polar parts are 20000 units tall, so this shift moves z from 10550 to -9450.
		Assert.Equal(20000f, nav.latitudeHeight);
		LevelScene.Run(0.05f);
		Assert.Equal(lat, nav.CurrentLatitude, 0.01f);
		Assert.Equal(14f, nav.CurrentLongitude, 0.01f);
		// No airport lies in this polar part.
		Assert.Empty(nav.Airports);
		Assert.Equal("artic_forest", nav.terrainPart[1, 1].PartData.splatPrototypes[0].texture.name);
		NoExceptions();
	}

	[Fact]
	public void AirportsDataGivesRunwaysWithModelsIdentsAndOffsets()
	{
		Support.Fresh();
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// Italian culture writes decimals with a comma, so the values below show that the airports
		// data is parsed without regard to the current culture; the finally block restores the
		// culture for the tests that follow.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
		try
		{
			// This tile holds TNCM and TNCS, in that order.
			var tncm = RNavigator.LoadAiportsData(20, 24);
			Assert.Equal(new[] { "TNCM", "TNCS" }, tncm.ConvertAll(a => a.Ident));
			World_runway rw = tncm[0].Runways[0];
			// Runway model name, high-end and low-end idents, and the platform flag, all read from
			// one record.
			Assert.Equal(("runway4", "28", "10", true), (rw.Name, rw.HEIdent, rw.LEIdent, rw.Platform));
			Assert.Equal(new Vector3(-43.6f, 0.1f, -498.1f), tncm[0].Buildings[0].Offset);
			Assert.False(tncm[1].Runways[0].Platform);
			var desert = RNavigator.LoadAiportsData(41, 25);
			World_runway temp = desert[0].Runways[0];
			Assert.Equal(("runwayTemp", "30", "12"), (temp.Name, temp.HEIdent, temp.LEIdent));
			Assert.Equal(new[] { "runway7", "runway8" }, desert[2].Runways.ConvertAll(r => r.Name));
			Assert.Equal(new Vector3(200f, -4.8f, 346.4f), desert[2].Runways[1].Offset);
			// A tile without airports gives an empty list, not null.
			Assert.Empty(RNavigator.LoadAiportsData(0, 0));
		}
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}

	[Fact]
	public void ReplayPlaysTheRecordedFlightBackFromAFifth()
	{
		Level l = Fly();
		// The mission's level is a Level_Replay, which exposes the replay index and frame count.
		Level_Replay r = (Level_Replay)l;
		// A live rain object must be swapped for the replay rain once replay starts.
		new GameObject("Rain(Clone)");
		MenuViewReplay view = Replay(l);
		Transform a = l.ActiveAircraft.transform;
		Assert.True(Master.Replay);
		Assert.InRange(r.ReplayFrameCount, 90, 110);
		// replayIndex points at the next frame, so the aircraft shows frame replayIndex - 1.
		Assert.Equal(Recorded(l, r.replayIndex - 1), a.position);
		// The bar's y scale is the fraction played, replayIndex over ReplayFrameCount.
		Assert.Equal((float)r.replayIndex / r.ReplayFrameCount, view.GetComponentInChildren<ReplayBar>().transform.localScale.y, 0.0001f);
		Assert.Null(GameObject.Find("Rain(Clone)"));
		Assert.NotNull(GameObject.Find("RainReplay(Clone)"));
		Assert.Equal("FOLLOW", view.CameraTitle.text);

		view.replay_play3Click();
		// Jumps to two fifths with integer division: 100 frames gives index 40, and the aircraft
		// is placed at that frame at once.
		Assert.Equal(r.ReplayFrameCount * 2 / 5, r.replayIndex);
		Assert.Equal(Recorded(l, r.replayIndex), a.position);
		view.PlayPause();
		int index = r.replayIndex;
		LevelScene.Run(0.5f);
		// While paused the index does not move.
		Assert.Equal(index, r.replayIndex);
		Material water = RNavigator.ActiveNavigator.Ocean.renderer.sharedMaterial;
		Vector4 waves = water.GetVector("_WaveOffset");
		view.PlayPause();
		LevelScene.Run(0.5f);
		// Resumed for 0.5 s, playback advances 10 to 14 frames, and the water waves move too.
		Assert.InRange(r.replayIndex, index + 10, index + 14);
		Assert.NotEqual(waves, water.GetVector("_WaveOffset"));
		Assert.Equal(Recorded(l, r.replayIndex - 1), a.position);
		// Back leaves replay mode and returns to the End view.
		view.Back();
		LevelScene.Run(1f);
		Assert.False(Master.Replay);
		Assert.Equal("End", MenuMaster.instance.ActiveMenuView.name);
		NoExceptions();
	}

	/// <summary>
	/// Built inactive, so name and Important are set before the component wakes; the component
	/// starts disabled, and the replay switches it on when chosen.
	/// </summary>
	static T ReplayCam<T>(string name, Vector3 position, bool important = false) where T : ReplayCamera
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = position;
		T cam = go.AddComponent<T>();
		cam.ReplayCameraName = name;
		cam.Important = important;
		cam.enabled = false;
		go.SetActive(true);
		return cam;
	}

	[Fact]
	public void ReplayCameraIsTheImportantOneThenTheNextInRangeThenTheChase()
	{
		Level l = Fly();
		Vector3 p = l.ActiveAircraft.transform.position;
		// Ten thousand units away, this camera is never picked: the cycle below skips it.
		ReplayCam<ReplayCameraLookAt>("Far", p + new Vector3(0f, 0f, 10000f));
		// Important, so it is chosen first although other cameras are in range.
		ReplayCameraDynamic orbit = ReplayCam<ReplayCameraDynamic>("Orbit", p + Vector3.up * 200f, true);
		orbit.CameraHolder = new GameObject("Holder").transform;
		ReplayCameraZoom tower = ReplayCam<ReplayCameraZoom>("Tower", p + new Vector3(0f, 100f, 2000f));
		MenuViewReplay view = Replay(l);
		Transform cam = l.MainCamera.transform, a = l.ActiveAircraft.transform;
		Assert.Equal("ORBIT", view.CameraTitle.text);
		Assert.Same(orbit.CameraHolder, cam.parent);
		Vector3 before = cam.position;
		LevelScene.Run(0.5f);
		Assert.NotEqual(before, cam.position);
		// After moving, the orbit camera still faces the aircraft, with a dot product above 0.99.
		Assert.True(Vector3.Dot(cam.forward, (a.position - cam.position).normalized) > 0.99f);

		// View cycles through the in-range Tower zoom camera, whose field of view is 11, then the
		// chase camera on the camera group, then back to Orbit.
		view.View();
		LevelScene.Run(0.1f);
		Assert.Equal("TOWER", view.CameraTitle.text);
		Assert.Same(tower.transform, cam.parent);
		Assert.Equal(11f, cam.camera.fieldOfView, 0.01f);
		view.View();
		Assert.Equal("FOLLOW", view.CameraTitle.text);
		Assert.Same(l.CameraGroup.transform, cam.parent);
		view.View();
		Assert.Equal("ORBIT", view.CameraTitle.text);
		NoExceptions();
	}

	[Fact]
	public void ChaseCameraFollowsAndTouchDragPansItAroundTheAircraft()
	{
		Level l = Fly();
		LevelScene.Run(3f);
		Transform a = l.ActiveAircraft.transform, g = l.CameraGroup.transform, cam = l.MainCamera.transform;
		// After 3 s the camera group trails 30 to 60 units behind the aircraft and faces the way
		// it does.
		Assert.InRange(Vector3.Distance(a.position, g.position), 30f, 60f);
		Assert.True(Vector3.Dot(g.forward, a.forward) > 0.9f);
		Assert.True(Vector3.Dot(a.position - g.position, a.forward) > 0f);

		// In keyboard mode a mouse drag pans: a drag of 30% of the width to the right drives
		// PanAngle.x to -1 and turns the camera nearly backwards, and the pan holds after release.
		Master.InputKeyboard = true;
		Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.mousePosition = centre;
		Input.SetMouseButton(0, true);
		LevelScene.Run(0.05f);
		Input.mousePosition = centre + Vector3.right * Screen.width * 0.3f;
		LevelScene.Run(2f);
		Assert.Equal(-1f, InputManager.ActiveInputManager.PanAngle.x, 0.05f);
		Assert.InRange(Vector3.Angle(g.forward, cam.forward), 150f, 180f);
		Input.SetMouseButton(0, false);
		LevelScene.Run(1f);
		Assert.InRange(Vector3.Angle(g.forward, cam.forward), 150f, 180f);

		CameraTouch touch = l.CameraGroup.GetComponent<CameraTouch>();
		// Forced pan (0, 1) and zoom -0.2 settle within 3 s, leaving the camera 20 degrees off the
		// group's forward.
		touch.ForcePanAndZoom = true;
		touch.ForcedPanAngle = new Vector2(0f, 1f);
		touch.ForcedZoom = -0.2f;
		LevelScene.Run(3f);
		Assert.True((InputManager.ActiveInputManager.PanAngle - new Vector2(0f, 1f)).magnitude < 0.01f);
		Assert.Equal(-0.2f, InputManager.ActiveInputManager.Zoom, 0.01f);
		Assert.Equal(20f, Vector3.Angle(g.forward, cam.forward), 1f);
		NoExceptions();
	}

	[Fact]
	public void OceanWaterAndCloudsMoveWithTheAircraftAndTheCameraShakesInAStall()
	{
		Level l = Fly();
		Transform a = l.ActiveAircraft.transform, ocean = RNavigator.ActiveNavigator.Ocean;
		// The collider is added so that its centre can be read after the explosion.
		BoxCollider sea = ocean.gameObject.AddComponent<BoxCollider>();
		ocean.gameObject.AddComponent<OceanMove>();
		GameObject layer = LevelScene.Go("Clouds", null, typeof(MeshRenderer));
		// The material only needs to hold _WaveOffset for the clouds script to change.
		layer.renderer.material = new Material((Shader)null);
		layer.AddComponent<CyvavanCloudsMove>();
		CameraTremor tremor = LevelScene.Go("Shake", l.MainCamera.transform, typeof(CameraTremor)).GetComponent<CameraTremor>();
		Material water = ocean.renderer.sharedMaterial;
		LevelScene.Run(1f);
		Vector4 waves = water.GetVector("_WaveOffset"), clouds = layer.renderer.sharedMaterial.GetVector("_WaveOffset");
		LevelScene.Run(1f);
		Assert.Equal(new Vector2(a.position.x, a.position.z), new Vector2(ocean.position.x, ocean.position.z));
		Assert.NotEqual(waves, water.GetVector("_WaveOffset"));
		Assert.NotEqual(clouds, layer.renderer.sharedMaterial.GetVector("_WaveOffset"));
		// Worked offset: size is three latitudeHeights and scale is 60000 over size, so with a
		// height of 20000, scale is 1 and offset x is position x / 60000.
		float size = RNavigator.ActiveNavigator.latitudeHeight * 3f, scale = 60000f / size;
		Assert.Equal((1f - scale) / 2f + a.position.x / size, water.GetTextureOffset("_WaterMap").x, 0.001f);
		Assert.Equal(Vector3.zero, tremor.transform.localPosition);

		// At a forward speed of 20, StructureTension reaches 0.5 and the tremor shakes the camera;
		// each axis stays within 0.04, so the length stays at most 0.04·√3.
		l.ActiveAircraft.rigidbody.velocity = a.forward * 20f;
		LevelScene.Run(0.5f);
		Assert.True(StateManager.ActiveStateManager.StructureTension >= 0.5f);
		Assert.NotEqual(Vector3.zero, tremor.transform.localPosition);
		Assert.InRange(tremor.transform.localPosition.magnitude, 0f, 0.04f * Mathf.Sqrt(3f));

		l.ActiveAircraft.Stato = eAereoState.ESPLOSO;
		// The explosion time is set 10 s in the past, so the sea collider change is checked in its
		// settled state.
		l.ActiveAircraft.EsplosoTime = Time.time - 10f;
		LevelScene.Run(0.05f);
		Assert.Equal(-503f - 14f, sea.center.y, 0.2f);
	}

	[Fact]
	public void AntiZFightingLiftsRunwayLayersWithTheCameraDistance()
	{
		Level l = Fly();
		// Camera smoothing is off, so the camera group stays where the loop puts it.
		l.CameraGroup.GetComponent<CameraSmooth>().enabled = false;
		AntiZFightingLevel runway = Airport("TNCM").GetComponentInChildren<AntiZFightingLevel>();
		Assert.Contains(runway, Airport("TNCM").GetComponent<AntiZFighting>().levels);
		runway.isRunwayDisplacements = true;
		Vector3 rw = runway.transform.position;
		// Expected lifts above basePosition: 0.02 + 0.0012 × 15000 = 18.02 for the far camera, and
		// 0.02 + 0.0012 × 350 = 0.44 for the high one.
		foreach (var (camera, lift) in new[] { (new Vector3(20000f, 6f, 0f), 0.02f + 0.0012f * 15000f), (new Vector3(0f, 1006f, 0f), 0.02f + 0.0012f * 350f) })
		{
			l.CameraGroup.transform.position = rw + camera;
			LevelScene.Run(0.5f);
			Assert.Equal(lift, runway.transform.localPosition.y - runway.basePosition.y, 0.01f);
		}
	}

	[Fact]
	public void ScreenBlurCapturesTheActiveCameraBlursItAndHandsItOn()
	{
		Level l = Fly();
		// A 160 by 80 screen with the camera on its left half; the blurred texture comes out at 20
		// by 10, an eighth of each side.
		Screen.width = 160;
		Screen.height = 80;
		Camera cam = l.MainCamera.camera;
		cam.rect = new Rect(0f, 0f, 0.5f, 1f);
		cam.clearFlags = CameraClearFlags.SolidColor;
		cam.backgroundColor = new Color(0.6f, 0.6f, 0.6f);
		GameObject go = LevelScene.Go("Blur", null);
		go.SetActive(false);
		go.AddComponent<UITexture>();
		go.AddComponent<ScreenBlur>();
		go.SetActive(true);
		LevelScene.Run(0.2f);
		Texture2D blurred = (Texture2D)Master.blurTexture;
		Assert.Same(go.GetComponent<UITexture>().mainTexture, blurred);
		Assert.Equal((20, 10), (blurred.width, blurred.height));
		Color32[] px = blurred.GetPixels32();
		// Index 5 * 20 + 3 is row 5, column 3 of the 20-wide texture; the range takes thirteen
		// pixels of that row.
		Assert.Equal(new byte[] { 153, 153, 152, 151, 145, 127, 91, 49, 21, 7, 1, 0, 0 }, System.Array.ConvertAll(px[(5 * 20 + 3)..(5 * 20 + 16)], c => c.r));
		Assert.Equal((153, 0), (px[9].g, px[10].g));
		// A later UseBlurerTexture object gets the same stored texture, not a new capture.
		Assert.Same(blurred, LevelScene.Go("Back", null, typeof(UITexture), typeof(UseBlurerTexture)).GetComponent<UITexture>().mainTexture);
	}
}
