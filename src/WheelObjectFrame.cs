/*
 * Serializable replay snapshot of one wheel's break, skid, deflate and terrain effect values.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelObjectFrame : ObjectFrame
{
	public Vector3 aircraftVelocity;

	public bool broken;

	public float skidVelocity;

	public float terrainVolume;

	public float lastTerrainVelocity;

	public float deflateVelocity;
}
