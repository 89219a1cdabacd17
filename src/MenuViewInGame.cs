/*
 * In-game overlay: toggles pause, tells a short tap on the view button from a hold, and maps Tab
 * and Return to view change and pause while keyboard input is active.
 */
using UnityEngine;

public class MenuViewInGame : MenuView {
	
	public SingleControlManager BtnView;
	public GameObject SkipButton;
	
	float pressTime;


	public MapInGame mapInGame;
	
	public override void InitView() {
		base.InitView();
	}
	
	public  void Pause() {
		if (!Master.Paused) {
			InputManager.ActiveInputManager.SetPaused();
		} else {
			InputManager.ActiveInputManager.SetResumed();
		}
	}
	
	public  void OnViewPress(bool pressed) {
		if (pressed) {
			pressTime = Time.realtimeSinceStartup;
		} else {
			
			// A release within 0.3 s of the press counts as a tap and changes view. After a hold,
			// Update has already set pressTime to 0, so this test fails.
			if (Time.realtimeSinceStartup - pressTime < 0.3f)
				InputManager.ActiveInputManager.SetViewChanged();
			
			pressTime = 0;
		}
	}
	
	void Update() {
		// pressTime above 0 means the button is still held; past 0.3 s, the base view is set once
		// and the flag is cleared.
		if (pressTime > 0 && Time.realtimeSinceStartup - pressTime > 0.3f) {
			pressTime = 0;
			InputManager.ActiveInputManager.SetViewBase();
		}
		
		if (!Master.Paused && Master.InputKeyboard) {
			if (Input.GetKeyDown(KeyCode.Tab) && BtnView.gameObject.activeSelf)
				InputManager.ActiveInputManager.SetViewChanged();
			
			if (Input.GetKeyUp(KeyCode.Return))
				InputManager.ActiveInputManager.SetPaused();
		}
	}
	
	public new void CrossFadeEnd() {
		
	}
		
	public void MapSelectionChanged(MapPin pin)
	{
		mapInGame.MapSelectionChanged(pin);
	}
	
	public void Skip()
	{
		// Setting the level's end timer to 0 skips the wait, and the skip button is hidden.
		Level.ActiveLevel.endtimeLeft = 0;
		SkipButton.SetActive(false);
	}
}
