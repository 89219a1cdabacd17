// Stands in for the Easing helper: the usual easing curves over a step of 0..1.
using System;

public enum EasingType { Step, Linear, Sine, Quadratic, Cubic, Quartic, Quintic }

public static class Easing
{
	/// <summary>
	/// Starts slowly and speeds up.
	/// </summary>
	public static float EaseIn(float linearStep, EasingType type)
	{
		switch (type)
		{
			case EasingType.Step: return linearStep < 0.5f ? 0f : 1f;
			case EasingType.Linear: return linearStep;
			case EasingType.Sine: return 1f - (float)Math.Cos(linearStep * Math.PI / 2.0);
			default: return (float)Math.Pow(linearStep, (int)type - 1);
		}
	}

	/// <summary>
	/// Starts fast and slows down: the mirror of EaseIn.
	/// </summary>
	public static float EaseOut(float linearStep, EasingType type)
	{
		return 1f - EaseIn(1f - linearStep, type);
	}
}
