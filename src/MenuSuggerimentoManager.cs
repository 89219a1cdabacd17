/*
 * The hint box of a mission's briefing: the mission's title and the hint written for it under the
 * localization key mission{SSMM}_hint (none is shown when the language has no such key).
 */
using UnityEngine;

public class MenuSuggerimentoManager : MonoBehaviour
{
	public UILabelWriter LblTitle;
	public UILabelWriter LblSuggerimento;

	public void initFromSuggerimento(int scenario, int mission, bool animated)
	{
		MissionSummary summary = MissionSummary.getMission(scenario, mission);
		string key = string.Format("mission{0}_hint", summary.missionId);
		string suggerimento = Localization.Get(key);

		LblTitle.setText(summary.missionDescription, animated);
		LblSuggerimento.setText(suggerimento.Equals(key) ? string.Empty : suggerimento, animated);
	}
}
