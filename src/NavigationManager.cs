/*
 * Tracks the aircraft's navigation target and publishes it to StateManager.ActiveStateManager.
 * Static state shared by all callers holds the runway anchors registered per airport, the mission,
 * custom and weather targets, and a runway counter for each target; missionTargetSelected chooses
 * between mission and custom. Refresh clears the cached runway choices and, on the live instance,
 * moves this object's ILS camera behind the chosen runway and recomputes the plain
 * distance-and-heading state. While a runway is cached for the selected target, Update rebuilds
 * the ILS state every frame from where the aircraft falls in that camera's view.
 */
using System.Collections.Generic;

using UnityEngine;

public class NavigationManager : UpdateEveryBase
{
    public struct NavigationState
    {
        public bool isILSAvailable;
        public bool isInRange;                // oggetto da mostrare a schermo
        public float vAngle;
        public float hAngle;
        public bool isTo;                     // facing the waypoint
        public float targetAltitude;          // real target altitude to reach
        public float targetSpeed;
        public Vector3 targetOrientation;
        public Vector3 targetPosition;
        public string targetIdent;
        public string targetFullDescription;  //descrizione completa
        public float distance;
        public float targetHeading;
        public bool isAlignedForLanding;
        public override string ToString()
        {
            // Speed and altitude are divided by the metres per second in a knot and the metres in
            // a foot, so they print in knots and feet; a targetSpeed of 51.4444 prints as 100.
            return string.Format("[Target:{7} ILSState:isAirportIstantiate:{6} inRange:{0} isAlignedForLanding:{5} vAngle:{1} hAngle:{2} TargetSpeed:{3:0} TargetAlt:{4:0} ]", isInRange, vAngle, hAngle, targetSpeed / 0.514444f, targetAltitude / 0.3048f, isAlignedForLanding, isILSAvailable,targetIdent);
        }
    }
    class ILSTargetPosition
    {
        public string airport;
        public string runwayIdent;
        public string id;
        public string fullDescription;
        public Transform anchor;
    }


    // stato condiviso dalle interfaccie
    private static Dictionary<string, List<ILSTargetPosition>> ILSTargetPositions = new Dictionary<string, List<ILSTargetPosition>>();

    private static RoutePoint missionTarget = null;
    private static RoutePoint customTarget = null;
    private static RoutePoint weatherCenterTarget = null;
    private static bool missionTargetSelected = true;


    /// <summary>
    /// These are cached until Refresh or RemoveAirport clears them. A null value also means no
    /// runway is registered for that target, so UpdateEvery publishes the plain state and Update
    /// does nothing.
    /// </summary>
    private static ILSTargetPosition currentMissionTargetILSPosition = null;
    private static ILSTargetPosition currentCustomTargetILSPosition = null;
    private static ILSTargetPosition currentWeatherReferencePosition = null;

    /// <summary>
    /// The counters only grow. TryMoveILSToAirport takes them modulo the airport's runway count, so
    /// each increment selects the next registered runway and wraps around at the end.
    /// </summary>
    private static int missionAirportRunwaySequentialSelection = 0;
    private static int customAirportRunwaySequentialSelection = 0;
    private static int weatherAirportRunwaySequentialSelection = 0;

    private static NavigationManager instance = null;

    // miglio nautico in metri (le distanze sono in metri)
    public const float NM = 1852f;



    /// <summary>
    /// Drops the airport's runways and the cached mission and custom choices so the next
    /// CheckILSPosition looks them up again; the weather choice is kept.
    /// </summary>
    public static void RemoveAirport(string airport)
    {
        if (ILSTargetPositions.ContainsKey(airport))
            ILSTargetPositions.Remove(airport);

        currentMissionTargetILSPosition = null;
        currentCustomTargetILSPosition = null;

    }

    

