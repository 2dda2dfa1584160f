using System;
using Xunit;

namespace Program.Tests
{
	public class InvestTests
	{
		const int SELECT = 1 << 20, DOWN = 1 << 19, LEFT = 1 << 16, SOFT2 = 1 << 22;

		static form.SubForm TopSub { get { return Game.Top as form.SubForm; } }

		// Opens the main menu from GameForm and chooses the entry at index.
		static void MainMenu(int index)
		{
			Game.Frames(3);
			Game.Press(SOFT2);
			Assert.True(TopSub != null && TopSub.type_ == form.SubForm.TYPE_MAIN_MENU, "top " + Game.Top);
			for(int i = 0; i < index; i++) Game.Press(DOWN);
			Game.Press(SELECT);
		}

		[Fact]
		public void InvestFromTheMainMenuPaysRunsAndEnds()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			d.ExecuteScript(new int[][] { new int[] { 36 } });
			long money = d.save_.lngs[0];
			int boost = d.save_.ints[24];
			MainMenu(3);
			Assert.Equal(form.SubForm.TYPE_INVEST_LIST, TopSub.type_);
			Assert.Equal(2, Game.Forms.GetFormsNum());
			Game.Press(SELECT);
			Assert.Equal(data.InvestData.STATE_RUNNING, d.investData_[0].state_);
			Assert.Equal(money - 3000, d.save_.lngs[0]);
			Assert.Null(d.tourOperation_);
			// too little money for the tour: refused, nothing changes
			d.save_.lngs[0] = 100;
			Game.Press(DOWN);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_DIALOG, TopSub.type_);
			Assert.Equal(data.InvestData.STATE_FINDED, d.investData_[1].state_);
			Game.Press(SELECT);
			Game.Press(SOFT2);
			Assert.IsType<form.GameForm>(Game.Top);
			// after its weeks the advertising runs its script and ends
			Assert.True(Game.FramesUntil(() => { if(TopSub != null) Game.Press(SELECT); return d.investData_[0].state_ == data.InvestData.STATE_FINISH; }, 5000));
			Assert.Equal(boost + 5, d.save_.ints[24]);
		}

		[Fact]
		public void TourRunsAndShowsItsResult()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			d.ExecuteScript(new int[][] { new int[] { 36 } });
			MainMenu(3);
			Game.Press(DOWN);
			Game.Press(SELECT);
			Assert.NotNull(d.tourOperation_);
			Assert.Equal(data.InvestData.STATE_RUNNING, d.investData_[1].state_);
			Assert.True(d.tourOperation_.humans_.Size() > 0);
			Game.ReadTalks();
			// the guests walk the farm with their guide; when the guide is home again the tour closes and its result opens
			Game.Press(SOFT2);
			Assert.IsType<form.GameForm>(Game.Top);
			int tours = d.save_.ints[26];
			Assert.True(Game.FramesUntil(() => { if(TopSub != null && TopSub.type_ == form.SubForm.TYPE_TOUR_RESULT) return true; if(TopSub != null) Game.Press(SELECT); return false; }, 3000));
			Assert.Equal(game.TourOperation.STATE_CLOSE, d.tourOperation_.state_);
			Assert.True(d.tourOperation_.score_.Size() > 0);
			Assert.True(Game.FramesUntil(() => { if(d.tourOperation_ == null) return true; if(!(Game.Top is form.GameForm)) Game.Press(SELECT); return false; }, 2000));
			Assert.Equal(tours + 1, d.save_.ints[26]);
			Assert.Equal(data.InvestData.STATE_FINISH, d.investData_[1].state_);
		}

		[Fact]
		public void RankingAtTheYearEndPaysItsBonusAndTheHighScoreOpens()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			d.save_.ints[1] = 11;
			d.save_.ints[2] = 2;
			d.save_.ints[3] = 86000;
			Assert.True(Game.PlayUntil(() => TopSub != null && TopSub.type_ == form.SubForm.TYPE_RANKING, 5000));
			long money = d.save_.lngs[0];
			int prize = d.rankingData_[0].GetSankasyou(d.rankingData_[0].GetRanking());
			Assert.True(Game.FramesUntil(() => { bool on = TopSub != null && (TopSub.type_ == form.SubForm.TYPE_RANKING || TopSub.type_ == form.SubForm.TYPE_TALK); if(on) Game.Press(SELECT); return !on; }, 400));
			Assert.Equal(4, d.stock_[prize]);
			Assert.True(d.save_.lngs[0] > money);

			// the high score: the Lite version answers with a talk; the full one pushes RankForm
			Assert.True(Game.FramesUntil(() => { if(!(Game.Top is form.GameForm)) Game.Press(SELECT); return Game.Top is form.GameForm; }, 400));
			MainMenu(4);
			Game.Press(DOWN, 2); Game.Press(DOWN, 2); Game.Press(DOWN, 2);
			Game.Press(SELECT, 4);
			Assert.Equal(form.SubForm.TYPE_TALK, TopSub.type_);
			Game.Forms.Push(new form.RankForm());
			Game.Frames(2);
			Assert.Contains("ハイスコア", Game.Screen());
			Game.Press(SELECT);
			Assert.IsNotType<form.RankForm>(Game.Top);
		}

		[Fact]
		public void ExplorationShowsTheHiddenAreaAndOpensIt()
		{
			// a new game's first noon shows the hidden area (event 65: a delay, then script op 40) and leaves the cursor on it
			Game.NewGame();
			main.AppData d = Game.Data;
			form.GameForm gf = (form.GameForm)Game.Top;
			Assert.True((d.save_.ints[6] & 32) != 0);
			long money = d.save_.lngs[0];
			int rp = d.save_.ints[17];
			// SELECT on the found hidden area pushes its info
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_HIDDEN_PLACE_INFO, TopSub.type_);
			Game.Press(SELECT);
			Assert.Equal(form.GameForm.STATE_CATCH_ENLARGE, gf.state_);
			Assert.True(Game.FramesUntil(() => gf.state_ == 0, 200));
			Assert.Equal(data.PlaceData.STATE_OPENED, d.placeData_[0].state_);
			Assert.Equal(money - 10000, d.save_.lngs[0]);
			Assert.Equal(rp + 50, d.save_.ints[17]);
			Assert.Null(d.map_.GetHiddenAreaCenterChip(0));
		}

		[Fact]
		public void ANewGameLeftToRunReachesWhatOnlyEventsOpen()
		{
			// read through by a player who only presses SELECT: the shipped events bring the first customers, the weather
			// forecast, a combination, the bible, a new crop, the news, a new lunch and the year's present
			Game.NewGame();
			main.AppData d = Game.Data;
			var seen = new System.Collections.Generic.HashSet<int>();
			bool customer = false;
			Assert.True(Game.PlayUntil(() =>
			{
				if(TopSub != null) seen.Add(TopSub.type_);
				for(int i = 0; i < d.humans_.Size(); i++) customer |= ((game.Human)d.humans_.ElementAt(i)).type_ == 1;
				return d.save_.ints[0] == 1;
			}, 40000));
			Assert.True(customer);
			int[] screens = { form.SubForm.TYPE_NEW_CUSTOMER, form.SubForm.TYPE_WEATHER, form.SubForm.TYPE_COMBINATION_DETAIL, form.SubForm.TYPE_BIBLE,
				form.SubForm.TYPE_NEW_CROP, form.SubForm.TYPE_NEWS, form.SubForm.TYPE_PRESENT };
			foreach(int type in screens) Assert.Contains(type, seen);
			Assert.Equal(1, d.cropData_[2].state_);
			Assert.Equal(1, d.lunchData_[0].state_);
			// enough research points for a crop power-up (150) in the Lite period's second year
			Assert.True(d.save_.ints[17] >= 150);
		}

		// Presses SELECT until the top form is a SubForm of the type (talks and dialogs on the way are answered).
		static bool SelectUntil(int type, int max = 200)
		{
			return Game.FramesUntil(() => { if(TopSub != null && TopSub.type_ == type) return true; Game.Press(SELECT); return false; }, max);
		}

		[Fact]
		public void RequestIsEnteredAndCancelled()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			d.ExecuteScript(new int[][] { new int[] { 37, 0 } });
			data.RequestData req = d.requestData_[0];
			MainMenu(2);
			Assert.Equal(form.SubForm.TYPE_ACTION_MENU, TopSub.type_);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_REQUEST_LIST, TopSub.type_);
			Assert.Equal(2, Game.Forms.GetFormsNum());
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_REQUEST_INFO, TopSub.type_);
			// no tomato field near the greengrocer: refused with a word (event 115)
			Game.Press(SELECT);
			Assert.True(Game.FramesUntil(() => Game.Screen().Replace("\n", "").Contains("会社の近くにありません"), 100), Game.Screen());
			Game.ReadTalks();
			Assert.False(req.enter_);
			// a tomato field next to the greengrocer's shipping house (company 0)
			d.map_.Build(5, 13, 11, true);
			d.map_.CalcBlocks();
			Game.Press(SELECT);
			Assert.True(SelectUntil(form.SubForm.TYPE_REQUEST_ENTRY));
			Assert.True(req.enter_);
			Assert.True(d.enterRequests_.Contains(req));
			Game.Frames(60);
			Game.Press(SELECT);
			Game.ReadTalks();
			Assert.Equal(form.SubForm.TYPE_REQUEST_LIST, TopSub.type_);

			Game.Press(SELECT);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_DIALOG, TopSub.type_);
			Game.Press(SELECT);
			Assert.True(req.enter_);
			Game.Press(SELECT);
			Game.Press(LEFT);
			Game.Press(SELECT);
			Assert.False(req.enter_);
			Assert.Equal(0, d.enterRequests_.Size());
		}

		[Fact]
		public void FacilityListSelectsAFieldBlockAndTheCursorGoesThere()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			MainMenu(3);
			Assert.Equal(form.SubForm.TYPE_INFO_MENU, TopSub.type_);
			Game.Press(DOWN);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_FACILITY_GROUP_LIST, TopSub.type_);
			int field = -1;
			for(int i = 0; i < TopSub.ary1_.Size() && field == -1; i++) if(((data.ChipModel)TopSub.ary1_.ElementAt(i)).crop_ != -1) field = i;
			Assert.True(field >= 0);
			for(int i = 0; i < field; i++) Game.Press(DOWN);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_BLOCK_LIST, TopSub.type_);
			game.Building target = (game.Building)TopSub.ary1_.ElementAt(0);
			Game.Press(SELECT);
			form.GameForm gf = Assert.IsType<form.GameForm>(Game.Top);
			Assert.Same(d.map_.mapchips_[target.yi_][target.xi_], gf.catchMapChip_);
		}

		[Fact]
		public void NewCustomerThenTheCustomerListAndInfo()
		{
			Game.NewGame();
			main.AppData d = Game.Data;
			d.ExecuteScript(new int[][] { new int[] { 12, 3 } });
			Game.Frames(2);
			Assert.Equal(form.SubForm.TYPE_NEW_CUSTOMER, TopSub.type_);
			Assert.True(Game.FramesUntil(() => { if(Game.Top is form.GameForm) return true; Game.Press(SELECT); return false; }, 300));
			Assert.True((d.save_.ints[6] & 2) != 0);
			MainMenu(3);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_ZENTAI_INFO, TopSub.type_);
			for(int i = 0; i < 3; i++) Game.Press(DOWN);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_CUSTOMER_LIST, TopSub.type_);
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_CUSTOMER_INFO, TopSub.type_);
			Assert.Contains(d.characters_[3].GetName(), Game.Screen());
			Game.Press(SELECT);
			Assert.Equal(form.SubForm.TYPE_CUSTOMER_LIST, TopSub.type_);
		}
	}
}
