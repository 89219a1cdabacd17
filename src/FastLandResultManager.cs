/*
 * The FastLand result box: the points of the last ten landings in two columns (newest first, in
 * green), the best total, the points of this landing with its time bonus, and the new record mark.
 * A failed landing scores nothing.
 */
using UnityEngine;

public class FastLandResultManager : MonoBehaviour
{
	public UILabel LblReportCol1;
	public UILabel LblReportCol2;
	public UILabel LblBestPoint;

	public UILabelWriter LblLevelPoint;
	public UILabelWriter LblTimeBonus;
	public UILabelWriter LblTotalPoint;

	public GameObject NewRecord;

	public void InitForSuccessLanding()
	{
		FastLand fastLand = Master.currentPlayBox.fastland;
		ShowResult(fastLand, fastLand.levelPoint, fastLand.timeBonus);
	}

	public void InitForFailLanding()
	{
		ShowResult(Master.currentPlayBox.fastland, 0, 0);
	}

	private void ShowResult(FastLand fastLand, int levelPoint, int timeBonus)
	{
		FastLand.FastLandReportStrings report = fastLand.getLandsPointReports();
		LblReportCol1.text = report.col1;
		LblReportCol2.text = report.col2;
		LblBestPoint.text = FastLand.getFormattedBestPoint();

		LblLevelPoint.setText(fastLand.formatPoint(levelPoint), true);
		LblTimeBonus.setText(fastLand.formatPoint(timeBonus), true);
		LblTotalPoint.setText(fastLand.formatPoint(levelPoint + timeBonus), true);

		NewRecord.SetActive(fastLand.NewRecord);
	}
}
