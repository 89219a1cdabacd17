/*
 * These classes hold where a challenge puts the aircraft relative to a runway: the base class
 * holds the angles, altitude, distance and the start-fling flag, and the derived class adds the
 * airport ident and a reverse flag. The second ChallengerScenario constructor copies every field
 * of an existing position, so one position can be reused across several airports.
 */
using UnityEngine;

public class ChallengerRelativePosition {

	public bool startFling = false;
	public float positionAngle = 0;//Posizione accanto alla pista
	public float directionAngle = 0; //Direzione angolare ispetto alla pista
	public float altitude = 0;
	public float distance = 6000;//Distanza dalla soglia della pista
	
    public ChallengerRelativePosition(bool _startFling, float _positionAngle, float _distance, float _directionAngle, float _altitude)
	{
		startFling=_startFling;
		positionAngle=_positionAngle;
		distance = _distance;
		directionAngle=_directionAngle;
		altitude = _altitude;
	}
}

public class ChallengerScenario : ChallengerRelativePosition {
	
	public bool reverse = false;
	public string airportIdent = "VRMM";

    public ChallengerScenario(string ident, bool _reverse, bool _startFling, float _positionAngle, float _distance, float _directionAngle, float _altitude) : base(_startFling, _positionAngle, _distance, _directionAngle, _altitude)
	{
		airportIdent=ident;
		reverse=_reverse;
	}

	/// <summary>
	/// Reads all five fields from position, so a null position throws before airportIdent or
	/// reverse are set.
	/// </summary>
	public ChallengerScenario(string ident, bool _reverse, ChallengerRelativePosition position)
        : base(position.startFling, position.positionAngle, position.distance, position.directionAngle, position.altitude)
    {
        airportIdent = ident;
        reverse = _reverse;
    }

}
