using System;
using System.Reflection;
using bririlin.common.cfg;
using Xunit;

namespace Program.Tests
{
	// Info, system and display screens: overall info, dictionary, bible, save, auto-save, config, manual, quit, dialogs,
	// talk/news/event, clear points, debug menu, trial limit.
	public class InfoTests
	{
		const int SELECT = 1 << 20, DOWN = 1 << 19, UP = 1 << 17, LEFT = 1 << 16, RIGHT = 1 << 18, SOFT1 = 1 << 21, SOFT2 = 1 << 22;

		static form.SubForm Sub { get { return Game.Top as form.SubForm; } }

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		// Moves the top menu's cursor to the entry with this menu id and selects it.
		static void Pick(int id)
		{
			for(int i = 0; i < 10 && Field<int[][]>(Sub, "menus_")[Field<int>(Sub, "select_")][0] != id; i++) Game.Press(DOWN, 2);
			Assert.Equal(id, Field<int[][]>(Sub, "menus_")[Field<int>(Sub, "select_")][0]);
			Game.Press(SELECT, 3);
		}

		// From GameForm: main menu (soft2), then the given menu ids.
		static void Menu(params int[] ids)
		{
			Assert.IsType<form.GameForm>(Game.Top);
			Game.Press(SOFT2, 3);
			Assert.Equal(form.SubForm.TYPE_MAIN_MENU, Sub.type_);
			foreach(int id in ids) Pick(id);
		}

		static void Start()
		{
			Game.NewGame();
			Game.Frames(60);
		}

		static void Back()
		{
			Game.Press(SOFT2, 3);
		}

		[Fact]
		public void OverallInfoOpensReportsSalesCropsCustomersAndLog()
		{
			Start();
			Menu(12, 13);
			Assert.Equal(form.SubForm.TYPE_ZENTAI_INFO, Sub.type_);
			Assert.Equal(2, Game.Forms.GetFormsNum());
			Assert.True(Game.Screen().Contains("農園の歩み"), Game.Screen());
			string[] expect = { "今月利益表", "商品名", "作物一覧", "お客一覧" };
			int[] types = { form.SubForm.TYPE_REPORT, 71, form.SubForm.TYPE_CROP_LIST, 40 };
			for(int i = 0; i < 4; i++)
			{
				Game.Press(SELECT, 3);
				Assert.Equal(types[i], Sub.type_);
				Assert.Contains(expect[i], Game.Screen());
				Back();
				Assert.Equal(form.SubForm.TYPE_ZENTAI_INFO, Sub.type_);
				Game.Press(DOWN, 2);
			}
			Game.Press(RIGHT, 3);
			Assert.Contains("作物ﾗﾝｷﾝｸﾞ", Game.Screen());
			Game.Press(LEFT, 3);
			Game.Press(UP, 2);
			// the farm's log lists the events that have happened (event 40: the first build; in month 1 the log stamp is 0, so in month 2)
			Game.Data.save_.ints[1] = 1;
			Game.Data.ExecEvent(40, null, null);
			Game.Frames(2);
			Game.Press(SELECT, 3);
			Assert.Equal(51, Sub.type_);
			Assert.Contains("はじめての建築", Game.Screen());
			Back();
			Back();
			Assert.True(Game.ToMap());
		}

		[Fact]
		public void ReportRowsAddUpToTheTotalAndTheUpkeepPageTotalsWhatTheMonthCharges()
		{
			Start();
			// customers pay their facility charges (class 1)
			Assert.True(Game.PlayUntil(() => Game.Data.recordReports_[0][0][1] > 0 && Game.Top is form.GameForm, 20000));
			Menu(12, 13);
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_REPORT, Sub.type_);
			// each row shows income and spending, or spending alone; the incomes shown add up to the 合計
			long income = 0, total = -1;
			foreach(string line in Game.Screen().Split('\n'))
			{
				string[] f = line.Split(' ');
				if(f.Length != 3 || !f[1].EndsWith("円")) continue;
				long value = long.Parse(f[1].TrimEnd('円').Replace(",", ""));
				if(f[0] == "合計") total = value; else income += value;
			}
			Assert.Contains("施設 " + Game.Data.recordReports_[0][0][1].ToString("#,0") + "円", Game.Screen());
			Assert.Equal(total, income);
			Assert.Equal(Game.Data.GetTotalUpkeep(), Field<int>(Sub, "value2_"));
		}

