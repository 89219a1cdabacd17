/*
 * Blinks a widget while the landing gear moves in the watched direction: up when isForUp is set,
 * down otherwise. In every other gear state the widget stays hidden.
 */
using UnityEngine;

public class GUI_Gear_MovingLight : UpdateEveryBase {

	private UIWidget widget;
	
	public bool isForUp = false;
	public float blinkCicleTime = 0.5f;
	
	// Use this for initialization
	void Awake () {
		widget = GetComponent<UIWidget>();
	}
	
	override protected void UpdateEvery () {
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;

		bool set = false;
		
		if(aircraft.LandingGearState==eGearState.TOUP && isForUp) {
			set = true;
		}
		
		if(aircraft.LandingGearState==eGearState.TODOWN && !isForUp) {
			set = true;
		}
		
		// The widget is visible in the second half of each cycle; with 0.5 s, alpha is 1 when
		// Time.time % 0.5 exceeds 0.25.
		if(set && Time.time%blinkCicleTime > blinkCicleTime/2)
			widget.alpha = 1;
		else
			widget.alpha = 0;
		
		
		
		base.UpdateEvery();
	}
}
