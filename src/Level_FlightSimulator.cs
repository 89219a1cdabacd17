/*
 * Runs a free flight session from the FlightSimulator stored in Master.currentPlayBox.
 * LoadWeatherSet takes weather from one of three sources chosen by the weatherengine preference.
 * It loads the matching weather set prefab and stores the result as a new weather condition on
 * that FlightSimulator. Awake copies the aircraft state and airport into the level, places the
 * aircraft relative to the runway's ILS and turns the stored wind direction into a wind vector. It
 * then queues one step for the session type.
 */
using UnityEngine;
using System;

public class Level_FlightSimulator : Level_Replay
{
    public enum Phases
    {
        STOPPING,
        FINISH
    }

    private LevelStep stopStep;
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected FlightSimulator flightSimulator;
    private MngAirport airport;
    protected Transform ils;
    protected ChallengerAircraftState aircraftState;
    protected int startPanel;

    /// <summary>
    /// "random" picks one of the level's WeatherSets, "settings" maps the player's weather
    /// preferences, and any other value uses the reported weather at the airport nearest the start
    /// position. Each branch sets the prefab name and the time of day. The rain, fog and cloud
    /// values in place afterwards decide the weather state at the end.
    /// </summary>
    protected override void LoadWeatherSet()
    {
        // Verifica da dove prendere il meteo
        Master.WeatherEngine = PlayerPrefs.GetString("weatherengine", "random");


        ChallengerWeatherCondition.WeatherHours hours;
        string weathersetFile="WeatherSets/DAY";

        if (Master.WeatherEngine == "random")
        {
            // The time of day is read back from the chosen name: NIGHT and DAWN map to their
            // hours, and any other set counts as day.
            string sceltoMeteo = WeatherSets[UnityEngine.Random.Range(0, WeatherSets.Length)];
            weathersetFile = string.Format("WeatherSets/{0}", sceltoMeteo);
            hours = ChallengerWeatherCondition.WeatherHours.DAY;
            if (weathersetFile.Equals("WeatherSets/NIGHT"))
                hours = ChallengerWeatherCondition.WeatherHours.NIGHT;
            if (weathersetFile.Equals("WeatherSets/DAWN"))
                hours = ChallengerWeatherCondition.WeatherHours.DAWN;
        }
        else if (Master.WeatherEngine == "settings")
        {
            #region "Meteo dai Settings"
            // The stored wind value is scaled by 20 and truncated, so the default 0.2 gives 4. Fog
            // is scaled by 3, so the default 0.1 gives 0.3. The wind direction is drawn anew on
            // each load.
            SettingsWind = (int)(PlayerPrefs.GetFloat("weatherwind", 0.2f) * 20);
            SettingsWindDirection = UnityEngine.Random.Range(0.0f, 360.0f);
            SettingsClouds = PlayerPrefs.GetFloat("weatherclouds", 0.3f);
            SettingsFog = PlayerPrefs.GetFloat("weatherfog", 0.1f) * 3;
            // Clouds of 0.8 or more bring low clouds, a storm and rain. From 0.7 up to 0.8 they
            // bring rain only, and below that neither.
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
            if (PlayerPrefs.GetString("weathertime", "day") == "dawn")
            {
                weathersetFile = "WeatherSets/DAWN";
                hours = ChallengerWeatherCondition.WeatherHours.DAWN;
            }
            else if (PlayerPrefs.GetString("weathertime", "day") == "night")
            {
                weathersetFile = "WeatherSets/NIGHT";
                hours = ChallengerWeatherCondition.WeatherHours.NIGHT;
            }
            else
            {
                weathersetFile = "WeatherSets/DAY";
                hours = ChallengerWeatherCondition.WeatherHours.DAY;
            }
            // Heavy clouds swap a day or dawn set for OVERCAST, while hours keeps the chosen time.
            // A night set is kept.
            if (SettingsClouds >= 0.7f)
                if (weathersetFile == "WeatherSets/DAY" || weathersetFile == "WeatherSets/DAWN")
                    weathersetFile = "WeatherSets/OVERCAST";
            #endregion
        }
        else
        {

            #region "Meteo dalla Posizione GPS"
            MngAirport arpt = MngMain.GetNearestAirport(StartLatitude, StartLongitude);
            MngWeather wth = null;
            if (arpt != null)
            {
                wth = MngMain.getWeather(arpt.Ident);
            }
            // With no airport or no report, fixed values are used; their code 201 lands in the
            // storm range below.
            if (wth == null)
            {
                wth = new MngWeather();
                wth.Wind = 4.0f;
                wth.WindDirection = 0.0f;
                wth.Clouds = 0.8f;
                wth.WeatherCode = 201;
            }

            // A zenith below 80 degrees is day, 80 up to 100 is dawn, and 100 or more is night.
            float solarZenith = SolarZenith.ComputeSolarZenith(StartLatitude, StartLongitude);

            if (solarZenith < 80)
            {
                weathersetFile = "WeatherSets/DAY";
                hours = ChallengerWeatherCondition.WeatherHours.DAY;
            }
            else if (solarZenith >= 80 && solarZenith < 100)
            {
                weathersetFile = "WeatherSets/DAWN";
                hours = ChallengerWeatherCondition.WeatherHours.DAWN;
            }
            else
            {
                weathersetFile = "WeatherSets/NIGHT";
                hours = ChallengerWeatherCondition.WeatherHours.NIGHT;
            }

            SettingsWind = (int)wth.Wind;
            SettingsWindDirection = wth.WindDirection;
            // The reported clouds are scaled by 0.3 / 100, so 80 becomes 0.24. The code branches
            // below then add to it; a storm, for example, raises it to 0.94.
            SettingsClouds = wth.Clouds / 100f * 0.3f;
            int weatherCode = wth.WeatherCode;
            // Codes are matched by range. The 200s and 300s give a storm with rain. The 500s and
            // 600s give rain and leave SettingsStorm as it was, and 800 to 804 run from clear to
            // overcast with rising fog. Any other code, such as the 400s or 700s, falls to the
            // clear settings. Only the 200s, 300s, 500s and 600s replace the prefab chosen from
            // the zenith.
            if (weatherCode >= 200 && weatherCode < 300) // Tormenta
            {
                weathersetFile = "WeatherSets/OVERCAST";
                SettingsClouds = SettingsClouds + 0.7f;
                SettingsFog = 0.7f;
                SettingsCloudsHeight = 0.1f;
                SettingsStorm = true;
                SettingsRain = true;
            }
            else if (weatherCode >= 300 && weatherCode < 400) // Pioggia battente
            {
                weathersetFile = "WeatherSets/OVERCAST";
                SettingsClouds = SettingsClouds + 0.7f;
                SettingsFog = 0.6f;
                SettingsCloudsHeight = 0.1f;
                SettingsStorm = true;
                SettingsRain = true;
            }
            else if (weatherCode >= 500 && weatherCode < 600) // Pioggia
            {
                weathersetFile = "WeatherSets/OVERCAST";
                SettingsClouds = SettingsClouds + 0.6f;
                SettingsFog = 0.5f;
                SettingsCloudsHeight = 0.4f;
                SettingsRain = true;
            }
            else if (weatherCode >= 600 && weatherCode < 700) // Neve
            {
                weathersetFile = "WeatherSets/OVERCAST";
                SettingsClouds = SettingsClouds + 0.6f;
                SettingsFog = 0.7f;
                SettingsCloudsHeight = 0.4f;
                SettingsRain = true;
            }
            else if (weatherCode == 800) // Weather Clear
            {
                SettingsFog = 0.0f;
                SettingsCloudsHeight = 0.8f;
                SettingsStorm = false;
                SettingsRain = false;
            }
            else if (weatherCode == 801) // few clouds
            {
                SettingsClouds = SettingsClouds + 0.1f;
                SettingsFog = 1.0f;
                SettingsCloudsHeight = 0.7f;
                SettingsStorm = false;
                SettingsRain = false;
            }
            else if (weatherCode == 802) // Scattered clouds
            {
                SettingsClouds = SettingsClouds + 0.2f;
                SettingsFog = 1.0f;
                SettingsCloudsHeight = 0.6f;
                SettingsStorm = false;
                SettingsRain = false;
            }
            else if (weatherCode == 803) // Broken clouds
            {
                SettingsClouds = SettingsClouds + 0.3f;
                SettingsFog = 2.0f;
                SettingsCloudsHeight = 0.5f;
                SettingsStorm = false;
                SettingsRain = false;
            }
            else if (weatherCode == 804) // Overcast
            {
                SettingsClouds = SettingsClouds + 0.4f;
                SettingsFog = 2.0f;
                SettingsCloudsHeight = 0.4f;
                SettingsStorm = false;
                SettingsRain = false;
            }
            else
            {
                SettingsFog = 0.0f;
                SettingsCloudsHeight = 0.8f;
                SettingsStorm = false;
                SettingsRain = false;
            }
            #endregion

           
        }

        
        GameObject.Instantiate(Resources.Load(weathersetFile));

        // Checked in order, so rain wins over everything else. For example, fog 2.0 with clouds
        // 0.7 gives CLOUDSANDFOG, while fog 2.0 with clouds 0.45 gives FOG; with none of these,
        // the state stays NORMAL.
        ChallengerWeatherCondition.WeatherState state = ChallengerWeatherCondition.WeatherState.NORMAL;
        if(SettingsRain)
        {
            state = ChallengerWeatherCondition.WeatherState.RAIN;
        }
        else if (SettingsFog >= 1.5f && SettingsClouds > 0.5f)
        {
            state = ChallengerWeatherCondition.WeatherState.CLOUDSANDFOG;
        }
        else if (SettingsFog >= 1.5f)
        {
            state = ChallengerWeatherCondition.WeatherState.FOG;
        }
        else if (SettingsClouds > 0.5f)
        {
            state = ChallengerWeatherCondition.WeatherState.CLOUDS;
        }

        // Replaces the condition built by GetFlightSimulator; Awake reads its wind direction from
        // this field.
        flightSimulator.weatherCondition = new ChallengerWeatherCondition(hours, SettingsWind, SettingsWindDirection, state, 0);
    }

