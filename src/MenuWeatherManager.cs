/*
 * The weather box of the briefing and of the results: the icon and the description of the
 * condition the level is flown in, with its wind.
 */
using UnityEngine;

public class MenuWeatherManager : MonoBehaviour
{
	public UISprite SprMeteo;
	public UILabelWriter LblMeteo;

	public void initFromMission(MissionSummary mission, bool animated)
	{
		initFromCondition(mission.weatherCondition, animated);
	}

	public void initFromChallenger(ChallengerBase challenger, bool animated)
	{
		initFromCondition(challenger.weatherCondition, animated);
	}

	public void initFromFastLand(FastLand fastLand, bool animated)
	{
		initFromCondition(fastLand.weatherCondition, animated);
	}

	private void initFromCondition(ChallengerWeatherCondition condition, bool animated)
	{
		SprMeteo.spriteName = condition.getMeteoIcon();
		LblMeteo.setText(condition.getMeteoDescription() + "\n\n" + string.Format(Localization.Get("meteo_wind"), condition.Wind), animated);
	}
}
