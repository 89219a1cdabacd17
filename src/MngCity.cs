/*
 * Parses one city line; the name is always set, while a missing or unparsable coordinate is logged
 * and leaves it and any after it unset.
 */
using UnityEngine;

/*
 * Una citta' di Data/Cities, una riga per citta': Name;Latitude;Longitude.
 */
public class MngCity
    : World_Coordinate
{
    public string Name;

    public static MngCity Parse(string Value) {
        MngCity city = new MngCity();
        string[] avalues = Value.TrimEnd('\r').Split(';');
        city.Name = avalues[0];
        try {
            city.Latitude = float.Parse(avalues[1], Master.SysCulture);
            city.Longitude = float.Parse(avalues[2], Master.SysCulture);
        } catch {
            Debug.LogWarning("value:" + Value);
        }
        return city;
    }
}