    /// <summary>
    /// Skipped when the level is driven remotely, leaving the controls and the panel index
    /// untouched.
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

    /// <summary>
    /// Start values and the airport are set before base.Awake runs; engine switches and engine
    /// states are applied after it.
    /// </summary>
    protected override void Awake()
    {
        flightSimulator = Master.currentPlayBox.flightSimulator;
        aircraftState = flightSimulator.AereoState;

        StartPotenza = aircraftState.startPotenza;
        StartSpeed = aircraftState.startSpeed;
        StartCarrello = aircraftState.startGearState;

        rightFuelStartQuantity = aircraftState.startTankRight;
        leftFuelStartQuantity = aircraftState.startTankLeft;

        airport = SetupForAirport(flightSimulator.airport.Name, flightSimulator.scenario.airportIdent,0,null);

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
            flightSimulator.scenario.reverse, false);
        setChallengerPosition(ils, flightSimulator.scenario);
        // The stored direction is turned by 180 degrees plus the ILS yaw. The wind vector is then
        // (sin, 0, cos) of that angle times the active weather set's wind strength.
        this.SettingsWindDirection = this.windDirection = (180 + flightSimulator.weatherCondition.WindDirection) + ils.eulerAngles.y;
        ActiveAircraft.wind = new Vector3(Mathf.Sin(windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind, 0, Mathf.Cos(windDirection * Mathf.Deg2Rad) * WeatherSet.ActiveWeatherSet.Wind);

        // The whole session is this one step, built for the flight simulator type.
        Steps.Add(new LevelStep_FlightSimulator(flightSimulator.type));

    }
}
