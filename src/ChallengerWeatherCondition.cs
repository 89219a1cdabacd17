/*
 * Holds one challenge's weather: the time of day, the wind and a weather state, from which it
 * derives flags, cloud and fog amounts. A condition can be built from explicit values, rolled at
 * random, or read from the player's saved settings. Every constructor ends in init, which turns
 * the state into the Rain, Snow, Fog and Clouds values. The other methods turn those values into a
 * localized description, an icon name and the name of a weather set to load.
 */
using System;

public class ChallengerWeatherCondition {

	public enum WeatherHours{DAWN=0,DAY=1,NIGHT=2}
	public enum WeatherState{NORMAL,RAIN,SNOW,FOG,CLOUDS,CLOUDSANDFOG}

	public WeatherHours hours;
	public float Wind;
	public float WindDirection;
	public float Clouds;
	public float CloudsHeight=0.7f;
	public float Fog;
	public bool Storm;
	public bool Rain;
	public bool Snow;
	public int weatherTemplate;
	public WeatherState weatherState;

	public ChallengerWeatherCondition(WeatherHours _hours,float _wind=0, float _windDirection=0, WeatherState ws=WeatherState.NORMAL, int _weatherTemplate=0) {
		init (_hours, _wind, _windDirection, ws, _weatherTemplate);
	}

	/// <summary>
	/// Rolls a random condition. Each later roll can overwrite an earlier one, so the order of the
	/// checks sets the odds.
	/// </summary>
	public ChallengerWeatherCondition()
	{
		WeatherHours _hours;
		float _wind=0;
		float _windDirection=0;
		WeatherState ws=WeatherState.NORMAL;
		int _weatherTemplate=0;

		//Random setting...
		if (UnityEngine.Random.Range (0, 100) > 90)
			_hours = WeatherHours.NIGHT;
		else if (UnityEngine.Random.Range (0, 100) > 70)
			_hours = WeatherHours.DAY;
		else
			_hours = WeatherHours.DAWN;

		// The rolls for stronger wind come later and replace weaker values. Integer Range excludes
		// its maximum, so the first band gives 5 to 9 and the last 15 to 24.
		_wind = 0f;
		if (UnityEngine.Random.Range(0,500)>400) {
			_wind=UnityEngine.Random.Range(5,10);
		}
		if (UnityEngine.Random.Range(0,1000)>900) {
			_wind=UnityEngine.Random.Range(10,15);
		}
		if (UnityEngine.Random.Range(0,4000)>3900) {
			_wind=UnityEngine.Random.Range(15,25);
		}
		_weatherTemplate = 0;
		
		ws = WeatherState.NORMAL;
		if (UnityEngine.Random.Range(0,1000)<100) {
			ws=WeatherState.SNOW;
		}
		if (UnityEngine.Random.Range(0,1000)<100) {
			ws=WeatherState.FOG;
		}
		if (UnityEngine.Random.Range(0,1000)<100) {
			ws=WeatherState.CLOUDSANDFOG;
		}
		if (UnityEngine.Random.Range(0,1000)<250) {
			ws=WeatherState.RAIN;
		}
		// CLOUDS is checked last, so a 40% roll here replaces any state chosen above it.
		if (UnityEngine.Random.Range(0,1000)<400) {
			ws=WeatherState.CLOUDS;
		}
		if (ws == WeatherState.RAIN && UnityEngine.Random.Range(0,1000)>900) {
			// Gives template 1 or 2, and only to some rainy conditions.
			_weatherTemplate = UnityEngine.Random.Range(0,2)+1;
		}

		init(_hours,_wind,_windDirection,ws,_weatherTemplate);
	}

	/// <summary>
	/// Sets only the fields the given state needs, so Fog, Clouds, Rain and Snow keep their default
	/// values for NORMAL. Every state other than NORMAL sets Clouds to 0.75.
	/// </summary>
	private void init(WeatherHours _hours,float _wind=0, float _windDirection=0, WeatherState ws=WeatherState.NORMAL, int _weatherTemplate=0) {
		hours = _hours;
		WindDirection = _windDirection;
		Wind = _wind;
		this.weatherTemplate = _weatherTemplate;
		this.weatherState = ws;

		if (ws == WeatherState.RAIN) {
			this.Rain=true;
			this.Clouds = 0.75f;
		} 
		if (ws == WeatherState.SNOW) {
			this.Snow=true;
			this.Fog=1;
			this.Clouds=0.75f;
		} 
		if (ws == WeatherState.FOG || ws == WeatherState.CLOUDSANDFOG) {
			this.Fog=3f;
			this.Clouds=0.75f;
		}
		if (ws == WeatherState.CLOUDS || ws == WeatherState.CLOUDSANDFOG) {
			this.Clouds=0.75f;
		}

	}

