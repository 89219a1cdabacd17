/*
 * Scripts a loading mission: the player taxis into a marked zone, shuts the engines down, opens
 * and closes loading parts through the panel, restarts the engines and takes off. Before
 * base.Awake() it adds a ZonaA world element placed relative to the scenario airport, and
 * afterwards it sets MIZONE4 as the navigation target. Several LevelStep_Do steps force the
 * CameraTouch pan angle and zoom to frame each instruction. A last one turns the forcing off and
 * resets the camera. LateUpdate sends the player back to the zone phase if the engine-off phase
 * begins before the zone step is done.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0600 : Level_BaseSummaryMission
{
	public enum Phases
	{
		INTRO,
		ZONE,
		OFF,
		LOAD,
		TAKEOFF,
		FINISH
	}

	private LevelPhase intro = new LevelPhase(Phases.INTRO.GetHashCode());

	private LevelPhase zone = new LevelPhase(Phases.ZONE.GetHashCode());

	private LevelPhase off = new LevelPhase(Phases.OFF.GetHashCode());

	private LevelPhase load = new LevelPhase(Phases.LOAD.GetHashCode());

	private LevelPhase takeoff = new LevelPhase(Phases.TAKEOFF.GetHashCode());

	private LevelPhase finish = new LevelPhase(Phases.FINISH.GetHashCode());

	/// <summary>
	/// Read by LateUpdate to check whether the zone has been reached before the engine-off phase.
	/// </summary>
	private LevelStep zoneStep;

	private GameObject OggettoZona;

	protected override void Awake()
	{
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		base.startPanel = 0;
		base.startView = 0;
		// Added before base.Awake(), so it is already in worldLevelElements when the base setup
		// runs. Its name ZonaA is the one the reach-zone step looks for.
		worldLevelElements.Add(new World_LevelElement(Master.currentPlayBox.mission.scenario.airportIdent, Master.currentPlayBox.mission.scenario.reverse, new Vector3(303f, 124f, -5.7f), new Vector3(0f, 90f, 270f), "Elements/Buildings/ZonaA", true, 0, false));
		base.Awake();
		NavigationManager.SetMissionTarget(new RoutePoint(MngMain.getAirport("MIZONE4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_intro3")));
		zone.Add(new LevelStep_Do(delegate
		{
			CameraTouch cameraTouch = CameraGroup.GetComponent<CameraTouch>();
			cameraTouch.ForcePanAndZoom = true;
			cameraTouch.ForcedPanAngle = new Vector2(0f, 1f);
			cameraTouch.ForcedZoom = -0.2f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		// Reach-zone step for ZonaA. Its TextMessagePool carries the two msg_mss_60_move_sol
		// messages besides the main instruction.
		zoneStep = zone.Add(new LevelStep_ReachZone(TextMessageEntity.CreateLocalized("msg_mss_60_move"), "ZonaA", null, null, new TextMessagePool(14f, new TextMessageEntity[] { TextMessageEntity.CreateLocalized("msg_mss_60_move_sol_a"), TextMessageEntity.CreateLocalized("msg_mss_60_move_sol_b") })));
		zone.Add(new LevelStep_Do(delegate
		{
			// Hides the zone detector once the zone step is done. LateUpdate shows it again
			// whenever it restarts the zone phase.
			StopZoneDetector.zoneDetector.Hide();
		}));
		zone.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_load")));
		zone.Add(new LevelStep_Do(delegate
		{
			CameraTouch cameraTouch = CameraGroup.GetComponent<CameraTouch>();
			cameraTouch.ForcePanAndZoom = true;
			cameraTouch.ForcedPanAngle = new Vector2(-0.95f, 1.65f);
			cameraTouch.ForcedZoom = -0.5f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		off.Add(new LevelStep_EnginesNoStart(TextMessageEntity.CreateLocalized("msg_mss_60_engoff")));
		// Asks for panel 4, which the following RN123 option steps act on through its 4_Pedana and
		// 4_Nose controls.
		load.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_60_panel4"), 4, false));
		load.Add(new LevelStep_Do(delegate
		{
			CameraTouch cameraTouch = CameraGroup.GetComponent<CameraTouch>();
			cameraTouch.ForcePanAndZoom = true;
			cameraTouch.ForcedPanAngle = new Vector2(-0.1f, -0.3f);
			cameraTouch.ForcedZoom = -0.7f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		load.Add(new LevelStep_RN123_Options(TextMessageEntity.CreateLocalized("msg_mss_60_open1"), LevelStep_RN123_Options.ControlType.PEDANA_APERTA, "4_Pedana", "click0"));
		load.Add(new LevelStep_Do(delegate
		{
			CameraTouch cameraTouch = CameraGroup.GetComponent<CameraTouch>();
			cameraTouch.ForcePanAndZoom = true;
			cameraTouch.ForcedPanAngle = new Vector2(-0.8f, -0.3f);
			cameraTouch.ForcedZoom = -0.7f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		load.Add(new LevelStep_RN123_Options(TextMessageEntity.CreateLocalized("msg_mss_60_open2"), LevelStep_RN123_Options.ControlType.MUSO_APERTO, "4_Nose", "click0"));
		load.Add(new LevelStep_Do(delegate
		{
			// Ends the forced framing set by the earlier steps and resets the camera before the
			// fade.
			CameraTouch cameraTouch = CameraGroup.GetComponent<CameraTouch>();
			cameraTouch.ForcePanAndZoom = false;
			cameraTouch.Reset();
			InputManager.ActiveInputManager.SetViewBase();
		}));
		load.Add(new LevelStep_FadeOutFadeIn(TextMessageEntity.CreateLocalized("msg_mss_60_wait"), 2f));
		load.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_loadfinish")));
		// Closing everything is required before the engines can be restarted and the taxi message
		// shown.
		load.Add(new LevelStep_RN123_Options(TextMessageEntity.CreateLocalized("msg_mss_60_close"), LevelStep_RN123_Options.ControlType.TUTTO_CHIUSO));
		load.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_60_engon"), true, true));
		load.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_taxi")));
		takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_60_takeoff"), 1000f, 300f));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_60_finish")));
		Steps.AddRange(intro);
		Steps.AddRange(zone);
		Steps.AddRange(off);
		Steps.AddRange(load);
		Steps.AddRange(takeoff);
		Steps.AddRange(finish);
	}

	private void LateUpdate()
	{
		// Entering the engine-off phase while zoneStep is not accomplished restarts the sequence
		// at the zone phase. The detector is shown again, the current step is stopped and Steps is
		// rebuilt without the intro. SetStep(0) then begins at the first zone step, which
		// reapplies the first camera framing.
		if (CurrentStep != null && CurrentStep.levelPhaseID == Phases.OFF.GetHashCode() && !zoneStep.isAccomplished())
		{
			StopZoneDetector.zoneDetector.Show();
			CurrentStep.Stop();
			Steps = new List<LevelStep>();
			Steps.AddRange(zone);
			Steps.AddRange(off);
			Steps.AddRange(load);
			Steps.AddRange(takeoff);
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
