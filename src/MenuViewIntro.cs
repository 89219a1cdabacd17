/*
 * Intro screen: creates Master, applies quality and sleep settings, fades the panel while the
 * intro audio plays, then loads the main menu.
 */
using UnityEngine;

public class MenuViewIntro : MenuView
{
	protected float al = 3.5f;

	public override void InitView()
	{
		new Master();
		
		base.InitView();
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		QualitySet.Init(false);
	}
	
	void Update()
	{
		if (!audio.isPlaying)
		{
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			Application.LoadLevel(Master.MainMenuLevelName);
		}
		else
		{
			// al starts at 3.5, so the alpha given to the panel drops below 1 only after 2.5 s.
			al-=Time.deltaTime;
			GetComponent<UIPanel>().alpha = al;
		}
	}
}
