// Stand-in for Unity's Debug: writes to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// context is ignored; Unity uses it to link the message to that object.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string stack = "";
			if (message is Exception e)
			{
				text = e.GetType().Name + ": " + e.Message;
				string[] lines = (e.StackTrace ?? "").Split('\n');
				stack = string.Join("\n", lines, 0, Math.Min(6, lines.Length));
			}
			if (type == LogType.Log) Console.Out.WriteLine(text);
			else Console.Error.WriteLine(type + ": " + text + (stack.Length > 0 ? "\n" + stack : ""));
			Application.Log(text, stack, type);
		}
	}
}
