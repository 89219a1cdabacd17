/*
 * Builds the start setup for a free flight session from the current flight plan.
 * GetFlightSimulator picks the airport, aircraft state and start offset for the requested type. It
 * passes them to the private constructor, which resolves the airport by ident. Take-off starts at
 * the first flight plan point; both landing types start at the last one.
 */
using UnityEngine;

public class FlightSimulator
{
    public FlightSimulatorType type;

    public ChallengerScenario scenario;
   
    public ChallengerWeatherCondition weatherCondition;
    public MngAirport airport;


    private ChallengerAircraftState aereoState;


    /// <summary>
    /// Private, so instances come only from GetFlightSimulator.
    /// </summary>
    private FlightSimulator(ChallengerScenario _scenario, ChallengerWeatherCondition _weatherCondition, ChallengerAircraftState _aircraftState, FlightSimulatorType _type)
    {
        type = _type;
        aereoState = _aircraftState;

        scenario = _scenario;
        weatherCondition = _weatherCondition;
        airport = MngMain.getAirport(scenario.airportIdent);
    }

    public ChallengerAircraftState AereoState
    {
        get { return aereoState; }
    }

    /// <summary>
    /// reverse is used only for take-off; the landing types draw it at random, with 49 values in
    /// 100 choosing reverse. Both tanks start at half for each of the three types.
    /// </summary>
    public static FlightSimulator GetFlightSimulator(FlightSimulatorType _type, bool reverse)
    {
        ChallengerWeatherCondition weatherCondition = new ChallengerWeatherCondition();
        

        if(_type==FlightSimulatorType.TakeOff)
        {
            // Reads Points[0], so the flight plan needs at least one point.
            string airportIdent=Master.FlyPlan.Points[0].Ident;
            ChallengerAircraftState aircraftState = new ChallengerAircraftState(false,false);
            aircraftState.startTankLeft = 0.5f;
            aircraftState.startTankRight = 0.5f;
            
            // All offsets are zero, and this position is built with false where the landing types
            // pass true.
            float latitude = 0;
            float longitude = 0;
            float height = 0;
            float heading = 0;
            
            ChallengerRelativePosition startPosition = new ChallengerRelativePosition(false, latitude, height, longitude, heading);

            ChallengerScenario scenario = new ChallengerScenario(airportIdent, reverse, startPosition);

            return new FlightSimulator(scenario, weatherCondition, aircraftState, _type);
        }
        else if(_type.Equals(FlightSimulatorType.FastLand))
        {
            string airportIdent = Master.FlyPlan.Points[Master.FlyPlan.Points.Count - 1].Ident;
            ChallengerAircraftState aircraftState = new ChallengerAircraftState(true, true);
            aircraftState.startTankLeft = 0.5f;
            aircraftState.startTankRight = 0.5f;

            // Int ranges exclude the upper bound: latitude is -5 to 4, and longitude adds another
            // -5 to 4 to it, so longitude spans -10 to 8.
            float latitude = UnityEngine.Random.Range(-5, 5);
            float longitude = latitude + UnityEngine.Random.Range(-5, 5);
            float height = 5000;
            float heading = UnityEngine.Random.Range(0, 100);

            ChallengerRelativePosition startPosition = new ChallengerRelativePosition(true, latitude, height, longitude, heading);

            ChallengerScenario scenario = new ChallengerScenario(airportIdent, UnityEngine.Random.Range(0, 100) > 50, startPosition);

            return new FlightSimulator(scenario, weatherCondition, aircraftState, _type);

        }
        else if (_type.Equals(FlightSimulatorType.Land))
        {
            string airportIdent = Master.FlyPlan.Points[Master.FlyPlan.Points.Count - 1].Ident;
            ChallengerAircraftState aircraftState = new ChallengerAircraftState(true, true);
            aircraftState.startTankLeft = 0.5f;
            aircraftState.startTankRight = 0.5f;

            // The widest offsets of the three types: latitude -45 to 44, height 9000 to 12999 and
            // heading 0 to 1999.
            float latitude = UnityEngine.Random.Range(-45, 45);
            float longitude = latitude + UnityEngine.Random.Range(-45, 45);
            float height = 9000 + UnityEngine.Random.Range(0, 4000);
            float heading = UnityEngine.Random.Range(0, 2000);

            ChallengerRelativePosition startPosition = new ChallengerRelativePosition(true, latitude, height, longitude, heading);

            ChallengerScenario scenario = new ChallengerScenario(airportIdent, UnityEngine.Random.Range(0, 100) > 50, startPosition);

            return new FlightSimulator(scenario, weatherCondition, aircraftState, _type);

        }

        // Reached only by a value outside the three enum members, and the caller gets null.
        Debug.LogError("Non implementato");

        return null;

    }

    public enum FlightSimulatorType
    {
        TakeOff=0,
        Land=1,
        FastLand=2
    }

}