    /// <summary>
    /// Appends without a duplicate check, so registration order fixes each runway's index for the
    /// counters, and a runway registered twice takes two slots.
    /// </summary>
    public static void AddRunway(string airport, string runwayIdent,string id, string fullDescription, Transform anchor)
    {
        List<ILSTargetPosition> runwayAnchors;
        
        if (ILSTargetPositions.ContainsKey(airport))
            runwayAnchors = ILSTargetPositions[airport];
        else
        {
            runwayAnchors = new List<ILSTargetPosition>();
            ILSTargetPositions.Add(airport, runwayAnchors);
        }

        ILSTargetPosition pos = new ILSTargetPosition();
        pos.airport = airport;
        pos.anchor = anchor;
        pos.id = id;
        pos.runwayIdent = runwayIdent;
        pos.fullDescription = fullDescription;
        runwayAnchors.Add(pos);
    }

    public static RoutePoint MissionTarget
    {
        get
        {
            return missionTarget;
        }
    }

    public static RoutePoint CustomTarget
    {
        get
        {
            return customTarget;
        }
    }

    public static bool MissionTargetSelected
    {
        get
        {
            return missionTargetSelected;
        }
    }

    public static Transform WeatherCenterReference
    {
        get
        {
            if (currentWeatherReferencePosition == null)
                return null;

            return currentWeatherReferencePosition.anchor;
        }
    }

    /// <summary>
    /// Points all three targets at one airport. With reverse, every counter starts at 1, so with
    /// two registered runways the second is used; with one runway, 1 % 1 still selects it.
    /// </summary>
    public void SetupNavigationManager(MngAirport airport, bool reverse)
    {
        RoutePoint rp = new RoutePoint(airport);

        missionTarget = rp;

        customTarget = rp;

        weatherCenterTarget = rp;

        int startIndex = reverse ? 1 : 0;

        missionAirportRunwaySequentialSelection = startIndex;
        customAirportRunwaySequentialSelection = startIndex;
        weatherAirportRunwaySequentialSelection = startIndex;
        missionTargetSelected = true;
        Refresh();
    }

    /// <summary>
    /// Setting the same route point again (same uid) keeps its runway choice; a new point starts at
    /// the first runway.
    /// </summary>
    public static void SetMissionTarget(RoutePoint point)
    {
        if (missionTarget == null || !missionTarget.uid.Equals(point.uid))
            missionAirportRunwaySequentialSelection = 0;
        missionTarget = point;
        Refresh();
    }

    /// <summary>
    /// Clearing the caches first forces CheckILSPosition to place the camera again. Without a live
    /// instance, the caches are only cleared.
    /// </summary>
    public static void Refresh()
    {
        currentMissionTargetILSPosition = null;
        currentCustomTargetILSPosition = null;
        currentWeatherReferencePosition = null;
        if (instance != null)
        {
            instance.CheckILSPosition();
            instance.UpdateEvery();
        }
    }

    //ritorna la nuova scelta
    public static bool SwitchMissionCustom()
    {
        missionTargetSelected = !missionTargetSelected;
        Refresh();
        return missionTargetSelected;
    }


    /// <summary>
    /// Cycles the runway of the selected target, for airports only. When mission and custom share
    /// an Ident, the other counter is copied so both follow the same runway. For example, a counter
    /// at 2 on an airport with three runways becomes 3, and 3 % 3 wraps back to the first runway.
    /// </summary>
    public static void ChangeRunwayToCurrentTarget()
    {
        if (missionTargetSelected)
        {
            if (missionTarget != null && missionTarget.isAirport)
            {
                missionAirportRunwaySequentialSelection++;

                if (customTarget.Ident.Equals(missionTarget.Ident))
                    customAirportRunwaySequentialSelection = missionAirportRunwaySequentialSelection;
                
                Refresh();
            }

        }
        else
        {
            if (customTarget != null && customTarget.isAirport)
            {
                customAirportRunwaySequentialSelection++;

                if (customTarget.Ident.Equals(missionTarget.Ident))
                    missionAirportRunwaySequentialSelection = customAirportRunwaySequentialSelection;

                Refresh();

            }


        }
    }

