using UnityEngine;

/// <summary>
/// Toggle between mission-target and custom-target navigation. It highlights the selected mode's
/// label, enables only that mode's distance component and blanks the other distance text.
/// RefreshLabels runs on enable and after every switch, so the display follows NavigationManager's
/// selection.
/// </summary>
public class GUI_NavigationManager_Switch : MonoBehaviour {
	public Color colorOn, colorOff;

	public UILabel missionTargetLabel;
	public GUI_Target_Distance_Mission_Label missionTargetDistanceLabel;
	
	public UILabel customTargetLabel;
	public GUI_Target_Distance_Custom_Label customTargetDistanceLabel;
	
	void OnEnable(){
		this.RefreshLabels();
	}

	public void OnSwitch (){
		// The NavigationManager selection is switched before refreshing, so RefreshLabels reads
		// the new mode.
		NavigationManager.SwitchMissionCustom();
		this.RefreshLabels();
	}
	
	private void RefreshLabels(){
		if(NavigationManager.MissionTargetSelected){
			missionTargetLabel.color = colorOn;
			customTargetLabel.color = colorOff;
			
			missionTargetDistanceLabel.enabled = true;
			customTargetDistanceLabel.enabled = false;
			
			// The inactive distance is reset to a placeholder so its last value does not stay on
			// screen.
			customTargetDistanceLabel.GetComponent<UILabel>().text = " - - -";
		}else {
			customTargetLabel.color = colorOn;
			missionTargetLabel.color = colorOff;
			
			customTargetDistanceLabel.enabled = true;
			missionTargetDistanceLabel.enabled = false;
			
			// Same placeholder for the mission distance when the custom target is active.
			missionTargetDistanceLabel.GetComponent<UILabel>().text = " - - -";
		}
	}
}
