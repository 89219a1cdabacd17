// Stand-in for Unity's Application, Screen, SystemInfo and Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
	public enum iOSActivityIndicatorStyle { DontShow = -1, WhiteLarge = 0, White = 1, Gray = 2 }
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
		public static bool isLoadingLevel { get { return pendingLevel != null; } }
		public static string LastOpenedURL { get; private set; }
		public static bool QuitRequested { get; private set; }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		public static NetworkReachability internetReachability
		{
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

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }

		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			LevelLoadRequested?.Invoke(name);
		}

		public static void LoadLevel(int index) { LoadLevel(index < levels.Count ? levels[index] : index.ToString()); }

		internal static void ProcessLevelLoad()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in EngineLoop.gameObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad && go.IsInScene) EngineLoop.DestroyGameObject(go);
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
			Time.LevelLoaded();
			EngineLoop.SendToAll("OnLevelWasLoaded", loadedLevel);
		}

		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			QuitRequested = true;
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
			QuitRequested = false;
			targetFrameRate = -1;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static float dpi { get; set; } = 160f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }

		internal static void Reset()
		{
			width = 1024; height = 768; dpi = 160f;
			sleepTimeout = SleepTimeout.SystemSetting;
			orientation = ScreenOrientation.LandscapeLeft;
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
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static bool supportsShadows { get { return true; } }
		public static int graphicsMemorySize { get { return 512; } }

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
		static int style = -1;
		public static bool activityIndicatorShown { get; private set; }

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Handheld.style = (int)style; }
		public static void SetActivityIndicatorStyle(iOSActivityIndicatorStyle style) { Handheld.style = (int)style; }
		public static int GetActivityIndicatorStyle() { return style; }
		public static void StartActivityIndicator() { activityIndicatorShown = style != -1; }
		public static void StopActivityIndicator() { activityIndicatorShown = false; }
		public static void Vibrate() { }
		internal static void Reset() { style = -1; activityIndicatorShown = false; }
	}
}
