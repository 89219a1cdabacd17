using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using System;
using System.Globalization;

/// <summary>
/// Level is the base class for all the challenge/mission/fastland.
/// </summary>
public class Level : MonoBehaviour
{
	const int PHASESTALLPROCEDURE = 989898;
	
	#region FIXED LEVEL DATA
	
	
	/// <summary>
	/// List of the LevelSteps which constitute the mission
	/// </summary>
	public List<LevelStep> Steps = new List<LevelStep>();
	
	/// <summary>
	/// The weather sets.
	/// </summary>
	public string[] WeatherSets;
	
	/// <summary>
	/// The next level.
	/// </summary>
	public string NextLevel = "";
	
	/// <summary>
	/// The start position.
	/// </summary>
	public float StartX;
    /// <summary>
    /// The start Y.
    /// </summary>
	public float StartY;
    /// <summary>
    /// The start Z.
    /// </summary>
	public float StartZ;
    /// <summary>
    /// The start rotation Y.
    /// </summary>
	public float StartRotationY;
    /// <summary>
    /// The start speed.
    /// </summary>
	public float StartSpeed;
    /// <summary>
    /// The start potenza.
    /// </summary>
	public float StartPotenza;
	
	
	/// <summary>
	/// The start state of the engine.
	/// </summary>
	public Engine.EngineState StartEngineState;
	
	/// <summary>
	/// The start flap position.
	/// </summary>
	public float StartFlap;
	
	/// <summary>
	/// The start landing gear position.
	/// </summary>
	public eGearState StartCarrello;
   
	
	/// <summary>
	/// The index of the WheatherTemplate
	/// </summary>
	public int WeatherTemplate;
   
   
    /// <summary>
    /// The settings wind.
    /// </summary>
     [HideInInspector]
	public float SettingsWind;
    /// <summary>
    /// The settings wind direction.
    /// </summary>
     [HideInInspector]
	public float SettingsWindDirection;
    /// <summary>
    /// The settings clouds.
    /// </summary>
     [HideInInspector]
    public float SettingsClouds;
    /// <summary>
    /// The Clouds Height
    /// </summary>
     [HideInInspector]
    public float SettingsCloudsHeight;
    /// <summary>
    /// The fog.
    /// </summary>
     [HideInInspector]
    public float SettingsFog;
    /// <summary>
    /// The rain.
    /// </summary>
     [HideInInspector]
    public bool SettingsRain;
    /// <summary>
    /// The snow.
    /// </summary>
     [HideInInspector]
    public bool SettingsSnow;
    /// <summary>
    /// The storm.
    /// </summary>
     [HideInInspector]
    public bool SettingsStorm;
    
    /// <summary>
    /// The automatic flaps.
    /// </summary>
     [HideInInspector]
	public bool AutoFlaps;
	
	/// <summary>
	/// If the mission has started or not.
	/// </summary>
     [HideInInspector]
	public bool Started;
	
	/// <summary>
	/// The active mission.
	/// </summary>
     [HideInInspector]
	public static Level ActiveLevel;
   
    /// <summary>
    /// The map mode active or not.
    /// </summary>
     [HideInInspector]
	public bool MapMode;
	
	/// <summary>
	/// The active aircraft obj.
	/// </summary>
     [HideInInspector]
	public Aircraft ActiveAircraft;
	
	/// <summary>
	/// If the flight was recorded or not.
	/// </summary>
     [HideInInspector]
	public bool Recording;

    /// <summary>
    /// The active carrier.
    /// </summary>
     [HideInInspector]
	public GameObject ActiveCarrier;
   
    /// <summary>
    /// The camera group.
    /// </summary>
     [HideInInspector]
	public GameObject CameraGroup;
    /// <summary>
    /// The main camera.
    /// </summary>
     [HideInInspector]
	public GameObject MainCamera;
    /// <summary>
    /// The cockpit camera.
    /// </summary>
    [HideInInspector]
	public GameObject CockpitCamera;
    /// <summary>
    /// The inner cockpit camera.
    /// </summary>
     [HideInInspector]
	public GameObject InnerCockpitCamera;
    /// <summary>
    /// The shadow.
    /// </summary>
    [HideInInspector]
	public GameObject Shadow;
    /// <summary>
    /// The aircraft lights.
    /// </summary>
    [HideInInspector]
	public GameObject AircraftLights;

    /// <summary>
    /// The Level time.
    /// </summary>
     [HideInInspector]
	public float LevelTime;
    /// <summary>
    /// The flight time.
    /// </summary>
     [HideInInspector]
	public float FlightTime;
	
	/// <summary>
	/// The best saved time.
	/// </summary>
     [HideInInspector]
	public int BestSavedTime;
	
	#endregion

	
	#region HEAVY GAMEPLAY DATA
	
	/// <summary>
	/// List of control panels contained in this level.
	/// </summary>
	public Dictionary<string, SingleControlManager> SingleControls = new Dictionary<string, SingleControlManager>();
   
   /// <summary>
   /// The current Level step.
   /// </summary>
   [HideInInspector]
	public  LevelStep CurrentStep;
	
	/// <summary>
	/// The GUI of Level.
	/// </summary>
     [HideInInspector]
	public GameObject Gui;
	
	/// <summary>
	/// The index of the current step.
	/// </summary>
     [HideInInspector]
	public int CurrentStepIndex;
	
	
	/// <summary>
	/// Amount of seconds to wait before ending the mission. During these seconds the pilot can do manoeuvres and enjoy the ending situation.
	/// </summary>
	public float endtimeLeft = 3;
	
   /// <summary>
   /// The camera view ( Chase camera)
   /// </summary>
     [HideInInspector]
	public int CameraView;
	
	private const string controlsCommonPrefix = "Controls_Panel";

	/// <summary>
	/// The startview. (-1 for use setting option)
	/// </summary>
	protected int startView =-1;
    /// <summary>
    /// The current view.
    /// </summary>
	protected int currentView;
	
	/// <summary>
	/// The wind direction.
	/// </summary>
    protected float windDirection;

    /// <summary>
    /// The cockpit.
    /// </summary>
     [HideInInspector]
	public GameObject cockpit;
	
	
	
	private bool loadingCompleted = false;
	
	
	/// <summary>
	/// The LevelCache.
	/// </summary>
	public static LevelCache LevelCache;
   
	/// <summary>
	/// The control panels.
	/// </summary>
     [HideInInspector]
    public GameObject[] ControlPanels;

	/// <summary>
	/// The switch for selecting the right and left controls panel.
	/// </summary>
	[HideInInspector]
    public SingleControlManager_Selector SwitchR;
	/// <summary>
	/// The switch for selecting the right and left controls panel.
	/// </summary>
	[HideInInspector]
	public SingleControlManager_Selector SwitchL;
	
	/// <summary>
	/// Index of the current panel.
	/// </summary>
	private int currentPanelIndex = 0;

