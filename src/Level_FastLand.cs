/*
 * Runs a landing challenge from the FastLand stored in Master.currentPlayBox. Awake copies the
 * aircraft state and airport into the level, places the aircraft relative to the runway's ILS and
 * sets the wind. It then queues the steps: a 5 second wait, the timer, engine and damage setup,
 * the landing stop, then success. Win and GameOver both feed the result back into the same
 * FastLand, so each win, loss or timeout is recorded in its score list.
 */
using UnityEngine;

public class Level_FastLand : Level_Replay
{
    public enum Phases
    {
        STOPPING,
        FINISH
    }
    
    private LevelStep stopStep;
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    private float startTime;

    protected FastLand fastLand;
    private MngAirport airport;
    protected Transform ils;
    protected ChallengerAircraftState aircraftState;
    protected int startPanel;

    /// <summary>
    /// The weather comes wholly from the challenge's condition. Each setting is copied from it, and
    /// the weather set prefab named by getWeatherSetString is loaded from Resources.
    /// </summary>
    protected override void LoadWeatherSet()
    {
        string weathersetFile = "WeatherSets/" + fastLand.weatherCondition.getWeatherSetString();
        this.SettingsWind = fastLand.weatherCondition.Wind;
        this.SettingsWindDirection = fastLand.weatherCondition.WindDirection;
        this.SettingsClouds = fastLand.weatherCondition.Clouds;
        this.SettingsFog = fastLand.weatherCondition.Fog;
        this.SettingsCloudsHeight = fastLand.weatherCondition.CloudsHeight;
        this.SettingsStorm = fastLand.weatherCondition.Storm;
        this.SettingsRain = fastLand.weatherCondition.Rain;
        this.SettingsSnow = fastLand.weatherCondition.Snow;
        this.WeatherTemplate = fastLand.weatherCondition.weatherTemplate;
        GameObject.Instantiate(Resources.Load(weathersetFile));
    }

    /// <summary>
    /// Skipped when the level is driven remotely, so no local controls are created and the panel
    /// index is left as it is.
    /// </summary>
    protected override void InstantiateControls()
    {
        // Non usare questo metodo se arriviamo dal remoto
        if (!Master.RemoteControlled)
        {
            base.InstantiateControls();
            CurrentPanelIndex = 0;
        }
    }

    public override void MissionTimeOut()
    {
        GameOver(Localization.Get("fastland_result_timeout"));
    }


    /// <summary>
    /// Start power, speed, gear, fuel and airport are set before base.Awake runs. Engine switches
    /// and engine states are applied after it, on ActiveAircraft.
    /// </summary>
    protected override void Awake()
    {
        fastLand = Master.currentPlayBox.fastland;
        aircraftState = fastLand.AereoState;

        Master.Aircraft= fastLand.aircraft;

        StartPotenza = aircraftState.startPotenza;
        StartSpeed = aircraftState.startSpeed;
        StartCarrello = aircraftState.startGearState;

        rightFuelStartQuantity = aircraftState.startTankRight;
        leftFuelStartQuantity = aircraftState.startTankLeft;

        airport = SetupForAirport(fastLand.airport.Name, fastLand.scenario.airportIdent, 0, null);

        base.Awake();

        InputManager.ActiveInputManager.setEngineSwitch(0, aircraftState.startEngine1State == Engine.EngineState.Started); 
        InputManager.ActiveInputManager.setEngineSwitch(1, aircraftState.startEngine2State == Engine.EngineState.Started);
        InputManager.ActiveInputManager.setEngineSwitch(2, aircraftState.startEngine3State == Engine.EngineState.Started);
        InputManager.ActiveInputManager.setEngineSwitch(3, aircraftState.startEngine4State == Engine.EngineState.Started);

        ActiveAircraft.goEngineManager[0].state = aircraftState.startEngine1State;
        ActiveAircraft.goEngineManager[1].state = aircraftState.startEngine2State;
        ActiveAircraft.goEngineManager[2].state = aircraftState.startEngine3State;
        ActiveAircraft.goEngineManager[3].state = aircraftState.startEngine4State;


        ils = InstantiateNavigationManager(
            airport,
            fastLand.scenario.reverse, false);
        setChallengerPosition(ils, fastLand.scenario);
        // The condition's wind direction is turned by 180 degrees plus the ILS yaw. A direction of
        // 0 with a yaw of 90 gives 270, and the vector (sin, 0, cos) times the strength then
        // points along -x.
        this.SettingsWindDirection = this.windDirection = (180 + fastLand.weatherCondition.WindDirection) + ils.eulerAngles.y;
        ActiveAircraft.wind = new Vector3(Mathf.Sin(windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind, 0, Mathf.Cos(windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind);
    
        // First steps
        Steps.Add(new LevelStep_Wait((float)5.0));
        Steps.Add(new LevelStep_Do(() =>
        {
            // 304 seconds: five minutes plus four.
            ActiveLevel.ActivateTimer(5 * 60 + 4);
        })
        );

        // Condizioni iniziali motore e dell'aereo
        Steps.Add(new LevelStep_Do(() =>
        {
            // Each engine loses one minus its efficiency, so efficiency 0.75 calls
            // BrokeEngine(0.25) and 1.0 calls it with 0.
            ActiveAircraft.goEngineManager[0].BrokeEngine(1.0f - aircraftState.engine1Efficency);
            ActiveAircraft.goEngineManager[1].BrokeEngine(1.0f - aircraftState.engine2Efficency);
            ActiveAircraft.goEngineManager[2].BrokeEngine(1.0f - aircraftState.engine3Efficency);
            ActiveAircraft.goEngineManager[3].BrokeEngine(1.0f - aircraftState.engine4Efficency);
            ActiveLevel.ActiveAircraft.damageManager = aircraftState.damageStatus;
        })
        );
        

        Steps.Add(new LevelStep_ELLandingStopTutorial(null, fastLand.airport.Ident));

        Steps.Add(new LevelStep_Success(null));
    }

    public override void InitMission()
    {
        startTime = Time.time;
        base.InitMission();
    }

    /// <summary>
    /// A loss stores 0 in the rolling score list before the base game over runs.
    /// </summary>
    public override void GameOver(string Message)
    {
        Master.currentPlayBox.fastland.updateLandsPoints(0);
        base.GameOver(Message);
    }

    public override void Win()
    {
        // Points come from LevelTime and are stored before the base win runs.
        int levelPoint = Master.currentPlayBox.fastland.calculatePoint(LevelTime);

        Master.currentPlayBox.fastland.updateLandsPoints(levelPoint);

        base.Win();
    }
}
