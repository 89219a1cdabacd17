/*
 * Building entry with a name, a heading and an offset that starts at zero.
 */
using UnityEngine;

/// <summary>
/// Structure for storing building info.
/// </summary>
public class World_building
{
    public string Name;
    public float Heading;
    public Vector3 Offset = Vector3.zero;
}