	/// <summary>
	/// The camera rectangle needed.
	/// </summary>
	protected CameraRectMode cameraRectMode;
	protected enum CameraRectMode{SimpleControl, Panel, FullScreen, Map, Pause}
	/// <summary>
	/// The camera rect for the map panel
	/// </summary>
	[HideInInspector]
	public Rect cameraMapLcdRect = new Rect(0,0,0,0);
	
	
	private LevelStep_Stall stepStall;
	private LevelStep stepStallOk;
	private bool forceWin = false;
	
	
	private SingleControlManager genericInfoEvidence;


	/// <summary>
	/// End message.
	/// </summary>
     [HideInInspector]
	public string EndMessage = "";

	/// <summary>
	/// The heigth of camera rect in case of image taken by a phone.
	/// </summary>
     [HideInInspector]
	public float CameraPhoneHeight = 0.38f;
	/// <summary>
	/// The heigth of camera rect in case of image taken by a tablet.
	/// </summary>
	[HideInInspector]
	public float CameraTabletHeight = 0.3134f;

	/// <summary>
	/// Achievements unlocked.
	/// </summary>
     [HideInInspector]
	public List<string> AchievementsUnlocked = new List<string>();
	
	/// <summary>
	/// Temperature at sea level.
	/// </summary>
     [HideInInspector]
	public float TempAtSeaLevel = 30;
   
	/// <summary>
	/// Who destroyed my plane? Find out.
	/// </summary>
     [HideInInspector]
   public string DestroyedBy = "";
	
	
	/// <summary>
	/// The Zoom of the map in RAS.
	/// </summary>
     [HideInInspector]
	public float MapZoom = 0.05f; //degree
	
	//----- REPLAY -----
	/// <summary>
	/// The ressource to use to draw the replay traces
	/// </summary>
     [HideInInspector]
      public List<GameObject> ReplayObjectList = new List<GameObject>();
	
	//----- MAP -----
	/// <summary>
	/// The start latitude.
	/// </summary>
     [HideInInspector]
	public float StartLatitude = 45.3957f;
	/// <summary>
	/// The start longitude.
	/// </summary>
     [HideInInspector]
	public float StartLongitude = 10.8885f;

	/// <summary>
	/// The start latitude for the map.
	/// </summary>
	[HideInInspector]
	public float MapStartLatitude = 45.3957f;
	/// <summary>
	/// The start longitude for the map.
	/// </summary>
	[HideInInspector]
	public float MapStartLongitude = 10.8885f; 
	
	/// <summary>
	/// The left fuel start quantity.
	/// </summary>
	public float leftFuelStartQuantity = 0.1f;
	/// <summary>
	/// The right fuel start quantity.
	/// </summary>
	public float rightFuelStartQuantity = 0.1f;
	
	/// <summary>
	/// The list of additional cameras.
	/// </summary>
	protected List <AircraftCamera> additionalCameras = new List<AircraftCamera>();
	/// <summary>
	/// The World level elements.
	/// </summary>
	[HideInInspector]
    public List<World_LevelElement> worldLevelElements = new List<World_LevelElement>();
		
	#endregion
	
	// ------------------------ LEVEL ------------------------
	
	/// <summary>
	/// Pauses the game when the application comes back from the background.
	/// </summary>
	/// <param name="pause">If the application is being paused.</param>
	private void OnApplicationPause(bool pause)
	{
		if (Master.Replay)
		{
			if (Time.timeScale == 1f)
				Time.timeScale = 0f;
		}
		else if (!Master.Paused && loadingCompleted && !pause)
		{
			Debug.Log("Application Pause");
			InputManager.ActiveInputManager.SetPaused();
		}
	}
	
	/// <summary>
	/// Set the game mode to Pause. Call the base and then you own implementation.
	/// </summary>
	public virtual void SetPaused()
	{
		Master.Paused = true;
		Time.timeScale = 0f;
		AudioListener.pause = true;
		
		setCameraRect(true);
		
		MenuMaster.instance.LoadViewImmediate ("Pause");
		iAD.LoadBannerIfNeeded();
	}
   /// <summary>
   /// Set Mode of play to waiting for player. Call the base and then you own implementation.
   /// </summary>
   public virtual void SetStartDelayed()
   {
		setCameraRect(false);
      Master.Paused = true;
      Time.timeScale = 0f;
      AudioListener.pause = false;
	  MenuMaster.instance.LoadViewImmediate ("StartDelayed");
	   iAD.LoadBannerIfNeeded();
   }
	
		
	/// <summary>
	/// Resumes the game.
	/// </summary>
	public virtual void SetResumed()
	{
		iAD.HideBannerIfNeeded();
		AudioListener.pause = false;
		Master.Paused = false;
		Time.timeScale = 1;
		setCameraRect(false);
		
		MenuMaster.instance.LoadView("InGame");
		
	}
   
	/// <summary>
	/// Determines whether this instance can auto pilot.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can auto pilot; otherwise, <c>false</c>.
	/// </returns>
	public virtual bool CanAutoPilot()
	{
		return (Master.currentPlayBox.playBoxType ==  PlayBox.PlayBoxType.FlightSimulator);
	}
	
