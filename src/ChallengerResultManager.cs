/*
 * Shows a challenge's medal targets, the user's record and a message, and turns each medal check
 * green or gray. initFromChallenger either sets the final state at once or starts animate. animate
 * counts the displayed record up or down to userRecord and recolours the checks at every step
 * through colorizeCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChallengerResultManager : MonoBehaviour
{
	public UILabelWriter goldLabel;
	public UILabelWriter silverLabel;
	public UILabelWriter bronzeLabel;

	public UILabelWriter currentRecordLabel;
	public UILabelWriter lastRecordLabel;

	public UIWidget goldCheck;
	public UIWidget silverCheck;
	public UIWidget BronzeCheck;

	public UILabelWriter message;

	ChallengerBase challenger;


	private float animationTime = 1.0f;
	private Color successCheckColor = Color.green;
	private Color failCheckColor = Color.gray;

	public void initFromChallenger(ChallengerBase _challenger, bool animated)
	{
		challenger = _challenger;

		goldLabel.setText(challenger.formatValue(challenger.targets.gold), animated);
		silverLabel.setText(challenger.formatValue(challenger.targets.silver), animated);
		bronzeLabel.setText(challenger.formatValue(challenger.targets.bronze), animated);
		if (lastRecordLabel != null)
		{
			// The last record is shown only when it exists (not -1) and differs from the current
			// record.
			if (challenger.targets.lastRecord != -1 && challenger.targets.lastRecord != challenger.targets.userRecord)
			{
				lastRecordLabel.gameObject.SetActive(true);
				lastRecordLabel.setText(
					string.Format("{0}", challenger.formatValue(challenger.targets.lastRecord))
					, animated);
			}
			else
			{
				lastRecordLabel.gameObject.SetActive(false);
			}
		}

		// A userRecord of -1 means no attempt yet: the message is empty and the animation is
		// skipped.
		if (challenger.targets.userRecord == -1)
		{
			message.setText(string.Empty, false);
		}
		else if (challenger.hasGold())
		{
			message.setText(Localization.Get("challenge_perfect"), animated);
		}
		else
		{
			message.setText(Localization.Get("challenge_retry"), animated);
		}


		if (!animated || challenger.targets.userRecord == -1)
		{
			// Stopping by name works because animate is started by name, so re-opening the panel
			// cancels a running count.
			StopCoroutine("animate");
			currentRecordLabel.setText(challenger.formatValue(challenger.targets.userRecord), false);
			colorizeCheck(challenger.targets.userRecord);
		}
		else
		{
			StartCoroutine("animate");
		}
	}


	public IEnumerator animate()
	{
		float time = Time.realtimeSinceStartup;

		// If gold is below silver, lower values rank better, so the count starts above bronze and
		// runs down through the thresholds. For example, bronze 60 starts the count at 63.
		// Otherwise it starts at 0.
		float sign = Mathf.Sign(challenger.targets.gold - challenger.targets.silver);
		float start = 0;
		if (sign < 0)
		{
			start = challenger.targets.bronze * 1.05f;
		}
		float basePos = 0;
		while (basePos < 1)
		{
			// Real time is used, so the one-second count also runs while Time.timeScale is zero.
			basePos = Mathf.Clamp01((Time.realtimeSinceStartup - time) / animationTime);

			float value = Mathf.Lerp(start, challenger.targets.userRecord, basePos);
			currentRecordLabel.setText(challenger.formatValue(value), false);
			colorizeCheck(value);
			yield return null;
		}


		yield return null;




	}

	/// <summary>
	/// A check is green only when compareValue returns more than zero for the value against that
	/// medal's target.
	/// </summary>
	public void colorizeCheck(float value)
	{

		BronzeCheck.color = challenger.compareValue(value, challenger.targets.bronze) > 0 ? successCheckColor : failCheckColor;


		silverCheck.color = challenger.compareValue(value, challenger.targets.silver) > 0 ? successCheckColor : failCheckColor;

		goldCheck.color = challenger.compareValue(value, challenger.targets.gold) > 0 ? successCheckColor : failCheckColor;


	}

}
