using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/*
 * Stato globale del gioco: versione e mercato della build, impostazioni del pilota lette da
 * PlayerPrefs, livello in corso e stato della partita. I campi sono caricati alla prima chiamata;
 * new Master() (intro) li ricarica.
 */
public class Master
{
	public const string MainMenuLevelName = "menu";

	public static readonly eMarket Market = eMarket.GOOGLE;
	public static readonly bool LiteVersion = true;
	public static readonly bool Ads = LiteVersion;
	public static readonly bool UnlockAll = false;
	public static readonly string MarketUrl = "http://www.studio.example";
	public static readonly string ProductName = "Flight Landing";
	public static readonly string Version = "1.0";

	// SysCulture legge i file di dati, AppCulture formatta i numeri mostrati
	public static readonly IFormatProvider SysCulture = CultureInfo.InvariantCulture;
	public static readonly IFormatProvider AppCulture = CultureInfo.InvariantCulture;

	public static List<string> PurchasedItems;

	public static string Aircraft;
	public static string ShowedAircraft;
	public static string CampaignScenario;
	public static string FreeFlightScenario;
	public static string WeatherEngine;
	public static int FlightSimulatorFailureProbability;
	public static string CurrentAirport = "LICJ";

	public static eGameState GameState = eGameState.INTRO;
	public static bool Paused;
	public static bool Replay;
	public static bool RemoteControlled;
	public static bool AutoStartNext;
	public static bool IntroMusicPlayed;
	public static bool requestAutoSetMap;
	public static bool InputKeyboard = SystemInfo.deviceType == DeviceType.Desktop;
	public static int CameraView;
	public static string ActiveMenu = string.Empty;
	public static string SelectedSceneName = "level1";
	public static Texture LoadingTexture;
	public static Texture blurTexture;
	public static PlayBox currentPlayBox;
	public static UserStat LastUserStat;

	static string username;
	static float sensitivity;
	static FlyPlan flyPlan;

	static Master()
	{
		Load();
	}

	public Master()
	{
		Load();
	}

	public static void Load()
	{
		username = PlayerPrefs.GetString("Username", "Pilot");
		sensitivity = PlayerPrefs.GetFloat("Sensitivity", 0.5f);
		Aircraft = PlayerPrefs.GetString("Aircraft", AircraftsData.R340);
		ShowedAircraft = PlayerPrefs.GetString("ShowedAircraft", Aircraft);
		CampaignScenario = PlayerPrefs.GetString("Scenario", "FirstFlight");
		FreeFlightScenario = PlayerPrefs.GetString("FreeFlightScenario", string.Empty);
		FlightSimulatorFailureProbability = PlayerPrefs.GetInt("FlightSimulatorFailureProbability", 0);
		WeatherEngine = PlayerPrefs.GetString("weatherengine", "random");
		PurchasedItems = Billing.GetPurchasedProducts();
		// il piano di volo legge gli aeroporti: lo carico al primo uso
		flyPlan = null;
	}

	public static void ResetPrefs()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		ChallengerBase.ResetAll();
		MissionSummary.ResetAll();
		Load();
		// come all'avvio: i tasti e il livello di dettaglio di questo dispositivo
		InputKeys.Load();
		QualitySet.Init();
	}

	public static string Username
	{
		get { return username; }
		set
		{
			username = value;
			PlayerPrefs.SetString("Username", value);
		}
	}

	public static float Sensitivity
	{
		get { return sensitivity; }
		set
		{
			sensitivity = value;
			PlayerPrefs.SetFloat("Sensitivity", value);
		}
	}

	public static FlyPlan FlyPlan
	{
		get
		{
			if (flyPlan == null)
			{
				flyPlan = new FlyPlan();
				flyPlan.LoadData();
			}
			return flyPlan;
		}
	}

	public static string CurrentLanguage
	{
		get { return Localization.language.ToLower(); }
	}

	// schermi poco allungati (4:3, 3:2, 16:10) usano il layout tablet
	public static bool IsTablet
	{
		get { return Mathf.Max(Screen.width, Screen.height) < 1.7f * Mathf.Min(Screen.width, Screen.height); }
	}

	public static GameObject FindGO(GameObject Container, string Name)
	{
		return Level.FindGO(Container, Name);
	}

	public static Transform FindInChildrens(Transform parent, string name)
	{
		GameObject go = Level.FindGO(parent.gameObject, name);
		return go != null ? go.transform : null;
	}

	public static string FormatTime(float seconds)
	{
		return string.Format(AppCulture, "{0:00}:{1:00}", (int)(seconds / 60), (int)(seconds % 60));
	}

	/// <summary>
	/// Grado del pilota: scenari completati (tutte le missioni vinte, o una medaglia in ogni sfida
	/// se lo scenario non ha missioni) e stelle (scenari con l'oro in tutte le sfide).
	/// </summary>
	public static UserStat getUserStat()
	{
		UserStat stat = new UserStat();
		foreach (CampaignInformation campaign in ProductScenarioInformations.getCampaignInformations())
		{
			List<ChallengerBase> challengers = ChallengerBase.getChallengers(campaign.scenarioIndex);
			if (campaign.hasMission ? MissionSummary.getMissions(campaign.scenarioIndex).All(a => a.success) : challengers.All(a => a.starsAcquired > 0))
				stat.scenariosCompleted++;
			if (challengers.All(a => a.hasGold()))
				stat.starsAcquired++;
		}
		stat.aircraftAquired = AircraftsData.getAvailableAircraft().Count;
		stat.title = Localization.Get("grado_" + stat.scenariosCompleted);
		return stat;
	}

	/// <summary>
	/// Il nuovo grado se e' salito rispetto a LastUserStat (preso all'avvio del livello), altrimenti null.
	/// </summary>
	public static UserStat newThrophy()
	{
		UserStat stat = getUserStat();
		if (LastUserStat != null && (stat.scenariosCompleted > LastUserStat.scenariosCompleted || stat.starsAcquired > LastUserStat.starsAcquired))
			return stat;
		return null;
	}
}
