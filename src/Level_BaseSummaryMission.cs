/*
 * Sets a mission level up from the current play box's mission summary: weather settings, aircraft,
 * start potenza, speed, gear and fuel, engine states and damage, the airport, the ILS and the
 * start position. Awake wraps the base chain. PreMissionSummaryAwake copies aircraftState into the
 * level's start fields and sets up the airport before base.Awake. PostMissionSummaryAwake
 * configures engines, navigation, wind and damage after it. Subclasses must assign aircraftState
 * before calling base.Awake, since the pre step dereferences it.
 */
using UnityEngine;
using System;

public class Level_BaseSummaryMission : Level_BaseMission {

    /// <summary>
    /// Set in PreMissionSummaryAwake and handed to InstantiateNavigationManager after base.Awake.
    /// </summary>
    private MngAirport airport;
    protected Transform ils;
    /// <summary>
    /// The starting state of the aircraft (speed, potenza, tanks, engines...)
    /// </summary>
    protected ChallengerAircraftState aircraftState;
    /// <summary>
    /// The starting panel.
    /// </summary>
    protected int startPanel;

    /// <summary>
    /// Passed to InstantiateNavigationManager; being a bool field, it stays false unless a subclass
    /// sets it before Awake.
    /// </summary>
    protected bool showFlyPath;

    protected override void LoadWeatherSet() {
        // The mission's weather values are copied into the level settings, then the WeatherSets
        // prefab named by getWeatherSetString is loaded and instantiated.
        string path = "WeatherSets/" + mission.weatherCondition.getWeatherSetString();
        SettingsWind = mission.weatherCondition.Wind;
        SettingsWindDirection = mission.weatherCondition.WindDirection;
        SettingsClouds = mission.weatherCondition.Clouds;
        SettingsFog = mission.weatherCondition.Fog;
        SettingsCloudsHeight = mission.weatherCondition.CloudsHeight;
        SettingsStorm = mission.weatherCondition.Storm;
        SettingsRain = mission.weatherCondition.Rain;
        SettingsSnow = mission.weatherCondition.Snow;
        WeatherTemplate = mission.weatherCondition.weatherTemplate;
        UnityEngine.Object.Instantiate(Resources.Load(path));
    }
	
	protected override void InstantiateControls() {
        // When remote controlled, no controls are built and startPanel is not applied.
        if (!Master.RemoteControlled) {
            base.InstantiateControls();
            this.CurrentPanelIndex = startPanel;
        }
    }

    protected override void Awake()
    {
        // Assigned here as well as in Level_BaseMission.Awake, because PreMissionSummaryAwake
        // needs mission before base.Awake runs.
        mission = Master.currentPlayBox.mission;
        PreMissionSummaryAwake();
        base.Awake();
        PostMissionSummaryAwake();
    }

    private void PreMissionSummaryAwake() { 
		Master.Aircraft = mission.aircraft;
		
	    StartPotenza = aircraftState.startPotenza;
        StartSpeed = aircraftState.startSpeed;
        StartCarrello = aircraftState.startGearState;
		rightFuelStartQuantity = aircraftState.startTankRight;
		leftFuelStartQuantity = aircraftState.startTankLeft;

        airport = SetupForAirport(mission.airport.Name,
                                   mission.scenario.airportIdent,
                                   0.0f,
                                   null);
    }

    private void PostMissionSummaryAwake() {
        // Engine indexes 0 to 3 map to aircraftState engines 1 to 4; a switch is on only when that
        // engine starts in the Started state.
        InputManager.ActiveInputManager.setEngineSwitch(0, aircraftState.startEngine1State == Engine.EngineState.Started);
        InputManager.ActiveInputManager.setEngineSwitch(1, aircraftState.startEngine2State == Engine.EngineState.Started);
        InputManager.ActiveInputManager.setEngineSwitch(2, aircraftState.startEngine3State == Engine.EngineState.Started);
        InputManager.ActiveInputManager.setEngineSwitch(3, aircraftState.startEngine4State == Engine.EngineState.Started);

        ActiveAircraft.goEngineManager[0].state = aircraftState.startEngine1State;
        ActiveAircraft.goEngineManager[1].state = aircraftState.startEngine2State;
        ActiveAircraft.goEngineManager[2].state = aircraftState.startEngine3State;
        ActiveAircraft.goEngineManager[3].state = aircraftState.startEngine4State;

        // Efficiency is turned into a loss amount, so an efficiency of 0.75 calls
        // BrokeEngine(0.25).
        ActiveAircraft.goEngineManager[0].BrokeEngine(1.0f - aircraftState.engine1Efficency);
        ActiveAircraft.goEngineManager[1].BrokeEngine(1.0f - aircraftState.engine2Efficency);
        ActiveAircraft.goEngineManager[2].BrokeEngine(1.0f - aircraftState.engine3Efficency);
        ActiveAircraft.goEngineManager[3].BrokeEngine(1.0f - aircraftState.engine4Efficency);

        // Needs the airport from the pre step, so it runs after base.Awake together with
        // positioning.
        ils = InstantiateNavigationManager(airport, mission.scenario.reverse,showFlyPath);
        setChallengerPosition(ils,
                               mission.scenario);

		Level_BaseSummaryMission construct_windDirection = this;
        Level_BaseSummaryMission construct_settings_windDirection = this;
		// Wind heading is the mission direction turned by 180 degrees plus the ILS yaw, and it is
		// not wrapped: direction 90 with yaw 30 gives 300.
		float d = 180.0f + mission.weatherCondition.WindDirection + ils.eulerAngles.y;	
		construct_windDirection.SettingsWindDirection = construct_settings_windDirection.windDirection = d;
		// Uses sine for x, cosine for z and WeatherSet.ActiveWeatherSet.Wind as speed; at 300
		// degrees and speed 10 this gives about (-8.66, 0, 5).
		ActiveAircraft.wind = new Vector3(Mathf.Sin(this.windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind, 0,
		                            Mathf.Cos(this.windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind);
		
		

        // Assigned last, so mission steps that later touch damageManager work on the scenario's
        // damageStatus object.
        Level.ActiveLevel.ActiveAircraft.damageManager = aircraftState.damageStatus;

    }
}
