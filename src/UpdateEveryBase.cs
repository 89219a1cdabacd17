/*
 * Calls the virtual UpdateEvery every updateEvery seconds while the component is enabled.
 */
using UnityEngine;

public class UpdateEveryBase : MonoBehaviour
{
	public float updateEvery = 0.2f;

	protected virtual void OnEnable ()
	{
		InvokeRepeating ("UpdateEvery", 0, updateEvery);
	}

	protected virtual void OnDisable ()
	{
		CancelInvoke ("UpdateEvery");
	}

	protected virtual void UpdateEvery ()
	{

	}
}
