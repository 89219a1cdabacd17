/*
 * Spawnable object record: its strings start empty rather than null, coordinates start at zero,
 * and both flags stay false until set.
 */
using System;
using UnityEngine;

/// <summary>
/// Basic class, which contains all necessary information about object to be spawned at specified world coordinates.
/// </summary>
public class World_element
{
    public string Id = String.Empty;
	public string Name = String.Empty;
	public string Description = String.Empty;
	public string ResourceName = String.Empty;
	public float Latitude;
	public float Longitude;
    public bool IsAir;
    public bool IsWaypoint;
}
