/*
 * Builds a challenge level from the challenge currently selected in Master. Awake places the
 * target objects for the challenge type and sets the aircraft, fuel and start options before the
 * base setup runs. After the base setup it applies the engines, the position on the runway, the
 * wind and the damage, then makes the controller that judges the challenge and adds it as a level
 * step. Win, game over and the summaries save the record, clear the last play, or post play
 * statistics in debug builds. StopZoneDetector shares through static fields whether the aircraft
 * nose is inside a zone, and which zone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Level_StandardChallenger : Level_Replay{

	private ChallengerBase challenger=null;//Challenger info
	private ChallengerController challengerController=null;//Was active to check if the challenger has succeded

	private MngAirport airport;
	private Transform ils;

	/// <summary>
	/// Copies every weather value of the challenge into the level settings, then creates the
	/// weather set prefab whose name comes from getWeatherSetString, such as
	/// "WeatherSets/OVERCAST".
	/// </summary>
	protected override void LoadWeatherSet()
	{
		string path = "WeatherSets/"+ this.challenger.weatherCondition.getWeatherSetString();
		
		this.SettingsWind = this.challenger.weatherCondition.Wind;
		this.SettingsWindDirection = this.challenger.weatherCondition.WindDirection;
		this.SettingsClouds = this.challenger.weatherCondition.Clouds;
		this.SettingsFog = this.challenger.weatherCondition.Fog;
		this.SettingsCloudsHeight = this.challenger.weatherCondition.CloudsHeight;
		this.SettingsStorm = this.challenger.weatherCondition.Storm;
		this.SettingsRain = this.challenger.weatherCondition.Rain;
		this.SettingsSnow = this.challenger.weatherCondition.Snow;
		this.WeatherTemplate = this.challenger.weatherCondition.weatherTemplate;

		Instantiate(Resources.Load(path));
	}

	protected override void Awake(){

		// Everything below depends on this challenge. Its airport, scenario, aircraftState and
		// weatherCondition are read without null checks.
		this.challenger = Master.currentPlayBox.challenge;

		//Target visual element
		if (this.challenger.challengerType == ChallengerBase.ChallengerType.HitPoint) {

			// Each target is placed at a position relative to the runway of the challenge airport,
			// and subType only moves it along the second axis, for example -150 for subType 1. A
			// subType without a matching branch keeps the origin.
			float zCylinder = 0.1f;
			Vector3 dPos = new Vector3 (0, 0, zCylinder);
			if (this.challenger.subType == 1)
				dPos = new Vector3 (0, -150, zCylinder);


			if (this.challenger.subType == 2)
				dPos = new Vector3 (0, 1000, zCylinder);

			if (this.challenger.subType == 3)
				dPos = new Vector3 (0, -50, zCylinder);

			worldLevelElements.Add (new World_LevelElement (challenger.airport.Ident, challenger.scenario.reverse, dPos, new Vector3 (270, 0, 0), "Scene/TargetCylinder"));
		}

		//Target visual element
		if (this.challenger.challengerType == ChallengerBase.ChallengerType.HedgeHopping) {
			
			float zCylinder = -2.2f;
			Vector3 dPos = new Vector3 (0, 0, zCylinder);
			if (this.challenger.subType == 1)
				dPos = new Vector3 (0, -150, zCylinder);
			
			if (this.challenger.subType == 2)
				dPos = new Vector3 (0, 1000, zCylinder);

			
			worldLevelElements.Add (new World_LevelElement (challenger.airport.Ident, challenger.scenario.reverse, dPos, new Vector3 (270, 0, 0), "HedgeHopping/HedgeHopping"+this.challenger.subType));
		}

		if (this.challenger.challengerType == ChallengerBase.ChallengerType.LandingCompetition) {

            Debug.Log("Landing Competition");
			float zCylinder = 0.1f;
			Vector3 dPos = new Vector3 (0, -150, zCylinder);
			
			worldLevelElements.Add (new World_LevelElement (challenger.airport.Ident, challenger.scenario.reverse, dPos, new Vector3 (270, 0, 0), "Scene/TargetCylinder"));

			worldLevelElements.Add (new World_LevelElement (challenger.airport.Ident, challenger.scenario.reverse, new Vector3 (0, 0, -10), new Vector3 (85, 180, 0), "Scene/FlyPathLandingCompetition", true));
		}

		//FlyPath
		if (this.challenger.challengerType == ChallengerBase.ChallengerType.FlyPath) {
			worldLevelElements.Add (new World_LevelElement (challenger.airport.Ident, challenger.scenario.reverse, new Vector3 (0, 0, -10), new Vector3 (85, 180, 0), "Scene/FlyPath"+this.challenger.subType, true));
		}

		//StopHere
		if (this.challenger.challengerType == ChallengerBase.ChallengerType.StopHere) {
			// This element passes the opposite of scenario.reverse, unlike every other element
			// here.
			worldLevelElements.Add (new World_LevelElement (challenger.airport.Ident, !challenger.scenario.reverse, new Vector3 (0, 0, -5.7f), new Vector3 (0, 90, 270), "Scene/StopHere"+this.challenger.subType, true));
		}

        // The aircraft, start options and fuel are set before base.Awake is called, so they are
        // already in place when it runs.
        Master.Aircraft = challenger.aircraft;

        //Initialize options!
        this.StartPotenza=challenger.aircraftState.startPotenza;
		this.StartSpeed=challenger.aircraftState.startSpeed;
		this.StartCarrello=challenger.aircraftState.startGearState;

        //Fuel
        this.rightFuelStartQuantity = challenger.aircraftState.startTankRight;
        this.leftFuelStartQuantity = challenger.aircraftState.startTankLeft;

        airport = this.SetupForAirport(challenger.airport.Name,challenger.scenario.airportIdent);

		base.Awake ();

		//Imposto i motori come richiesto dalla sfida
		InputManager.ActiveInputManager.setEngineSwitch (0, challenger.aircraftState.startEngine1State==Engine.EngineState.Started );
		InputManager.ActiveInputManager.setEngineSwitch (1, challenger.aircraftState.startEngine2State==Engine.EngineState.Started );
		InputManager.ActiveInputManager.setEngineSwitch (2, challenger.aircraftState.startEngine3State==Engine.EngineState.Started );
		InputManager.ActiveInputManager.setEngineSwitch (3, challenger.aircraftState.startEngine4State==Engine.EngineState.Started );

        ActiveAircraft.goEngineManager[0].state=challenger.aircraftState.startEngine1State;
		ActiveAircraft.goEngineManager[1].state=challenger.aircraftState.startEngine2State;
		ActiveAircraft.goEngineManager[2].state=challenger.aircraftState.startEngine3State;
		ActiveAircraft.goEngineManager[3].state=challenger.aircraftState.startEngine4State;

		// An efficiency of 1 passes 0 to BrokeEngine. An efficiency of 0.7 passes 0.3.
		ActiveAircraft.goEngineManager [0].BrokeEngine (1- challenger.aircraftState.engine1Efficency);
		ActiveAircraft.goEngineManager [1].BrokeEngine (1- challenger.aircraftState.engine2Efficency);
		ActiveAircraft.goEngineManager [2].BrokeEngine (1- challenger.aircraftState.engine3Efficency);
		ActiveAircraft.goEngineManager [3].BrokeEngine (1- challenger.aircraftState.engine4Efficency);

		// The aircraft can only be placed once the navigation manager has given the runway
		// transform ils.
		ils = InstantiateNavigationManager (airport, challenger.scenario.reverse,false);

		//Dopo che ho creato il navigation manager riposiziono l'aereo in base ai parametri della pista
		setChallengerPosition (ils,this.challenger.scenario);

		//Applico le condizioni meteo
		this.windDirection = this.SettingsWindDirection =180 + this.challenger.weatherCondition.WindDirection + ils.eulerAngles.y;

        // The constant is π/180, which turns degrees into radians. With a direction of 0 and a
        // runway heading of 90, windDirection is 270, so the vector points along negative x with
        // the length of the active wind.
        ActiveAircraft.wind = new Vector3(Mathf.Sin(this.windDirection * 0.0174532924F) * WeatherSet.ActiveWeatherSet.Wind, 0, Mathf.Cos(this.windDirection * 0.0174532924F) * WeatherSet.ActiveWeatherSet.Wind);


		//Eventuali danni all'aereo...come preso in input (?)
		Level.ActiveLevel.ActiveAircraft.damageManager=challenger.aircraftState.damageStatus;
		Level.ActiveLevel.ActiveAircraft.damageManager.Init();
		
		Debug.Log ("Tipo sfida:" + challenger.challengerType + "subType:" + challenger.subType);

		// Exactly one branch below must match the challenge type. If none does,
		// challengerController stays null and the Init call further down fails.
		if (challenger.challengerType == ChallengerBase.ChallengerType.HedgeHopping)
			challengerController = new ChallengerController_HedgeHopping ();

		//FlyPath
		if (challenger.challengerType == ChallengerBase.ChallengerType.FlyPath)
			challengerController = new ChallengerController_FlyPath ();

		if (challenger.challengerType == ChallengerBase.ChallengerType.LandingCompetition)
			challengerController = new ChallengerController_LandingCompetition ();
		
		if (challenger.challengerType == ChallengerBase.ChallengerType.HitPoint)
			challengerController = new ChallengerController_HitPoint ();
		
		//FastLand
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastLand)
			challengerController = new ChallengerController_FastLand ();
		
		//Shorter land
		if (challenger.challengerType == ChallengerBase.ChallengerType.ShorterLand)
			challengerController = new ChallengerController_ShoterLand ();
		
		if (challenger.challengerType == ChallengerBase.ChallengerType.SoftLand)
			challengerController = new ChallengerController_SoftLand ();
		
		//High Point
		if (challenger.challengerType == ChallengerBase.ChallengerType.HighPoint)
			challengerController = new ChallengerController_HighPoint ();
		
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastSpeed)
			challengerController = new ChallengerController_HighSpeed ();
		
		//Late takeoff
		if (challenger.challengerType == ChallengerBase.ChallengerType.LateTakeOff)
			challengerController = new ChallengerController_LateTakeoff ();
		
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastTakeOff)
			challengerController = new ChallengerController_FastTakeoff ();
		
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastTimeTakeOff)
			challengerController = new ChallengerController_FastTimeTakeoff ();
		
		if (challenger.challengerType == ChallengerBase.ChallengerType.TakeOffAndLanding)
			challengerController = new ChallengerController_TakeOffAndLanding ();
		
        if (challenger.challengerType == ChallengerBase.ChallengerType.Planing)
			challengerController = new ChallengerController_Planing ();

        //LowFly
        if (challenger.challengerType == ChallengerBase.ChallengerType.LowFly)
            challengerController = new ChallengerController_LowFly();

		//Airport2Airport
		if (challenger.challengerType == ChallengerBase.ChallengerType.Airport2Airport){
			string b="";
			List <MngAirport> prossimiA = new List<MngAirport>();

			// Pairs each airport with its nearest neighbour when the two are 30 to 50 apart after
			// scaling by 1000/1852, as 74.08 gives 40. Airports already in a pair are skipped. The
			// list is only logged.
			MngAirport [] file_lista_aereop=(MngMain.LoadAirports().ToArray());
			foreach(MngAirport mA in file_lista_aereop) {
				if(prossimiA.Contains(mA))
					continue;

				MngAirport mAp=MngMain.GetNearestAirport(mA);

				if(prossimiA.Contains(mAp)) {
					continue;
				}

				float distanza=((World_Coordinate)mAp-(World_Coordinate)mA)*1000/1852;
				if(distanza>=30 && distanza<=50) {
					prossimiA.Add(mA);
					prossimiA.Add(mAp);
					b+="\nAirport "+mA+" near "+mAp+" ("+distanza+")";
				}
			}

			b="";//reset per il debug
			foreach(MngAirport mt in prossimiA)
				b+="\n"+mt;

			Debug.Log (b);



			// The controller gets the airport nearest to the challenge airport as its destination,
			// whatever its distance.
			MngAirport mAc=MngMain.GetNearestAirport(this.challenger.airport);
			Debug.Log("Airport near :"+this.challenger.airport+" = "+mAc+"("+((World_Coordinate)mAc-(World_Coordinate)this.airport)*1000/1852+")" );
			challengerController = new ChallengerController_Airport2Airport (mAc.Ident);
		}

		//StopHere
		if (challenger.challengerType == ChallengerBase.ChallengerType.StopHere)
			challengerController = new ChallengerController_StopHere ();
		
		
		//inizializzo la classe di controllo della sfida
		challengerController.Init (challenger);
		
		// The controller must be set up by Init before it is wrapped in the step that runs it.
		Steps.Add(new LevelStep_Challenger (challengerController));
		
	}

    public override void InitReplay(int index)
    {
        
        base.InitReplay(index);
    }

    /// <summary>
    /// Statistics are posted only from debug builds. The coroutine runs in parallel, so the summary
    /// does not wait for the upload.
    /// </summary>
    public override void ShowWinSummary()
    {
        if (Debug.isDebugBuild)
        {
            StartCoroutine(saveStat(true));
        }
        else
        {
            Debug.Log("Not stat needed");
        }
        base.ShowWinSummary();
    }

    public override void Win()
    {
        Debug.Log("Saving record, game state:" + Master.GameState);
        // The record is saved by the controller before the base Win runs.
        this.challengerController.Save();
        base.Win();
    }

    public override void ShowGameOverSummary()
    {
        Debug.Log("challenger.InvalidLastPlay()");
        // Marks the current play as not valid before the game-over summary is shown.
        this.challenger.InvalidLastPlay();
        if (Debug.isDebugBuild)
        {
            StartCoroutine(saveStat(false));
        }
        else
        {
            Debug.Log("Not stat needed");
        }
        base.ShowGameOverSummary();
    }

    /// <summary>
    /// Posts the device, challenge, result and play time as a form and logs the server reply. Only
    /// the exact text "OK!" counts as stored.
    /// </summary>
    private IEnumerator saveStat(bool success)
    {
        Debug.Log("Saving stat on stats.example");
        WWWForm form = new WWWForm();
        form.AddField("deviceType", SystemInfo.deviceType.ToString());
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        form.AddField("challengerId", this.challenger.challengerID);
        form.AddField("success", success?"1":"0");
        // The value is formatted with Master.SysCulture to five decimals. A failed play sends -1
        // in place of the final value.
        form.AddField("value", string.Format(Master.SysCulture, "{0:0.00000}", success ? this.challengerController.finalValue : -1));
        // Play time is the time limit minus the remaining time, cut to an integer. A limit of 120
        // with 37.6 left sends 82.
        form.AddField("playTime", string.Format("{0:0}", (int)(this.challenger.timeLimit - this.challengerController.getResidualTime())));

        WWW download = new WWW("http://stats.example/extremelanding_stat_store.php", form);

        yield return download;

        if (!string.IsNullOrEmpty(download.error))
        {
            Debug.LogError("Error downloading: " + download.error);
        }
        else
        {
            if (download.text.Equals("OK!"))
            { 
				Debug.Log("Statistiche registrate con successo su stats.example");
            } else {
                Debug.LogError(download.text);
			}
        }
    }
}

/// <summary>
/// Marks when the aircraft nose enters or leaves a zone, and stores the state in static fields
/// shared by all detectors.
/// </summary>
public class StopZoneDetector : MonoBehaviour {

	public GameObject SourceObject=null;
	
	/// <summary>
	/// Entering a zone sets all three static fields. Leaving clears only this flag, so the tag and
	/// the detector keep their last values.
	/// </summary>
	public static bool aircraftIsInside=false;

	public static StopZoneDetector zoneDetector=null;
	public static string currentZoneTag=string.Empty;

	[Tooltip("Quando l'aereo sarà con il 'NoseTrigger' all'interno di questa aerea, la variabile statica StopZoneDetector.currentZoneTag sarà valorizzata con questo valore")]
	public string zoneTag="StopZone";

	public Renderer[] renderes;

	/// <summary>
	/// Hide and Show only switch the listed renderers. Collisions keep working either way.
	/// </summary>
	public void Hide()
	{
		foreach(Renderer r in renderes) {
			r.enabled=false;
		}
	}
	
	public void Show()
	{
		foreach(Renderer r in renderes) {
			r.enabled=true;
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name.Equals("NoseTrigger")){
			currentZoneTag=zoneTag;
			aircraftIsInside=true;
			zoneDetector=this;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.name.Equals("NoseTrigger")){
			aircraftIsInside=false;
		}

	}

}
