/*
 * Weather settings view backed by PlayerPrefs: InitView maps the saved engine and time-of-day
 * strings to three-step slider positions and restores cloud, fog and wind. Mode and MeteoTime
 * relabel as sliders move, and Home writes everything back before returning to FlightSimulator.
 */
using UnityEngine;

public class MenuViewMeteo : MenuView
{
	public UISlider SldMode;
	public UISlider SldTime;
	public UISlider SldClouds;
	public UISlider SldFog;
	public UISlider SldWind;
	public GameObject PanelSettings;
	public UILabel LblMeteoTime;
	public UILabel LblMeteoEngine;
	
	public override void InitView() 
	{
		base.InitView();
		
		// Engine modes sit at 0, 0.5 and 1; an unknown saved string leaves the slider where it
		// was.
		switch (PlayerPrefs.GetString("weatherengine", "random"))
		{
			case "real" : 
				SldMode.value = 0; 
				break;
			
			case "random" : 
				SldMode.value = (float) 1 / 2; 
				break;
			
			case "settings" : 
				SldMode.value = 1; 
				break;
		}
		
		
		
		switch (PlayerPrefs.GetString("weathertime", "day"))
		{
			case "day" : 
				SldTime.value = 0; 
				break;
			
			case "dawn" : 
				SldTime.value = (float) 1 / 2; 
				break;
			
			case "night" : 
				SldTime.value = 1; 
				break;
		}
		
		
		SldClouds.value = PlayerPrefs.GetFloat("weatherclouds", 0.4f);
		SldFog.value = PlayerPrefs.GetFloat("weatherfog", 0);
		SldWind.value = PlayerPrefs.GetFloat("weatherwind", 0);

	}  
		
	public void Home()
	{
		// The slider value is scaled by about 2 and floored: 0 gives real, 0.5 gives 1 (random),
		// and 1 gives 2 (settings), while 0.7 gives 1.4, which floors to 1.
		switch (Mathf.FloorToInt(SldMode.value * (2F + float.Epsilon)))
		{
			case 0 : 
				Master.WeatherEngine = "real"; 
				break;
			
			case 1 : 
				Master.WeatherEngine = "random"; 
				break;
			
			case 2 : 
				Master.WeatherEngine = "settings"; 
				break;
		}		
		
		PlayerPrefs.SetString("weatherengine", Master.WeatherEngine);
		
		switch (Mathf.FloorToInt(SldTime.value * (2F + float.Epsilon)))
		{
			case 0 : 
				PlayerPrefs.SetString("weathertime", "day"); 
				break;
			
			case 1 : 
				PlayerPrefs.SetString("weathertime", "dawn"); 
				break;
			
			case 2 : 
				PlayerPrefs.SetString("weathertime", "night"); 
				break;
		}
		
		// Continuous values are stored as they are and read back with defaults 0.4, 0 and 0.
		PlayerPrefs.SetFloat("weatherclouds", SldClouds.value);
		PlayerPrefs.SetFloat("weatherfog", SldFog.value);
		PlayerPrefs.SetFloat("weatherwind", SldWind.value);
		
		MenuMaster.instance.LoadView("FlightSimulator");
	}
	
	public void Mode()
	{
		// The manual cloud, fog and wind panel shows only when the mode slider is exactly at
		// settings.
		PanelSettings.SetActive (SldMode.value == 1);
		
		switch (Mathf.FloorToInt(SldMode.value * (2F + float.Epsilon)))
		{
			case 0 : 
				LblMeteoEngine.text = Localization.Get("REAL");
				break;
			
			case 1 : 
				LblMeteoEngine.text = Localization.Get("RANDOM");
				break;
			
			case 2 : 
				LblMeteoEngine.text = Localization.Get("SETTINGS");
				break;
		}
	}
	
	public void MeteoTime()
	{
		switch (Mathf.FloorToInt(SldTime.value * (2F + float.Epsilon)))
		{
			case 0 : 
				LblMeteoTime.text = Localization.Get("DAY");
				break;
			
			case 1 : 
				LblMeteoTime.text = Localization.Get("DAWN");
				break;
			
			case 2 : 
				LblMeteoTime.text = Localization.Get("NIGHT");
				break;
		}
	}
}