	public virtual string AircraftModel
	{ get{
		  return Master.Aircraft;}
	  }
	
	
	/// <summary>
	/// Loads the weather set.
	/// </summary>
	/// <param name="WeatherSetMode">Can be "metar" (WAS_DAY as default), "random" or "settings". Default is Master.WeatherEngine value</param>
	protected virtual void LoadWeatherSet(string WeatherSetMode)
	{
		string WeatherSetPath = "WeatherSets/DAY";
		
		if (WeatherSetMode == "random")
		{
			WeatherSetPath = "WeatherSets/" + WeatherSets[UnityEngine.Random.Range(0,WeatherSets.Length)];
		}
		else if (WeatherSetMode == "settings")
		{
			SettingsWind = PlayerPrefs.GetFloat("weatherwind",0.2f) * 20f;
			SettingsWindDirection = UnityEngine.Random.Range(0f,360f);
			SettingsClouds = PlayerPrefs.GetFloat("weatherclouds",0.3f);
			SettingsFog = PlayerPrefs.GetFloat("weatherfog",0.1f);
			
			if (SettingsClouds >= 0.8f)
			{
				SettingsCloudsHeight = 0.1f;
				SettingsStorm = true;
				SettingsRain = true;
			}
			else if (SettingsClouds >= 0.7f && SettingsClouds < 0.8f)
			{
				SettingsCloudsHeight = 0.4f;
				SettingsStorm = false;
				SettingsRain = true;
			}
			else
			{
				SettingsCloudsHeight = 0.7f;
				SettingsStorm = false;
				SettingsRain = false;
			}
		
			if (PlayerPrefs.GetString("weathertime","day") == "dawn")
				WeatherSetPath = "WeatherSets/DAWN";
			else if (PlayerPrefs.GetString("weathertime","day") == "night")
				WeatherSetPath = "WeatherSets/NIGHT";
			else
				WeatherSetPath = "WeatherSets/DAY";
		
			if (SettingsClouds >= 0.7f)
			{
				if (WeatherSetPath == "WeatherSets/DAY" || WeatherSetPath == "WeatherSets/DAWN")
				{
					WeatherSetPath = "WeatherSets/OVERCAST";
				}
			}
		}
		else //Srct == "metar"
		{
			MngAirport a = MngMain.GetNearestAirport(StartLatitude,StartLongitude);
			
			MngWeather meteo=null;
			
			if (a != null)
			{
				meteo = MngMain.getWeather(a.Ident);
			}
			
			if (meteo == null)
			{
				meteo = new MngWeather();
				meteo.Wind = 4;
				meteo.WindDirection = 0;
				meteo.Clouds = 0.8f;
				meteo.WeatherCode = 201;
			}
			
			
			SettingsWind = meteo.Wind;
			SettingsWindDirection = meteo.WindDirection;
			SettingsClouds = ((float)meteo.Clouds / 100f * 0.3f);
			
			float cd = SolarZenith.ComputeSolarZenith(StartLatitude,StartLongitude);
			
			if (cd < 80f)
				WeatherSetPath = "WeatherSets/DAY";
			else if (cd >= 80f && cd < 100f)
				WeatherSetPath = "WeatherSets/DAWN";
			else
				WeatherSetPath = "WeatherSets/NIGHT";
			
			int c = meteo.WeatherCode;
			if (c >= 200 && c < 300)
			{
				WeatherSetPath = "WeatherSets/OVERCAST";
				SettingsClouds += 0.7f;
				SettingsFog = 0.7f;
				SettingsCloudsHeight = 0.1f;
				SettingsStorm = true;
				SettingsRain = true;
			}
			else if (c >= 300 && c < 400)
			{
				WeatherSetPath = "WeatherSets/OVERCAST";
				SettingsClouds += 0.7f;
				SettingsFog = 0.6f;
				SettingsCloudsHeight = 0.1f;
				SettingsStorm = true;
				SettingsRain = true;
			}
			else if (c >= 500 && c < 600)
			{
				WeatherSetPath = "WeatherSets/OVERCAST";
				SettingsClouds += 0.6f;
				SettingsFog = 0.5f;
				SettingsCloudsHeight = 0.4f;
				SettingsRain = true;
			}
			else if (c >= 600 && c < 700)
			{
				WeatherSetPath = "WeatherSets/OVERCAST";
				SettingsClouds += 0.6f;
				SettingsFog = 0.7f;
				SettingsCloudsHeight = 0.4f;
				SettingsRain = true;
			}
			else if (c == 800) {
				SettingsFog = 0.0f;
				SettingsCloudsHeight = 0.8f;
				SettingsStorm = false;
				SettingsRain = false;
				}
            else if (c == 801) {
				SettingsClouds += 0.1f;
				SettingsFog = 0.1f;
				SettingsCloudsHeight = 0.7f;
				SettingsStorm = false;
				SettingsRain = false;
				}
            else if (c == 802) {
				SettingsClouds += 0.2f;
				SettingsFog = 0.1f;
				SettingsCloudsHeight = 0.6f;
				SettingsStorm = false;
				SettingsRain = false;
				}
            else if (c == 803) {
				SettingsClouds += 0.3f;
				SettingsFog = 0.2f;
				SettingsCloudsHeight = 0.5f;
				SettingsStorm = false;
				SettingsRain = false;
				}
            else if (c == 804) {
				SettingsClouds += 0.4f;
				SettingsFog = 0.2f;
				SettingsCloudsHeight = 0.4f;
				SettingsStorm = false;
				SettingsRain = false;
				}
			else {
				SettingsFog = 0.0f;
				SettingsCloudsHeight = 0.8f;
				SettingsStorm = false;
				SettingsRain = false;
				}
			
		}
		
		
		 UnityEngine.Object.Instantiate(Resources.Load(WeatherSetPath));
		
	}
	
	
	
	/// <summary>
	/// Loads the weather set, using the Master.WeatherEngine value as mode.
	/// </summary>
	protected virtual void LoadWeatherSet()
	{
		LoadWeatherSet(Master.WeatherEngine);
	}

	
	
	/// <summary>
	/// Switches to the next camera view.
	/// </summary>
	public void NextCameraView()
	{
		if ((Master.GameState == eGameState.PLAYING) && (!Master.Replay) && (!Master.Paused))
		{
			if (CameraView == (2 + additionalCameras.Count))
				CameraView = 0;
			else
				CameraView++;
			
			if (CameraView == 1)
				Master.CameraView = 1;
			else
				Master.CameraView = 0;
			
			SetView(CameraView);
			
			ActiveCockpit(true);
		}
	}
	

	
	protected virtual void Awake()
	{
		UnityEngine.Debug.Log("Quality Setting:" + QualitySettings.GetQualityLevel());
		Master.LastUserStat = Master.getUserStat();
		
     	Master.GameState = eGameState.INTRO;
		Resources.UnloadUnusedAssets();

      ActiveLevel=this;
		
      LevelCache = GameObject.Find("LevelCache").GetComponent<LevelCache>();
		if (GameObject.Find ("Manager") == null) 
      {
	         Instantiate(Resources.Load("Menu/Manager"));			
		}
		
		InputManager.ActiveInputManager.ScreenSleepNever();
		
		LoadWeatherSet();
		
		TempAtSeaLevel = 30f - Mathf.Abs(StartLatitude*0.35f);
		
		iAD.HideBannerIfNeeded();
		
		Gui = GameObject.Find("GUI");
		
		
		MainCamera = GameObject.Find("MainCamera");
		
		
		//NEW SLIDE AIRPLANES + CACHE 
		
		
		
		GameObject Aircraft = LevelCache.GetInstance("Aircraft" + AircraftModel, "Aircrafts/"+AircraftModel+"/Aircraft") ;
		Aircraft.transform.parent = null;
		Aircraft.SetActive(true);
		
		
      
		ActiveAircraft = Aircraft.GetComponent<Aircraft>();
		
		
		ActiveAircraft.rafficaDuration = WeatherSet.ActiveWeatherSet.WindDuration;
		ActiveAircraft.rafficaStrength = WeatherSet.ActiveWeatherSet.WindStrenght;
		
		this.windDirection = WeatherSet.ActiveWeatherSet.WindDirection;
		ActiveAircraft.wind = new Vector3(Mathf.Sin(windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind, 0.0F, Mathf.Cos(windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind);
		
		ActiveAircraft.fuelManager.SetInitialQuantity(leftFuelStartQuantity, rightFuelStartQuantity);
      
		ActiveAircraft.weatherManager.initFromWheaterTemplate(WeatherTemplate);
		
		AircraftCamera[] aircraftCameraList=ActiveAircraft.GetComponentsInChildren<AircraftCamera>();
		foreach(AircraftCamera item in aircraftCameraList)
			additionalCameras.Add (item);

		Shadow = LevelCache.GetInstance("Shadow" + AircraftModel, "Aircrafts/"+AircraftModel+"/Shadow");
		Shadow.SetActive(true);
		
      cockpit = LevelCache.GetInstance("Cockpit" + AircraftModel, "Aircrafts/"+AircraftModel+"/Cockpit");
		cockpit.SetActive(true);
		//NEW SLIDE AIRPLANES + CACHE 

		cockpit.transform.parent = Gui.transform;

		// Camere
		
		InnerCockpitCamera = GameObject.Find("innercockpitcamera");
     	CameraGroup = GameObject.Find("CameraGroup");
      	CameraGroup.GetComponentInChildren<CameraSmooth>().Target = ActiveAircraft.transform;
		CameraGroup.GetComponentInChildren<CameraSmooth>().distance = ActiveAircraft.CameraDistance;
		CameraGroup.GetComponentInChildren<CameraSmooth>().height = ActiveAircraft.CameraHeight;
		
		if (Master.RemoteControlled)
		{
			CameraGroup.GetComponent<CameraTouch>().enabled = false;
		}
		
		CockpitCamera = GameObject.Find("CockpitCamera");
		AircraftLights = FindGO(ActiveAircraft.gameObject, "LandingLights");

		if (!WeatherSet.ActiveWeatherSet.Lights)
			foreach  (GameObject g in GameObject.FindGameObjectsWithTag("LandingLights")) g.SetActive(false);
		InputManager.ActiveInputManager.OffsetPitch = PlayerPrefs.GetFloat("OffsetPitch",-55);

		ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));

		ActiveAircraft.transform.eulerAngles = new Vector3(0f, StartRotationY, 0f);
		ActiveAircraft.Velocita = StartSpeed;
		ActiveAircraft.Stato = eAereoState.INVOLO;
		ActiveAircraft.LandingGearState = StartCarrello;
		InputManager.ActiveInputManager.InitializeInputGUI((int)StartCarrello,StartPotenza,StartEngineState,StartFlap);
		SetView(0);
		Time.timeScale=0;
		
		GameObject.Find("Terrains").GetComponent<RNavigator>().LoadWorld(MapStartLatitude, MapStartLongitude);
		GameObject.Find("Terrains").GetComponent<RNavigator>().LoadTerrains(StartLatitude, StartLongitude);
	}

