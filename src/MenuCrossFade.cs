/*
 * Fades its UIPanel on real time, messaging Target at the midpoint and the end. ModeIn dips a
 * shown panel from full alpha and brings it back; otherwise the panel appears from alpha 0 and is
 * deactivated after fading away.
 */
using UnityEngine;

public class MenuCrossFade : MonoBehaviour
{
	public GameObject Target;
	public bool ModeIn;

	int step;
	UIPanel panel;
	float lastrealtime;

	public void CrossFade()
	{
		lastrealtime = Time.realtimeSinceStartup;
		step = 0;
		panel = GetComponent<UIPanel> ();
		if (ModeIn) {
			panel.alpha = 1;
			enabled = true;
		} else {
			panel.alpha = 0;
			gameObject.SetActive (true);
		}
	}

	void Update ()
	{
		float dt = Time.realtimeSinceStartup - lastrealtime;
		lastrealtime = Time.realtimeSinceStartup;
		if (ModeIn) {
			if (step == 0 && panel != null) {
				// With factor dt*10 at 30 frames per second, alpha goes 1, 0.67, 0.44, 0.30, and
				// the next frame sends the midpoint; a long frame clamps the factor at 1 and jumps
				// to 0.
				if (panel.alpha > 0.3f)
					panel.alpha = Mathf.Lerp (panel.alpha, 0f, dt * 10f);
				else {
					Target.SendMessage ("CrossFadeMiddle", SendMessageOptions.DontRequireReceiver);
					step = 1;
				}
			} else if (step == 1) {
				if (panel.alpha < 0.9f)
					panel.alpha = Mathf.Lerp (panel.alpha, 1f, dt * 7f);
				else {
					step = 2;
					panel.alpha = 1f; 
					enabled = false; 
					Target.SendMessage ("CrossFadeEnd", SendMessageOptions.DontRequireReceiver);
				}
			}
		} else {
			if (step == 0 && panel != null) {
				if (panel.alpha < 0.7f)
					panel.alpha = Mathf.Lerp (panel.alpha, 1f, dt * 10f);
				else {
					Target.SendMessage ("CrossFadeMiddle", SendMessageOptions.DontRequireReceiver);
					step = 1;
				}
			} else if (step == 1) {
				if (panel.alpha > 0.1f)
					panel.alpha = Mathf.Lerp (panel.alpha, 0f, dt * 7f);
				else {
					step = 2;
					panel.alpha = 0;
					gameObject.SetActive (false);
					Target.SendMessage ("CrossFadeEnd", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

}
