/*
 * Drives a gauge from the parent's engine_tutorial animation instead of an engine, always visible
 * and gradient-coloured.
 */
using UnityEngine;

public class GUI_Engine_Start_Tutorial : GUI_Engine_Display
{
	
	public float startTime = 2f;
	public float Duration = 2f;
	public float limit = 0.6f;
	
	public override float getTargetValue()
	{
		if(transform.parent.animation["engine_tutorial"])
		{
			// Time wraps at the clip length; the value ramps from 0 at startTime to limit over
			// Duration, e.g. at 3 s with defaults it is 0.5*0.6 = 0.3.
			float time = transform.parent.animation["engine_tutorial"].time%transform.parent.animation["engine_tutorial"].length;
			
			return Mathf.Clamp01( (time - startTime)/Duration )*limit;
		}
		
		return 0;
	}
	
	protected override void setGraphics()
	{
		sprite.color = gradient.Evaluate (currentAmount);
		sprite.fillAmount = GUI_Engine_Display.baseFiller + GUI_Engine_Display.totalFiller*currentAmount;
		transform.localEulerAngles = Vector3.forward*(GUI_Engine_Display.baseRotation + GUI_Engine_Display.totalRotation*currentAmount);
	}
}