	/// <summary>
	/// Gets the "takeoff" tag of an airport.
	/// </summary>
	/// <param name="airportName">Airport name (ie.: LIPB)</param>
	public GameObject getTakeOffTag(string airportName)
	{
		GameObject airport = GameObject.Find(airportName);
		if (airport == null)
		{
			Debug.Log("Airport "+airportName+" not found!");
		}
		return FindGO(airport,"TakeoffTag");
	}

	/// <summary>
	/// Instantiate the navigational system of the plane.
	/// </summary>
	/// <param name="airport">The airport.</param>
	/// <param name="reverse">If pointing on the reverse runway.</param>
	/// <param name="showFlightPath">If showing flight path.</param>
	public Transform InstantiateNavigationManager(MngAirport airport, bool reverse, bool showFlightPath)
	{
		GameObject navigationManagerPrefab;
		if (showFlightPath)
			navigationManagerPrefab = (GameObject)Resources.Load("Scene/NavigationManagerTutorial");
		else
			navigationManagerPrefab = (GameObject)Resources.Load("Scene/NavigationManager");
        GameObject cav = (GameObject)GameObject.Instantiate(navigationManagerPrefab);

		cav.transform.parent = RNavigator.ActiveNavigator.Airs.transform;
        cav.GetComponent<NavigationManager>().SetupNavigationManager(airport, reverse);
		return cav.transform;
	}
	

	public void setChallengerPosition(Transform ILS, ChallengerRelativePosition position)
	{
		Vector3 relativeDirection = Quaternion.AngleAxis(position.positionAngle, Vector3.up)*ILS.forward;
		
		if (position.startFling)
		{
			ActiveAircraft.SetPosition(ILS.position + relativeDirection*position.distance + Vector3.up*position.altitude);
			ActiveAircraft.transform.eulerAngles = Vector3.up *(position.directionAngle + ILS.eulerAngles.y + 180);
		}
		else
		{
			Vector3 pos = ILS.position + relativeDirection*position.distance;
			StartX = pos.x;
			StartZ = pos.z;
			StartY = 9000;
			Ray ray = new Ray(new Vector3(StartX, 20000, StartZ), Vector3.down);
			RaycastHit hit;
			int layerMask = 1 << 15;
			if (Physics.Raycast(ray, out hit, 20000, layerMask)) 
			{
				StartY = hit.point.y + 4;
			}
			ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
			ActiveAircraft.transform.eulerAngles = Vector3.up * (position.directionAngle + ILS.eulerAngles.y + 180);
		}
	}

	/// <summary>
	/// Setup this instance for flying. Should be used in the awake phase.
	/// </summary>
	/// <param name="ILS">The ILS where to place the challenger</param>
	/// <param name="distanceFromILS">Distance from ILS</param>
	/// <param name="inverseDirection">If the plane must be orientated as the ILS or inverse.</param>
	public void setForFly(Transform ILS = null, float distanceFromILS = 8000, bool inverseDirection = false, float altitude = 0, float direction = -1)
	{
		if (ILS == null)
		{
			Vector3 pos = RNavigator.ActiveNavigator.WorldPositionFromCoords(StartLatitude, StartLongitude);
			StartX = pos.x;
			StartZ = pos.z;
			ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
		}
		else
		{
			ActiveAircraft.SetPosition(ILS.position + ILS.forward * distanceFromILS + Vector3.up * altitude);
			if (direction == -1)
			{
				ActiveAircraft.transform.eulerAngles = Vector3.up * (ILS.eulerAngles.y + (inverseDirection ? 0 : 180));
			}
			else
			{
				ActiveAircraft.transform.eulerAngles = Vector3.up * (direction + ILS.eulerAngles.y + (inverseDirection ? 0 : 180));
			}
		}
	}
	
	/// <summary>
	/// Send aircraft Over a "takeoff" tag. Should be used in the awake phase.
	/// </summary>
	/// <param name="airportName">Airport name (ie.: LIPB)</param>
	public void setOverTakeoffTag(string airportName)
	{
		GameObject tag = getTakeOffTag(airportName);
		Vector3 pos = tag.transform.position;
		StartX = pos.x;
		StartZ = pos.z;
		StartY = 3000;
		Ray ray = new Ray(new Vector3(StartX, 15000, StartZ), Vector3.down);
		RaycastHit hit;
		int layerMask = 1 << 15;
		if (Physics.Raycast(ray, out hit, 20000, layerMask)) 
		{
			StartY = hit.point.y + 4;
		}
		ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
		ActiveAircraft.transform.eulerAngles = tag.transform.eulerAngles;
	}

