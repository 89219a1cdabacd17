/*
 * Calls ImmersiveMode.AddCurrentActivity once, when this object awakes.
 */
using UnityEngine;

public class ImmersiveModeInitializer : MonoBehaviour {
	private void Awake()
	{
		ImmersiveMode.AddCurrentActivity();
	}
}