    /// <summary>
    /// Picking the current custom airport again advances its runway; any other target replaces it
    /// and starts at the first runway. If the custom target has the same uid as the mission target,
    /// its counter is copied to the mission.
    /// </summary>
    public static void selectCustomTarget(RoutePoint target)
    {
        if(customTarget != null && customTarget.Ident.Equals(target.Ident) && customTarget.isAirport)
            customAirportRunwaySequentialSelection++;
        else
        {
            customTarget = target;
            customAirportRunwaySequentialSelection = 0;
        }

        if (customTarget.uid.Equals(missionTarget.uid))
            missionAirportRunwaySequentialSelection = customAirportRunwaySequentialSelection;

        Refresh();
    }

    // Use this for initialization
    void Awake()
    {
        ILSPov = GetComponent<Camera>();
        graphics = transform.GetChild(0);
        instance = this;
    }

    public static void ResetCache()
    {
        ILSTargetPositions = new Dictionary<string, List<ILSTargetPosition>>();
    }

    /// <summary>
    /// Places this object, and so the ILS camera, behind the chosen runway and returns that runway.
    /// Returns null when the airport has no registered runways.
    /// </summary>
    private ILSTargetPosition TryMoveILSToAirport(string currentAirportSelected, int runwaySequentialSelection)
    {
        ILSTargetPosition selectedILS = null;
        if (ILSTargetPositions.ContainsKey(currentAirportSelected))
        {
            List<ILSTargetPosition> positions = ILSTargetPositions[currentAirportSelected];

            if (positions != null && positions.Count > 0)
            {

                int runwayIndex = runwaySequentialSelection % positions.Count;
                ILSTargetPosition ils = positions[runwayIndex];
                
                // Parenting to the anchor makes the local pose below relative to the runway. The
                // parent is set back afterwards, and Unity's parent setter keeps the world
                // position and rotation.
                transform.parent = ils.anchor;
                const float ilsDistance = 10f;
                const float ilsPitchOffset = -5f;
                AntiZFightingLevel zFighting = ils.anchor.GetComponent<AntiZFightingLevel>();
                // If AntiZFightingLevel has shifted the anchor, it is moved back to basePosition
                // first so the camera is placed from the unshifted runway.
                if (zFighting && zFighting.moved)
                    ils.anchor.transform.localPosition = zFighting.basePosition;
                transform.localPosition = Vector3.back * ilsDistance;
                transform.localEulerAngles = Vector3.right * (90 + ilsPitchOffset) + Vector3.up * 180;
                transform.parent = RNavigator.ActiveNavigator.Airs.transform;
                selectedILS = ils;
            }
        }

        return selectedILS;
    }

    /// <summary>
    /// Weather is resolved first. Each successful TryMoveILSToAirport moves the same transform, so
    /// the selected target's runway, resolved afterwards, decides where the camera ends up. Only
    /// the selected one of mission and custom is resolved, and only for airport targets.
    /// </summary>
    public void CheckILSPosition()
    {

        if (currentWeatherReferencePosition == null)
            currentWeatherReferencePosition = TryMoveILSToAirport(weatherCenterTarget.Ident, weatherAirportRunwaySequentialSelection);
        
        if (currentMissionTargetILSPosition == null && missionTargetSelected && missionTarget != null && missionTarget.routepointType == RoutePointType.Airport)
        {
            currentMissionTargetILSPosition = TryMoveILSToAirport(missionTarget.Ident, missionAirportRunwaySequentialSelection);
        }
        else if (currentCustomTargetILSPosition == null && !missionTargetSelected && customTarget != null && customTarget.routepointType == RoutePointType.Airport)
        {
            currentCustomTargetILSPosition = TryMoveILSToAirport(customTarget.Ident, customAirportRunwaySequentialSelection);
        }
    }


