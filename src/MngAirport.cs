/*
 * Parses one semicolon-separated airport line into its fields, coordinates and runway heading,
 * reading numbers with Master.SysCulture. A short line or a bad number is logged, and the airport
 * comes back with only the fields filled before it.
 */
using UnityEngine;

/*
 * Un aeroporto di Data/Airports, una riga per aeroporto:
 * Ident;Name;City;Country;Continent;Latitude;Longitude;Orientation (prua della pista in gradi).
 */
[System.Serializable]
public class MngAirport
    : World_Coordinate
{
    public string Ident;
    public string Name;
    public string City;
    public string Country;
    public string Continent;
    public float Orientation;

    public static MngAirport Parse(string Value) {
        MngAirport ap = new MngAirport();
        // Trimming '\r' lets CRLF lines parse, since Orientation is the last field; Split always
        // yields one element, so Ident is always set.
        string[] avalues = Value.TrimEnd('\r').Split(';');
        ap.Ident = avalues[0];
        try {
            ap.Name = avalues[1];
            ap.City = avalues[2];
            ap.Country = avalues[3];
            ap.Continent = avalues[4];
            ap.Latitude = float.Parse(avalues[5], Master.SysCulture);
            ap.Longitude = float.Parse(avalues[6], Master.SysCulture);
            ap.Orientation = float.Parse(avalues[7], Master.SysCulture);
        } catch {
            Debug.LogWarning("value:" + Value);
        }
        return ap;
    }
}
