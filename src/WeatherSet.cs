using UnityEngine;

/// <summary>
/// Il set meteo di un prefab WeatherSets/DAY, DAWN, NIGHT, OVERCAST...: luci, materiali e nuvole
/// sono del prefab; vento, pioggia, neve, nuvole e nebbia li ha scelti il livello (Level.Settings*)
/// prima di istanziarlo, e il set li applica alla scena appena creato.
/// </summary>
public class WeatherSet : MonoBehaviour
{
	public static WeatherSet ActiveWeatherSet;

	public string Name;
	public bool Lights;
	public Color AmbientLightColor = new Color(0.2f, 0.2f, 0.2f, 1f);
	// densita' della nebbia piu' fitta (SettingsFog = 3)
	public float FogDensity = 0.01f;

	public float Wind;
	public float WindDirection;
	public float WindDuration = 1f;
	public float WindStrenght;
	public bool Rain;
	public bool Snow;

	public float CloudsLayerIntensity;
	public bool CloudsLayerDouble;
	// quota delle nuvole piu' alte; SettingsCloudsHeight (0..1) la abbassa
	public float CloudsHeight = 1000f;
	public CloudsSetting[] CloudsSettings = new CloudsSetting[0];

	public Material OceanMaterial;
	public Material CloudsMaterial;
	public Material CloudsLayer1Material;
	public Material CloudsLayer1aMaterial;
	public Material CloudsLayer2Material;
	public Material CloudsLayer2aMaterial;

	void Awake()
	{
		ActiveWeatherSet = this;

		// prefab senza nome: nome e luci dal nome dell'oggetto (luci accese di notte e all'alba)
		if (string.IsNullOrEmpty(Name))
		{
			Name = name.Replace("(Clone)", string.Empty);
			Name = Name.Substring(Name.LastIndexOf('/') + 1);
			Lights = Name == "NIGHT" || Name == "DAWN";
		}

		Level level = Level.ActiveLevel;
		Wind = level.SettingsWind;
		WindDirection = level.SettingsWindDirection;
		Rain = level.SettingsRain;
		Snow = level.SettingsSnow;
		CloudsLayerIntensity = level.SettingsClouds;
		CloudsHeight *= level.SettingsCloudsHeight;

		RenderSettings.ambientLight = AmbientLightColor;
		RenderSettings.fogDensity = FogDensity * level.SettingsFog / 3f;

		// Level_Replay li cerca per nome (Rain(Clone), Storm(Clone), Snow(Clone))
		if (level.SettingsStorm)
			Instantiate(Resources.Load("Scene/Storm"));
		else if (Rain)
			Instantiate(Resources.Load("Scene/Rain"));
		if (Snow)
			Instantiate(Resources.Load("Scene/Snow"));
	}
}
