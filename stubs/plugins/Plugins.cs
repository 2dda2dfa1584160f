// Stand-ins for the publisher's, analytics, billing and native plug-ins: they print (to stderr) or record what they are given; not the originals.
using System;
using System.Collections;
using System.IO;

namespace analytics
{
	public static class AnalyticsTracker
	{
		public static int pageViews_;

		public static void DispatchPageView()
		{
			pageViews_++;
			Console.Error.WriteLine("[analytics] page view " + pageViews_);
		}
	}
}

namespace native
{
	// The billing plug-in: nothing is ever bought here, so every item stays unpaid.
	public static class AppPlugin
	{
		public static string language_;
		public static bool started_;

		public static void Init(string language, bool print, string publicKey)
		{
			language_ = language;
			started_ = true;
			if(print) Console.Error.WriteLine("[billing] init " + language + " key " + publicKey.Length + " chars, unpaid");
		}

		public static void Finish()
		{
			started_ = false;
			Console.Error.WriteLine("[billing] finish");
		}
	}

	public static class Starter
	{
		public static bool globalScript_;

		public static void CreateGlobalScript()
		{
			globalScript_ = true;
			Console.Error.WriteLine("[starter] global script");
		}
	}

	public static class WebBoxPlugin
	{
		public static bool created_;
		public static bool visible_;
		public static string url_;
		public static int[] rect_ = new int[4];

		public static bool Create()
		{
			created_ = true;
			Console.Error.WriteLine("[webbox] create");
			return true;
		}

		public static void SetViewRect(int x, int y, int width, int height)
		{
			rect_ = new int[] { x, y, width, height };
		}

		public static void LoadUrl(string url)
		{
			url_ = url;
			Console.Error.WriteLine("[webbox] load " + url);
		}

		public static void SetVisible(bool visible)
		{
			visible_ = visible;
		}

		public static bool Visible()
		{
			return created_ && visible_;
		}

		public static void Dispose()
		{
			created_ = false;
			visible_ = false;
			Console.Error.WriteLine("[webbox] dispose");
		}
	}
}

namespace Assets.Scripts
{
	public static class ThirdPartyPlatform
	{
		public static string ChannelId = Environment.GetEnvironmentVariable("PROGRAM_CHANNEL") ?? "local";
	}
}

namespace bririlin.unity.io
{
	public static class TalkingDataGA
	{
		public static void DoCallAD(string id)
		{
			Console.Error.WriteLine("[talkingdata] ad " + id);
		}

		public static void DoSDKCallQuit()
		{
			Console.Error.WriteLine("[talkingdata] quit");
		}
	}

	// Reads the banned-word list shipped in StreamingAssets (banword.txt, one a line), if there is one.
	public class StreamingData
	{
		private static readonly StreamingData instance_ = new StreamingData();

		public string[] banWords_ = new string[0];

		public static StreamingData GetInstance()
		{
			return instance_;
		}

		public IEnumerator LoadBanWordData()
		{
			string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "banword.txt");
			yield return null;
			if(File.Exists(path)) banWords_ = File.ReadAllLines(path);
			Console.Error.WriteLine("[streaming] " + banWords_.Length + " ban words");
		}
	}
}
