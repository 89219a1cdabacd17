/*
 * Prints the target orientation as a three-digit heading while ILS is available, e.g. 45.7
 * truncates to 045, and hides the label otherwise.
 */
using UnityEngine;

public class GUI_Compass_Target_Heading_Label : UpdateEveryBase {
	
	private UILabel label;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
	}
	
	protected override void UpdateEvery()
	{
		if(StateManager.ActiveStateManager.CurrentNavigationState.isILSAvailable)
		{
			if(label.alpha != 1f)
				label.alpha = 1f;
		
			int heading = (int)StateManager.ActiveStateManager.CurrentNavigationState.targetOrientation.y;
			
			label.text = heading.ToString("000");
		}
		else
		{
			if (label.alpha != 0f)
				label.alpha = 0F;
		}
	}
}
