/*
 * Holds one station's weather and turns it into display text and sprite names. MngMain.getWeather
 * fills it by calling Decode on a semicolon-separated record. Fields start with defaults, so
 * missing or unparsable values still leave a usable reading. The weather code drives both
 * WeatherDescription and WeatherIcon, and that icon plus a day or night letter from the solar
 * zenith forms the sprite name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class MngWeather {
    public string Ident = string.Empty;
    /// <summary>
    /// Default of 293 K converted to Celsius, which is 19.85.
    /// </summary>
    public float Temperature = 293 - 273.15f;
    public float Wind = 0;
    public float WindDirection = 0;
    public float Clouds = 30;
    /// <summary>
    /// 800 is the clear-sky code in the tables below.
    /// </summary>
    public int WeatherCode = 800;

    static Dictionary<string, int> nn;
    /// <summary>
    /// 999 marks a zenith not yet computed. The first call to GetMeteoSpriteName or GetTimeName
    /// stores the zenith, and later calls reuse it whatever coordinates they pass.
    /// </summary>
    float solarZenith = 999f;

    public string GetMeteoSpriteName(float Latitude, float Longitude) 
    {
        if (solarZenith == 999f)
        {
            solarZenith = SolarZenith.ComputeSolarZenith ( Latitude, Longitude);
        }

        // A zenith below 100 degrees counts as day for the sprite, a wider band than the 80-degree
        // day threshold in GetTimeName.
        string time = solarZenith < 100f ? "d" : "n";

        var result = "weathericon"+WeatherIcon;
        // Only icons 01, 02 and 10 get a d or n suffix. Example: code 801 gives icon 02, which
        // with zenith 45 becomes weathericon02d; code 804 gives weathericon04 at any time.
        switch (WeatherIcon) {
            case "01":  // clear
            case "02":  // few 
            case "10":  // rain
                result += time;
                break;
        }
        return result;
    }



    public string GetTimeName(float Latitude, float Longitude) 
    {
        if (solarZenith == 999f)
        {
            solarZenith = SolarZenith.ComputeSolarZenith(Latitude, Longitude);
        }
        // Bands are DAY below 80, DAWN from 80 up to 100, and NIGHT at 100 and above; the text
        // comes from Localization by key.
        if (solarZenith < 80)
        {
            return Localization.Get("DAY");
        }
        if (solarZenith >= 80 && solarZenith < 100)
        {
            return Localization.Get("DAWN");
        }
        return Localization.Get("NIGHT");
    }

    /// <summary>
    /// Field 0 is the ident and is not read. Fields 1 to 5 are temperature in kelvin, wind, wind
    /// direction, clouds and weather code, parsed with Master.SysCulture. An empty or unparsable
    /// field leaves the current value. The line needs at least six fields, or the indexing throws
    /// IndexOutOfRangeException. Example: "LEMD;290.5;;180;abc;500" sets temperature 17.35,
    /// direction 180 and code 500, and keeps wind 0 and clouds 30.
    /// </summary>
    public void Decode(string line) 
    {
        string[] values = line.Split(';');
        float value;
        if (!string.IsNullOrEmpty(values[1])
            && float.TryParse(values[1],
                          NumberStyles.Float,
                          Master.SysCulture,
                          out value)) {
            // Converts kelvin to Celsius.
            this.Temperature = value - 273.15f;
        }
        if (!string.IsNullOrEmpty(values[2])
            && float.TryParse(values[2],
                          NumberStyles.Float,
                          Master.SysCulture,
                          out value)) {
            this.Wind = value;
        }
        if (!string.IsNullOrEmpty(values[3])
            && float.TryParse(values[3],
                          NumberStyles.Float,
                          Master.SysCulture,
                          out value)) {
            this.WindDirection = value;
        }
        if (!string.IsNullOrEmpty(values[4])
            && float.TryParse(values[4],
                          NumberStyles.Float,
                          Master.SysCulture,
                          out value)) {
            this.Clouds = value;
        }
        int intvalue;
        if (!string.IsNullOrEmpty(values[5])
            && int.TryParse(values[5],
                          NumberStyles.Integer,
                          Master.SysCulture,
                          out intvalue)) {
            this.WeatherCode = intvalue;
        }
    }

    /// <summary>
    /// Maps the numeric condition code to English text; codes not listed give "no data".
    /// </summary>
    public string WeatherDescription
    {
        // http://openweathermap.org/weather-conditions
        get {
            string retorno = "no data";
            switch (this.WeatherCode) {
                case 200: retorno = "thunderstorm with light rain"; break;
                case 201: retorno = "thunderstorm with rain"; break;
                case 202: retorno = "thunderstorm with heavy rain"; break;
                case 210: retorno = "light thunderstorm"; break;
                case 211: retorno = "thunderstorm"; break;
                case 212: retorno = "heavy thunderstorm"; break;
                case 221: retorno = "ragged thunderstorm"; break;
                case 230: retorno = "thunderstorm with light drizzle"; break;
                case 231: retorno = "thunderstorm with drizzle"; break;
                case 232: retorno = "thunderstorm with heavy drizzle"; break;

                case 300: retorno = "light intensity drizzle"; break;
                case 301: retorno = "drizzle"; break;
                case 302: retorno = "heavy intensity drizzle"; break;
                case 310: retorno = "light intensity drizzle rain"; break;
                case 311: retorno = "drizzle rain"; break;
                case 312: retorno = "heavy intensity drizzle rain"; break;
                case 313: retorno = "shower rain and drizzle"; break;
                case 314: retorno = "heavy shower rain and drizzle"; break;
                case 321: retorno = "shower drizzle"; break;

                case 500: retorno = "light rain"; break;
                case 501: retorno = "moderate rain"; break;
                case 502: retorno = "heavy intensity rain"; break;
                case 503: retorno = "very heavy rain"; break;
                case 504: retorno = "extreme rain"; break;
                case 511: retorno = "freezing rain"; break;
                case 520: retorno = "light intensity shower rain"; break;
                case 521: retorno = "shower rain"; break;
                case 522: retorno = "heavy intensity shower rain"; break;
                case 531: retorno = "ragged shower rain"; break;

                case 600: retorno = "light snow"; break;
                case 601: retorno = "snow"; break;
                case 602: retorno = "heavy snow"; break;
                case 611: retorno = "sleet"; break;
                case 612: retorno = "shower sleet"; break;
                case 615: retorno = "light rain and snow"; break;
                case 616: retorno = "rain and snow"; break;
                case 620: retorno = "light shower snow"; break;
                case 621: retorno = "shower snow"; break;
                case 622: retorno = "heavy shower snow"; break;

                case 701: retorno = "mist"; break;
                case 711: retorno = "smoke"; break;
                case 721: retorno = "haze"; break;
                case 731: retorno = "sand/dust whirls"; break;
                case 741: retorno = "fog"; break;
                case 751: retorno = "sand"; break;
                case 761: retorno = "dust"; break;
                case 762: retorno = "volcanic ash"; break;
                case 771: retorno = "squalls"; break;
                case 781: retorno = "tornado"; break;

                case 800: retorno = "sky is clear"; break;
                case 801: retorno = "few clouds"; break;
                case 802: retorno = "scattered clouds"; break;
                case 803: retorno = "broken clouds"; break;
                case 804: retorno = "overcast clouds"; break;

                case 900: retorno = "tornado"; break;
                case 901: retorno = "tropical storm"; break;
                case 902: retorno = "hurricane"; break;
                case 903: retorno = "cold"; break;
                case 904: retorno = "hot"; break;
                case 905: retorno = "windy"; break;
                case 906: retorno = "hail"; break;

                case 950: retorno = "Setting"; break;
                case 951: retorno = "calm"; break;
                case 952: retorno = "light breeze"; break;
                case 953: retorno = "gentle breeze"; break;
                case 954: retorno = "moderate breeze"; break;
                case 955: retorno = "fresh breeze"; break;
                case 956: retorno = "strong breeze"; break;
                case 957: retorno = "high wind, near gale"; break;
                case 958: retorno = "gale"; break;
                case 959: retorno = "severe gale"; break;
                case 960: retorno = "storm"; break;
                case 961: retorno = "violent storm"; break;
                case 962: retorno = "hurricane"; break;
            }
            return retorno;
        }
    }

    /// <summary>
    /// Maps the condition code to a two-digit icon id; unlisted codes, including all 9xx codes,
    /// fall back to 01.
    /// </summary>
    public string WeatherIcon
    {
        get {
            string icon = "01";
            switch (this.WeatherCode) {
                case 200: icon = "11"; break;
                case 201: icon = "11"; break;
                case 202: icon = "11"; break;
                case 210: icon = "11"; break;
                case 211: icon = "11"; break;
                case 212: icon = "11"; break;
                case 221: icon = "11"; break;
                case 230: icon = "11"; break;
                case 231: icon = "11"; break;
                case 232: icon = "11"; break;

                case 300: icon = "09"; break;
                case 301: icon = "09"; break;
                case 302: icon = "09"; break;
                case 310: icon = "09"; break;
                case 311: icon = "09"; break;
                case 312: icon = "09"; break;
                case 313: icon = "09"; break;
                case 314: icon = "09"; break;
                case 321: icon = "09"; break;

                case 500: icon = "10"; break; // 10
                case 501: icon = "10"; break; // 10
                case 502: icon = "10"; break; // 10
                case 503: icon = "10"; break; // 10
                case 504: icon = "10"; break; // 10
                // Freezing rain uses the snow icon, and the shower rain codes 520 to 531 use 09
                // rather than 10.
                case 511: icon = "13"; break;
                case 520: icon = "09"; break;
                case 521: icon = "09"; break;
                case 522: icon = "09"; break;
                case 531: icon = "09"; break;

                case 600: icon = "13"; break;
                case 601: icon = "13"; break;
                case 602: icon = "13"; break;
                case 611: icon = "13"; break;
                case 612: icon = "13"; break;
                case 615: icon = "13"; break;
                case 616: icon = "13"; break;
                case 620: icon = "13"; break;
                case 621: icon = "13"; break;
                case 622: icon = "13"; break;

                case 701: icon = "50"; break;
                case 711: icon = "50"; break;
                case 721: icon = "50"; break;
                case 731: icon = "50"; break;
                case 741: icon = "50"; break;
                case 751: icon = "50"; break;
                case 761: icon = "50"; break;
                case 762: icon = "50"; break;
                case 771: icon = "50"; break;
                case 781: icon = "50"; break;

                case 800: icon = "01"; break; // 01
                case 801: icon = "02"; break; // 02
                case 802: icon = "03"; break; // 03
                case 803: icon = "04"; break; // 04
                case 804: icon = "04"; break; // 04
            }
            return icon;
        }
    }
}
