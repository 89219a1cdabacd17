/*
 * Holds a point as longitude and latitude in degrees and converts it to and from integer Mercator
 * tile indices. Constructors take a Vector2 (x longitude), separate floats or tile indices. Static
 * helpers give two points' bounding rectangle and initial bearing, and subtraction gives
 * great-circle distance in kilometres.
 */
using UnityEngine;
using System;

[Serializable]
public class World_Coordinate
{
	public float Latitude;
	public float Longitude;

	public World_Coordinate()
	{
	}

	public World_Coordinate(Vector2 coordinate)
	{
		Coordinate = coordinate;
	}

	public World_Coordinate(float _Longitude, float _Latitude)
	{
		Longitude = _Longitude;
		Latitude = _Latitude;
	}

	/// <summary>
	/// Tile indices passed as ints choose this overload over the float one; tile (32, 21) maps back
	/// to longitude 0, latitude 0.
	/// </summary>
	public World_Coordinate(int quadroX, int quadroY)
	{
		Longitude = quadroX * 5.625f - 180.0f;
		double o_y = quadroY * 256;
		Latitude = (float)(Mathf.Asin((float)Math.Tanh((o_y - 5376d) / 2607.594515054685)) * 180 / Mathf.PI);
	}

	public Vector2 Coordinate
	{
		get
		{
			return new Vector2(Longitude, Latitude);
		}
		set
		{
			Longitude = value.x;
			Latitude = value.y;
		}
	}

	public override string ToString()
	{
		return string.Format("{0:0.0000},{1:0.0000}", Latitude, Longitude);
	}

	public string ToDecimalGradeString()
	{
		return string.Format("{0:0.0000}, {1:0.0000}", Latitude, Longitude);
	}

	public int QuadroX
	{
		get
		{
			// The cast truncates toward zero: longitude 0 gives 180 / 5.625 = 32.
			return (int)((Longitude + 180) / 5.625f);
		}
	}

	public int QuadroY
	{
		get
		{
			// Mercator y is zero at the equator, so latitude 0 gives 5376 / 256 = 21.
			float YMerc = (5376f + 2607.5945f * (Mathf.Log((1 + Mathf.Sin(Latitude * Mathf.Deg2Rad)) / Mathf.Cos(Latitude * Mathf.Deg2Rad)))) / 256;
			return (int)YMerc;
		}
	}

	public static Rect GetArea(World_Coordinate start, World_Coordinate end)
	{
		// The origin is the smaller longitude and latitude, so point order does not matter.
		float width = Mathf.Abs(start.Longitude - end.Longitude);
		float height = Mathf.Abs(start.Latitude - end.Latitude);
		return new Rect(Mathf.Min(start.Longitude, end.Longitude), Mathf.Min(start.Latitude, end.Latitude), width, height);
	}

	public static float TargetHeading(World_Coordinate from, World_Coordinate to)
	{
		float lat1 = from.Coordinate.y * Mathf.Deg2Rad;
		float lat2 = to.Coordinate.y * Mathf.Deg2Rad;
		float lng1 = from.Coordinate.x * Mathf.Deg2Rad;
		float lng2 = to.Coordinate.x * Mathf.Deg2Rad;

		// Initial bearing (forward azimuth) from one point to the other.
		float y = Mathf.Sin(lng2 - lng1) * Mathf.Cos(lat2);
		float x = Mathf.Cos(lat1) * Mathf.Sin(lat2) - Mathf.Sin(lat1) * Mathf.Cos(lat2) * Mathf.Cos(lng2 - lng1);
		// The range is -180 to 180, so due west gives -90, not 270.
		float result = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
		return result;
	}

	/// <summary>
	/// Returns great-circle distance in kilometres, not a vector; swapping the operands gives the
	/// same value.
	/// </summary>
	public static float operator -(World_Coordinate start, World_Coordinate end)
	{
		float R = 6371.0f;

		float lat1 = start.Coordinate.y * Mathf.Deg2Rad;
		float lat2 = end.Coordinate.y * Mathf.Deg2Rad;
		float dLat = (end.Coordinate.y - start.Coordinate.y) * Mathf.Deg2Rad;
		float dLon = (end.Coordinate.x - start.Coordinate.x) * Mathf.Deg2Rad;

		// Haversine formula for calculating the arc dist between two points.
		float a = Mathf.Sin(dLat / 2.0f) * Mathf.Sin(dLat / 2.0f) + Mathf.Cos(lat1) * Mathf.Cos(lat2) * Mathf.Sin(dLon / 2.0f) * Mathf.Sin(dLon / 2.0f);
		float c = 2.0f * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1.0f - a));
		float d = R * c;
		return d;
	}
}
