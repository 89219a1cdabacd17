/*
 * Fills the flight simulator scenario panel from shared Master state, then sends the player into a
 * flight or to another menu view. OnEnable resets the intro animation and calls initInterface.
 * initInterface writes the start and end airports from the flight plan, the aircraft, the failure
 * level, the weather source and the lock state of the start buttons, then hands over to the base
 * menu. The three start methods differ only in the simulator type they pass to
 * StartFlightSimulator, which stores the session in Master and fades in the loading screen.
 */
using UnityEngine;

public class ScenarioMenuFlightSimulator : ScenarioMenu
{
	public GameObject buttonAirport;
	public GameObject buttonAircraft;
	public GameObject buttonMeteo;
	public GameObject[] startsButtons;
	
	private bool					reverseRunway;
	
	public Color[]					damageLevelColors;
		
	/// <summary>
	/// Shows the name in bold, then ident, city and country; the format indexes run {3},{1},{2}, so
	/// argument order differs from display order.
	/// </summary>
	string formatAirport(MngAirport airport)
	{
		return string.Format("[b]{0}[/b]  {3}, {1}, {2}", airport.Name, airport.City, airport.Country, airport.Ident);
	}
	
	protected override void initInterface ()
	{
		// The flight plan must hold at least one point; the first point is the departure.
		buttonAirport.transform.Find("StartDescription").GetComponent<UILabel>().text = formatAirport(MngMain.getAirport(Master.FlyPlan.Points[0].Ident));
		
		string endText = string.Empty;
		
		// With a single point there is no separate destination, so the end label is cleared rather
		// than repeating the start.
		if(Master.FlyPlan.Points.Count > 1)
			endText = formatAirport(MngMain.getAirport(Master.FlyPlan.Points[Master.FlyPlan.Points.Count-1].Ident));
		
		buttonAirport.transform.Find("EndDescription").GetComponent<UILabel>().text = endText;
		
		buttonAircraft.transform.Find("AircraftDescription").GetComponent<UILabel>().text = AircraftsData.Aircraft[Master.Aircraft].Title;
		buttonAircraft.transform.Find("AircraftIcon").GetComponent<UISprite>().spriteName = AircraftsData.Aircraft[Master.Aircraft].icon;
		
		refreshDamageGraphics();
		
		// The int overload of Random.Range excludes 100, so only 51 to 99 reverse the runway: 49
		// of 100 outcomes. The choice holds until initInterface runs again and is shared by every
		// start button.
		reverseRunway = Random.Range(0, 100) > 50;
		
		string meteoDescription = "day";
		
		string meteoSprite = string.Empty;
		
		// The choice is also stored in Master; any value other than "random" or "settings" falls
		// to the default branch and shows real weather.
		Master.WeatherEngine = PlayerPrefs.GetString("weatherengine", "random");
		
		switch(Master.WeatherEngine)
		{
		case "random":
			meteoDescription = Localization.Get("RANDOM");
			meteoSprite = "icon_meteo_random";
			break;
		case "settings":
		{
			ChallengerWeatherCondition cond = ChallengerWeatherCondition.GetFromSettings();
			meteoDescription = cond.getMeteoDescription() + "\n\n" + string.Format(Localization.Get("meteo_wind"), cond.Wind);
			meteoSprite = cond.getMeteoIcon();
		}
			break;
		default:
			meteoSprite = "icon_meteo_real";
			meteoDescription = Localization.Get("REAL");
			break;
		}
		
		buttonMeteo.transform.Find("Description").GetComponent<UILabel>().text = meteoDescription;
		buttonMeteo.transform.Find("icon").GetComponent<UISprite>().spriteName = meteoSprite;
				
		
		
		// When not purchased, each start button is disabled and covered by its lock sprite.
		bool isPurchased = purchased();
		foreach(GameObject go in startsButtons)
		{
			go.GetComponent<UIButton>().isEnabled = isPurchased;
			go.transform.Find("lock").GetComponent<UISprite>().alpha = isPurchased ? 0f : 1f;
		}		
		
		base.initInterface();
	}
	
	
	protected override string getInfoText ()
	{
		string infoText = "info_scenariosimulator";
		if(!purchased())
			infoText+="_locked";
		
		return Localization.Get(infoText);
	}
	
	void OnEnable()
	{
		infoLabel.text = string.Empty;
		ButtonsPanel.alpha = 0.0f;
		
		animationState = AnimationState.In;
		startTime = Time.time;
				
		initInterface();
		
		// Keyboard navigation: the bar buttons lead down into this panel and Home leads up to the
		// first start button, so startsButtons must not be empty.
		menuViewWithScenarios.btnNext.selectOnDown = buttonMeteo.GetComponent<UIButtonKeys>();
		menuViewWithScenarios.btnPrev.selectOnDown = buttonAirport.GetComponent<UIButtonKeys>();
		
		menuViewWithScenarios.btnHome.selectOnUp = startsButtons[0].GetComponent<UIButtonKeys>();
	}
	
	public void startTakeOff()
	{
		StartFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff);
	}
	
	public void startLand()
	{
		StartFlightSimulator(FlightSimulator.FlightSimulatorType.Land);
	}
	
	public void startFastLand()
	{
		StartFlightSimulator(FlightSimulator.FlightSimulatorType.FastLand);
	}
	
	
	void StartFlightSimulator(FlightSimulator.FlightSimulatorType type)
	{
		Debug.Log("Cliccked ON:" + gameObject.name);
		
		// reverseRunway comes from the last initInterface call.
		Master.currentPlayBox = PlayBox.GetFlightSimulator(type, reverseRunway);
		Master.AutoStartNext = false;
		Master.SelectedSceneName = "level1";
		Master.ActiveMenu = "FlightSimulator";
		
		MenuMaster.instance.Loading.SetActive(true);
		MenuMaster.instance.Loading.SendMessage("FadeIn");
	}
	
	public void MapClick()
	{
		Master.requestAutoSetMap = true;
		MenuMaster.instance.LoadView("World");
	}
	
	public void MeteoClick()
	{
		MenuMaster.instance.LoadView("Meteo");
	}
	
	public void AircraftClick()
	{
		Master.ShowedAircraft = Master.Aircraft;
		MenuViewAircraft.fromFreeFlight = true;
		MenuMaster.instance.LoadView("Aircraft");
	}
	
	public void DamageLevelClick()
	{
		// Cycles 0, 1, 2, 3 and wraps: from 3, (3+1)%4 gives 0. The value is saved to PlayerPrefs
		// so it persists between sessions.
		Master.FlightSimulatorFailureProbability = (Master.FlightSimulatorFailureProbability+1) % 4;
		PlayerPrefs.SetInt("FlightSimulatorFailureProbability", Master.FlightSimulatorFailureProbability);
		refreshDamageGraphics();
	}
	
	void refreshDamageGraphics()
	{
		buttonAircraft.transform.Find("FailureDescription").GetComponent<UILabel>().text = Localization.Get("FAILUREPROB" + Master.FlightSimulatorFailureProbability);
		// damageLevelColors needs one entry per level, so at least four.
		buttonAircraft.transform.Find("FailureIcon").GetComponent<UIWidget>().color = damageLevelColors[Master.FlightSimulatorFailureProbability];
		
	}
}
