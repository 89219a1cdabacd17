/*
 * The map panel of a level: the world map (MapManager) with the airports, and under this object
 * the aircraft's pin, which the map follows until the player moves the map. Tapping an airport
 * makes it the custom target of the navigation.
 */
using UnityEngine;

public class MapInGame : MonoBehaviour
{
	public static MapInGame instance;

	public MapManager mapManager;
	public PinAircraft pinAircraft;
	public float ZoomStart = 0.1f;

	void Awake()
	{
		instance = this;
		pinAircraft.MapPin = new MapPin("AIRCRAFT", 0f, 0f, 0f, 0f, 0f, string.Empty, string.Empty, string.Empty);
	}

	void Start()
	{
		mapManager.pinFixedGroupManager = new PinFixedGroupManager(10, 360);
		foreach (MngAirport airport in MngMain.LoadAirports())
		{
			MapPin pin = new MapPin(airport.Ident, airport.Latitude, airport.Longitude, airport.Orientation, 0.04f, 0f,
				airport.Ident, airport.Name, "AirportLabel", 1, MapPin.ForceType.DontMatchColliding, 0, new RoutePoint(airport));
			mapManager.pinFixedGroupManager.Add(pin);
			mapManager.Pins.Add(pin);
		}
		initializeMap(true);
	}

	/// <summary>
	/// The map goes back to following the aircraft; resetZoom also brings back the starting zoom.
	/// </summary>
	public void initializeMap(bool resetZoom)
	{
		if (resetZoom)
			mapManager.GetComponent<MapZoom>().ZoomImmediate(ZoomStart);
		mapManager.FirstMoved = false;
	}

	public void MapSelectionChanged(MapPin pin)
	{
		if (pin.routePoint != null)
			NavigationManager.selectCustomTarget(pin.routePoint);
	}
}
