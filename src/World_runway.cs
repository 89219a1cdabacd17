/*
 * Runway entry: end idents start empty, Type starts as "1", the offset at zero and Platform false.
 */
using UnityEngine;
using System;

/// <summary>
/// Structure for storing runway information.
/// </summary>
public class World_runway
{
    public string Name;
    public float Lenght;
    public float Heading;
    public Vector3 Offset = new Vector3(0, 0, 0);
    public string HEIdent = string.Empty;
    public string LEIdent = string.Empty;
    public bool Platform;
    public string Type = "1";
}
