/// <summary>
/// Whether a route point is an airport or a waypoint.
/// </summary>
public enum RoutePointType
{
	Airport,
	Waypoint
}
