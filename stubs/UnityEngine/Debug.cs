// Stands in for the Unity engine (UnityEngine.Debug, ILogger, LogType): log lines to the console
// (warnings and errors to standard error), unless Debug.unityLogger.logEnabled is switched off.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public interface ILogger
	{
		/// <summary>
		/// Unity's ILogger also carries filterLogType, logHandler and the Log, LogWarning, LogError
		/// and LogException methods; this stub keeps only the on/off switch.
		/// </summary>
		bool logEnabled { get; set; }
	}

	public class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		static readonly Logger s_Logger = new Logger();
		public static ILogger unityLogger { get { return s_Logger; } }

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Player.RaiseLog(text, stackTrace ?? "", type);
			if (!s_Logger.logEnabled) return;
			switch (type)
			{
				case LogType.Log: Console.Out.WriteLine(text); break;
				case LogType.Warning: Console.Error.WriteLine("Warning: " + text); break;
				default: Console.Error.WriteLine(type + ": " + text + (string.IsNullOrEmpty(stackTrace) ? "" : Environment.NewLine + stackTrace)); break;
			}
		}

		public static void Log(object message) { Write(LogType.Log, message, null); }
		/// <summary>
		/// The context argument is ignored in this stub, and in every overload below that takes
		/// one; in the Unity editor it names the object the console entry points at.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
		public static void LogException(Exception exception) { LogException(exception, null); }
		public static void LogException(Exception exception, Object context)
		{
			Write(LogType.Exception, exception == null ? null : exception.GetType().FullName + ": " + exception.Message, exception == null ? null : exception.StackTrace);
		}
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }
	}
}
