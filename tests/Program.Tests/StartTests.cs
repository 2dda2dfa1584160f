using System;
using System.IO;
using bririlin.unity.ui;
using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		const int SELECT = 1 << 20, DOWN = 1 << 19, LEFT = 1 << 16, RIGHT = 1 << 18;

		[Fact]
		public void BootReachesTheTitleOnARegisteredSave()
		{
			Game.Boot();
			Assert.Equal(1, Game.Top.GetId());
			Assert.Contains("ﾃﾞｰﾀ1", Game.Screen());
		}

		[Fact]
		public void FirstBootWithoutRegistrationEndsInTheError()
		{
			Game.Boot(false);
			Assert.True(Game.FramesUntil(() => Game.Forms.GetFormsNum() == 0 || Game.Top is form.SubForm));
			if(Game.Top is form.SubForm)
			{
				Game.Frames(1);
				Assert.Contains("通信に失敗しました", Game.Screen());
				Game.Press(SELECT);
			}
			Assert.Equal(0, Game.Forms.GetFormsNum());
			Assert.True(Game.Data.sysSave_.ints[5] <= 0);
			Assert.True(Game.Ended);
		}

		static void ById(Array table)
		{
			Assert.NotEmpty(table);
			for(int i = 0; i < table.Length; i++)
			{
				object row = table.GetValue(i);
				if(row != null) Assert.Equal(i, Convert.ToInt32(row.GetType().GetField("id_").GetValue(row)));
			}
		}

		[Fact]
		public void NewGameLoadsEveryTableByIdAndTheShippedMap()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			foreach(Array table in new Array[] { d.eventData_, d.characters_, d.chipModels_, d.itemData_, d.cropData_, d.vehicleData_,
				d.companyData_, d.tourData_, d.licenseData_, d.lunchData_, d.combinations_, d.rankingData_, d.contestData_, d.placeData_,
				d.chipItemData_, d.eventLog_, d.requestData_, d.bibleData_, d.rankingCropData_, d.investData_ })
			{
				ById(table);
			}
			Assert.Equal(50000, d.save_.lngs[0]);
			string[] rows = File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "1", "10", "map00.map")).Split('\n');
			for(int yi = 1; yi < rows.Length; yi++)
			{
				string[] cells = rows[yi].Split('\t');
				for(int xi = 0; xi < cells.Length; xi++)
				{
					string[] stack = cells[xi].Split(',');
					int id = int.Parse(stack[stack.Length - 1].Split('&')[0]);
					if(d.chipModels_[id].type_ != 18) Assert.Equal(id, d.map_.mapchips_[yi - 1][xi].GetModelId());
				}
			}
		}

		[Fact]
		public void SavedGameContinuesFromTheTitle()
		{
			Game.NewGame();
			Game.Data.save_.lngs[0] = 12345;
			Game.Data.save_.ints[1] = 5;
			Game.Data.SaveGame();
			Game.Data.save_.lngs[0] = 1;
			Game.Forms.ChangeCurrentForm(Game.Data.frmTitle_);
			Game.Frames(2);
			Game.Press(SELECT);
			Game.Press(SELECT);
			Assert.True(Game.FramesUntil(() => Game.Top is form.GameForm));
			Assert.Equal(12345, Game.Data.save_.lngs[0]);
			Assert.Equal(5, Game.Data.save_.ints[1]);
			Game.Frames(2);
			Assert.Contains("12,345", Game.Screen());
		}

		[Fact]
		public void TitlePicksTheMonthsAutoSaveAndTheSecondSlot()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			d.save_.ints[2] = 3;
			d.save_.ints[3] = 86399;
			Assert.True(Game.PlayUntil(() => d.sysSave_.ints[(int)main.AppData.SYS.autoDate_] != -1, 200));
			int month = d.save_.ints[1];
			Assert.Equal(1, month);
			d.save_.ints[1] = 5;
			Game.Forms.ChangeCurrentForm(d.frmTitle_);
			Game.Frames(2);
			Game.Press(DOWN);
			Assert.Contains("ｵｰﾄ 1年2月1週", Game.Screen());
			Game.Press(SELECT);
			Game.Press(SELECT);
			Assert.True(Game.FramesUntil(() => Game.Top is form.GameForm));
			Assert.Equal(month, d.save_.ints[1]);
			// the second slot: a new game there is saved apart from the first
			Game.Forms.ChangeCurrentForm(d.frmTitle_);
			Game.Frames(2);
			Game.Press(RIGHT);
			Assert.Contains("ﾃﾞｰﾀ2 なし", Game.Screen());
			Game.Press(SELECT);
			Game.Press(DOWN);
			Game.Press(SELECT);
			Game.Press(LEFT);
			Game.Press(SELECT);
			Assert.True(Game.FramesUntil(() => Game.Top is form.GameForm));
			Assert.Equal(1, d.currentSaveSlot_);
			d.SaveGame();
			Assert.NotEqual(-1, d.sysSave_.ints[(int)main.AppData.SYS.saveDate_ + 1]);
			Assert.NotEqual(-1, d.sysSave_.ints[(int)main.AppData.SYS.autoDate_]);
		}

		[Fact]
		public void DeleteFromTheTitleRemovesTheSlot()
		{
			Game.NewGame();
			Game.Data.SaveGame();
			int slot = Game.Data.currentSaveSlot_;
			Assert.NotEqual(-1, Game.Data.sysSave_.ints[(int)main.AppData.SYS.saveDate_ + slot]);
			Game.Forms.ChangeCurrentForm(Game.Data.frmTitle_);
			Game.Frames(2);
			Game.Press(SELECT);
			Game.Press(DOWN);
			Game.Press(DOWN);
			Game.Press(SELECT);
			Game.Press(LEFT);
			Game.Press(SELECT);
			Game.Frames(3);
			Assert.Equal(-1, Game.Data.sysSave_.ints[(int)main.AppData.SYS.saveDate_ + slot]);
			Game.Press(SELECT);
			Game.Press(SELECT);
			Game.Frames(2);
			Assert.Contains("ｾｰﾌﾞﾃﾞｰﾀがありません", Game.Screen());
		}
	}
}