    /// <summary>
    /// Publishes a plain state for each target without a cached runway: ILS fields are zeroed, and
    /// position, distance and heading come from coordinates. Every field is assigned because a
    /// local struct must be fully set before use. The selected target's state also becomes
    /// CurrentNavigationState here only when no runway is cached for it.
    /// </summary>
    protected override void UpdateEvery()
    {
        // During replay the cached runways are dropped and nothing is published, so afterwards
        // Update stays idle until CheckILSPosition runs again.
        if (Master.Replay)
        {
            currentMissionTargetILSPosition = null;
            currentCustomTargetILSPosition = null;
            return;
        }
        if (currentMissionTargetILSPosition == null && missionTarget != null)
        {
            NavigationState mis;
            mis.isILSAvailable = false;
            mis.isInRange = false;
            mis.isAlignedForLanding = false;
            mis.isTo = false;
            mis.vAngle = 0;
            mis.hAngle = 0;
            mis.targetSpeed = 0;
            mis.targetAltitude = 0;
            mis.targetOrientation = Vector3.zero;
            mis.targetIdent = missionTarget.Ident;
            if (missionTarget.routepointType == RoutePointType.Airport)
                mis.targetFullDescription = missionTarget.Ident;
            else
                mis.targetFullDescription = missionTarget.Description + "\n" + missionTarget.Ident;
            mis.targetPosition = RNavigator.ActiveNavigator.WorldPositionFromCoords(missionTarget.Latitude, missionTarget.Longitude);

            // World_Coordinate takes longitude first, whereas WorldPositionFromCoords above takes
            // latitude first.
            World_Coordinate currPos = new World_Coordinate(RNavigator.ActiveNavigator.CurrentLongitude,RNavigator.ActiveNavigator.CurrentLatitude);
            mis.distance = (currPos - missionTarget)*1000;
            mis.targetHeading = World_Coordinate.TargetHeading(currPos, missionTarget);
            
            StateManager.ActiveStateManager.MissionNavigationState = mis;
            if (missionTargetSelected)
                StateManager.ActiveStateManager.CurrentNavigationState = mis;
        }

        if (currentCustomTargetILSPosition == null && customTarget != null)
        {
            NavigationState cus;
            cus.isILSAvailable = false;
            cus.isInRange = false;
            cus.isAlignedForLanding = false;
            cus.isTo = false;
            cus.vAngle = 0;
            cus.hAngle = 0;
            cus.targetSpeed = 0;
            cus.targetAltitude = 0;
            cus.targetOrientation = Vector3.zero;
            cus.targetIdent = customTarget.Ident;
            if (customTarget.routepointType == RoutePointType.Airport)
                cus.targetFullDescription = customTarget.Ident;
            else
                cus.targetFullDescription = customTarget.Description + "\n" + customTarget.Ident;
            cus.targetPosition = RNavigator.ActiveNavigator.WorldPositionFromCoords(customTarget.Latitude, customTarget.Longitude);

            World_Coordinate currPos = new World_Coordinate(RNavigator.ActiveNavigator.CurrentLongitude,RNavigator.ActiveNavigator.CurrentLatitude);
            cus.distance = (currPos - customTarget)*1000;
            cus.targetHeading = World_Coordinate.TargetHeading(currPos, customTarget);

            StateManager.ActiveStateManager.CustomNavigationState = cus;
            if (!missionTargetSelected)
                StateManager.ActiveStateManager.CurrentNavigationState = cus;
        }
    }

