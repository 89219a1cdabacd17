/*
 * Loads the game's reference data from Unity Resources text assets and answers geographic
 * questions over it. Init fills the shared Cities and Airports lists once. Airports are parsed a
 * single time, and that same list backs Airports, getAirport and the nearest-airport searches.
 * Waypoints are read per map tile on demand, and weather is read from a newline-separated record
 * string in PlayerPrefs. Airports can also be summarised into 5-degree grid cells, and every
 * distance goes through Distance, a great-circle formula in kilometres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class MngMain 
{
    /// <summary>
    /// Guards Init so that repeated calls keep the lists already loaded instead of parsing again.
    /// </summary>
    static bool initialized = false;

    public static List<MngCity> Cities = new List<MngCity>();
    public static List<MngAirport> Airports = new List<MngAirport>();
    private static Dictionary<string, int> nm;
        
    public static void Init() 
    {
        if (!initialized)
        {
            Cities = LoadCities();
            // Airports ends up as the same list instance that LoadAirports caches, so lookups
            // through either one see the same airport objects.
            Airports = LoadAirports();
            initialized = true;
        }
    }

    /// <summary>
    /// Every line of Data/Cities goes to MngCity.Parse with no filtering of empty lines, unlike
    /// LoadWaypoints, which skips them.
    /// </summary>
    private static List<MngCity> LoadCities() {
        List<MngCity> lista = new List<MngCity>();
        TextAsset ta = (TextAsset) (Resources.Load ("Data/Cities"));
        string[] lines = ta.text.Split('\n');
        foreach (string myline in lines) {
            lista.Add(MngCity.Parse(myline));
        }
        return lista.ToList();
    }

    /// <summary>
    /// Reads the tile named by two zero-padded indexes, for example qx 3 and qy 7 give
    /// world/waypoints/waypoint_03_07. A tile with no asset yields an empty list, and blank lines
    /// are skipped.
    /// </summary>
    public static List<MngWaypoint> LoadWaypoints(int qx, int qy) {
        List<MngWaypoint> lista = new List<MngWaypoint>();
        TextAsset ta = (TextAsset) (Resources.Load ("world/waypoints/waypoint_"+ string.Format("{0:00}_{1:00}", qx, qy)));

        if (ta == null) {
            return lista;
        }

        string[] lines = ta.text.Split('\n');
        foreach (string myline in lines) {
            if (!string.IsNullOrEmpty(myline)) {
                lista.Add (MngWaypoint.Parse (myline));
            }
        }
        return lista.ToList();
    }

    /// <summary>
    /// Lazy cache: the first call parses Data/Airports and later calls return the same list.
    /// </summary>
    static List<MngAirport> airports = null;
    public static List<MngAirport> LoadAirports() {
        if (airports != null) {
            return airports;
        }
        airports = new List<MngAirport>();
        TextAsset ta = (TextAsset) (Resources.Load ("Data/Airports"));
        string[] lines = ta.text.Split('\n');
        foreach (string myline in lines) {
            airports.Add(MngAirport.Parse(myline));
        }
        return airports;
    }

    /// <summary>
    /// Keyed by ident. An ident that is not found is stored with a null value, so later lookups
    /// return null straight from the cache without another search or log entry.
    /// </summary>
    private static Dictionary<string, MngAirport> airportCache = new Dictionary<string, MngAirport>();
    public static MngAirport getAirport(string airportIdent) {
        if (airportCache.ContainsKey(airportIdent)) {
            return airportCache[airportIdent];
        }
        // Linear search with an exact, case-sensitive ident match.
        MngAirport a = LoadAirports().FirstOrDefault(ap => ap.Ident.Equals(airportIdent));
        if (a == null) {
            Debug.LogError("Airport " + airportIdent + " no  found!");
        }
        airportCache.Add(airportIdent, a);
        return a;
    }

    public static MngWeather getWeather(string ident) {
        string meteo = PlayerPrefs.GetString("Meteo", string.Empty);
        // Each record must begin right after a newline, as "\nIDENT;...", and a match at index 0
        // is not accepted. A missing ident returns null.
        int idx = meteo.IndexOf("\n" + ident + ";");
        if (idx > 0) {
            // The substring starts with the newline, so element 1 of the split is the whole record
            // line, ident included; Decode then reads its fields from index 1. Example:
            // "...\nLEMD;290.5;3;180;20;800" yields a temperature of 17.35.
            string value = meteo.Substring(idx).Split('\n')[1];
            MngWeather w = new MngWeather();
            w.Ident = ident;
            w.Decode(value);
            return w;
        }
        return null;
    }

    /// <summary>
    /// Splits the globe into 72 longitude by 36 latitude cells of 5 degrees and returns one group
    /// per non-empty cell, placed at the mean position of its airports. Example: an airport at
    /// longitude 2.1 and latitude 41.3 lands in cell i 36 (longitude 0 to 5) and j 26 (latitude 40
    /// to 45), with ID G0_36_26. Bounds include the lower edge and exclude the upper one, so
    /// longitude 180 or latitude 90 falls in no cell. It reads Airports, so it returns an empty
    /// list before Init.
    /// </summary>
    public static List<MngAirportGroup> LoadAirportGroups() {
        List<MngAirportGroup> list = new List<MngAirportGroup>();
        if (Airports.Count > 0) {
            float delta = 5;
            for (int i = 0; i < 72; i++) {
                float lon1 = -180 + i * delta;
                float lon2 = -180 + i * delta + delta;
                // Filtering by longitude strip first means each latitude pass only scans that
                // strip's airports.
                List<MngAirport> list2 = (from a in MngMain.Airports where a.Longitude >= lon1 && a.Longitude < lon2 select a).ToList();
                for (int j = 0; j < 36; j++) {
                    float lat1 = -90 + j * delta;
                    float lat2 = -90 + j * delta + delta;
                    MngAirportGroup g = new MngAirportGroup();
                    List<MngAirport> list3 = (from a in list2 where a.Latitude >= lat1 && a.Latitude < lat2 select a).ToList();
                    if (list3.Count > 0) {
                        float lat = 0;
                        float lon = 0;
                        foreach (MngAirport a in list3) {
                            lat += a.Latitude;
                            lon += a.Longitude;
                            
                        }
                        lat /= list3.Count;
                        lon /= list3.Count;

                        g.ID = string.Format("G0_{0:00}_{1:00}",i,j);
                        g.Latitude = lat;
                        g.Longitude = lon;
                        g.Count = list3.Count;
                        list.Add(g);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Scans the Init-loaded Airports list. If there are no airports, it returns the starting value
    /// of 1000000.
    /// </summary>
    public static float GetNearestAirportDistance(float Latitude, float Longitude) {
        MngAirport ag = null;
        float MinDistance = 1000000;
        foreach (MngAirport a in Airports) {
            float distance = Distance(a.Latitude, a.Longitude, Latitude, Longitude);
            if (distance < MinDistance) {
                ag = a;
                MinDistance = distance;
            }
        }
        return MinDistance;
    }

    /// <summary>
    /// Skips any airport with the same ident as from, so it returns the closest other airport, or
    /// null when there is none.
    /// </summary>
    public static MngAirport GetNearestAirport(MngAirport from) {
        MngAirport ag = null;
        float MinDistance = 1000000;
        foreach (MngAirport a in LoadAirports()) {
            float distance = Distance(a.Latitude, a.Longitude, from.Latitude, from.Longitude);
            if (distance < MinDistance && !string.Equals(from.Ident, a.Ident)) {
                ag = a;
                MinDistance = distance;
            }
        }
        return ag;
    }

    public static MngAirport GetNearestAirport(float Latitude, float Longitude) {
        MngAirport ag = null;
        float MinDistance = 1000000;
        foreach (MngAirport a in LoadAirports()) {
            float distance = Distance(a.Latitude, a.Longitude, Latitude, Longitude);
            if (distance < MinDistance) {
                ag = a;
                MinDistance = distance;
            }
        }
        return ag;
    }

    /// <summary>
    /// Haversine great-circle distance on a sphere of radius 6371 km, with inputs in degrees.
    /// Example: two points one degree of latitude apart on the same meridian give dLat 0.01745 rad
    /// and c 0.01745, about 111.2 km.
    /// </summary>
    public static float Distance(float lat1, float lon1, float lat2, float lon2) {
        float R = 6371; // Radius of the earth in km
        float dLat = (lat2 - lat1) * Mathf.PI / 180;
        float dLon = (lon2 - lon1) * Mathf.PI / 180;
        lat1 = lat1 * Mathf.PI / 180;
        lat2 = lat2 * Mathf.PI / 180;
        float a =
          Mathf.Sin(dLat/2) * Mathf.Sin(dLat/2) +
          Mathf.Sin(dLon/2) * Mathf.Sin(dLon/2) * Mathf.Cos(lat1) * Mathf.Cos(lat2); 
        float c = 2 * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1-a)); 
        float d = R * c; // Distance in km
        return d;
    }

    /// <summary>
    /// Maps a single-digit area code to a region name; any other string returns an empty string.
    /// </summary>
    public static string GetWorldArea(string WorldAreaCode) {
        switch (WorldAreaCode) {
            case "0":
                return "Artic";
            case "1":
                return "Pacific Ocean";
            case "2":
                return "Antartica";
            case "3":
                return "Atlantic Oceano ";
            case "4":
                return "Indian Ocean";
            case "5":
                return "America";
            case "6":
                return "Europe";
            case "7":
                return "Asia";
            case "8":
                return "Australia";
            case "9":
                return "Africa";
            default:
                return string.Empty;
        }
    }

}
