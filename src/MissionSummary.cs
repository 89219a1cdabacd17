/*
 * Describes a fixed catalogue of missions, each identified by a scenario index and a mission
 * index, with its start setup, weather, aircraft and the player's saved progress. getAllMissions
 * builds the whole catalogue once and caches it. getMission and getMissions filter that cache, and
 * ResetAll drops it so the next call rebuilds every entry. Each constructor call derives the save
 * keys from the indices and reads the success and tried flags from PlayerPrefs. SaveSuccess and
 * SaveTry update both the cached object and the stored flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MissionSummary
{
	
	/// <summary>
	/// Together with missionIndex this identifies the mission; every lookup filters on both.
	/// </summary>
	public int scenarioIndex;
	public int missionIndex;
	public ChallengerScenario scenario;
	public ChallengerWeatherCondition weatherCondition;
	public string missionId;
	public string key;
	public string keySuccess;
	public string keyTriedAlmostOne;
	public string missionDescription;
	/// <summary>
	/// Loaded in the constructor and afterwards kept in step with PlayerPrefs only through
	/// SaveSuccess and SaveTry.
	/// </summary>
	public bool success;
	public bool triedAlmostOne;
	public MngAirport airport;
	public string aircraft = "R340";
	
	
	/// <summary>
	/// Private, so instances exist only through getAllMissions. Every derived field below depends
	/// on the two indices, so the pair must be unique per entry for the saved flags to stay
	/// separate.
	/// </summary>
	private MissionSummary(int _scenarioIndex, int _missionIndex, ChallengerScenario  _scenario, ChallengerWeatherCondition _weatherCondition, string _aircraft = "R340")
	{
		this.scenarioIndex = _scenarioIndex;
		this.missionIndex = _missionIndex;
		this.scenario = _scenario;
		this.weatherCondition = _weatherCondition;
		
		
		
		// Each index is zero-padded to two digits, so scenario 2 mission 3 gives "0203". An index
		// of 100 or more would widen the id.
		this.missionId = string.Format("{0:00}{1:00}", scenarioIndex, missionIndex);
		// For "0203" the keys become "el_mission_0203", "el_mission_0203_Success" and
		// "el_mission_0203_keyTriedAlmostOne".
		this.key = "el_mission_"+missionId;
		this.keySuccess = this.key+"_Success";
		this.keyTriedAlmostOne = this.key+"_keyTriedAlmostOne";
		// A key never saved reads as the default 0, so a new mission starts with both flags false.
		// Any stored value other than 1 also counts as false.
		this.success = PlayerPrefs.GetInt(keySuccess, 0) == 1;
		this.triedAlmostOne = PlayerPrefs.GetInt(keyTriedAlmostOne, 0) == 1;
		// The title comes from a localization key built the same way, for example
		// "mission0203_title".
		this.missionDescription = Localization.Get(string.Format("mission{0}_title", missionId));
		// Looked up once per catalogue build, using the ident given to the scenario.
		this.airport = MngMain.getAirport(scenario.airportIdent);
		// Replaces the field initializer with the constructor argument, whose own default is also
		// "R340".
		this.aircraft = _aircraft;
	}
	
	/// <summary>
	/// Null means not built yet; getAllMissions fills it and ResetAll clears it.
	/// </summary>
	private static List<MissionSummary> missionsCache = null; 
	
	/// <summary>
	/// Dropping the cache makes the next getAllMissions call create fresh objects, re-reading saved
	/// flags and localized titles. References held from before keep their old values.
	/// </summary>
	public static void ResetAll()
	{
		missionsCache = null;
	}
	
	public static List<MissionSummary> getAllMissions()
	{
		// A built cache is returned as is, so flags read at build time are not refreshed by
		// PlayerPrefs changes made elsewhere.
		if(missionsCache != null)
			return missionsCache;
		missionsCache = new List<MissionSummary>();
		
		// Entries are added in scenario order, then mission order. Scenarios 0 to 3 use the
		// default aircraft string.
		missionsCache.Add(new MissionSummary(0, 0, 
			new ChallengerScenario("LICJ", false,
				new ChallengerRelativePosition(true, 0, 16500, 0, -700)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(0, 1, 
			new ChallengerScenario("LICJ", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(0, 2, 
			new ChallengerScenario("TNCM", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		// Same start and airport as mission 2; only the weather arguments differ.
		missionsCache.Add(new MissionSummary(0, 3,
			new ChallengerScenario("TNCM", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 3, 90, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(0, 4, 
			new ChallengerScenario("LXGB", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 2, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(0, 5,
			new ChallengerScenario("EGBB", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 7, 0, ChallengerWeatherCondition.WeatherState.RAIN)
		));
		missionsCache.Add(new MissionSummary(1, 0, 
			new ChallengerScenario("ENBO", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 7, 0, ChallengerWeatherCondition.WeatherState.SNOW)
		));
		missionsCache.Add(new MissionSummary(1, 1, 
			new ChallengerScenario("ENBO", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 1, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(1, 2,
			new ChallengerScenario("VTBD", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			),
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 1, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(1, 3, 
			new ChallengerScenario("VTBD", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 1, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(1, 4, 
			new ChallengerScenario("VRMM", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 1, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(1, 5,
			new ChallengerScenario("VRMM", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 1, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(2, 0, 
			new ChallengerScenario("OEJN", true,
				new ChallengerRelativePosition(true, 0, 18000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(2, 1, 
			new ChallengerScenario("OEJN", false,
				new ChallengerRelativePosition(true, 0, 4000, 180, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(2, 2,
			new ChallengerScenario("ENBO", false,
				new ChallengerRelativePosition(true, -15, 10000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.SNOW)
		));
		// The only entry that passes a fifth weather argument.
		missionsCache.Add(new MissionSummary(2, 3, 
			new ChallengerScenario("SPIM", false,
				new ChallengerRelativePosition(true, 0, 17000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0,ChallengerWeatherCondition.WeatherState.RAIN, 2)
		));
		missionsCache.Add(new MissionSummary(2, 4, 
			new ChallengerScenario("RJBB", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(2, 5,
			new ChallengerScenario("RJBB", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(3, 0, 
			new ChallengerScenario("HKJK", false,
				new ChallengerRelativePosition(true, 30, 15000, 30, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 15, 90, ChallengerWeatherCondition.WeatherState.CLOUDS)
		));
		missionsCache.Add(new MissionSummary(3, 1, 
			new ChallengerScenario("HKJK", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(3, 2, 
			new ChallengerScenario("LEPA", false,
				new ChallengerRelativePosition(true, 0, 8000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(3, 3, 
			new ChallengerScenario("KLAS", false,
				new ChallengerRelativePosition(true, 0, 2000, 0, 9000)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(3, 4, 
			new ChallengerScenario("VHHH", false,
				new ChallengerRelativePosition(true, 30, 13500, 30, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL)
		));
		missionsCache.Add(new MissionSummary(3, 5,
			new ChallengerScenario("LEPA", false,
				new ChallengerRelativePosition(true, 35, 13000, 20, 0)
			),
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDSANDFOG)
		));
		// No entries use scenario index 4, matching the campaign entry with hasMission false in
		// ProductScenarioInformations. So getMissions(4) returns an empty list and getMission(4,
		// n) returns null. Scenario 5 passes its aircraft string as the last argument.
		missionsCache.Add(new MissionSummary(5, 0, 
			new ChallengerScenario("EPWA", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 90, ChallengerWeatherCondition.WeatherState.NORMAL), "RU145"
		));
		missionsCache.Add(new MissionSummary(5, 1, 
			new ChallengerScenario("KSEA", false,
				new ChallengerRelativePosition(true, 35, 35000, 75, 6500)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL), "RU145"
		));
		missionsCache.Add(new MissionSummary(5, 2,
			new ChallengerScenario("KSEA", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			),
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL), "RU145"
		));
		missionsCache.Add(new MissionSummary(5, 3, 
			new ChallengerScenario("LFMN", true,
				new ChallengerRelativePosition(true, -34, 16000, 338, 1500)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL), "RU145"
		));
		missionsCache.Add(new MissionSummary(5, 4, 
			new ChallengerScenario("LFMN", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 10, 80, ChallengerWeatherCondition.WeatherState.NORMAL), "RU145"
		));
		missionsCache.Add(new MissionSummary(5, 5, 
			new ChallengerScenario("LXGB", false,
				new ChallengerRelativePosition(true, 35, 13000, 20, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDSANDFOG), "RU145"
		));
		// Scenario 6 entries pass another aircraft string. Like every ident, "OM-0004" and
		// "MIZONE4" go to MngMain.getAirport unchanged.
		missionsCache.Add(new MissionSummary(6, 0,
			new ChallengerScenario("OM-0004", false,
				new ChallengerRelativePosition(false, -70, 340, -5, 0)
			 ), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 7, 90, ChallengerWeatherCondition.WeatherState.NORMAL), "RN123"
		));
		missionsCache.Add(new MissionSummary(6, 1,
			new ChallengerScenario("MIZONE4", true,
				new ChallengerRelativePosition(true, 45, 15000, 150, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAWN, 7, 90, ChallengerWeatherCondition.WeatherState.NORMAL), "RN123"
		));
		missionsCache.Add(new MissionSummary(6, 2, 
			new ChallengerScenario("KSMF", false,
				new ChallengerRelativePosition(true, 0, 5500, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL), "RN123"
		));
		missionsCache.Add(new MissionSummary(6, 3,
			new ChallengerScenario("NCRG", false,
				new ChallengerRelativePosition(true, 0, 9000, 0, 0)
			), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL), "RN123"
		));
		missionsCache.Add(new MissionSummary(6, 4, 
			new ChallengerScenario("ENBO", false,
				new ChallengerRelativePosition(true, 30, 18500, 30, 0)
			 ), 
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.NIGHT, 13, 90, ChallengerWeatherCondition.WeatherState.SNOW), "RN123"
		));
		missionsCache.Add(new MissionSummary(6, 5,
			new ChallengerScenario("LEPA", false,
				new ChallengerRelativePosition(false, 0, 0, 0, 0)
			),
			new ChallengerWeatherCondition(ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDSANDFOG), "RN123"
		));
		
		// 36 entries in all: six missions each for scenarios 0, 1, 2, 3, 5 and 6.
		return missionsCache;
	}
	
	
	/// <summary>
	/// Returns the cached instance, not a copy, so SaveSuccess or SaveTry on it also changes what
	/// getAllMissions returns.
	/// </summary>
	public static MissionSummary getMission(int _scenario, int _mission)
	{
		try 
		{
			// First throws InvalidOperationException when nothing matches, and the catch turns
			// that into a logged error and a null result. With duplicate indices, the entry added
			// earliest wins.
			return getAllMissions().Where<MissionSummary>(a => a.scenarioIndex == _scenario && a.missionIndex == _mission).First<MissionSummary>();
		} catch(System.InvalidOperationException)	
		{
			// The message carries the same zero-padded id the constructor would have built, for
			// example "0405" for scenario 4 mission 5.
			UnityEngine.Debug.LogError("Missione non trovata!:"+string.Format(string.Format("{0:00}{1:00}", _scenario, _mission)));
			return null;
		}
	}
	
	/// <summary>
	/// Builds a new list on each call, in catalogue order, holding the shared cached objects. An
	/// unknown index yields an empty list rather than null.
	/// </summary>
	public static List<MissionSummary> getMissions(int scenarioIndex)
	{
		return getAllMissions().Where<MissionSummary>(a => a.scenarioIndex == scenarioIndex).ToList<MissionSummary>();
	}
	
	/// <summary>
	/// A success implies an attempt, so both flags are set in memory and in PlayerPrefs, and Save
	/// writes them out straight away.
	/// </summary>
	public void SaveSuccess()
	{
		success = true;
		triedAlmostOne = true;
		PlayerPrefs.SetInt(keySuccess, 1);
		PlayerPrefs.SetInt(keyTriedAlmostOne, 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Leaves success untouched, so a later failed attempt never clears an earlier win.
	/// </summary>
	public void SaveTry()
	{
		triedAlmostOne = true;
		PlayerPrefs.SetInt(keyTriedAlmostOne, 1);
		PlayerPrefs.Save();
	}
}
