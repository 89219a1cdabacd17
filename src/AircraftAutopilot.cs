/// <summary>
/// Plain data holder pairing four bool flags with four float targets: vs, spd, alt and hdg.
/// </summary>
public class AircraftAutopilot
{
	public bool vsOn;

	public float vsTarget;

	public bool spdOn;

	public float spdTarget;

	public bool altOn;

	public float altTarget;

	public bool hdgOn;

	public float hdgTarget;

	public AircraftAutopilot()
	{
	}
}
