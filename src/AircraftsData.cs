/*
 * Static catalogue of the three aircraft, keyed by id, with a title, an icon key, a description
 * text and a product id for each. getAvailableAircraft filters the catalogue through
 * isAircraftPurchased, which maps ids to product checks. getDamagesAvailableForAircraft builds a
 * per-aircraft damage list from a shared base.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AircraftsData
{

    public const string R340 = "R340";
    public const string RN123 = "RN123";
    public const string RU145 = "RU145";

    public static Dictionary<string, AircraftData> Aircraft;

    /// <summary>
    /// Fills the dictionary once, before first use. Any id lookup relies on these three keys.
    /// </summary>
    static AircraftsData ()
    {
        Aircraft = new Dictionary<string, AircraftData> ();

        Aircraft.Add (R340, new AircraftData (R340, "R-344P", "FS_AIRPLANE_ICON_R340", "Civil Aircraft for 330 PAX\nLenght: 62m\nWingspan: 61m\nHeight: 17.5m\nCargo Volume: 168 cubic metres", 1));
        Aircraft.Add (RU145, new AircraftData (RU145, "R-145S", "FS_AIRPLANE_ICON_RU145", "Supersonic Civil Aircraft for 98 PAX\nLenght: 62m\nWingspan: 27m\nHeight: 11.5m\nRange: 8000 km", 6));
        Aircraft.Add (RN123, new AircraftData (RN123, "R-128C", "FS_AIRPLANE_ICON_RN123", "Cargo Aircraft for 250,000 kg (508,000 lb)\nLenght: 70m\nWingspan: 75m\nHeight: 22.2m\nRange: 6000 km", 7));
    }

    /// <summary>
    /// Returns the ids whose isAircraftPurchased check passes. R340 always passes.
    /// </summary>
    public static List<string > getAvailableAircraft() {
        List<string > aircrafts = new List<string>();
        foreach( KeyValuePair<string, AircraftData> entry in Aircraft ) {
            if( isAircraftPurchased(entry.Key) ) {
                aircrafts.Add(entry.Key);
            }
        }
        return aircrafts;        
    }

    /// <summary>
    /// R340 needs no purchase. Product 5 unlocks both RU145 and RN123, while 6 unlocks only RU145
    /// and 7 only RN123. Any other id returns false.
    /// </summary>
    public static bool isAircraftPurchased(string air) {
        if( air.Equals(R340) ) {
            return true;
        } else if( air.Equals(RU145) ) {
            return ProductScenarioInformations.isProductPurchased(5) || ProductScenarioInformations.isProductPurchased(6);
        } else if( air.Equals(RN123) ) {
            return ProductScenarioInformations.isProductPurchased(5) || ProductScenarioInformations.isProductPurchased(7);
        } else {
            return false;
        }       
    }

    /// <summary>
    /// Every aircraft gets the shared damages. Gear is added only for R340 and Flaps for all but
    /// RU145, so RU145 gets neither.
    /// </summary>
    public static List<DamagesManager.DamageMask> getDamagesAvailableForAircraft(string aircraft) {
        List<DamagesManager.DamageMask> toReturn = new List<DamagesManager.DamageMask>();
        toReturn.Add(DamagesManager.DamageMask.SpeedSensor);
        toReturn.Add(DamagesManager.DamageMask.AltitudeSensor);
        toReturn.Add(DamagesManager.DamageMask.ASM);
        toReturn.Add(DamagesManager.DamageMask.LeftTank);
        toReturn.Add(DamagesManager.DamageMask.RightTank);
        toReturn.Add(DamagesManager.DamageMask.AirBrake);     

        if( aircraft.Equals( R340) ) {
            toReturn.Add(DamagesManager.DamageMask.Gear);
        }
        toReturn.Add(DamagesManager.DamageMask.Engine1);
        toReturn.Add(DamagesManager.DamageMask.Engine2);
        toReturn.Add(DamagesManager.DamageMask.Engine3);
        toReturn.Add(DamagesManager.DamageMask.Engine4);

        if( !aircraft.Equals(RU145) ) {
            toReturn.Add(DamagesManager.DamageMask.Flaps);
        }

        toReturn.Add(DamagesManager.DamageMask.Turn);
        toReturn.Add(DamagesManager.DamageMask.Inversor);
        toReturn.Add(DamagesManager.DamageMask.Deflate);
        toReturn.Add(DamagesManager.DamageMask.Rudder);
        toReturn.Add(DamagesManager.DamageMask.Brake);
        toReturn.Add(DamagesManager.DamageMask.Radar);

        return toReturn;
    }


    public class AircraftData
    {
        public string id;
        public string Title;
        public string Decription;
        public string icon;
        public int  productId;

        /// <summary>
        /// The parameter desc becomes Title, and des becomes Decription.
        /// </summary>
        public AircraftData (string id, string desc, string icon, string des, int pid)
        {
            this.id = id;
            this.Title = desc;
            this.icon = icon;
            this.Decription = des;
            this.productId = pid;
        }

    }
}
