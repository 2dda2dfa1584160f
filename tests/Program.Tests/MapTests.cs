using System;
using bririlin.unity.ui;
using Xunit;

namespace Program.Tests
{
	public class MapTests
	{
		const int LEFT = 1 << 16, UP = 1 << 17, RIGHT = 1 << 18, DOWN = 1 << 19, SELECT = 1 << 20, SOFT1 = 1 << 21, SOFT2 = 1 << 22;

		static form.GameForm Map { get { return Game.Data.frmGame_; } }

		static game.MapChip Chip(int xi, int yi)
		{
			return Game.Data.map_.mapchips_[yi][xi];
		}

		// holds the arrow keys until the cursor is over cell (xi, yi)
		static void MoveTo(int xi, int yi)
		{
			int[] c = Game.Data.GetCellCenter(xi, yi);
			Assert.True(Game.FramesUntil(() =>
			{
				int[] loc = Map.GetCurCellLocation();
				if (loc[0] == xi && loc[1] == yi) return true;
				int dx = c[0] - Game.Data.save_.ints[4], dy = c[1] - Game.Data.save_.ints[5];
				Canvas.GetInstance().PressKey((dx > 2 ? RIGHT : dx < -2 ? LEFT : 0) | (dy > 2 ? DOWN : dy < -2 ? UP : 0));
				return false;
			}, 600), "cursor did not reach " + xi + "," + yi);
			Game.Frames(2);
		}

		// closes talks and dialogs until the map is on top
		static void BackToMap()
		{
			Assert.True(Game.FramesUntil(() =>
			{
				if (Game.Top is form.GameForm) return true;
				Game.Press(SELECT, 2);
				return false;
			}, 400), "still on " + Game.Top);
			Game.Frames(2);
		}

		// main menu → 建築, then the keys that pick the entry, then SELECT
		static void OpenBuildList(params int[] keys)
		{
			Game.Press(SOFT2, 3);
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_BUILD, ((form.SubForm)Game.Top).type_);
			Assert.Equal(2, Game.Forms.GetFormsNum());
			foreach (int k in keys) Game.Press(k, 3);
		}

		[Fact]
		public void CursorMovesOverTheMapAndZoomStaysInItsLimits()
		{
			Game.NewGame();
			Game.Frames(30);
			int[] start = (int[])Map.GetCurCellLocation().Clone();
			MoveTo(start[0] + 2, start[1]);
			Assert.Equal(start[0] + 2, Map.GetCurCellLocation()[0]);
			MoveTo(start[0] + 2, start[1] + 3);
			Assert.Equal(new[] { start[0] + 2, start[1] + 3 }, Map.GetCurCellLocation());
			Map.SetScale(1000);
			Game.Frames(2);
			Assert.Equal(Map.GetScaleMax() + form.GameForm.PINCH_SACLE_PADDING, Map.scale_);
			Map.SetScale(1);
			Game.Frames(2);
			Assert.Equal(Map.GetScaleMin(), Map.scale_);
			Assert.True(Map.GetScaleMin() < Map.GetScaleMax());
		}

