// Stand-in for the Unity engine: Debug logging, written to standard error (standard output is the host's).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// A release build of the game.
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}
}
