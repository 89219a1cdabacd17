/*
 * Sets up the screen shown before a mission starts. InitView puts either the stored
 * Master.LoadingTexture or an enabled blur effect behind the screen and picks a weather sprite
 * name from the active weather set. StartLevel starts the mission once.
 */
using UnityEngine;

public class MenuViewStart : MenuView
{
#pragma warning disable 67, 169, 108, 114, 162 // ignore "not used" and such warnings

    public UITexture Background;
    public GameObject Settings;

    public UISlider SldControls;
    public UISlider SldMode;

    public UILabel LblDescription;
    public UILabel LblText;
    public UILabel LblText1;
    public UILabel LblText2;

    public UISprite SprMeteo;

    /// <summary>
    /// Guards StartLevel so repeated presses start the mission only once. It is never reset here.
    /// </summary>
    private bool started = false;

    private void Start()
    {        
    }

    public override void InitView()
    {
        base.InitView();
        if (Master.LoadingTexture != null)
        {
            Background.mainTexture = Master.LoadingTexture;
        }
        else
        {
            Background.gameObject.GetComponent<ScreenBlurInGame>().enabled = true;
        }
        // OVERCAST maps to day_snow, day_rain or day_clouds, with snow checked before rain. Any
        // other set uses its lowercased name plus "_rain" when raining or "_clouds" above 0.5
        // cloud intensity. For example, "DUSK" at 0.6 without rain gives "dusk_clouds".
        if (WeatherSet.ActiveWeatherSet.Name == "OVERCAST")
        {
            if (WeatherSet.ActiveWeatherSet.Snow)
            {
                SprMeteo.spriteName = "day_snow";
            }
            else if (WeatherSet.ActiveWeatherSet.Rain)
            {
                SprMeteo.spriteName = "day_rain";
            }
            else
            {
                SprMeteo.spriteName = "day_clouds";
            }
        }
        else if (WeatherSet.ActiveWeatherSet.Rain)
        {
            SprMeteo.spriteName = string.Format("{0}_{1}", WeatherSet.ActiveWeatherSet.Name.ToLower(), "rain");
        }
        else if (WeatherSet.ActiveWeatherSet.CloudsLayerIntensity > 0.5f)
        {
            SprMeteo.spriteName = string.Format("{0}_{1}", WeatherSet.ActiveWeatherSet.Name.ToLower(), "clouds");
        }
        else
        {
            SprMeteo.spriteName = WeatherSet.ActiveWeatherSet.Name.ToLower();
        }
    }

    /// <summary>
    /// Saves the current background texture, so later InitView calls reuse it instead of enabling
    /// the blur.
    /// </summary>
    private void endblur()
    {
        Master.LoadingTexture = Background.mainTexture;
    }

    public void StartLevel()
    {
        if (!started)
        {
            started = true;
            // Calibration is set before the mission starts, and resume is signalled after it.
            InputManager.ActiveInputManager.SetCalibration();
            Level.ActiveLevel.StartMission();
            InputManager.ActiveInputManager.SetResumed();
        }
    }
}