	public string getMeteoDescription() {
		return Localization.Get("meteo_"+this.hours.ToString ()) + "\n" + Localization.Get ("meteo_" + this.weatherState);
	}
	public string getMeteoIcon() {
		string icon = "dawn";
		if (hours == WeatherHours.DAY)
			icon = "day";
		if (hours == WeatherHours.NIGHT)
			icon = "night";

		switch(weatherState) {
		case WeatherState.CLOUDS:
			icon+="_clouds";
			break;
		case WeatherState.CLOUDSANDFOG:
			icon+="_clouds_fog";
			break;
		case WeatherState.FOG:
			icon+="_fog";
			break;
		case WeatherState.RAIN:
			icon+="_rain";
			break;
		case WeatherState.SNOW:
			icon+="_snow";
			break;
		};
		return icon;
	}

    /**
      * Ritorna il weather set creato a partire da questa WeatherCondition
      */
    public string getWeatherSetString()
    {
		// Clouds is 0.75 for every state except NORMAL, which is above the 0.7 limit, so at dawn
		// or day any such state gives OVERCAST. Night ignores the clouds.
		string set = "DAY";
		if (hours == WeatherHours.DAWN) {
			if(Clouds>0.7f)
				set="OVERCAST";
			else
				set="DAWN";
		}
		if (hours == WeatherHours.DAY) {
			if(Clouds>0.7f)
				set="OVERCAST";
			else
				set="DAY";
		}
		
		if (hours == WeatherHours.NIGHT)
			set ="NIGHT";
		
		return set;
	}

	/**
	 * Ritorna la weatherCondition presente nelle settings
	 */
	public static ChallengerWeatherCondition GetFromSettings()
	{
        // A stored wind of 0.2 gives 4. The cast cuts off the fraction, so 0.23 gives 4.6, which
        // becomes 4.
        float _wind = (int)(UnityEngine.PlayerPrefs.GetFloat("weatherwind", 0.2f) * 20);
        float _windDirection = UnityEngine.Random.Range(0f, 360f);
        float _clouds = (UnityEngine.PlayerPrefs.GetFloat("weatherclouds", 0.3f));
        float _fog = (UnityEngine.PlayerPrefs.GetFloat("weatherfog", 0.1f)) * 3f;

		bool _rain =false;
        // Any cloud value of 0.7 or more gives rain.
        if (_clouds >= 0.8f){
			_rain=true;
		} else if(_clouds < 0.8f && _clouds>=0.7f) {
			_rain=true;
		} else
			_rain =false;

		WeatherHours _hours;
        if (UnityEngine.PlayerPrefs.GetString("weathertime", "day") == "dawn")
			_hours = WeatherHours.DAWN;
        else if (UnityEngine.PlayerPrefs.GetString("weathertime", "day") == "night")
			_hours=WeatherHours.NIGHT;
		else
			_hours= WeatherHours.DAY;

		// Clouds and fog from the settings only choose the state. The constructor is not given
		// them, so init sets the actual amounts from the state. A stored fog of 0.5 or more gives
		// 1.5 here and passes the fog test.
		WeatherState ws=WeatherState.NORMAL;
		if(_rain) {
			ws = WeatherState.RAIN;
		} else if (_fog>=1.5f && _clouds>0.5f) {
			ws=WeatherState.CLOUDSANDFOG;
		} else if (_fog>=1.5f) {
			ws=WeatherState.FOG;
		} else if (_clouds>0.5f) {
			ws=WeatherState.CLOUDS;
		} 
		
		int weatherTemplate = 0;

		return new ChallengerWeatherCondition (_hours, _wind, _windDirection, ws, weatherTemplate);
	}

}
