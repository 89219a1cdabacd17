// Stand-in for Unity's Time: engine time driven by EngineLoop, not the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		static double m_Time, m_FixedTime, m_Realtime, m_LevelLoad;
		static float m_DeltaTime, m_UnscaledDelta;
		static bool inFixed;
		static float m_TimeScale = 1f;

		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;

		internal static double timeD { get { return inFixed ? m_FixedTime : m_Time; } }

		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : m_DeltaTime; } }
		public static float unscaledDeltaTime { get { return m_UnscaledDelta; } }
		/// <summary>
		/// Advances only at frame starts, so it stays the same throughout a frame, whereas Unity
		/// reads the real clock on each call.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)m_Realtime; } }
		public static float timeSinceLevelLoad { get { return (float)(timeD - m_LevelLoad); } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return m_TimeScale; }
			set { m_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame(float unscaled)
		{
			frameCount++;
			m_UnscaledDelta = unscaled;
			m_Realtime += unscaled;
			m_DeltaTime = Mathf.Min(unscaled, maximumDeltaTime) * m_TimeScale;
			m_Time += m_DeltaTime;
		}

		internal static bool NextFixedStep()
		{
			if (m_FixedTime + fixedDeltaTime > m_Time + 1E-06 || fixedDeltaTime <= 0f) return false;
			m_FixedTime += fixedDeltaTime;
			return inFixed = true;
		}

		internal static void EndFixedStep() { inFixed = false; }
		internal static void LevelLoaded() { m_LevelLoad = m_Time; }

		internal static void Reset()
		{
			m_Time = m_FixedTime = m_Realtime = m_LevelLoad = 0;
			m_DeltaTime = m_UnscaledDelta = 0f;
			m_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
			inFixed = false;
			frameCount = 0;
		}
	}
}
