/*
 * Data record extending ObjectFrame with aircraft state: state and gear enums, axis, power,
 * airbrake, flaps and rudder values, camera group pose, velocity, damage and option flags, and
 * defuel flags. It has no behavior.
 */
using UnityEngine;

public class ObjectFrameAircraft : ObjectFrame
{
	public eAereoState StatoAereo;

	public float AsseH;

	public float AsseV;

	public float Potenza;

	public float Airbrake;

	public Vector3 CameraGroupPosition;

	public Vector3 CameraGroupEulerAngles;

	public eGearState GearState;

	public float Flaps;

	public float inversori;

	public float rudder;

	public bool brokenRudder;

	public Vector3 Velocity;

	public bool GearBroken;

	public bool OptionA;

	public bool OptionB;

	public float OptionAState;

	public float OptionBState;

	public bool defuelLeft;

	public bool defuelRight;

	public ObjectFrameAircraft() : base()
	{
	}
}
