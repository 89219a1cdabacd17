/*
 * Makes a slider spring back to ReleasePosition whenever it is not held, easing each frame, and
 * puts it there straight away on enable. KeyCommand records the time so that a key-driven value is
 * not pulled back for 0.05 s. While Master.Paused is set, neither this nor the base update runs.
 */
using UnityEngine;

public class SingleControlManager_SliderAutoReturn: SingleControlManager_Slider {
	
	public float ReleasePosition;
	public float ReturnVelocity = 5f;
	
	public float lastKeyCommand = 0;

	override protected void OnEnable() {
		base.OnEnable();
		slider.value = ReleasePosition;
	}
	
	override protected void Update() {
		if (Master.Paused) return;
		
		base.Update();
	
		if (!isCurrentlyPressed && 
			slider.value != ReleasePosition &&
			Time.time > lastKeyCommand + 0.05f)
		{
			slider.value = Mathf.Lerp(slider.value, ReleasePosition, Time.deltaTime * ReturnVelocity);
			// Snaps within 0.01, because Lerp alone would only approach the target.
			if (Mathf.Abs(slider.value - ReleasePosition) < 0.01f) {
				slider.value = ReleasePosition;	
			}
		}
	}
	
	public void KeyCommand() {
		lastKeyCommand = Time.time;	
	}
}
