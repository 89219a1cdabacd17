/*
 * Pause-menu map showing the navigator's world texture; Resume recalibrates input, starts the
 * mission, then resumes.
 */
using UnityEngine;

public class MenuViewMap : MenuView {

	public UITexture texture;
	
	public override void InitView()
	{
		base.InitView();
		// The world texture is assigned to both the material and the widget.
		texture.material.mainTexture = RNavigator.ActiveNavigator.World;
		texture.mainTexture = RNavigator.ActiveNavigator.World;
	}
	
	public void Back() {
		MenuMaster.instance.LoadView("Pause");
	}
	
	public new void Resume() {
		InputManager.ActiveInputManager.SetCalibration();
		Level.ActiveLevel.StartMission();
	
		InputManager.ActiveInputManager.SetResumed();
	}
}
