/*
 * Adds mission bookkeeping on top of Level_Replay. It captures the current mission summary in
 * Awake, stamps the start time in InitMission, and records a success or a try on the summary
 * before the base class shows the win or game-over summary. saveStat is a coroutine that posts
 * device, mission and play-time fields as a form to a stats endpoint and logs the reply.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Class for Level Missions
/// </summary>
public class Level_BaseMission : Level_Replay {
	public override void InitMission() {
		// Recorded before base.InitMission, so the play time in saveStat counts from mission
		// start.
		this.startTime = Time.time;
		base.InitMission();
	}

	private float startTime;
	protected MissionSummary mission;

	protected override void Awake() {
		mission = Master.currentPlayBox.mission;
		base.Awake();
	}

	public override void ShowWinSummary() {
		// Saved on the summary before the base summary screen is shown; a game over saves a try
		// instead.
		mission.SaveSuccess();
		base.ShowWinSummary();
	}
	
	public override void ShowGameOverSummary() {
		mission.SaveTry();
		
		base.ShowGameOverSummary();
	}
	
	
	private IEnumerator saveStat(bool success) {
		Debug.Log("Saving stat on stats.example");
        WWWForm form = new WWWForm();
        form.AddField("deviceType", SystemInfo.deviceType.ToString());
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        form.AddField("challengerId", "MSN" + mission.missionId);
        form.AddField("success", success ? "1" : "0");
        // value is always -1, written with five decimals using Master.SysCulture.
        form.AddField("value", string.Format(Master.SysCulture, "{0:0.00000}", -1));
        
        // Elapsed seconds truncated to an int: starting at 12.4 and posting at 95.9 gives 83.
        form.AddField("playTime", string.Format("{0:0}", (int)(Time.time - startTime)));
        
        
        WWW download = new WWW(@"http://www.stats.example/game/extremelanding_stat_store.php", form);
        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return download;

        if (!string.IsNullOrEmpty(download.error))
        {
            Debug.LogError("Error downloading: " + download.error);
        }
        else
        {
            // Only the exact body OK! counts as stored; any other body is logged as an error.
            if (download.text.Equals("OK!"))
            {
                Debug.Log("Statistiche registrate con successo su stats.example");
            }
            else
            {
                Debug.LogError(download.text);
            }
        }
	}
	
	
}