	/// <summary>
	/// Setups for the airport. Should be used in the awake phase.
	/// </summary>
	/// <returns>The airport.</returns>
	/// <param name="ident">Airport Identifier</param>
	/// <param name="startAngle">Start angle.</param>
	public MngAirport SetupForAirport(string scenarioName, string ident, float startAngle = 0, string startFrom = null)
	{
		MngAirport airport = MngMain.LoadAirports().FirstOrDefault(a => a.Ident.Equals(ident));
		if (airport == null)
		{
			Debug.LogError("Aeroporto " + ident + " non trovato!");
		}
		
		MapStartLatitude = airport.Latitude;
        MapStartLongitude = airport.Longitude;
		
		if (startFrom == null)
		{
			StartLatitude = airport.Latitude;
			StartLongitude = airport.Longitude;
		}
		else
		{
			string[] s = startFrom.Split(new char[]{','});
			StartLatitude = float.Parse (s[0], CultureInfo.InvariantCulture);
			StartLongitude = float.Parse (s[1], CultureInfo.InvariantCulture);
		}
		StartRotationY = startAngle;
		
		return airport;
	}

	/// <summary>
	/// Saves the texture. Don't use, trigger now does it.
	/// </summary>
	/// <returns>The texture.</returns>
	/// <param name="tex">Texture</param>
	/// <param name="imageName">Image name.</param>
	public IEnumerator SaveTexture(Texture2D tex, string imageName) 
	{
		byte[] byt = tex.EncodeToPNG();

		File.WriteAllBytes(imageName, byt);

		yield return null;
	}

	


	/// <summary>
	/// Starts the mission.
	/// </summary>
	public virtual void InitMission()
	{
		RenderSettings.fog = true;
		
		CameraGroup.transform.position = ActiveAircraft.transform.position + ActiveAircraft.transform.up * 50;
		CameraGroup.transform.rotation = ActiveAircraft.transform.rotation;
		CameraGroup.GetComponent<CameraSmooth>().enabled = true;
		CameraGroup.GetComponent<CameraSmooth>().SmoothIn();

		if (startView != -1)
		{
			Master.CameraView = startView;	
		}
		
		
		SetView(Master.CameraView);
		CameraView = Master.CameraView;
		ActiveCockpit(true);

		Master.GameState = eGameState.PLAYING;
		InputManager.ActiveInputManager.Flaps = StartFlap;
	}
	
	
	
	/// <summary>
   /// Initializes the mission. Call the base and then you own implementation.
   /// </summary>
	protected virtual void Start()
	{
		BackgroundMusicManager.FadeToMusic(7);
		
		Handheld.StopActivityIndicator();
		
		if (QualitySettings.GetQualityLevel() == 0)
		{
			foreach(GameObject g in GameObject.FindGameObjectsWithTag("LandingLights"))
			{
				foreach(Light l in g.GetComponentsInChildren<Light>())
					l.enabled = false;
			}
		}
		Master.Paused=false;
		InputManager.ActiveInputManager.Potenza=StartPotenza;
		CameraGroup.GetComponent<CameraSmooth>().enabled = false;
		RenderSettings.fog = false;
		
		StartMission();
		setCameraRect(false);
	}

	public virtual void StartMission()
	{
		BackgroundMusicManager.Stop();
		
		
		iAD.HideBannerIfNeeded();
		
		Master.Paused = false;
		MenuMaster.instance.LoadView ("InGame");
      
		InstantiateControls();
		
		SetView(0);
		SetStep(0);

		Time.timeScale = 1.0f;
		Started = true;
      
     
		InitMission();
		
	}
	
	/// <summary>
	/// Creates a control panel object.
	/// </summary>
	/// <returns>The control panel.</returns>
	/// <param name='index'>Panel index.</param>
	protected GameObject InstantiateControlPanel(int index, bool active)
	{
		GameObject controlPanel;
		string key = controlsCommonPrefix + index;
		string path = "Aircrafts/Shared/"+key;
		
		if (ActiveAircraft.isControlPanelCustomized(index))
		{
			key = controlsCommonPrefix + AircraftModel + "_" + index;
			path = "Aircrafts/"+AircraftModel+"/" + controlsCommonPrefix + index;
		}
		
		// tutorial: load a prefabricated control panel, if any
		controlPanel = LevelCache.GetPreInstalledControls(key);
		
		if (controlPanel==null)
		{
			GameObject aux = LevelCache.GetCopy(key, path);
			
			controlPanel = NGUITools.AddChild(Manager.instance.AirplaneControls, aux);
			Destroy(aux);
		}
		
		
		controlPanel.SetActive(true);
		
		SingleControlManager[] components = controlPanel.GetComponentsInChildren<SingleControlManager>(true);
		foreach(SingleControlManager c in components)
		{
			string panelControlName = string.Format("{0}_{1}", index, c.gameObject.name);
			SingleControls.Add(panelControlName, c);
		}
		
		controlPanel.SetActive(active);
		controlPanel.name = controlsCommonPrefix + index;
		
		return controlPanel;
	}

	/// <summary>
	/// Instantiates the tutorial.
	/// </summary>
	/// <returns>The tutorial object.</returns>
	/// <param name="name">Name.</param>
	protected GameObject InstantiateTutorial(string name)
	{
		GameObject tutorialObject;
		
		tutorialObject = LevelCache.GetPreInstalledControls(name);
		
		if (tutorialObject==null)
		{
			var aux = (GameObject)GameObject.Instantiate(Resources.Load("Tutorials/" + name));
			tutorialObject = NGUITools.AddChild(Manager.instance.AirplaneControls, aux);
			Destroy(aux);
		}
		
		SingleControls.Add(name, tutorialObject.GetComponent<SingleControlManager>());
		tutorialObject.SetActive(false);
		tutorialObject.name = name;
		
		return tutorialObject;
	}
	
	/// <summary>
	/// Instantiates the controls.
	/// </summary>
	protected virtual void InstantiateControls()
	{   
		if (!Master.RemoteControlled)
		{ 
			ControlPanels = new GameObject[6];

			ControlPanels[0] = InstantiateControlPanel(0, true);
			ControlPanels[1] = InstantiateControlPanel(1, false);
			ControlPanels[2] = InstantiateControlPanel(2, false);
			ControlPanels[3] = InstantiateControlPanel(3, false);
			ControlPanels[4] = InstantiateControlPanel(4, false);
			ControlPanels[5] = InstantiateControlPanel(5, false);
			
			genericInfoEvidence = InstantiateTutorial("Tutorial_GenericInfo").GetComponent<SingleControlManager>();
			
			currentPanelIndex = 0;
			SingleControls.Add("SwitchR", (SwitchR = Manager.instance.AirplaneControls.transform.Find("SwitchR").GetComponent<SingleControlManager_Selector>()));
			SingleControls.Add("SwitchL", (SwitchL = Manager.instance.AirplaneControls.transform.Find("SwitchL").GetComponent<SingleControlManager_Selector>()));
		}
	}
	
