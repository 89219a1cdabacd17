/*
 * A level button of the campaign page: the mission or challenge of playBox with its number, the
 * lock, and what was reached so far (the mission done, or the medals won in the challenge). A
 * click on an open button opens the level's briefing.
 */
using UnityEngine;

public class PlayBoxManager : MonoBehaviour
{
	public UILabel LblNumber;
	public GameObject Locked;
	public GameObject Completed;
	public GameObject[] Stars;

	[HideInInspector]
	public bool locked;
	[HideInInspector]
	public PlayBox playBox;

	public void BuildFromData()
	{
		LblNumber.text = string.Format("{0}", (playBox.isMission ? playBox.mission.missionIndex : playBox.challenge.index) + 1);
		Locked.SetActive(locked);
		Completed.SetActive(!locked && playBox.isMission && playBox.mission.success);
		for (int i = 0; i < Stars.Length; i++)
			Stars[i].SetActive(!locked && playBox.isChallenge && i < playBox.challenge.starsAcquired);
	}

	void OnClick()
	{
		if (locked)
			return;

		Master.currentPlayBox = playBox;
		Master.SelectedSceneName = "level1";
		Master.ActiveMenu = "Campaign";
		MenuMaster.instance.Loading.SetActive(true);
		MenuMaster.instance.Loading.SendMessage("FadeIn");
	}
}
