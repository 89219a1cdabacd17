using System;
using System.Linq;

/*
 * Il livello scelto da giocare: una missione o una sfida della campagna, un FastLand o un volo del
 * Flight Simulator. Dice quale prefab di Resources/Levels istanziare e, dopo una vittoria, quale
 * livello segue nella campagna (missioni nella tab 0, sfide a gruppi di 6 nelle tab successive).
 */
public class PlayBox
{
	public enum PlayBoxType
	{
		Mission,
		Challenge,
		FastLand,
		FlightSimulator
	}

	public PlayBoxType playBoxType;
	public int level;

	public MissionSummary mission;
	public ChallengerBase challenge;
	public FastLand fastland;
	public FlightSimulator flightSimulator;

	public PlayBox nextPlayBox;
	public bool hasNextLevel;
	public bool goToMenu;
	public string nextScenarioID;
	public int nextTabIndex;
	public int nextButtonIndex;

	private PlayBox(PlayBoxType _playBoxType, int _level)
	{
		playBoxType = _playBoxType;
		level = _level;
	}

	public static PlayBox GetMission(int scenarioIndex, int missionIndex)
	{
		PlayBox box = new PlayBox(PlayBoxType.Mission, scenarioIndex);
		box.mission = MissionSummary.getMission(scenarioIndex, missionIndex);
		return box;
	}

	public static PlayBox GetChallenger(int scenarioIndex, int challengerIndex)
	{
		PlayBox box = new PlayBox(PlayBoxType.Challenge, scenarioIndex);
		box.challenge = ChallengerBase.getChallenger(scenarioIndex, challengerIndex);
		return box;
	}

	public static PlayBox GetFastLand(int damageLevel)
	{
		PlayBox box = new PlayBox(PlayBoxType.FastLand, 0);
		box.fastland = FastLand.GetRandomFastLand(damageLevel);
		return box;
	}

	public static PlayBox GetFlightSimulator(FlightSimulator.FlightSimulatorType type, bool reverse)
	{
		PlayBox box = new PlayBox(PlayBoxType.FlightSimulator, 0);
		box.flightSimulator = FlightSimulator.GetFlightSimulator(type, reverse);
		return box;
	}

	public bool isMission { get { return playBoxType == PlayBoxType.Mission; } }
	public bool isChallenge { get { return playBoxType == PlayBoxType.Challenge; } }
	public bool isFastLand { get { return playBoxType == PlayBoxType.FastLand; } }
	public bool isFlightSimulator { get { return playBoxType == PlayBoxType.FlightSimulator; } }

	// indice della missione o della sfida nel suo scenario
	private int index
	{
		get { return isMission ? mission.missionIndex : challenge.index; }
	}

	private CampaignInformation campaign
	{
		get { return ProductScenarioInformations.getCampaignInformations().First(c => c.scenarioIndex == level); }
	}

	public string SelectedLevelName
	{
		get
		{
			switch (playBoxType)
			{
				case PlayBoxType.Mission:
					return "EL_Mission" + mission.missionId;
				case PlayBoxType.Challenge:
					return "Level_StandardChallenger";
				case PlayBoxType.FastLand:
					return "Level_FastLand";
				default:
					return "Level_FlightSimulator";
			}
		}
	}

	public string levelTitle
	{
		get
		{
			if (isFastLand)
				return Localization.Get("FASTLAND");
			if (isFlightSimulator)
				return ProductScenarioInformations.getProductInformations()[ProductScenarioInformations.FLIGHT_SIMULATOR].title;
			return campaign.scenarioTitle;
		}
	}

	public string Title
	{
		get
		{
			if (isMission)
				return mission.missionDescription;
			if (isChallenge)
				return Localization.Get("CHALLENGER_TITLE_" + challenge.challengerType);
			return levelTitle;
		}
	}

	public string TitleAndNumber
	{
		get
		{
			if (isMission || isChallenge)
				return string.Format("{0} {1}", Title, index + 1);
			return Title;
		}
	}

	/// <summary>
	/// Prepara il livello successivo: un altro FastLand, oppure la missione o sfida che segue nella
	/// campagna. Se questa e' in un'altra tab o in un altro scenario si passa dal menu (goToMenu),
	/// che la avvia se non e' bloccata.
	/// </summary>
	public void loadDataForNextPlay()
	{
		nextPlayBox = null;
		hasNextLevel = false;
		goToMenu = false;

		if (isFastLand)
		{
			nextPlayBox = GetFastLand(fastland.DamageLevel);
			hasNextLevel = true;
			return;
		}
		if (!isMission && !isChallenge)
			return;

		CampaignInformation[] campaigns = ProductScenarioInformations.getCampaignInformations();
		int campaignIndex = Array.FindIndex(campaigns, c => c.scenarioIndex == level);
		CampaignInformation next = campaigns[campaignIndex];
		int currentTab = isMission ? 0 : index / 6 + next.challengerStartTab;

		bool nextIsMission = isMission;
		int nextIndex = index + 1;
		if (isMission && nextIndex >= MissionSummary.getMissions(level).Count)
		{
			nextIsMission = false;
			nextIndex = 0;
		}
		else if (isChallenge && nextIndex > next.lastChallengeIndex)
		{
			if (campaignIndex + 1 >= campaigns.Length)
				return;
			next = campaigns[campaignIndex + 1];
			nextIsMission = next.hasMission;
			nextIndex = 0;
		}

		nextScenarioID = next.scenarioID;
		nextTabIndex = nextIsMission ? 0 : nextIndex / 6 + next.challengerStartTab;
		nextButtonIndex = nextIndex % 6;
		nextPlayBox = nextIsMission ? GetMission(next.scenarioIndex, nextIndex) : GetChallenger(next.scenarioIndex, nextIndex);
		goToMenu = next.scenarioIndex != level || nextTabIndex != currentTab;
		hasNextLevel = true;
	}
}
