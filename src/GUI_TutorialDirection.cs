/*
 * Fades a turn hint in and out from GUI_Compass_Target.EffectiveAngle, and only while the aircraft
 * state is INVOLO. With isRight set, it shows for angles from 180 up to 330; otherwise it shows
 * for angles between 30 and 180.
 */
using UnityEngine;

public class GUI_TutorialDirection : UpdateEveryBase {

	public bool isRight = false;
	Color targetColor;
	
	Color offColor = new Color(1,1,1,0);
	
	UISprite sprite;
	
	void Awake () {
		sprite = GetComponent<UISprite>();
	}
	
	override protected void UpdateEvery () {
	
		if(Level.ActiveLevel.ActiveAircraft.Stato!=eAereoState.INVOLO) {
			targetColor = offColor;
			
		} else if(isRight) {
			if(GUI_Compass_Target.EffectiveAngle < 330 && GUI_Compass_Target.EffectiveAngle>=180) {
				
				// Alpha stays full up to 300 and fades to 0 at 330; for example, 315 gives 0.5.
				float alpha = 1-Mathf.Clamp01((GUI_Compass_Target.EffectiveAngle-300)/30);
				
				targetColor = new Color(1,1,1,alpha);
			} else {
				targetColor = offColor;	
			}
		} else if (GUI_Compass_Target.EffectiveAngle > 30 && GUI_Compass_Target.EffectiveAngle <180) {
			
			// Alpha is 0 at 30 and rises to 1 at 60; for example, 45 gives 0.5.
			float alpha = 1-Mathf.Clamp01((60-GUI_Compass_Target.EffectiveAngle)/30);
				
			targetColor = new Color(1,1,1,alpha);
		} else {
			targetColor = offColor;
		}
		
		if(sprite.color.a!=targetColor.a) {
			sprite.color = targetColor;
		}
	}
}
