/*
 * Holds one marker's data: identity, text, resource name, zoom range and level, display forcing, a
 * count and an optional route point. Latitude and longitude go into the members inherited from
 * World_Coordinate.
 */
using UnityEngine;

public class MapPin : World_Coordinate
{
	public enum ForceType
	{
		None,
		DontMatchColliding,
		ShowAlways,
		ForceHide
	}

	public string Id = string.Empty;

	public string Title = string.Empty;

	public string Description = string.Empty;

	public string ResourceName = string.Empty;

	public Vector3 Position = Vector3.zero;

	public float Angle;

	public float ZoomFrom;

	public float ZoomTo;

	public float AreaSize;

	public int Level;

	public ForceType Force;

	public int Count;

	public GameObject PinGameObject;

	public RoutePoint routePoint;

	public static string CITY_ID_PREFIX = "CITY__";

	/// <summary>
	/// AreaSize always starts at 0 here; Position and PinGameObject keep their defaults.
	/// </summary>
	public MapPin(string Id, float Latitude, float Longitude, float Angle, float ZoomFrom, float ZoomTo, string Title, string Description, string ResourceName, int Level = 0, ForceType Force = ForceType.None, int Count = 0, RoutePoint _routePoint = null)
	{
		this.Id = Id;
		this.Latitude = Latitude;
		this.Longitude = Longitude;
		this.Angle = Angle;
		this.ZoomFrom = ZoomFrom;
		this.ZoomTo = ZoomTo;
		this.Title = Title;
		this.Description = Description;
		this.ResourceName = ResourceName;
		this.Level = Level;
		this.Force = Force;
		this.Count = Count;
		AreaSize = 0f;
		routePoint = _routePoint;
	}

	public override string ToString()
	{
		// Prints as [MapPin:<Id> Coordinate=<Coordinate>]; Id fills the first slot even though it
		// is argument 1.
		return string.Format("[MapPin:{1} Coordinate={0}]", Coordinate, Id);
	}
}
