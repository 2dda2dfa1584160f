using System;
using System.IO;
using bririlin.unity.ui;
using bririlin.unity.form;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
	// Runs the game as the Player does: main.Main created once, frames stepped, keys pressed through the Canvas.
	public static class Game
	{
		static main.Main app_;

		public static main.AppData Data { get { return main.AppData.GetInstance(); } }
		public static FormManager Forms { get { return FormManager.GetInstance(); } }
		public static FormBase Top { get { return Forms.GetTopForm(); } }
		public static bool Ended { get { return app_.IsTerminated(); } }

		static string NewSaveFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			UnityEngine.Application.persistentDataPath = dir;
			return dir;
		}

		// A registration made in the past leaves its count in the system save: written here through AppData.
		public static void WriteRegisteredSystemSave()
		{
			Data.InitSystemSaveData();
			Data.sysSave_.ints[5] = 30;
			Data.SaveSystem();
		}

		public static void Frames(int n)
		{
			for(int i = 0; i < n; i++) app_.DoFrame();
		}

		public static void Press(int mask, int frames = 2)
		{
			Canvas.GetInstance().PressKey(mask);
			Frames(frames);
		}

		public static bool FramesUntil(Func<bool> done, int max = 3000)
		{
			for(int i = 0; i < max && !done(); i++)
			{
				app_.DoFrame();
				System.Threading.Thread.Sleep(1);
			}
			return done();
		}

		// Boots from a fresh save folder to the title (registered) or to the registration's end (not registered).
		public static void Boot(bool registered = true)
		{
			NewSaveFolder();
			bririlin.common.cfg.Config.PRINT = System.Environment.GetEnvironmentVariable("PROGRAM_PRINT") != null;
			bool first = app_ == null;
			if(first) app_ = new main.Main();
			if(registered) WriteRegisteredSystemSave();
			app_.DoCreate();
			if(!registered) return;
			Assert.True(FramesUntil(() => Top is form.TitleForm), "boot did not reach the title: " + Top);
			Frames(3);
		}

		public static void NewGame()
		{
			Boot();
			Press(1 << 20);
			Assert.IsType<form.SubForm>(Top);
			Press(1 << 19);
			Press(1 << 20);
			Press(1 << 16);
			Press(1 << 20);
			Assert.True(FramesUntil(() => Top is form.GameForm), "new game did not reach GameForm: " + Top);
			// the opening events (a lunch, the hidden area shown at noon) are read through
			Assert.True(PlayUntil(() => Data.CheckAlreadyEvent(57) && Top is form.GameForm && ((form.GameForm)Top).state_ == 0, 400));
		}

		// Plays on as a player who reads what events open (talks, news, found screens) through with SELECT.
		public static bool PlayUntil(Func<bool> done, int max = 3000)
		{
			return FramesUntil(() => { if(done()) return true; if(!(Top is form.GameForm)) Press(1 << 20); return done(); }, max);
		}

		// Reads the talks on top through (what an event says).
		public static void ReadTalks()
		{
			Assert.True(FramesUntil(() => { bool talk = Top is form.SubForm && ((form.SubForm)Top).type_ == form.SubForm.TYPE_TALK; if(talk) Press(1 << 20); return !talk; }, 300));
		}

		public static bool ToMap(int max = 300)
		{
			return PlayUntil(() => Top is form.GameForm, max);
		}

		public static string Screen()
		{
			return Graphics.ScreenText();
		}
	}
}
