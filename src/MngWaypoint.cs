/*
 * Models a navigation waypoint read from semicolon-separated text and maps its one-character type
 * code to an icon index and a label. Parse reads the four-column form that ToString writes.
 * getWaypointFromCSVRow strips two leading table columns, hands the rest to Parse and replaces the
 * generated uid. MngWaypointGroup stores a tile's waypoints as a BinaryFormatter blob and reloads
 * them from a Resources asset for each tile.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class MngWaypoint
    : World_Coordinate
{
    public string Ident;
    public string Type;
    public string uid;

    /// <summary>
    /// Writes the columns in the order Parse reads them and ends with a newline.
    /// </summary>
    public override string ToString() {
        return string.Format("{0};{1};{2};{3}\n", Latitude, Longitude, Type, Ident);
    }
    /// <summary>
    /// Any parse or index failure is caught and only logged, so the caller still gets a waypoint
    /// holding whatever fields were set before the failure. The uid joins type, ident, longitude
    /// and latitude: for example, type E, ident ABC, longitude 2.5 and latitude 41 give
    /// WPEABC2.5X41.
    /// </summary>
    public static MngWaypoint Parse(string Value) {
        MngWaypoint aw = new MngWaypoint();
        string[] avalues = Value.Split(';');
        try {
            aw.Latitude = float.Parse(avalues[0],  Master.SysCulture);
            aw.Longitude = float.Parse(avalues[1],   Master.SysCulture);
            aw.Type = avalues[2];
            aw.Ident = avalues[3];
            aw.uid = "WP" + aw.Type +  aw.Ident + aw.Longitude + "X" + aw.Latitude;
        } catch {
            Debug.LogWarning("value:"+ Value);
        }
        return aw;
    }

    /// <summary>
    /// A row of the waypoint table (data/waypoints): UID;IconID;Latitude;Longitude;IconTypeID;Ident.
    /// UID names the group the waypoint is drawn with; the columns after IconID are a Parse line.
    /// </summary>
    public static MngWaypoint getWaypointFromCSVRow(string row) {
        // Splitting into at most three parts keeps the remainder intact: "G1;5;41.3;2.1;E;ABC"
        // becomes G1, 5 and "41.3;2.1;E;ABC". Trim drops a trailing carriage return. A row without
        // any semicolon is parsed whole and also becomes the uid.
        string[] avalues = row.Trim().Split(new char[] { ';' }, 3);
        MngWaypoint aw = Parse(avalues[avalues.Length - 1]);
        // Replaces the uid that Parse built with the row's first column.
        aw.uid = avalues[0];
        return aw;
    }

    /// <summary>
    /// Shallow copy: field values are copied, and string fields refer to the same string objects.
    /// </summary>
    public MngWaypoint Clone() {
        return (MngWaypoint)MemberwiseClone();
    }

    /// <summary>
    /// Groups type codes into icon indexes 1 to 8, with 999 for unknown types; no type maps to 3.
    /// MngWaypointRender.AddWayPoint only has table entries for indexes 1 to 7, so 8 and 999 draw
    /// nothing there.
    /// </summary>
    public int IconId {
        get {
            switch (this.Type) {
                case "L":
                    return 1;
                case "B":
                    return 1;
                case "1":
                    return 1;
                case "6":
                    return 1;
                case "9":
                    return 1;
                case "D":
                    return 2;
                case "2":
                    return 2;
                case "7":
                    return 2;
                case "8":
                    return 2;
                case "C":
                    return 2;
                case "A":
                    return 4;
                case "J":
                    return 4;
                case "E":
                    return 5;
                case "I":
                    return 5;
                case "M":
                    return 5;
                case "O":
                    return 5;
                case "5":
                    return 5;
                case "4":
                    return 6;
                case "Q":
                    return 6;
                case "G":
                    return 6;
                case "F":
                    return 7;
                case "X":
                    return 8;
                default:
                    return 999;
            }
        }
    }

    /// <summary>
    /// Uses the same type codes as IconId; unknown types give "-".
    /// </summary>
    public string Description {
        get {
            switch (this.Type) {
                case "L":
                    return "COORDN-FIX";
                case "B":
                    return "AWY-INTXN";
                case "1":
                    return "REP-PT";
                case "6":
                    return "MIL-REP-PT";
                case "9":
                    return "NRS-WAYPOINT";
                case "D":
                    return "GPS-WP";
                case "2":
                    return "RNAV-WP";
                case "7":
                    return "VFR-WP";
                case "8":
                    return "WAYPOINT";
                case "C":
                    return "MIL-WAYPOINT";
                case "A":
                    return "VORTAC";
                case "J":
                    return "VOR/TACAN";
                case "E":
                    return "VOR";
                case "I":
                    return "VOT";
                case "M":
                    return "TVOR";
                case "O":
                    return "TVOR/DME";
                case "5":
                    return "VOR/DME";
                case "4":
                    return "NDB";
                case "Q":
                    return "UHF/NDB";
                case "G":
                    return "NDB/DME";
                case "F":
                    return "TACAN";
                case "X":
                    return "AIRPORT";
                default:
                    return "-";
            }
        }
    }
}


[System.Serializable]
public class MngWaypointGroup {
    public List<MngWaypoint> waypoints = new List<MngWaypoint>();

    /// <summary>
    /// Serialises the whole group, list included, with BinaryFormatter; fromByteArray reverses the
    /// process.
    /// </summary>
    public byte[] toByteArray() {
        using (MemoryStream ms = new MemoryStream()) {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, this);
            return ms.ToArray();
        }
    }

    public static MngWaypointGroup fromByteArray(byte[] data) {
        MngWaypointGroup state = null;
        using (MemoryStream ms = new MemoryStream(data)) {
            BinaryFormatter formatter = new BinaryFormatter();
            // The cast throws InvalidCastException if the data holds a different root type.
            state = (MngWaypointGroup)formatter.Deserialize(ms);
            return state;
        }
    }

    /// <summary>
    /// Reads the binary tile asset, named like the text tiles but with a b prefix, for example
    /// bwaypoint_03_07. A missing asset gives an empty group.
    /// </summary>
    public static MngWaypointGroup Load(int qx, int qy) {
        TextAsset ta = (TextAsset)(Resources.Load("world/waypoints/bwaypoint_" + string.Format("{0:00}_{1:00}", qx, qy)));
        if (ta == null) {
            return new MngWaypointGroup();
        }
        return fromByteArray(ta.bytes);
    }
}
