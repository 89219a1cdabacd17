using UnityEngine;

/*
 * Un punto della rotta del piano di volo, con le coordinate ereditate da World_Coordinate.
 * Per un aeroporto uid e' l'ident e la descrizione e' il nome.
 */
public class RoutePoint : World_Coordinate
{
	public string Ident;
	public string uid;
	public string Description;
	public int IconId;
	public RoutePointType routepointType;

	public RoutePoint(MngAirport airport) : base(airport.Coordinate)
	{
		Ident = uid = airport.Ident;
		Description = airport.Name;
		IconId = 8; // come il tipo "X" (AIRPORT) di MngWaypoint
		routepointType = RoutePointType.Airport;
	}

	public bool isAirport
	{
		get { return routepointType == RoutePointType.Airport; }
	}
}
