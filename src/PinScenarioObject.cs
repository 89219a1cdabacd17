/*
 * Scenario-object pin with normal, mini and selected graphics plus optional title and description.
 * Awake hides everything. Start rotates each graphic to the pin angle and shows the set that
 * matches selection and zoom. Update repeats the zoom choice each frame while the pin is not
 * selected. The Selected setter replaces the base one and switches graphics directly.
 */
using UnityEngine;

public class PinScenarioObject : PinSelectable {

	public GameObject GoMini;
	
	override protected void Awake ()
	{
		base.Awake();
		
		// base.Awake calls the overridden Update, which may activate graphics; these lines then
		// hide them all until Start.
		GoNormal.SetActive(false);
		if (Title != null)
			Title.SetActive(false);
		if (Description != null)
			Description.SetActive(false);
		GoMini.SetActive(false);
	}
	
	override protected void Start () {
		GoNormal.transform.localEulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
		GoMini.transform.localEulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
		GoSelected.transform.localEulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
	
		string d = MapPin.Description;
		if (!string.IsNullOrEmpty(d) && d.Length > 20) {
			d = d.Substring(0,18) + "..";
		}
		
		// The same branching as the Selected setter, applied once for the initial state.
		if (!Selected)
		{
			if (zoomDetailed)
			{
				GoNormal.SetActive(true);
				if (Title != null)
					Title.SetActive(true);
				if (Description != null)
					Description.SetActive(true);
				GoMini.SetActive(false);
			}
			else
			{
				GoNormal.SetActive(false);
				if (Title != null)
					Title.SetActive(false);
				if (Description != null)
					Description.SetActive(false);
				GoMini.SetActive(true);
			}
		}
		else
		{
			// A selected pin shows its title and description at any zoom.
			GoSelected.SetActive(true);
			GoNormal.SetActive(false);
			GoMini.SetActive(false);
			if (Title != null)
				Title.SetActive(true);
			if (Description != null)
				Description.SetActive(true);
		}
	}
	
	override public bool Selected
	{
		set {
			selected = value;
			if (selected)
			{
				GoSelected.SetActive(true);
				GoNormal.SetActive(false);
				GoMini.SetActive(false);
				if (Title != null)
					Title.SetActive(true);
				if (Description != null)
					Description.SetActive(true);
			}
			else
			{
				GoSelected.SetActive(false);
				if (zoomDetailed)
				{
					GoNormal.SetActive(true);
					if (Title != null)
						Title.SetActive(true);
					if (Description != null)
						Description.SetActive(true);
					GoMini.SetActive(false);
				}
				else
				{
					GoNormal.SetActive(false);
					if (Title != null)
						Title.SetActive(false);
					if (Description != null)
						Description.SetActive(false);
					GoMini.SetActive(true);
				}
			}
		}
		get {
			return selected;
		}
	}
	
	override protected void Update () {
	
		base.Update();
		// Selected pins are left alone, so the selected graphics stay until the setter clears
		// them.
		if (!Selected)
		{
			if (zoomDetailed)
			{
				GoNormal.SetActive(true);
				if (Title != null)
					Title.SetActive(true);
				if (Description != null)
					Description.SetActive(true);
				GoMini.SetActive(false);
			}
			else
			{
				GoNormal.SetActive(false);
				if (Title != null)
					Title.SetActive(false);
				if (Description != null)
					Description.SetActive(false);
				GoMini.SetActive(true);
			}
		}
	}
}
