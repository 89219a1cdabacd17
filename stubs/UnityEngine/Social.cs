// Stand-in for Unity's Social API: no user is signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	sealed class LocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }
		/// <summary>
		/// Authentication always fails here, whereas Unity's platform implementation may sign a
		/// user in.
		/// </summary>
		public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
		public static void ShowAchievementsUI() { Debug.Log("Social: no user signed in"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: no user signed in"); }
	}
}
