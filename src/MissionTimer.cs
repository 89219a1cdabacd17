/*
 * Shows the remaining mission time as mm:ss while the level's timer is enabled, calling
 * MissionTimeOut and disabling itself once time runs out.
 */
using UnityEngine;

public class MissionTimer : UpdateEveryBase
{
	private float startTime;
	public UILabel timeLabel;
	public float missionTime = 4;
	
	
	void Start()
	{
		startTime = Time.time;	
	}

	protected override void UpdateEvery ()
	{
		base.UpdateEvery ();
		
		if(Level.ActiveLevel.timerEnabled)
			formatTime();
		
	}
	
	public int getResidualTime()
	{
		// Example: missionTime 4 after 1.5 s gives (int)0.5 = 0. Truncation toward zero delays the
		// timeout until the raw value reaches -1.
		return (int)(missionTime - (Time.time - startTime + 2));	
	}
	
	protected virtual void formatTime()
	{
		int totalSec = getResidualTime();
		
		if(totalSec < 0)
		{
			totalSec = 0;
			Level.ActiveLevel.MissionTimeOut();
			enabled = false;
		}
		
		int min = totalSec / 60;
		int sec = totalSec % 60;
		
		string newTextLabel = string.Format("{0:00}:{1:00}", min, sec);
		
		if(!newTextLabel.Equals(timeLabel.text))
		{
			timeLabel.text = newTextLabel;
			
			if(totalSec < 10)
			{
				timeLabel.audio.Play();
				timeLabel.color = Color.red;
			}
		}
		
	}
	
	
}
