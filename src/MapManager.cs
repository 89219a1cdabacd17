/*
 * Lives on the map camera beside MapMove and MapZoom. It turns a latitude and longitude into a
 * position on the map (the inverse of MapMove.UpdateBounds), keeps the map's pins and shows each
 * one, built from the prefab Menu/<ResourceName> under PinsHolder, while the map is zoomed between
 * its ZoomTo and ZoomFrom and the pin is in view, or always when forced. A tap on the map selects
 * the nearest pin of pinFixedGroupManager and sends it as MapSelectionChanged to the active view.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
	public static MapManager ActiveMapManager;

	public Transform PinsHolder;

	[HideInInspector]
	public List<MapPin> Pins = new List<MapPin>();
	[HideInInspector]
	public PinFixedGroupManager pinFixedGroupManager;

	// A tap selects a pin within baseDistanceForClick + variabileDistanceForClick * zoom (km).
	public float baseDistanceForClick = 30;
	public float variabileDistanceForClick = 300;

	private MapMove mapMove;

	void Awake()
	{
		ActiveMapManager = this;
	}

	public MapMove MapMove
	{
		get
		{
			if (mapMove == null)
				mapMove = GetComponent<MapMove>();
			return mapMove;
		}
	}

	public bool Polar
	{
		get { return MapMove.Polar; }
	}

	/// <summary>
	/// True once the user has moved the map himself; a zoom made by code leaves it as it is.
	/// </summary>
	public bool FirstMoved { get; set; }

	public Vector3 CalculateRelativePosition(float Latitude, float Longitude)
	{
		Transform map = MapMove.Map1.transform;
		return new Vector3((MapMove.CalculatePixelFromLongitude(Longitude) - MapMove.MapImageCenterStart.x) * map.localScale.x / MapMove.MapSizePixelsX,
			(MapMove.CalculatePixelFromLatitude(Latitude) - MapMove.MapImageCenterStart.y) * map.localScale.y / MapMove.MapSizePixelsY, 0f);
	}

	public Vector3 CalculatePosition(float Latitude, float Longitude)
	{
		return MapMove.Map1.transform.position + CalculateRelativePosition(Latitude, Longitude);
	}

	public void Zoom(float Latitude, float Longitude, float ZoomTarget)
	{
		GetComponent<MapZoom>().Zoom(Latitude, Longitude, ZoomTarget);
	}

	public void ZoomImmediate(float Latitude, float Longitude)
	{
		GetComponent<MapZoom>().ZoomImmediate(Latitude, Longitude);
	}

	public void ClearPins()
	{
		foreach (MapPin pin in Pins)
			HidePin(pin);
		Pins.Clear();
	}

	public void HidePin(MapPin pin)
	{
		if (pin.PinGameObject != null)
			Destroy(pin.PinGameObject);
		pin.PinGameObject = null;
	}

	public void RefreshPin(MapPin pin, Vector2 LonLat)
	{
		pin.Coordinate = LonLat;
		HidePin(pin);
		UpdatePin(pin);
	}

	private void UpdatePin(MapPin pin)
	{
		float zoom = camera.orthographicSize;
		bool show = pin.Force == MapPin.ForceType.ShowAlways || (pin.Force != MapPin.ForceType.ForceHide
			&& zoom >= pin.ZoomTo && zoom <= pin.ZoomFrom && MapMove.IsInMap(pin.Latitude, pin.Longitude));

		if (!show)
		{
			HidePin(pin);
		}
		else if (pin.PinGameObject == null)
		{
			pin.PinGameObject = (GameObject)Instantiate(Resources.Load("Menu/" + pin.ResourceName), CalculatePosition(pin.Latitude, pin.Longitude), Quaternion.identity);
			pin.PinGameObject.name = pin.Id;
			pin.PinGameObject.transform.parent = PinsHolder;
			PinBase pinBase = pin.PinGameObject.GetComponent<PinBase>();
			if (pinBase != null)
				pinBase.MapPin = pin;
		}
	}

	void Map_Updated()
	{
		foreach (MapPin pin in Pins)
			UpdatePin(pin);
	}

	void Map_StartMove()
	{
		// MapZoom turns MapMove off while it moves the map: only the user's moves count here.
		if (MapMove.enabled)
			FirstMoved = true;
	}

	void MapTouchUp(Vector2 position)
	{
		if (pinFixedGroupManager == null || MenuMaster.instance == null || MenuMaster.instance.ActiveMenuView == null)
			return;

		Vector3 relative = camera.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)) - MapMove.Map1.transform.position;
		float longitude = MapMove.CalculateLongitudeFromPixel(MapMove.MapImageCenterStart.x + relative.x * MapMove.MapSizePixelsX / MapMove.Map1.transform.localScale.x);
		float latitude = MapMove.CalculateLatitudeFromPixel(MapMove.MapImageCenterStart.y + relative.y * MapMove.MapSizePixelsY / MapMove.Map1.transform.localScale.y);

		MapPin pin = pinFixedGroupManager.nearAt(new Vector3(Mathf.Repeat(longitude + 180f, 360f) - 180f, latitude), baseDistanceForClick + variabileDistanceForClick * camera.orthographicSize);
		if (pin != null)
			MenuMaster.instance.ActiveMenuView.SendMessage("MapSelectionChanged", pin, SendMessageOptions.DontRequireReceiver);
	}
}
