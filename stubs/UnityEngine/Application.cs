// Stand-in for Unity's Application, Screen, SystemInfo and Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static readonly List<string> levels = new List<string>();
		static string pendingLevel;

		public static Action<string> LevelLoadRequested;
		public static event LogCallback logMessageReceived;
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }
		public static string LastOpenedURL { get; private set; }
		public static bool isPlaying { get { return true; } }

		public static NetworkReachability internetReachability
		{
			// Reachability follows only whether the GAME_SERVER_URL environment variable is set,
			// not any real network state as in Unity.
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			LevelLoadRequested?.Invoke(name);
		}

		internal static void ProcessLevelLoad()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in EngineLoop.gameObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad && go.IsInScene) EngineLoop.DestroyGameObject(go);
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			// The index is the order in which names were first loaded, not the build index Unity
			// reports.
			loadedLevel = levels.IndexOf(name);
			Time.LevelLoaded();
			EngineLoop.SendToAll("OnLevelWasLoaded", loadedLevel);
		}

		public static void OpenURL(string url)
		{
			// The URL is recorded and logged, never opened as Unity would.
			LastOpenedURL = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			// Only logs; unlike Unity, the program keeps running.
			Debug.Log("Application.Quit");
		}

		internal static void Log(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

		internal static void Reset()
		{
			levels.Clear();
			pendingLevel = null;
			loadedLevelName = "";
			loadedLevel = 0;
			LastOpenedURL = null;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }

		internal static void Reset()
		{
			width = 1024; height = 768;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return RuntimeInformation.OSDescription; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static bool supportsShadows { get { return true; } }

		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}
}
