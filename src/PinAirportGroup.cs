/*
 * Airport-group pin. A click asks the active menu view to show the airport list for this
 * GameObject's name. Each frame it shows either the full or the mini graphics depending on zoom.
 */
using UnityEngine;

public class PinAirportGroup : PinClickable {
	public override void Click ()
	{
		MenuMaster.instance.ActiveMenuView.SendMessage("ViewAirportList", gameObject.name);
	}
	
	override protected void Update () {
		base.Update();
		
		// zoomDetailed is refreshed by base.Update just above, so the choice follows the current
		// camera size.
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
	
	public GameObject GoNormal;
	public GameObject GoMini;
}