	/// <summary>
	/// Gets or sets the index of the current panel.
	/// </summary>
	/// <value>The index of the current panel.</value>
	public int CurrentPanelIndex
	{
		get { return currentPanelIndex; }
		set
		{
			if (currentPanelIndex == value)
				return;
			
			// map hides
			if (currentPanelIndex == 3)
				MapInGame.instance.initializeMap(true);

			releaseControl(currentPanelIndex);
			ControlPanels[currentPanelIndex].SetActive(false);
			
			ControlPanels[value].SetActive(true);
			currentPanelIndex = value;
			setCameraRect(false);

			
			if (currentPanelIndex < 3)
			{
				SwitchL.SelectedIndex = -99;
				SwitchR.SelectedIndex = CurrentPanelIndex;
			}
			else
			{
				SwitchR.SelectedIndex = -99;
				SwitchL.SelectedIndex = CurrentPanelIndex - 3;
			}
		}
	}
	
	/// <summary>
	/// Releases the control.
	/// </summary>
	/// <param name="currentPanelIndex">Current panel index.</param>
	private void releaseControl(int currentPanelIndex)
	{
		if (InputManager.ActiveInputManager.Inversori > 0)
		{
			InputManager.ActiveInputManager.Potenza = 0;
			InputManager.ActiveInputManager.Inversori = 0;
		}
		InputManager.ActiveInputManager.Airbrake = 0;
		InputManager.ActiveInputManager.moveFuelValue = 0;
		InputManager.ActiveInputManager.RudderValue = 0;
		InputManager.ActiveInputManager.setDefuelLeft(false);
		InputManager.ActiveInputManager.setDefuelRight(false);
		for (int i = 0; i < 4; i++)
		{
			InputManager.ActiveInputManager.setEngineManualStarter(i, false);
		}
	}
	
	/// <summary>
	/// Sets the cameras over NGUI.
	/// </summary>
	public void SetCamerasOverNGUI()
	{
		MainCamera.camera.depth = 100;
		CockpitCamera.camera.depth = 100;
		InnerCockpitCamera.camera.depth = 100;
	}
	
	/// <summary>
	/// Sets the cameras under NGUI.
	/// </summary>
	public void SetCamerasUnderNGUI()
	{
		if (MainCamera != null)
			MainCamera.camera.depth= -1;
		if (CockpitCamera != null)
			CockpitCamera.camera.depth= 0;
		
		if (InnerCockpitCamera!= null)
			InnerCockpitCamera.camera.depth= 18;
	}
	
	/// <summary>
	/// Sets the camera screen rectangle of the stage.
	/// </summary>
	/// <param name="forPause">If true a special config for pause is done.</param>
	public void setCameraRect(bool forPause)
	{
		float cameraMarginLeft = 0.2f; // 20% margin
		float cameraMarginBottom = 0.2f; // 20% margin
		
		Rect rect = new Rect(0, 0, 1f, 1f);
		
		if (forPause)
		{
			cameraRectMode = CameraRectMode.Pause;
		}
		else if (currentPanelIndex == 3) // mappa
		{
			cameraRectMode = CameraRectMode.Map;
		}
		else if (currentPanelIndex == 0) // ah
		{
			cameraRectMode = CameraRectMode.SimpleControl;
		}
		else // altri panel
		{
			cameraRectMode = CameraRectMode.Panel;
			
		}
		
		if (cameraRectMode == CameraRectMode.SimpleControl)
		{
			rect = new Rect(0, 0, 1f, 1f);
			cameraMarginLeft = 0.2f;
			cameraMarginBottom = 0.15f;
		}
		else if (cameraRectMode == CameraRectMode.Panel)
		{
			if (Master.IsTablet)
			{
				rect = new Rect(0, this.CameraTabletHeight, 1f, 1f - (this.CameraTabletHeight));
				cameraMarginLeft = 0.15f;
				cameraMarginBottom = this.CameraTabletHeight + 0.05f;
			}
			else
			{
				rect = new Rect(0, this.CameraPhoneHeight, 1f, 1f - (this.CameraPhoneHeight));
				cameraMarginLeft = 0.15f;
				cameraMarginBottom = this.CameraPhoneHeight + 0.05f;
			}
		}
		else if (cameraRectMode == CameraRectMode.FullScreen) 
		{
			rect = new Rect(0, 0, 1f, 1f);
			cameraMarginLeft = 0.15f;
			cameraMarginBottom = 0.0f;
		}
		else if (cameraRectMode == CameraRectMode.Map) 
		{
			rect = cameraMapLcdRect;
			cameraMarginLeft = 1.0f;
			cameraMarginBottom = 0.0f;
		}
		else if (cameraRectMode == CameraRectMode.Pause) 
		{
			rect = new Rect(0, 0, 1f, 1f);
			cameraMarginLeft = 0.2f;
			cameraMarginBottom = 0f;
		}
		else 
		{
			Debug.LogError("Unknow camera mode!");
		}
		
		CameraTouch cameratouch = CameraGroup.GetComponent<CameraTouch>();
		float widthX = 1.0f - (cameraMarginLeft*2f);
		float widthY = 1.0f - cameraMarginBottom - 0.15f;
		cameratouch.rectBoundingBox = new Rect(cameraMarginLeft * Screen.width, 
		                                       cameraMarginBottom * Screen.height, widthX * Screen.width, widthY * Screen.height);
		
		CameraCockpitTouch cameratouch2 = InnerCockpitCamera.GetComponent<CameraCockpitTouch>();
		cameratouch2.rectBoundingBox = cameratouch2.rectBoundingBox1 = cameratouch.rectBoundingBox;
		
		MainCamera.camera.rect = rect;
		CockpitCamera.camera.rect = rect;
		InnerCockpitCamera.camera.rect = rect;
	}
	
	/// <summary>
	/// Determines whether this instance can select a panel index.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can select control panel the specified index; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='index'>
	/// The panel index.
	/// </param>
	public virtual bool canSelectControlPanel(int index)
	{
		return true;
	}

