// Stand-in for the few UnityEngine classes the game touches (Application, Debug, Event, QualitySettings); not Unity.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string persistentDataPath = Environment.GetEnvironmentVariable("PROGRAM_SAVE_DIR") ?? Path.GetFullPath("save");
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string identifier = "jp.co.bririlin." + AppDomain.CurrentDomain.FriendlyName.ToLowerInvariant();
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}
	}

	public class Event
	{
	}
}
