// Stands in for the Android immersive-mode plug-in: there are no system bars to hide; it keeps whether the mode was asked.
public static class ImmersiveMode
{
	public static bool Requested { get; private set; }

	public static void AddCurrentActivity() { Requested = true; }

	public static void Clear() { Requested = false; }
}