	/// <summary>
	/// Searches for a gameObject with the specified name.
	/// </summary>
	/// <returns>The GameObject.</returns>
	/// <param name="Container">The container where to search the GameObject.</param>
	/// <param name="Name">The name of the GameObject.</param>
	public static GameObject FindGO(GameObject Container, string Name)
	{
		Transform[] Children = Container.GetComponentsInChildren<Transform>();

		foreach (Transform T in Children)
		{
			if (T.gameObject.name == Name)
			{
				return T.gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// Sets the camera view.
	/// </summary>
	/// <param name="view">Index of the view.</param>
	public void SetView(int view)
	{
		InputManager.ActiveInputManager.ResetView(true);
		
		switch (view)
		{
			case 0:
				MainCamera.transform.parent = this.CameraGroup.transform;
				MainCamera.transform.localPosition = Vector3.zero;
				MainCamera.transform.localEulerAngles = Vector3.zero;
				this.CameraGroup.GetComponent<CameraTouch>().enabled = !Master.RemoteControlled;
				QualitySettings.shadowDistance = 60.0F;
				CockpitCamera.SetActive(false);
				MainCamera.SetActive(true);
				
				Shadow.SetActive(true);
				break;
				
			case 1:
				this.CameraGroup.GetComponent<CameraTouch>().enabled = false;
				QualitySettings.shadowDistance = 1.5f;
				MainCamera.SetActive(false);
				CockpitCamera.SetActive(true);
				CockpitCamera.GetComponentInChildren<Camera>().fieldOfView = 70;
				
				Shadow.SetActive(false);
				
				foreach(CockpitOrientation o in cockpit.GetComponentsInChildren<CockpitOrientation>())
				{
					o.OnEnable();
				}
				
				cockpit.gameObject.SendMessage("CockpitActivation", SendMessageOptions.DontRequireReceiver);
				break;
				
			case 2:
				this.CameraGroup.GetComponent<CameraTouch>().enabled = false;
				MainCamera.SetActive(false);
				CockpitCamera.transform.localEulerAngles = Vector3.zero;
				CockpitCamera.SetActive(true);
				CockpitCamera.GetComponentInChildren<Camera>().fieldOfView = 70;
				
				Shadow.SetActive(false);
				break;

			default:
				this.CameraGroup.GetComponent<CameraTouch>().enabled = false;
				QualitySettings.shadowDistance = 60.0F;
				CockpitCamera.SetActive(false);
				MainCamera.SetActive(true);
				
				Shadow.SetActive(true);
				this.additionalCameras[this.CameraView-3].Init();
			break;
		}

		setCameraRect(false);
		
		currentView = view;
	}
	
	public Camera getActiveCamera()
	{
		if (currentView == 0)
		{
			return MainCamera.camera;
		}
		else
		{
			return CockpitCamera.camera;
		}
	}
	
	/// <summary>
	/// Activates or deactivates the cockpit.
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enable.</param>
	public virtual void ActiveCockpit(bool enabled)
	{
		cockpit.SetActive(enabled && Master.CameraView == 1);
	}

	/// <summary>
	/// Go on to the next step of the mission.
	/// </summary>
	public virtual void NextStep()
	{
		if (this.CurrentStepIndex < Steps.Count - 1)
		{
			SetStep(++CurrentStepIndex);
		}
		else
		{
			HideButtons();
			CurrentStep = null;
		}
	}
	
	/// <summary>
	/// Hides the buttons. Used for remote controlling.
	/// </summary>
	public virtual void HideButtons()
	{
		if (MenuMaster.instance.ActiveMenuView == null)
			return;
		if (Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "View") != null)
			Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "View").SetActive(false);
		if (Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Pause") != null)
			Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Pause").SetActive(false);
		if (Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Alarm") != null)
			Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Alarm").SetActive(false);

		(MenuMaster.instance.ActiveMenuView as MenuViewInGame).SkipButton.SetActive(true);
	 	Manager.instance.showPanelSelector(false, false);
	}
	
	public virtual void ifCanSkipCurrentMessage()
	{
		if (CurrentStep != null)
		{
			CurrentStep.skipIfCan();
		}
	}
	
	/// <summary>
	/// Sets the step of the mission.
	/// </summary>
	/// <param name="StepIndex">Index of the step.</param>
	public virtual void SetStep(int StepIndex)
	{
		CurrentStepIndex = StepIndex;
		LevelStep step = Steps[StepIndex];
		
		if (step.message != null && CurrentStep != null && CurrentStep.message != null)
		{
			Manager.instance.GUIMessage.Stop();
		}

		CurrentStep = step;
		CurrentStep.Init();
		
		if (!CurrentStep.isAccomplished())
		{
			CurrentStep.DisplayStartMessage();
		}
		else
		{
			NextStep();
		}
	}
	
	/// <summary>
	/// When is called (by LevelStep_Stall1) it switch to a more elaborated stall procedure. When this procedure is finished, it restarts the current instepLevel.
	/// </summary>
	protected bool isStallInProgress()
	{
		if (stepStall == null)
		{
			stepStall = LevelStep_Stall.getWithDefaultMessages();
			stepStallOk = new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_stall_ok", TextMessageEntity.Expression.Normal, TextMessageEntity.MessageUrgency.Normal, -1, false));
			
			stepStallOk.levelPhaseID = stepStall.levelPhaseID = PHASESTALLPROCEDURE;
		}
		
		if (this.CurrentStep != stepStall && !stepStall.isAccomplished())
		{
			int currentStepIndex = this.Steps.IndexOf(this.CurrentStep);
			
			CurrentStep.Stop();
			
			Steps.Insert(currentStepIndex, stepStall);
			Steps.Insert(currentStepIndex+1, stepStallOk);
			SetStep(currentStepIndex);
			
			return true;
		}
		else
		{	
			return (this.CurrentStep.levelPhaseID == PHASESTALLPROCEDURE);
		}
	}
	
	
	
	public void StartDisplayCurrentstepMessage(float startDelay, string audioclipName, float delayFromAudioClip, TextMessageEntity message, SingleControlManager tutorialControl, string tutorialVerb)
	{
		StartCoroutine(DisplayCurrentstepMessage(startDelay, audioclipName, delayFromAudioClip, message, tutorialControl, tutorialVerb));
	}
	
	public IEnumerator DisplayCurrentstepMessage(float startDelay, string audioClipName, float delayFromAudioClip, TextMessageEntity message, SingleControlManager tutorialControl, string tutorialVerb)
	{
		int currentStepIndex = CurrentStepIndex;
		yield return new WaitForSeconds(startDelay);
		
		if (currentStepIndex == CurrentStepIndex && Master.GameState == eGameState.PLAYING)
		{
			if (!string.IsNullOrEmpty(audioClipName))
			{
				this.Gui.GetComponentInChildren<AudioRadio>().AddAudioMessage(audioClipName);
			}
			
			if (message != null || tutorialControl != null)
			{
				yield return new WaitForSeconds(delayFromAudioClip);
				
				if (currentStepIndex == CurrentStepIndex)
				{
					if (message != null)
						Manager.instance.GUIMessage.DisplayMessage (message.text, message.duration);
					
					if (tutorialControl != null)
					{
						tutorialControl.gameObject.SetActive(true);
						
						if (!string.IsNullOrEmpty(tutorialVerb))
						{
							tutorialControl.Evidence(tutorialVerb);
						}
					}
				}
			}
		}
	}
	
	public void showGenericInfoEvidence(string evidence)
	{
		this.genericInfoEvidence.gameObject.SetActive(true);
		this.genericInfoEvidence.Evidence(evidence);
	}

	/// <summary>
	/// Activate the win.
	/// </summary>
	public virtual void Win()
	{
		PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0) + FlightTime); //Aumento il tempo di volo totale
		
		Debug.Log("Win");
   
		BackgroundMusicManager.FadeToMusic(1);
		
		if (Master.GameState != eGameState.WIN)
		{
			Master.GameState = eGameState.WIN;
			
			InputManager.ActiveInputManager.ScreenSleepSystem();
			Master.Paused = true;
			this.ActiveCockpit(false);
			
			if (currentView == 1)
			{
				CameraGroup.transform.position = ActiveAircraft.transform.position + ActiveAircraft.transform.up * 10;
				CameraGroup.transform.rotation = ActiveAircraft.transform.rotation;
			}

			SetView(0);
			
			CameraGroup.GetComponent<CameraTouch>().enabled = false;
			CameraGroup.GetComponent<CameraSmooth>().enabled = false;
			CameraGroup.GetComponent<RotateAR2>().enabled = true;
			InputManager.ActiveInputManager.ResetView(true);
			ShowWinSummary();
			resetCameraRect();
		}
	}
	
	/// <summary>
	/// Shows the win summary.
	/// </summary>
	public virtual void ShowWinSummary()
	{
		MenuMaster.instance.LoadViewImmediate("Win");
	}
	
	/// <summary>
	/// Game over.
	/// </summary>
	public void GameOver()
	{
		GameOver("");
	}

	public void resetCameraRect()
	{
		MainCamera.camera.rect = new Rect(0,0,1,1);
		CockpitCamera.camera.rect = new Rect(0,0,1,1);
	}
	
	public void ActivateTimer(float time) {
		GameObject missionTimer = ((Transform )Manager.instance.AirplaneControls.transform.Find("MissionTimer")).gameObject;
		this.missionTimer = missionTimer.GetComponent<MissionTimer>();
		this.missionTimer.missionTime = time;
		missionTimer.SetActive(true);
		this.timerEnabled = true;
	}
	public MissionTimer missionTimer;
	public bool timerEnabled = false;
	
	public virtual void MissionTimeOut() {
		GameOver (Localization.Get("mission_fail_time"));
	}
	
	
	/// <summary>
	/// Game over.
	/// </summary>
	/// <param name="Message">Message.</param>
	public virtual void GameOver(string Message)
	{
		PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0) + FlightTime); //Aumento il tempo di volo totale
		
