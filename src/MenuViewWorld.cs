/*
 * World-map screen for editing the flight plan in Master.FlyPlan. InitView loads MngMain data and
 * rebuilds every pin: a hidden selection marker, cities and airports. Tapping an airport moves the
 * marker and opens a popup, from which AddToRoute and RemoveFromRoute change the plan. After each
 * change, BuildRoute brings the ROUTE pins, the hidden airport labels and the waypoint mesh in
 * line with the plan and sends RouteChanged. Confirm saves the plan, while Home calls LoadData
 * before leaving.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MenuViewWorld : MenuView
{
    public Transform Map1;

    public MapManager mapManager;

    public MeshFilter airportMap;
    public MngWaypointRender waypointMap;

    public AirportPopUp airportPopup;
    public GameObject confirmButton;
    private MapPin pinSelector;

    public override void InitView()
    {
        base.InitView();
        MngMain.Init();

        MngAirport airport = MngMain.getAirport(Master.CurrentAirport);
        LoadDefaultMapPins();

        // This is a one-shot request: the flag is cleared after zooming, so later openings of the
        // view keep the current map position.
        if (Master.requestAutoSetMap)
        {
            MapManager.ActiveMapManager.Zoom(airport.Latitude, airport.Longitude, 0.2f);
            Master.requestAutoSetMap = false;
        }

        // Inicia a distância mínimos para detectar cliques sobre o pin
        MapManager.ActiveMapManager.baseDistanceForClick = 30;
        MapManager.ActiveMapManager.variabileDistanceForClick = 300;
        airportPopup.Hide();
    }

    public void LoadDefaultMapPins()
    {
        confirmButton.SetActive(false);
        MapManager.ActiveMapManager.ClearPins();
        pinSelector = new MapPin("PINSELECTION", 0, 0, 0, 0.04f, 0f, string.Empty, string.Empty, "PinSelection", 2, MapPin.ForceType.ForceHide);
        MapManager.ActiveMapManager.Pins.Add(pinSelector);

        foreach(MngCity city in MngMain.Cities)
        {
            MapManager.ActiveMapManager.Pins.Add(new MapPin(MapPin.CITY_ID_PREFIX + city.Name, city.Latitude, city.Longitude,
                                                            0f, 2f, 0f, city.Name, string.Empty, "CityBlack"));
        }

        PinFixedGroupManager fixedGroupManager = new PinFixedGroupManager(10, 360);
        foreach(MngAirport airport in MngMain.Airports)
        {
            MapPin waypoint = new MapPin(airport.Ident, airport.Latitude, airport.Longitude, airport.Orientation, 0.04f, 0f,
                                         airport.Ident, airport.Name, "AirportLabel", 1, MapPin.ForceType.DontMatchColliding,
                                         0, new RoutePoint(airport));
            fixedGroupManager.Add(waypoint);

            MapManager.ActiveMapManager.Pins.Add(waypoint);
        }

        waypointMap.Clear();
        waypointMap.BuildMesh();

        MapManager.ActiveMapManager.pinFixedGroupManager = fixedGroupManager;
        BuildRoute();
    }

    public void MapSelectionChanged(MapPin pin)
    {
        if (pinSelector.Force == MapPin.ForceType.ShowAlways && airportPopup.pin == pin)
        {
            pinSelector.Force = MapPin.ForceType.ForceHide;
            MapManager.ActiveMapManager.RefreshPin(pinSelector, pin.Coordinate);
            airportPopup.Hide();
        }
        else
        {
            pinSelector.Force = MapPin.ForceType.ShowAlways;
            MapManager.ActiveMapManager.RefreshPin(pinSelector, pin.Coordinate);
            airportPopup.ShowAirport(pin);
        }
    }

    public void AddToRoute(MapPin pin)
    {
        Debug.Log("Add Airport " + pin.Id);      
        Master.CurrentAirport = pin.Id;

        // Only an immediate repeat is rejected; the same airport can still appear again later in
        // the plan, e.g. A, B, A.
        if (Master.FlyPlan.Targets.Count > 0 && Master.FlyPlan.Targets.Last().Ident.Equals(pin.Id))
        {
            return;
        }

        Master.FlyPlan.AddTarget(MngMain.getAirport(pin.Id));
        BuildRoute();

        mapManager.SendMessage("RouteChanged");
    }

    public void RemoveFromRoute(MapPin pin)
    {
        Debug.Log("Remove Airport " + pin.Id);
        if(Master.FlyPlan.RemoveAirport(pin.Id)) {
            BuildRoute();
        }
    }

    private void BuildRoute()
    {
        List<MapPin> tobeDeleted = MapManager.ActiveMapManager.Pins.Where(a => a.Id.StartsWith("ROUTE")).ToList();
        List<MapPin> tobeShow = MapManager.ActiveMapManager.Pins.Where(a => a.ResourceName == "AirportLabel" && a.Force == MapPin.ForceType.ForceHide).ToList();

        waypointMap.Clear(); 
        int numberOfPoints = 0;

        int routeCount = 0;
        foreach (RoutePoint waypoint in Master.FlyPlan.Points)
        {
            string resource = "RoutePointMiddle";

            // The pin style depends on position: three points give Start, Middle, End; a single
            // point is tested as first before last and gets Start.
            if (routeCount == 0)
                resource =  "RoutePointStart";
            else if (routeCount == Master.FlyPlan.Points.Count - 1)
                resource = "RoutePointEnd";

            routeCount++;

            if (waypoint.isAirport)
            {
                string routeID = "ROUTE" + waypoint.Ident;
                var alreadyExist = MapManager.ActiveMapManager.Pins.Where(a => a.Id == routeID);

                // A new route airport gets an always-shown pin, and its regular AirportLabel pin
                // is force-hidden; First() expects that label pin to exist with the same Ident.
                if (alreadyExist.Count() == 0)
                {
                    MapManager.ActiveMapManager.Pins.Add(new MapPin("ROUTE" + waypoint.Ident, waypoint.Latitude, waypoint.Longitude,
                                                                    0f, 0.04f, 0f, waypoint.Ident, waypoint.Description, resource,
                                                                    2, MapPin.ForceType.ShowAlways));
                    MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypoint.Ident && a.ResourceName == "AirportLabel").First().Force = MapPin.ForceType.ForceHide;
                }
                else
                {
                    // An existing pin only gets its style updated, because its position in the
                    // plan can shift as points are added. It is kept off both the deletion list
                    // and the re-show list.
                    alreadyExist.First().ResourceName = resource;
                    MapManager.ActiveMapManager.HidePin(alreadyExist.First());

                    tobeDeleted.Remove(alreadyExist.First());
                    tobeShow.Remove(MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypoint.Ident && a.ResourceName == "AirportLabel").First());
                }

                continue;
            }

            float scale = 0.025f;
            float iconScale = scale / 4f * 2.625f;  

            Vector3 pos = Map1.position + mapManager.CalculateRelativePosition(waypoint.Latitude, waypoint.Longitude);
            numberOfPoints++;
            // Only the first 4999 non-airport points are drawn into the mesh, each as three
            // entries: one at the point and one 4 units to its right and left, all shifted 5.5
            // units along Vector3.back.
            if (numberOfPoints < 5000)
            {
                waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(pos) + Vector3.back * 5.5f, iconScale, scale);
                waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(Vector3.right * 4f + pos) + Vector3.back * 5.5f, iconScale, scale);
                waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(Vector3.left * 4f + pos) + Vector3.back * 5.5f, iconScale, scale);
            }

            string waypointID = "ROUTEPOINT" + waypoint.Ident + Master.FlyPlan.Points.IndexOf(waypoint);
            var found = MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypointID);
            if (found.Count() == 0)
            {
                MapManager.ActiveMapManager.Pins.Add(new MapPin("ROUTEPOINT" + waypoint.Ident + Master.FlyPlan.Points.IndexOf(waypoint),
                                                                                waypoint.Latitude, waypoint.Longitude, 0f, 0.25f, 0f, waypoint.Ident,
                                                                                waypoint.Description, "RoutePointWaypoint", 3,
                                                                                MapPin.ForceType.DontMatchColliding));
            }
            else
            {
                tobeDeleted.Remove(found.First());
            }
        }

        waypointMap.BuildMesh();

        // Whatever was not matched above belongs to a point no longer in the plan and is removed.
        // Labels of airports that left the route go back to DontMatchColliding, the force they had
        // when first created.
        foreach (MapPin pin in tobeDeleted)
        {
            MapManager.ActiveMapManager.Pins.Remove(pin);
        }
        
        foreach (MapPin pin in tobeShow)
        {
            pin.Force = MapPin.ForceType.DontMatchColliding;
        }
        
        // Confirm depends on this: it reads the first target, so the button is only active while
        // the plan has targets.
        confirmButton.SetActive(Master.FlyPlan.Targets.Count() > 0);

        mapManager.SendMessage("RouteChanged");
    }

    public void Home()
    {
        Master.FlyPlan.LoadData();
        MenuMaster.instance.LoadView("FlightSimulator");
    }

    public void Reset()
    {
        pinSelector.Force = MapPin.ForceType.ForceHide;
        MapManager.ActiveMapManager.RefreshPin(pinSelector, pinSelector.Coordinate);
        airportPopup.Hide();

        Master.FlyPlan.Reset();
        BuildRoute();
    } 

    public void Confirm()
    {
        Master.CurrentAirport = Master.FlyPlan.Targets.First().Ident;
        Master.FlyPlan.SaveData();
        MenuMaster.instance.LoadView("FlightSimulator");
    }
}
