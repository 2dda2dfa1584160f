using System;
using Xunit;

namespace Program.Tests
{
	public class CropTests
	{
		const int UP = 1 << 17, DOWN = 1 << 19, SELECT = 1 << 20, SOFT2 = 1 << 22;

		static bool TopIs(int type)
		{
			return Game.Top is form.SubForm && ((form.SubForm)Game.Top).type_ == type;
		}

		static void Key(int mask)
		{
			Game.Press(mask, 3);
			Game.Frames(2);
		}

		// Main menu (soft2) → its entry at index; the menus are 建築 ｱｲﾃﾑ 行動 情報 ｼｽﾃﾑ.
		static void OpenMenu(int index)
		{
			Key(SOFT2);
			Assert.True(TopIs(2), "main menu did not open: " + Game.Top);
			for(int i = 0; i < index; i++) Key(DOWN);
			Key(SELECT);
		}

		static void StartGame()
		{
			Game.NewGame();
			Game.Frames(60);
		}

		[Fact]
		public void StaffGrowHarvestAndShipCropsOverTime()
		{
			StartGame();
			var d = Game.Data;
			// a field's harvest bonus counts the fields of its crop joined to it, each once: the start map's キャベツ square is 4, its トマト row 3
			for(int i = 0; i < d.map_.blocks_.Size(); i++)
			{
				var block = (game.Block)d.map_.blocks_.ElementAt(i);
				int joined = 0;
				for(int j = 0; j < d.map_.blocks_.Size(); j++) if(((game.Block)d.map_.blocks_.ElementAt(j)).crop_ == block.crop_) joined++;
				Assert.Equal(joined, block.connectNum_);
			}
			long money = d.save_.lngs[0];
			Assert.True(Game.FramesUntil(() => d.save_.lngs[1] > 0, 1500), "no crop was sold");
			bool harvested = false;
			for(int i = 0; i < d.map_.blocks_.Size(); i++)
			{
				harvested |= ((game.Block)d.map_.blocks_.ElementAt(i)).quantitied_ > 0;
			}
			Assert.True(harvested);
			long sold = 0;
			foreach(var c in d.cropData_) if(c != null) sold += c.monthSalesQuantity_;
			Assert.True(sold > 0);
			Assert.True(d.save_.lngs[0] > money, "sales did not raise the money");
		}

		[Fact]
		public void StaffTendingGrowingFieldsEarnResearchPoints()
		{
			StartGame();
			var d = Game.Data;
			int rp = d.save_.ints[17];
			// every field kept growing, so the staff's work is tending them
			Assert.True(Game.PlayUntil(() =>
			{
				for(int i = 0; i < d.map_.blocks_.Size(); i++)
				{
					var b = (game.Block)d.map_.blocks_.ElementAt(i);
					if(b.state_ != 5 && b.state_ != 6) b.ChangeState(5);
				}
				return d.save_.ints[17] > rp;
			}, 6000), "field work gave no research points");
		}

		[Fact]
		public void BreedingFromTheActionMenuStartsAnImprovementAndItsEndPowersTheCropUp()
		{
			StartGame();
			var d = Game.Data;
			d.save_.ints[17] = 1000;
			OpenMenu(2);
			Key(SELECT);
			Assert.True(TopIs(68));
			Key(SELECT);
			Assert.True(TopIs(39));
			var crop = ((form.SubForm)Game.Top).crop_;
			Key(SELECT);
			Assert.True(TopIs(42));
			Key(DOWN);
			Key(DOWN);
			Key(SELECT);
			Assert.True(TopIs(43));
			Assert.Contains("作物のﾊﾟﾜｰｱｯﾌﾟに挑戦", Game.Screen());
			Key(DOWN);
			Key(DOWN);
			Key(SELECT);
			Assert.NotNull(d.improvement_);
			Assert.Same(crop, d.improvement_.crop_);
			Assert.Equal(1000 - 50 - 500, d.save_.ints[17]);
			Assert.IsType<form.GameForm>(Game.Top);

			// tastes just under the next rank (rank terms 0,50,100,..): the power-up lifts the crop a rank
			crop.taste0_ = crop.taste1_ = crop.taste2_ = crop.taste3_ = 98;
			int price = crop.GetPrice(), rank = d.GetCropRank(crop, crop.GetTaste());
			Assert.True(Game.FramesUntil(() => TopIs(59), 3000), "the improvement did not end in CROP_POWER_UP: " + Game.Top);
			Assert.Null(d.improvement_);
			for(int i = 0; i < 400 && TopIs(59); i++) Key(SELECT);
			Assert.Equal(1, crop.powerupNum_);
			Assert.True(crop.GetPrice() > price);
			Assert.True(crop.taste0_ > 98);
			Assert.Equal(rank + 1, d.GetCropRank(crop, crop.GetTaste()));
			Assert.True(TopIs(65), "no CROP_RANK_UP: " + Game.Top);
			for(int i = 0; i < 100 && TopIs(65); i++) Key(SELECT);
			Assert.IsType<form.GameForm>(Game.Top);
		}
	
		[Fact]
		public void CropListOpensCropInfoThatPagesThroughTheCrops()
		{
			StartGame();
			OpenMenu(3);
			Key(SELECT);
			Assert.True(TopIs(16));
			Key(DOWN);
			Key(DOWN);
			Key(SELECT);
			Assert.True(TopIs(34));
			Assert.Contains("作物一覧", Game.Screen());
			Key(SELECT);
			Assert.True(TopIs(39));
			var info = (form.SubForm)Game.Top;
			Assert.Equal("トマト", info.crop_.name_);
			Key(1 << 18);
			Assert.Equal("キャベツ", info.crop_.name_);
			Assert.Contains("キャベツ", Game.Screen());
			Key(SOFT2);
			Assert.True(TopIs(34));
		}

