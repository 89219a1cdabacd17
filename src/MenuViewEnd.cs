/*
 * Shows the failure screen after a flight: InitView picks either the fast-land result panel or the
 * mission/challenge box with its localized title and typed debriefing, then requests a banner and,
 * two seconds later, an interstitial. Home and Restart reset time scale before loading a scene.
 */
using UnityEngine;

public class MenuViewEnd : MenuView {

	public UILabel title;
	public UILabelWriter debrifing;
	public UILabel resultTitle;
	public GameObject MissionChallengResultBox;
	public FastLandResultManager fastLandResultManager;
	
	public override void InitView() {
		base.InitView();
		Time.timeScale = 1;
		title.text = Master.currentPlayBox.Title;
		
		// Fast-land runs use their own result manager, and the mission box and debriefing text are
		// skipped.
		if (Master.currentPlayBox.isFastLand)
		{
			resultTitle.text = Localization.Get("fastland_result_fail_title");
			fastLandResultManager.gameObject.SetActive(true);
			MissionChallengResultBox.SetActive(false);
			fastLandResultManager.InitForFailLanding();
		}
		else
		{
			fastLandResultManager.gameObject.SetActive(false);
			MissionChallengResultBox.SetActive(true);
			
			if (Master.currentPlayBox.isChallenge)
			{
				resultTitle.text = Localization.Get("challenge_result_fail_title");
			}
			else
			{
				resultTitle.text = Localization.Get("mission_result_fail");
			}
		
			debrifing.setText(Level.ActiveLevel.EndMessage, true);
		}
		
		iAD.LoadBannerIfNeeded();
		// Invoke calls the method by name, so renaming LoadIntertitial would silently break this
		// delayed call.
		Invoke("LoadIntertitial", 2);		
	} 
	
	void LoadIntertitial()
	{
		iAD.LoadInterstitialIfNeeded();
	}
	
	public void Home() {
		Time.timeScale = 1;
		MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
	}
	
	public void Restart() {
		// Input calibration is reset before the same scene is reloaded.
		InputManager.ActiveInputManager.SetCalibration();
		Time.timeScale = 1;
		MenuMaster.PlaySceneLevel(Application.loadedLevelName);
	}
	
	public void Replay() {
		MenuMaster.instance.LoadView("Replay");
	}
}
