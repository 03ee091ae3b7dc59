// Stand-in for UnityEngine (Unity engine): Debug; the log goes to standard output as written.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogWarning(object message, Object context) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogError(object message, Object context) { Log(message); }
		public static void LogException(Exception exception) { Log(exception); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		/// <summary>
		/// Does nothing here, while Unity's Debug.Break pauses the editor.
		/// </summary>
		public static void Break() { }
	}
}
