/*
 * Between-levels view: InitView shows the start panel for the next play box according to its kind
 * (mission, challenge or fast land). StartNextLevel makes that box current and reloads this scene.
 * The fast-land damage level is chosen with toggles and saved for later runs.
 */
using UnityEngine;

public class MenuViewNext : MenuView {

	public StartPanelManager startPanelManager;
	
	public Transform FastLandSelectionGroup;
	public Transform startButton;
	public Transform backButton;
	
	public override void InitView() {
		base.InitView();
		Time.timeScale = 1;
		
		Debug.Log("Master.currentPlayBox.nextPlayBox"+Master.currentPlayBox.nextPlayBox);
		if (Master.currentPlayBox.nextPlayBox.isMission)
		{
			startPanelManager.initFromMission(Master.currentPlayBox.nextPlayBox.levelTitle, Master.currentPlayBox.nextPlayBox.mission, true);
		}
		else if (Master.currentPlayBox.nextPlayBox.isChallenge)
		{
			startPanelManager.initFromChallenger(Master.currentPlayBox.nextPlayBox.levelTitle, Master.currentPlayBox.nextPlayBox.challenge, true);
		}
		else if (Master.currentPlayBox.nextPlayBox.isFastLand)
		{
			int selectedFastLandIndex = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
			// Restores the saved choice by turning on the toggle at that child index.
			FastLandSelectionGroup.GetChild(selectedFastLandIndex).GetComponent<UIToggle>().value = true;
			
			startPanelManager.initFromFastLand(Master.currentPlayBox.nextPlayBox.fastland, true);
		}
	} 
	
	public void StartNextLevel()
	{
		Time.timeScale = 1;
		Master.currentPlayBox = Master.currentPlayBox.nextPlayBox;
		MenuMaster.PlaySceneLevel(Application.loadedLevelName);
	}
	
	public void Home() {
		Time.timeScale = 1;
		MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
	}
	
	public void FastLandLevelChangeLevel() {
		// Calls for a toggle turning off are ignored, so only the newly selected one is stored.
		if (!UIToggle.current.value) return ;
		// The level digit is the sixth character of the toggle's name; for example, a name with
		// '2' there gives 2.
		int levelIndex = int.Parse(UIToggle.current.gameObject.name.Substring(5,1));
		PlayerPrefs.SetInt("fastland_selectedlevel", levelIndex);
		
		Debug.Log("Selected:"+levelIndex);
		Master.currentPlayBox.nextPlayBox.fastland.DamageLevel = levelIndex;
	}
}