		[Fact]
		public void BuildAFacility()
		{
			Game.NewGame();
			Game.Frames(30);
			long money = Game.Data.save_.lngs[0];
			OpenBuildList(RIGHT, RIGHT, DOWN);   // 施設: 出荷場
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_BUILD, Map.state_);
			MoveTo(15, 5);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(4, Chip(15, 5).GetBuilding().GetModelId());
			Assert.Equal(money - Game.Data.chipModels_[4].price_, Game.Data.save_.lngs[0]);
		}

		[Fact]
		public void RotateAFacilityBeforeItIsBuilt()
		{
			Game.NewGame();
			Game.Frames(30);
			OpenBuildList(RIGHT, RIGHT, DOWN);   // 出荷場
			Game.Press(SELECT, 3);
			BackToMap();
			Game.Press(SOFT1, 3);   // 回転
			MoveTo(15, 5);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(4, Chip(15, 5).GetBuilding().GetModelId());
			Assert.Equal(1, Chip(15, 5).GetFrame());
		}

		[Fact]
		public void BuildingIsRefusedOnARoadAndOnAMountain()
		{
			Game.NewGame();
			Game.Frames(30);
			long money = Game.Data.save_.lngs[0];
			OpenBuildList(RIGHT, RIGHT, DOWN);   // 施設: 出荷場
			Game.Press(SELECT, 3);
			BackToMap();
			foreach (int[] at in new[] { new[] { 11, 5 }, new[] { 19, 6 } })   // 道, 山
			{
				MoveTo(at[0], at[1]);
				Game.Press(SELECT, 3);
				Assert.Contains("そこには建てられません", Game.Screen());
				BackToMap();
				Assert.Null(Chip(at[0], at[1]).GetBuilding());
			}
			Assert.Equal(6, Chip(11, 5).GetModelId());
			Assert.Equal(money, Game.Data.save_.lngs[0]);
		}

		[Fact]
		public void LayARoad()
		{
			Game.NewGame();
			Game.Frames(30);
			long money = Game.Data.save_.lngs[0];
			OpenBuildList();   // 道 is first
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_BUILD_ROAD, Map.state_);
			MoveTo(15, 3);
			Game.Press(SELECT, 3);
			MoveTo(18, 3);
			Game.Press(SELECT, 3);
			BackToMap();
			for (int xi = 15; xi <= 18; xi++) Assert.Equal(6, Chip(xi, 3).GetModelId());
			Assert.True(Game.Data.save_.lngs[0] < money);
		}

		[Fact]
		public void MakeAField()
		{
			Game.NewGame();
			Game.Frames(30);
			long money = Game.Data.save_.lngs[0];
			OpenBuildList(RIGHT, DOWN);   // トマト畑
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_BUILD_BLOCK, Map.state_);
			MoveTo(15, 7);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.NotNull(Chip(15, 7).block_);
			Assert.Equal(0, Chip(15, 7).block_.crop_.id_);
			Assert.Equal(money - 500, Game.Data.save_.lngs[0]);
		}
	
		[Fact]
		public void RemoveAFacility()
		{
			Game.NewGame();
			Game.Frames(30);
			long money = Game.Data.save_.lngs[0];
			OpenBuildList(RIGHT);   // 撤去
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_DESTRUCT, Map.state_);
			Assert.Equal(4, Chip(13, 10).GetBuilding().GetModelId());   // 出荷場
			MoveTo(13, 10);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Null(Chip(13, 10).GetBuilding());
			Assert.True(Game.Data.save_.lngs[0] <= money);
		}

		[Fact]
		public void MoveAFacility()
		{
			Game.NewGame();
			Game.Frames(30);
			OpenBuildList(DOWN);   // 移動
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_CHANGE_CHIP, Map.state_);
			MoveTo(13, 10);
			Game.Press(SELECT, 3);
			MoveTo(15, 5);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(4, Chip(15, 5).GetBuilding().GetModelId());
			Assert.Null(Chip(13, 10).GetBuilding());
		}

		[Fact]
		public void ClearAHiddenArea()
		{
			Game.NewGame();
			Game.Frames(30);
			// what the events leave once the place is known: bit 32 and the place's info opened
			Game.Data.save_.ints[6] |= 32;
			data.PlaceData place = Game.Data.placeData_[0];
			place.ChangeState(data.PlaceData.STATE_INFO_OPEN);
			long money = Game.Data.save_.lngs[0];
			MoveTo(26, 27);
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_HIDDEN_PLACE_INFO, ((form.SubForm)Game.Top).type_);
			Game.Press(SELECT, 3);
			Assert.True(Game.FramesUntil(() => Map.state_ == form.GameForm.STATE_ENLARGE, 100));
			Assert.True(Game.FramesUntil(() => Map.state_ == form.GameForm.STATE_MAIN, 200));
			Assert.Equal(-1, Chip(26, 27).hidden_);
			Assert.Equal(data.PlaceData.STATE_OPENED, place.state_);
			Assert.Equal(money - place.cost_, Game.Data.save_.lngs[0]);
		}

		[Fact]
		public void RemoveAMountainWithAnItem()
		{
			Game.NewGame();
			Game.Frames(30);
			Assert.True(Game.Data.chipModels_[Chip(19, 6).GetModelId()].Check(134217728));   // 山
			int item = 3;   // ﾀﾞｲﾅﾏｲﾄ (ItemData.FLAG_DESTRUCT_MOUNTAIN)
			Game.Press(SOFT1, 3);
			form.SubForm list = (form.SubForm)Game.Top;
			Assert.Equal(form.SubForm.TYPE_ITEM_LIST1, list.type_);
			int index = Array.IndexOf(list.list1_, item);
			Assert.True(index >= 0);
			for (int i = 0; i < index; i++) Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_DESTRUCT_MOUNTAIN, Map.state_);
			MoveTo(19, 6);
			Game.Press(SELECT, 3);
			Assert.Equal(0, Chip(19, 6).GetModelId());   // 草地 again
			Assert.Equal(0, Game.Data.stock_[item]);
			Assert.Equal(form.GameForm.STATE_MAIN, Map.state_);
		}

		[Fact]
		public void InspectMapChips()
		{
			Game.NewGame();
			Game.Frames(30);
			MoveTo(9, 14);   // キャベツ畑
			Game.Press(SELECT, 3);
			form.SubForm info = (form.SubForm)Game.Top;
			Assert.Equal(form.SubForm.TYPE_BLOCK_INFO, info.type_);
			Assert.Same(Chip(9, 14), info.mapchip_);
			Game.Press(1 << 21 | SOFT2, 3);
			BackToMap();
			MoveTo(13, 10);   // 出荷場
			Game.Press(SELECT, 3);
			info = (form.SubForm)Game.Top;
			Assert.Equal(form.SubForm.TYPE_BUILD_INFO, info.type_);
			Assert.Equal(4, info.chipModel_.id_);
			Assert.Contains("出荷場", Game.Screen());
		}

		[Fact]
		public void SelectingTheRobotHutHiresARobotAndTheWorkshopShowsTheFactoryInfo()
		{
			Game.NewGame();
			Game.Frames(30);
			MoveTo(7, 10);   // ﾛﾎﾞｯﾄ小屋
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_BUILD_INFO, ((form.SubForm)Game.Top).type_);
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_EMPLOY, ((form.SubForm)Game.Top).type_);
			Game.Press(SELECT, 3);
			Assert.Equal(5, Chip(7, 10).GetBuilding().resident_.type_);
			BackToMap();
			MoveTo(23, 16);   // 工房
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_BUILD_INFO, ((form.SubForm)Game.Top).type_);
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_FACTORY_INFO, ((form.SubForm)Game.Top).type_);
			Assert.Contains("所持している成分", Game.Screen());
		}

		[Fact]
		public void FacilitiesOpenTheirInfoOnTheMapAndMove()
		{
			Game.NewGame();
			Game.Frames(30);
			MoveTo(9, 10);   // 研究所: left/right turn its extraction off and on
			Game.Press(SELECT, 3);
			Assert.Equal(form.SubForm.TYPE_BUILD_INFO, ((form.SubForm)Game.Top).type_);
			game.Building lab = Chip(9, 10).GetBuilding();
			int flag = lab.flag_ & 4;
			Game.Press(LEFT, 3);
			Assert.NotEqual(flag, lab.flag_ & 4);
			Assert.Contains(flag == 0 ? "成分抽出OFF" : "成分抽出ON", Game.Screen());
			Game.Press(SOFT2, 3);
			BackToMap();
			MoveTo(15, 10);   // 直売所: its second page lists its three products
			Game.Press(SELECT, 3);
			Game.Press(DOWN, 3);
			Assert.Equal(3, Game.Screen().Split("？？？？？").Length - 1);
			Game.Press(SOFT2, 3);
			BackToMap();
			OpenBuildList(DOWN);   // 移動
			Game.Press(SELECT, 3);
			BackToMap();
			MoveTo(16, 10);   // 公園
			Game.Press(SELECT, 3);
			MoveTo(15, 9);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(10, Chip(15, 9).GetBuilding().GetModelId());
			Assert.Null(Chip(16, 10).GetBuilding());
		}

		[Fact]
		public void BuildingInfoMovesTheOffice()
		{
			Game.NewGame();
			Game.Frames(30);
			// the facility list opens an office's info as the map does
			form.SubForm info = new form.SubForm(form.SubForm.TYPE_BUILD_INFO);
			info.mapchip_ = Chip(5, 10);
			Game.Forms.Push(info);
			Game.Frames(3);
			Assert.Equal(16, info.chipModel_.type_);
			Assert.NotNull(Chip(5, 10).GetBuilding().GetHomeResident());
			Game.Press(RIGHT, 3);   // 移動
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(form.GameForm.STATE_CHANGE_CHIP, Map.state_);
			MoveTo(15, 5);
			Game.Press(SELECT, 3);
			BackToMap();
			Assert.Equal(2, Chip(15, 5).GetBuilding().GetModelId());
			Assert.Null(Chip(5, 10).GetBuilding());
		}
	}
}
