/// <summary>
/// Plain scenario data: title, ID, index, challenge positions and a mission flag.
/// </summary>
public struct CampaignInformation
{
	public string scenarioTitle;
	public string scenarioID;
	public int scenarioIndex;
	public int challengerStartTab;
	public int lastChallengeIndex;
	public bool hasMission;
}
