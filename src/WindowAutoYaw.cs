/*
 * Yaws the window according to where it sits on screen. Its viewport x from uiCamera, 0 at the
 * left edge and 1 at the right, maps to -yawAmount through +yawAmount; with 20, a window at x 0.75
 * turns 10 degrees. If uiCamera is unset, it is found from the object's layer on enable, and the
 * rotation resets to identity when disabled.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a panel that contains static non-interactable UI elements will have the windows all yaw as they approach the edge of the screen.
/// The more the window moves toward the edge of the screen, the more it will rotate up to 20 degrees. Almost like you're flying a plane, but in UI form.
/// </summary>

[AddComponentMenu("NGUI/Examples/Window Auto-Yaw")]
public class WindowAutoYaw : MonoBehaviour
{
	/// <summary>
	/// Update more actively if a lot of windows need to move about.
	/// </summary>

	public int updateOrder = 0;

	/// <summary>
	/// Camera used to draw these UI elements.
	/// </summary>

	public Camera uiCamera;

	/// <summary>
	/// Yaw effect strength.
	/// </summary>

	public float yawAmount = 20f;

	Transform mTrans;

	void OnDisable () { mTrans.localRotation = Quaternion.identity; }

	void OnEnable ()
	{
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		mTrans = transform;
	}

	/// <summary>
	/// Update the window's yaw rotation.
	/// </summary>

	void Update ()
	{
		if (uiCamera != null)
		{
			Vector3 pos = uiCamera.WorldToViewportPoint(mTrans.position);
			mTrans.localRotation = Quaternion.Euler(0f, (pos.x * 2f - 1f) * yawAmount, 0f);
		}
	}
}
