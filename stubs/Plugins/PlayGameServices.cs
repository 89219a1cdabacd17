// Stands in for the Prime31 Play Game Services plug-in: no user ever signs in, so nothing is shown or sent.
using UnityEngine;

public static class PlayGameServices
{
	public static void authenticate()
	{
		Debug.Log("PlayGameServices: sign-in unavailable");
	}

	public static bool isSignedIn()
	{
		return false;
	}

	public static void showAchievements()
	{
		Debug.Log("PlayGameServices: achievements need a signed-in user");
	}

	public static void showLeaderboards()
	{
		Debug.Log("PlayGameServices: leaderboards need a signed-in user");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Debug.Log(string.Format("PlayGameServices: score {0} for {1} not sent, no signed-in user", score, leaderboardId));
	}
}
