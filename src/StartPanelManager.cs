/*
 * Fills the start panel from one of three sources: a challenger, a mission or a fast landing. Each
 * init call points the map at the source's airport, shows the matching one of three info boxes and
 * passes the source to the weather manager. It then reveals the buttons either instantly or with a
 * fade. instance is set in Awake, so the last panel awakened is the one other code reaches.
 */
using UnityEngine;
using System.Collections;

public class StartPanelManager : MonoBehaviour 
{
	public UIWidget					buttons;
	public MenuMapManager			menuMapManager;
	public MenuSuggerimentoManager	menuSuggerimentoManager;
	public MenuWeatherManager		menuWeatherManager;
	
	public GameObject 		challengerInfoBox;
	public GameObject 		suggerimentoInfoBox;
	public GameObject 		fastLandSettingBox;
	
	public ChallengerResultManager	challengerResultManager;
	
	public UILabelWriter    challengerTitle;
    public UILabelWriter    challengerText;
	
	public static StartPanelManager instance;
	
	public float buttonAnimationTime = 0.5f;
	
	void Awake()
	{
		instance = this;
	}
	
	
	public void initFromChallenger(string scenario, ChallengerBase challenger, bool animated)
	{		
		// Passes the scenario and the challenger's airport; the fast landing path passes null as
		// the scenario.
		menuMapManager.initFromAirport(scenario, challenger.airport, animated);
		
		challengerInfoBox.SetActive(true);
		suggerimentoInfoBox.SetActive(false);
		fastLandSettingBox.SetActive(false);
		
		// Localization keys are built from the challenger type appended to a fixed prefix.
		challengerText.setText(Localization.Get("CHALLENGER_DESCR_"+challenger.challengerType), animated);
        challengerTitle.setText(Localization.Get("CHALLENGER_TITLE_"+challenger.challengerType), animated);
		
		challengerResultManager.initFromChallenger(challenger, animated);
		
		menuWeatherManager.initFromChallenger(challenger, animated);
		
		// Without animation the buttons appear at once; otherwise they start hidden and ShowButton
		// fades them in.
		if(!animated)
			buttons.alpha = 1f;
		else
		{	
			buttons.alpha = 0f;
			StartCoroutine(ShowButton());
		}
	}
	
	public void initFromMission(string scenario, MissionSummary mission, bool animated)
	{
		menuMapManager.initFromAirport(scenario, mission.airport, animated);
		
		challengerInfoBox.SetActive(false);
		suggerimentoInfoBox.SetActive(true);
		fastLandSettingBox.SetActive(false);
		
		menuSuggerimentoManager.initFromSuggerimento(mission.scenarioIndex, mission.missionIndex,  animated);
		
		menuWeatherManager.initFromMission(mission, animated);
		
		if(!animated)
			buttons.alpha = 1f;
		else
		{	
			buttons.alpha = 0f;
			StartCoroutine(ShowButton());
		}
	}
	
	public void initFromFastLand(FastLand fastLand, bool animated)
	{
		menuMapManager.initFromAirport(null, fastLand.airport, animated);
		
		challengerInfoBox.SetActive(false);
		suggerimentoInfoBox.SetActive(false);
		fastLandSettingBox.SetActive(true);
		
		menuWeatherManager.initFromFastLand(fastLand, animated);
		
		if(!animated)
			buttons.alpha = 1f;
		else
		{	
			buttons.alpha = 0f;
			StartCoroutine(ShowButton());
		}
	}
	
	IEnumerator ShowButton()
	{
		// Progress is measured in real time, so a slow frame rate does not stretch the fade.
		float time = Time.realtimeSinceStartup;
		float basePos = 0f;			
		
		while(basePos<1f)
		{
			// Fraction of buttonAnimationTime elapsed: with 0.5 s, alpha is 0.5 after 0.25 s. The
			// loop ends once it reaches 1, stepping about 30 times a second.
			basePos = Mathf.Clamp01((Time.realtimeSinceStartup-time) / buttonAnimationTime);
			
			buttons.alpha = basePos;
			
			yield return new WaitForSeconds(1f/30f);			
		}
		
		yield return null;
	}
}
