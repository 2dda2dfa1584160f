// Stand-in for the Unity player: it does Unity's part for main.Main and no more.
// It creates the application, runs OnCreate, then frames paced at Application.targetFrameRate,
// takes a key (held one frame, then released one frame) or `wait N` from each line of standard input
// and prints the last frame's text.
using System;
using System.Diagnostics;
using System.Threading;
using bririlin.unity.ui;

public static class Player
{
	static readonly string[] KEYS = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "*", "#",
		"", "", "", "", "left", "up", "right", "down", "select", "soft1", "soft2" };

	static main.Main app_;
	static Stopwatch clock_ = Stopwatch.StartNew();
	static long next_;

	static void Frame()
	{
		int fps = UnityEngine.Application.targetFrameRate;
		if(fps > 0)
		{
			long wait = next_ - clock_.ElapsedMilliseconds;
			if(wait > 0) Thread.Sleep((int)wait);
			next_ = Math.Max(next_, clock_.ElapsedMilliseconds - 1000) + 1000 / fps;
		}
		app_.DoFrame();
	}

	public static int Main(string[] args)
	{
		app_ = new main.Main();
		app_.DoCreate();
		Frame();
		Console.WriteLine("---- start");
		Console.WriteLine(Graphics.ScreenText());
		string line;
		while(!app_.IsTerminated() && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if(line.Length == 0) continue;
			int n = 1;
			if(line.StartsWith("wait"))
			{
				n = line.Length > 4 ? int.Parse(line.Substring(4).Trim()) : 1;
			}
			else
			{
				int key = Array.IndexOf(KEYS, line);
				if(key < 0 || KEYS[key].Length == 0)
				{
					Console.WriteLine("unknown key: " + line);
					continue;
				}
				Canvas.GetInstance().PressKey(1 << key);
				n = 2;
			}
			for(int i = 0; i < n && !app_.IsTerminated(); i++) Frame();
			Console.WriteLine("---- " + line);
			Console.WriteLine(Graphics.ScreenText());
		}
		app_.DoDestroy();
		return 0;
	}
}
