/*
 * Shows an airport's details in a panel that slides through SingleControlManager_Hider, and lets
 * the user add the airport to or remove it from Master.FlyPlan. Selecting a different airport
 * while the panel is visible hides the panel and stores the airport as pending. Hided fills in the
 * pending airport and shows the panel again. Add and Remove do nothing while the panel is hidden
 * or moving.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class AirportPopUp : MonoBehaviour
{
	SingleControlManager_Hider hider;
	string currentAirport, nextAirport;

	public UILabel title, description, detail;

	[HideInInspector]
	public MapPin pin;

	public MenuViewWorld menuViewWorld;

	public GameObject ButtomAdd, ButtomRemove;

	public UISprite pointType;

	private void Awake()
	{
		hider = GetComponent<SingleControlManager_Hider>();
	}


	public void ShowAirport(MapPin selectedPin)
	{
		this.pin = selectedPin;

		string airportName = pin.Id;

		if (hider.isHide)
		{
			// The panel is already hidden, so if it is not sliding, the pending airport is filled
			// in immediately.
			nextAirport = airportName;
			if (!hider.isMoving)
			{
				Hided();
			}
		}
		else
		{
			if (currentAirport != airportName)
			{
				nextAirport = airportName;
				hider.isHide = true;
			}
		}
	}


	public void Hide()
	{
		hider.isHide = true;
		// Clearing the pending airport makes a later Hided leave the panel hidden.
		nextAirport = null;
	}


	private void Hided()
	{
		if (nextAirport != null)
		{
			MngAirport airport = MngMain.getAirport(nextAirport);

			title.text = airport.Ident;
			description.text = airport.Name;
			detail.text = (string.Format("{0}, {1}, {2} {3}", airport.Continent, airport.Country, airport.City, airport.ToDecimalGradeString()));
			currentAirport = nextAirport;
			hider.isHide = false;



			IEnumerable<RoutePoint> result = from route in Master.FlyPlan.Points
				where route.uid == airport.Ident
				select route;
	
	

			bool isAdd = result.Count() > 0;
	

			ButtomAdd.SetActive(!isAdd);
			ButtomRemove.SetActive(isAdd);


			if (isAdd)
			{
				int index = Master.FlyPlan.Points.IndexOf(result.First());

				// The first plan point is shown as takeoff and the last as landing. A plan with a
				// single point shows takeoff, because the index 0 test comes first.
				if (index == 0)
				{
					pointType.spriteName = "fp_takeoff";
				}
				else if (index == Master.FlyPlan.Points.Count - 1)
				{
					pointType.spriteName = "fp_land";
				}
				else
				{
					pointType.spriteName = "fp_takeoffland";
				}

			}


		}
	}

	private void Showed()
	{
	}

	public void Add()
	{
		Debug.Log("Add()");
		if (hider.isHide || hider.isMoving)
		{
			return;
		}
		Debug.Log("Add() ok");
		menuViewWorld.AddToRoute(pin);
		ButtomAdd.SetActive(false);
		ButtomRemove.SetActive(true);

		IEnumerable<RoutePoint> result = from route in Master.FlyPlan.Points
			where route.uid == pin.Id
			select route;


		// First() needs AddToRoute to have added a point whose uid equals pin.Id, and throws if
		// there is none.
		int index = Master.FlyPlan.Points.IndexOf(result.First());

		if (index == 0)
		{
			pointType.spriteName = "fp_takeoff";
		}
		else if (index == Master.FlyPlan.Points.Count - 1)
		{
			pointType.spriteName = "fp_land";
		}
		else
		{
			pointType.spriteName = "fp_takeoffland";
		}
	}

	public void Remove()
	{
		if (hider.isHide || hider.isMoving)
		{
			return;
		}


		menuViewWorld.RemoveFromRoute(pin);
		ButtomAdd.SetActive(true);
		ButtomRemove.SetActive(false);
	}
}