		Debug.Log("Level.GameOver");
		
		BackgroundMusicManager.FadeToMusic(2);
		
		if (Master.GameState != eGameState.GAMEOVER)
		{
			Debug.Log("ENTER GAMEOVER");
			Master.Paused = true;
			InputManager.ActiveInputManager.ScreenSleepSystem();
			this.ActiveCockpit(false);
			
			if (currentView == 1)
			{
				CameraGroup.transform.position = ActiveAircraft.transform.position + ActiveAircraft.transform.up * 10;
				CameraGroup.transform.rotation = ActiveAircraft.transform.rotation;
			}

			
			SetView(0);
			Shadow.SetActive(false);

			CameraGroup.GetComponent<CameraSmooth>().enabled = false;
			InputManager.ActiveInputManager.ResetView(true);
			Manager.instance.GUIMessage.Stop();
			Master.GameState = eGameState.GAMEOVER;
			timerEnabled = false;
			CameraGroup.GetComponent<RotateAR2>().target = ActiveAircraft.crashLookTarget.transform;
			CameraGroup.GetComponent<CameraSmooth>().enabled = false;
			CameraGroup.GetComponent<RotateAR2>().enabled = true;
			CameraGroup.GetComponent<CameraTouch>().enabled = false;
			
			this.EndMessage = Message;
			
			resetCameraRect();
			ShowGameOverSummary();
		}
	}
	
	public virtual void ShowGameOverSummary()
	{
		MenuMaster.instance.LoadViewImmediate("End");
	}
	
	/// <summary>
	/// Fixes the update.
	/// </summary>
	protected virtual void FixedUpdate()
	{
		if (LevelTime > 1)
			loadingCompleted = true;
		
		
		if (Master.GameState == eGameState.PLAYING)
		{
			if (ActiveAircraft.Stato == eAereoState.INVOLO && !Master.Replay)
			{
				FlightTime += Time.deltaTime;
			}
         
			LevelTime += Time.deltaTime;
			
			
			if (ActiveAircraft.Stato == eAereoState.ESPLOSO)
			{
				
				if (endtimeLeft <= 0)
				{
					string description;
					if  (Master.currentPlayBox.isMission)
						description = "mission_fail_collision";
					else if (Master.currentPlayBox.isChallenge)
						description = "challenge_fail_collision";
					else if (Master.currentPlayBox.isFastLand)
						description = "fastland_fail_collision";
					else description = "mission_fail_collision";
					
					GameOver(Localization.Get(description) + "\n\n" + ActiveLevel.ActiveAircraft.CollisionDescription);
				}
				else
				{
					endtimeLeft -= Time.deltaTime;
				}
			}
			
			else if (CurrentStep == null)
			{
				if (endtimeLeft <= 0)
				{
					Win();
				}
				else
				{
					endtimeLeft -= Time.deltaTime;
				}
			}
			
			else
				CurrentStep.Update();
		}
	}

	//------------REPLAY-----------------------------------
	
	/// <summary>
	/// Resets the camera cinema.
	/// </summary>
	public virtual void ResetCameraCinema()
	{
	}

	/// <summary>
	/// Inits the replay.
	/// </summary>
	/// <param name="index">Index.</param>
	public virtual void InitReplay(int index)
	{
	}
	/// <summary>
	/// Starts the replay.
	/// </summary>
	public virtual void StartReplay()
	{
	}
	/// <summary>
	/// Stops the replay.
	/// </summary>
	public virtual void StopReplay()
	{
	}
	/// <summary>
	/// Pauses the replay.
	/// </summary>
	public virtual void PauseReplay()
	{
	}
	/// <summary>
	/// Plays the pause replay.
	/// </summary>
	public virtual void PlayPauseReplay()
	{
	}
	/// <summary>
	/// Sets the replay camera.
	/// </summary>
	/// <param name="Index">Index.</param>
	public virtual void SetReplayCamera(int Index)
	{
	}
	/// <summary>
	/// Nexts the replay camera.
	/// </summary>
	public virtual void NextReplayCamera()
	{
	}
	//------------END REPLAY--------------------------------------
	
	//-------- ACHIEVEMENTS --------------------------------------
	
	/// <summary>
	/// Checks the achievements.
	/// </summary>
	/// <returns><c>true</c>, if achievements was checked, <c>false</c> otherwise.</returns>
	public virtual bool CheckAchievements()
	{
		return false;
	}
	//------------END ACHIEVEMENTS--------------------------------------
}
