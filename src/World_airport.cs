/*
 * Airport record with position, identity strings and heading; the identity strings start empty and
 * BaseType starts as "0". Runway and building lists are created empty, so callers can add entries
 * without a null check.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Structure for storing airport info.
/// </summary>
public class World_airport
{
    public int id;
    public float Latitude;
    public float Longitude;
    public string Ident = String.Empty;
    public string Name = String.Empty;
    public string Continent = String.Empty;
    public string Country = String.Empty;
    public string City = string.Empty;
    public string BaseType = "0";
    public float Heading;
    public Vector3 Offset = Vector3.zero;
    public List<World_runway> Runways = new List<World_runway>();
    public List<World_building> Buildings = new List<World_building>();
}