		[Fact]
		public void CompatibilityDictionaryShowsAFoundCombination()
		{
			Start();
			data.CombinationData combi = Game.Data.combinations_[0];
			// script op 56: a combination is found and its page opens
			Game.Data.ExecuteScript(new int[][] { new int[] { 56, 0 } });
			Game.Frames(3);
			Assert.Equal(form.SubForm.TYPE_COMBINATION_DETAIL, Sub.type_);
			Assert.Equal(1, combi.state_);
			Assert.Contains(combi.name_, Game.Screen());
			Back();
			Assert.IsType<form.GameForm>(Game.Top);
			Menu(12, 17);
			Assert.Equal(form.SubForm.TYPE_COMBINATION_DETAIL, Sub.type_);
			Assert.Contains(combi.name_, Game.Screen());
			Back();
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void CompatibilityDictionaryOpensAtTheStartOfANewGame()
		{
			Start();
			Menu(12, 17);
			Assert.Equal(form.SubForm.TYPE_COMBINATION_DETAIL, Sub.type_);
			Assert.Contains(Game.Data.combinations_[1].name_, Game.Screen());   // the start map's square of cabbage fields
			Back();
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void BibleOpensFromInfoMenuOnceFound()
		{
			Start();
			Game.Press(SOFT2, 3);
			Pick(12);
			Assert.DoesNotContain("ﾊﾞｲﾌﾞﾙ", Game.Screen());
			Back();
			Back();
			Game.Data.save_.ints[6] |= 4096;
			Menu(12, 21);
			Assert.Equal(form.SubForm.TYPE_BIBLE, Sub.type_);
			Assert.Contains("ランクアップ条件", Game.Screen());
			Assert.Contains(Game.Data.bibleData_[Game.Data.save_.ints[28] + 1].name_, Game.Screen());
			Game.Press(SELECT, 3);
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void SaveFromSystemMenuAndMainMenuSoftKeyWritesTheSlot()
		{
			Start();
			main.AppData d = Game.Data;
			d.save_.lngs[0] = 12345;
			Menu(0, 1);
			Assert.Equal(form.SubForm.TYPE_SAVE, Sub.type_);
			Assert.True(Game.FramesUntil(() => Game.Screen().Contains("ゲームセーブ完了"), 20), Game.Screen());
			Game.Press(SELECT, 3);
			Assert.IsType<form.GameForm>(Game.Top);
			d.save_.lngs[0] = 1;
			d.LoadGame(d.currentSaveSlot_, false);
			Assert.Equal(12345, d.save_.lngs[0]);
			// the main menu's left soft key (label 7) saves too
			d.save_.lngs[0] = 777;
			Game.Press(SOFT2, 3);
			Game.Press(SOFT1, 3);
			Assert.Equal(form.SubForm.TYPE_SAVE, Sub.type_);
			Assert.True(Game.FramesUntil(() => Game.Screen().Contains("ゲームセーブ完了"), 20), Game.Screen());
			Game.Press(SELECT, 3);
			d.save_.lngs[0] = 1;
			d.LoadGame(d.currentSaveSlot_, false);
			Assert.Equal(777, d.save_.lngs[0]);
		}

		[Fact]
		public void AutoSaveWritesTheAutoRecordWhenTheMonthTurns()
		{
			Start();
			main.AppData d = Game.Data;
			var gf = (form.GameForm)Game.Top;
			d.save_.lngs[0] = 4242;
			int month = d.save_.ints[1];
			Assert.True(Game.PlayUntil(() => d.save_.ints[1] != month, 6000));
			Assert.NotEqual(month, d.save_.ints[1]);
			long money = d.save_.lngs[0];
			Game.Frames(2);
			d.save_.lngs[0] = 1;
			d.LoadGame(d.currentSaveSlot_, true);
			Assert.Equal(money, d.save_.lngs[0]);
			Assert.False(gf.autoSave_);
		}

		[Fact]
		public void ConfigChangesTheShownValueAndCloses()
		{
			Start();
			Menu(0, 2);
			Assert.Equal(form.SubForm.TYPE_CONFIG, Sub.type_);
			string before = Game.Screen();
			Assert.Contains("設定変更", before);
			Game.Press(RIGHT, 3);
			Assert.NotEqual(before, Game.Screen());
			Back();
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void ManualPagesThroughAndCloses()
		{
			Start();
			Menu(0, 3);
			Assert.Equal(form.SubForm.TYPE_MANUAL, Sub.type_);
			Assert.Contains("遊び方 1/" + Game.Data.manualTexts_.Length, Game.Screen());
			Game.Press(RIGHT, 3);
			Assert.Contains("遊び方 2/" + Game.Data.manualTexts_.Length, Game.Screen());
			Back();
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void QuitAsksAndEndsTheGameOnYes()
		{
			Start();
			Menu(0, 5);
			Assert.Equal(form.SubForm.TYPE_DIALOG, Sub.type_);
			Assert.Contains("ゲームを終了します", Game.Screen());
			// the dialog starts on "no", which keeps playing
			Game.Press(SELECT, 3);
			Assert.True(Sub != null, Game.Top + "\n" + Game.Screen());
			Assert.Equal(form.SubForm.TYPE_SYSTEM_MENU, Sub.type_);
			Back();
			Back();
			Menu(0, 5);
			Game.Press(RIGHT, 2);
			Game.Press(SELECT, 3);
			Assert.Equal(0, Game.Forms.GetFormsNum());
		}

		[Fact]
		public void QuitToTitleFromTheSystemMenuComesBackToTheTitle()
		{
			Start();
			Menu(0, 9);
			Assert.Contains("タイトルへ戻りますか", Game.Screen().Replace("\n", ""));
			Game.Press(LEFT, 2);
			Game.Press(SELECT, 3);
			Assert.IsType<form.TitleForm>(Game.Top);
			Assert.Equal(1, Game.Forms.GetFormsNum());
		}

		[Fact]
		public void EventRowsShowTalkNewsAndEventScreens()
		{
			Start();
			main.AppData d = Game.Data;
			// event 28 talks (short research points), event 2 runs the news (publish 24 under news 9), event 4 shows an event screen (evtmsgs 0)
			d.ExecEvent(28, null, null);
			Game.Frames(3);
			Assert.Equal(form.SubForm.TYPE_TALK, Sub.type_);
			Assert.True(d.eventNum_[28] > 0);
			Assert.True(Game.FramesUntil(() => Game.Screen().Contains("研究ﾎﾟｲﾝﾄが足りません"), 200), Game.Screen());
			while(Game.Top is form.SubForm) Game.Press(SELECT, 3);
			d.ExecEvent(2, null, null);
			Game.Frames(3);
			Assert.Equal(form.SubForm.TYPE_NEWS, Sub.type_);
			Assert.Equal(24, ((form.SubForm)Game.Forms.GetForm(1)).type_);
			Assert.Contains(d.newsTitles_[1], Game.Screen());
			Game.Press(SELECT, 3);
			Assert.Equal(24, Sub.type_);
			Game.Press(SELECT, 3);
			Assert.True(Game.FramesUntil(() => Game.Top is form.GameForm, 200), "" + Game.Top);
			d.ExecEvent(4, null, null);
			Game.Frames(3);
			Assert.Equal(form.SubForm.TYPE_EVENT, Sub.type_);
			Assert.True(Game.FramesUntil(() => Game.Screen().Contains("ｲﾍﾞﾝﾄが発生しました"), 60), Game.Screen());
			Assert.True(Game.FramesUntil(() => { Game.Press(SELECT, 1); return Game.Top is form.GameForm; }, 100));
		}

		[Fact]
		public void ClearPointsSumTheLogAndKeepTheHighScore()
		{
			Start();
			main.AppData d = Game.Data;
			d.save_.ints[1] = 1;
			d.ExecEvent(40, null, null);
			Game.Frames(2);
			d.SetHighScore(0);
			Game.Forms.Push(new form.SubForm(form.SubForm.TYPE_CLEARPOINT));
			Game.Frames(40);
			Assert.Contains("クリアポイント", Game.Screen());
			Assert.Contains(d.eventLog_[0].name_, Game.Screen());
			Game.Press(SELECT, 3);
			Assert.True(d.GetHighScore() >= d.eventLog_[0].clearPoint_);
			Assert.Equal(d.save_.ints[17], d.sysSave_.ints[12]);
			Assert.True(d.eventNum_[402] > 0);
		}

		[Fact]
		public void DebugMenuOpensWithKey0OnlyWhenTheDevFlagIsOn()
		{
			Start();
			Game.Press(1, 3);
			Assert.IsType<form.GameForm>(Game.Top);
			Config.DEBUG_CMD_DEV = true;
			try
			{
				Game.Press(1, 3);
				Assert.IsType<form.DebugForm>(Game.Top);
				Assert.NotEqual("", Game.Screen().Replace("50,000円", "").Trim());
				Game.Press(SOFT2, 3);
				Assert.IsType<form.GameForm>(Game.Top);
			}
			finally
			{
				Config.DEBUG_CMD_DEV = false;
			}
		}

		[Fact]
		public void TrialVersionStopsPlayInTheSecondYear()
		{
			Start();
			Assert.True(Config.TRIAL_VERSION);
			Game.Data.save_.ints[0] = 2;
			Game.Frames(3);
			Assert.Equal(form.SubForm.TYPE_TALK, Sub.type_);
			// the four talks read in the order pushed, and the end follows the last
			string seen = "";
			for(int i = 0; i < 30 && Game.Forms.GetFormsNum() > 0; i++)
			{
				Game.Frames(3);
				seen += Game.Screen();
				Game.Press(SELECT, 3);
			}
			int[] at = { seen.IndexOf("おつかれさま"), seen.IndexOf("製品版"), seen.IndexOf("正式版"), seen.IndexOf("また会いましょう") };
			Assert.True(at[0] >= 0 && at[0] < at[1] && at[1] < at[2] && at[2] < at[3], seen);
			Assert.Equal(0, Game.Forms.GetFormsNum());
			Assert.True(Game.Ended);
		}

		[Fact]
		public void PestsComeInTheFourthYearAndPlayGoesOn()
		{
			Config.TRIAL_VERSION = false;
			try
			{
				Start();
				main.AppData d = Game.Data;
				d.save_.ints[0] = 3;
				d.save_.ints[1] = 7;
				d.save_.ints[2] = 3;
				d.save_.ints[3] = 86000;
				Assert.True(Game.PlayUntil(() => d.save_.ints[1] == 8, 400));
				Game.Frames(100);
				bool pest = false;
				for(int i = 0; i < d.humans_.Size(); i++) pest |= ((game.Human)d.humans_.ElementAt(i)).type_ == 3;
				Assert.True(pest);
				Assert.DoesNotContain("エラーが発生しました", Game.Screen());
				Assert.True(Game.Forms.GetFormsNum() > 0);
			}
			finally
			{
				Config.TRIAL_VERSION = true;
			}
		}
	}
}