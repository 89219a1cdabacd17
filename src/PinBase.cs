/*
 * Base map pin. Each frame it scales Main by the map camera's orthographic size, so the pin keeps
 * a steady on-screen size. It sets zoomDetailed when that size is at most ZoomDetailLimit, which
 * subclasses use to pick their graphics. Assigning MapPin copies the pin's title, description and
 * area size into the child objects.
 */
using UnityEngine;

public class PinBase : MonoBehaviour
{	
	public GameObject Main;
	
	public GameObject Area;
	public float AreaSize;
	
	public GameObject Title;
	public GameObject Description;
	
	public float ZoomDetailLimit = 0.35f;
	protected bool zoomDetailed = false;
	
	private MapPin mapPin;
	public MapPin MapPin{
		set {
			// Assigning the same pin again does nothing.
			if (value != mapPin)
			{
				mapPin = value;
				if (Title != null)
				{
					Title.GetComponent<TextMesh>().text = mapPin.Title;
				}
				if (Description != null)
				{
					Description.GetComponent<TextMesh>().text = mapPin.Description;
				}
				if (Area != null)
				{
					AreaSize = MapPin.AreaSize;
					Area.SetActive(true);
					// The area is drawn at 1.2 times the pin's AreaSize, while Awake uses the
					// inspector AreaSize unscaled.
					Area.transform.localScale = new Vector3(AreaSize * 1.2f, AreaSize * 1.2f, 1f);
				}
			}
		}
		get {
			return mapPin;
		}
	}
	
	virtual protected void Awake()
	{
		if (Area != null)
		{
			if (AreaSize == 0f)
				Area.SetActive(false);
			else
				Area.transform.localScale = new Vector3(AreaSize, AreaSize, 1f);
		}
		// Calls the virtual Update so scale and zoomDetailed are set before the first frame;
		// subclass overrides run here too.
		Update();
	}
	
	virtual protected void Start()
	{
		Main.transform.eulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
	}
	
	virtual protected void Update()
	{
		Main.transform.localScale = new Vector3(MapManager.ActiveMapManager.camera.orthographicSize, MapManager.ActiveMapManager.camera.orthographicSize, 1f);
		// For example, with the 0.35 limit a size of 0.5 is not detailed, while 0.35 is.
		if(MapManager.ActiveMapManager.camera.orthographicSize > ZoomDetailLimit)
		{
			zoomDetailed = false;
		}
		else
		{
			zoomDetailed = true;
		}
	}
}
