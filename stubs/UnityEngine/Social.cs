// Stand-in for Unity's Social API: no user is signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online = 0, OnlineAndAway = 1, OnlineAndBusy = 2, Offline = 3, Playing = 4 }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}

	sealed class LocalUser : ILocalUser
	{
		public string userName { get { return "Lerpz"; } }
		public string id { get { return "0"; } }
		public bool isFriend { get { return false; } }
		public UserState state { get { return UserState.Offline; } }
		public Texture2D image { get { return null; } }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }
		public bool authenticated { get { return false; } }
		public bool underage { get { return false; } }
		public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		public void LoadFriends(Action<bool> callback) { callback?.Invoke(false); }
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
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
		public static void ShowAchievementsUI() { Debug.Log("Social: no user signed in"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: no user signed in"); }
	}
}