		[Fact]
		public void ContestFromTheActionMenuEntersABlockAndRunsTheContest()
		{
			StartGame();
			var d = Game.Data;
			d.ExecuteScript(new int[][] { new int[] { 27, 0 } });
			OpenMenu(2);
			Key(DOWN);
			Key(SELECT);
			Assert.True(TopIs(31), "contest list: " + Game.Top);
			Key(SELECT);
			Game.ReadTalks();
			var gf = Assert.IsType<form.GameForm>(Game.Top);
			Assert.Equal(12, gf.state_);
			var block = (game.Block)d.map_.blocks_.ElementAt(0);
			int[] c = d.GetCellCenter(block.mapchip_.xi_, block.mapchip_.yi_);
			gf.SetCursor(c[0], c[1]);
			Key(SELECT);
			Assert.True(TopIs(25), "block info: " + Game.Top);
			Key(SELECT);
			Assert.True(Game.FramesUntil(() => d.contestOperation_ != null || Game.Top is form.ContestForm, 600), "no contest started: " + Game.Top);
			Assert.True(Game.PlayUntil(() => TopIs(72) || TopIs(74) || Game.Top is form.ContestForm, 20000), "contest did not come: " + Game.Top);
			for(int i = 0; i < 100 && !(Game.Top is form.ContestForm); i++) Key(SELECT);
			Assert.IsType<form.ContestForm>(Game.Top);
			Assert.Null(d.contestOperation_);
			for(int i = 0; i < 400 && Game.Top is form.ContestForm; i++)
			{
				Key(SELECT);
				Game.Frames(20);
			}
			Assert.True(Game.ToMap());
			var contest = d.contestData_[0];
			Assert.InRange(contest.lastJunni_, 1, 4);
			Assert.True(contest.lastScore_ > 0);
		}

		[Fact]
		public void WeatherForecastFromTheScriptShowsAndCloses()
		{
			StartGame();
			var d = Game.Data;
			d.ExecuteScript(new int[][] { new int[] { 24 } });
			Game.Frames(3);
			Assert.True(TopIs(64));
			string screen = Game.Screen();
			Assert.Contains("今月", screen);
			Key(SELECT);
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void TimeAdvancesWeeksMonthsSeasonsAndYears()
		{
			StartGame();
			var d = Game.Data;
			int week = d.save_.ints[2];
			Assert.True(Game.FramesUntil(() => d.save_.ints[2] != week, 1000));
			Assert.Equal((week + 1) % 4, d.save_.ints[2]);

			d.save_.ints[1] = 1;
			d.save_.ints[2] = 3;
			d.save_.ints[3] = 86000;
			Assert.Equal(3, d.GetSeason());
			Assert.True(Game.PlayUntil(() => d.save_.ints[1] == 2, 200));
			Assert.Equal(0, d.save_.ints[2]);
			Assert.Equal(0, d.GetSeason());

			d.save_.ints[1] = 11;
			d.save_.ints[2] = 3;
			d.save_.ints[3] = 86000;
			Assert.True(Game.PlayUntil(() => d.save_.ints[0] == 1, 400));
			Assert.Equal(0, d.save_.ints[1]);
		}

		[Fact]
		public void MonthEndTakesUpkeepAndSalaryOnce()
		{
			StartGame();
			var d = Game.Data;
			d.save_.ints[2] = 3;
			d.save_.ints[3] = 85000;
			long money = d.save_.lngs[0];
			long[] income = (long[])d.recordReports_[1][0].Clone(), spend = (long[])d.recordReports_[1][1].Clone();
			int upkeep = d.GetTotalUpkeep(), salary = 0;
			for(int i = 0; i < d.humans_.Size(); i++)
			{
				var h = (game.Human)d.humans_.ElementAt(i);
				if(h.type_ == 0) salary += h.GetSalary();
			}
			Assert.True(upkeep > 0 && salary > 0);
			Assert.True(Game.FramesUntil(() => d.save_.ints[1] == 1, 200), Game.Top + " " + d.save_.ints[1] + "/" + d.save_.ints[2] + " " + d.save_.ints[3]);
			Assert.Equal(upkeep, d.recordReports_[1][1][1] - spend[1]);
			Assert.Equal(salary, d.recordReports_[1][1][2] - spend[2]);
			long earned = 0;
			for(int i = 0; i < 6; i++) earned += d.recordReports_[1][0][i] - income[i];
			Assert.Equal(money + earned - upkeep - salary, d.save_.lngs[0]);
		}
	
		[Fact]
		public void PullPowerUpFromTheScriptShowsTheResidentAndCloses()
		{
			StartGame();
			var d = Game.Data;
			var human = (game.Human)d.humans_.ElementAt(0);
			d.ExecuteScript(new int[] { 33 }, false, null, new int[] { human.id_ });
			Game.Frames(3);
			Assert.True(TopIs(50));
			Assert.Same(human, ((form.SubForm)Game.Top).human_);
			Key(SELECT);
			Key(SELECT);
			Assert.IsType<form.GameForm>(Game.Top);
		}
	}
}
