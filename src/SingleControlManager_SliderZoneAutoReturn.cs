/*
 * Splits the slider into a secondary zone below ReleasePosition and a primary zone above it, and
 * eases it back up to ReleasePosition after release below it. While pressed under LinkedPosition
 * with the aircraft state ATERRA, it copies its value to each linked slider and marks them linked,
 * which stops their own return. The link ends on release or when the value reaches
 * ReleasePosition.
 */
using System;
using UnityEngine;

public class SingleControlManager_SliderZoneAutoReturn : SingleControlManager_Slider {
	
	public float ReleasePosition = 0.2f;
	public float LinkedPosition = 0.025f;
	public float ReturnVelocity = 10f;
	
	protected bool linked = false;
	protected bool haveLinked = false;
	
	public SingleControlManager_SliderZoneAutoReturn[] linkedSlider;
	
	public float lastKeyCommand = 0;
	
	public void KeyCommand() {
		lastKeyCommand = Time.time;	
	}

	protected override void Update(){
		base.Update();
		
		if (isCurrentlyPressed &&
		    (slider.value < LinkedPosition || haveLinked))
		{
			if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA) {
				Array.ForEach(linkedSlider, (x) => {x.slider.value = slider.value; x.linked = true;});
			} 
			
			// haveLinked is set even when the aircraft state is not ATERRA and no slider was
			// copied.
			haveLinked = true;
		}
		
		if ((!isCurrentlyPressed || slider.value >= ReleasePosition) && haveLinked){
			Array.ForEach(linkedSlider, (x) => {x.linked = false;});
			haveLinked = false;
		}

		if (!isCurrentlyPressed &&
			slider.value < ReleasePosition &&
			!linked &&
			Time.time > lastKeyCommand + 0.05f)
		{
			// Snaps when within 0.005 of ReleasePosition instead of easing further.
			if (ReleasePosition - slider.value < 0.005f) {
				slider.value = ReleasePosition;
			} else {
				slider.value = Mathf.Lerp(slider.value, ReleasePosition, Time.deltaTime * ReturnVelocity);
			}
		}
	}
	
	public float PrimaryZoneValue {
		get {
			if (slider == null) slider = GetComponent<UISlider>();
			// With ReleasePosition 0.2, a value of 0.6 gives 0.5, and any value at or below 0.2
			// gives 0.
			return Mathf.Clamp01((slider.value - ReleasePosition) / (1 - ReleasePosition));
		}	
		set {
			if (slider == null) slider = GetComponent<UISlider>();
			// This is the inverse of the getter, e.g. 0.5 becomes 0.6 with ReleasePosition 0.2.
			slider.value = Mathf.Clamp01(value * (1 - ReleasePosition) + ReleasePosition); 
		}
	}
	
	public float SecondaryZoneValue {
		get {
			// With ReleasePosition 0.2, a value of 0.05 gives 0.75, and any value at or above 0.2
			// gives 0.
			return 1 - Mathf.Clamp01(slider.value / ReleasePosition);
		}
	}
	
	public void CopyState(SingleControlManager_SliderZoneAutoReturn par) {
		slider.value = par.slider.value;	
	}
}