    private void Update()
    {
        ILSTargetPosition selectedIls = null;
        if (missionTargetSelected && currentMissionTargetILSPosition != null && missionTarget != null)
        {
            selectedIls = currentMissionTargetILSPosition;
        }
        else if (!missionTargetSelected && currentCustomTargetILSPosition != null && customTarget != null)
        {
            selectedIls = currentCustomTargetILSPosition;
        }

        if (selectedIls == null)
            return;
        
        NavigationState state;
        state.isILSAvailable = true;
        
        // Aircraft position in the ILS camera's viewport, shifted so the view centre is (0, 0) and
        // the visible area spans -0.5 to 0.5 on x and y. The z value is the depth along the
        // camera's forward axis.
        Vector3 pointViewPoint = ILSPov.WorldToViewportPoint(Level.ActiveLevel.ActiveAircraft.transform.position) - new Vector3(0.5f, 0.5f, 0);
        // This point is one unit from the camera against the aircraft's forward, so its depth is
        // minus the dot product of the two forward vectors. Above 0.5 means the aircraft faces
        // within 60 degrees of the camera's backward direction.
        Vector3 ilsViewPoint = ILSPov.WorldToViewportPoint(ILSPov.transform.position - Level.ActiveLevel.ActiveAircraft.transform.forward) - new Vector3(0.5f, 0.5f, 0);
        // The aircraft is in range when it is in front of the camera within the far clip plane, or
        // behind it with a viewport vector longer than 3700.
        state.isInRange = (pointViewPoint.z > 0 && pointViewPoint.z < ILSPov.farClipPlane) || (pointViewPoint.z < 0 && pointViewPoint.sqrMagnitude > 3700f * 3700f);
        state.isTo = pointViewPoint.z > 0;
        state.targetOrientation = selectedIls.anchor.eulerAngles;
        state.targetIdent = selectedIls.airport;
        state.targetFullDescription = selectedIls.fullDescription;

        // Alignment needs that heading check plus one of two cases. Either the aircraft is in
        // front within the far plane and is closer than the near plane or within 1.5 of the centre
        // on both axes, or it is behind the camera but not in range.
        state.isAlignedForLanding = ilsViewPoint.z > 0.5f && ((pointViewPoint.z > 0 && pointViewPoint.z < ILSPov.farClipPlane && (pointViewPoint.z < ILSPov.nearClipPlane || (Mathf.Abs(pointViewPoint.x) < 1.5f && Mathf.Abs(pointViewPoint.y) < 1.5f))) || (pointViewPoint.z < 0 && !state.isInRange));


        // Offsets are doubled and clamped, so 0.25 gives 0.5 and the view edge gives 1; hAngle
        // also flips the sign.
        state.vAngle = Mathf.Clamp(pointViewPoint.x * 2, -1, 1);
        state.hAngle = Mathf.Clamp(pointViewPoint.y * -2, -1, 1);

        Vector3 aircraftPoint = Level.ActiveLevel.ActiveAircraft.transform.position;

        // This is the point on the camera axis at the aircraft's depth; its height difference from
        // the aircraft is added to the current altitude.
        Vector3 targetPoint = transform.position + transform.forward * pointViewPoint.z;

        state.targetAltitude = StateManager.ActiveStateManager.Altitude + (targetPoint.y - aircraftPoint.y);
        
        // Smooths from the last published target altitude toward the new value. For example,
        // previous 300, new 400 and deltaTime 0.02 give a factor of 0.014 and a result of 301.4.
        state.targetAltitude = Mathf.Lerp(StateManager.ActiveStateManager.CurrentNavigationState.targetAltitude, state.targetAltitude, Time.deltaTime * 0.7f);

        float minSpeed = Level.ActiveLevel.ActiveAircraft.StallSpeed * 1.3f;

        // Runs linearly from 1.3 times stall speed at the camera to StableFlight at far-clip
        // depth. With stall 60, StableFlight 120, far plane 10000 and depth 5000, this gives 78 +
        // 42 × 0.5 = 99. Depths beyond the far plane exceed StableFlight.
        state.targetSpeed = minSpeed + (Level.ActiveLevel.ActiveAircraft.StableFlight - minSpeed) * (Mathf.Abs(pointViewPoint.z) / ILSPov.farClipPlane);

        state.distance = Vector3.Distance(StateManager.ActiveStateManager.AircraftPosition, transform.position);
        state.targetPosition = transform.position;
        Vector3 aircraftPos = StateManager.ActiveStateManager.AircraftPosition;
        float xx = state.targetPosition.x - aircraftPos.x;
        float zz = state.targetPosition.z - aircraftPos.z;
        // Atan2 of the x and z differences gives 0 degrees toward +z and 90 degrees toward +x.
        state.targetHeading = Mathf.Atan2(xx, zz) * Mathf.Rad2Deg;
                
        StateManager.ActiveStateManager.CurrentNavigationState = state;
        if (missionTargetSelected)
            StateManager.ActiveStateManager.MissionNavigationState = state;
        else
            StateManager.ActiveStateManager.CustomNavigationState = state;
    }

    Camera ILSPov;
    Transform graphics;
}
