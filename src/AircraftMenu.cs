/*
 * An aircraft model of the aircraft menu, one for each page of SlideAircraft, named by its
 * AircraftsData key.
 */
using UnityEngine;

public class AircraftMenu : MonoBehaviour
{
	public string Aircraft = AircraftsData.R340;
}
