using Xunit;

namespace Program.Tests
{
	// Staff (residents), robots, lunches, equipment, items, item creation and speciality products (jobs 16-25).
	public class ResidentTests
	{
		const int LEFT = 1 << 16, DOWN = 1 << 19, SELECT = 1 << 20, SOFT1 = 1 << 21, SOFT2 = 1 << 22;

		static int Select()
		{
			return (int)typeof(form.SubForm).GetField("select_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Game.Top);
		}

		static int TypeOfTop()
		{
			return (int)typeof(form.SubForm).GetField("type_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(Game.Top);
		}

		// A new game, on the map and taking keys.
		static void Start()
		{
			Game.NewGame();
			Game.Frames(20);
		}

		// Main menu (soft2) row, then the sub-menu's row.
		static void Menu(int row, int subRow)
		{
			Game.Press(SOFT2, 3);
			for (int i = 0; i < 10 && Select() != row; i++) Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
			for (int i = 0; i < 10 && Select() != subRow; i++) Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
		}

		// BUILD_INFO of a building, pushed as GameForm pushes it when a catch of the building ends.
		static void PushBuildInfo(game.Building b)
		{
			var f = new form.SubForm(27);
			f.mapchip_ = Game.Data.map_.mapchips_[b.yi_][b.xi_];
			Game.Forms.Push(f);
			Game.Frames(3);
		}

		// RESIDENT_INFO of a staff member, pushed as GameForm pushes it on SELECT of a tracked resident.
		static void PushResidentInfo(game.Human h)
		{
			var f = new form.SubForm(26);
			f.human_ = h;
			Game.Forms.Push(f);
			Game.Frames(3);
		}

		// The first visit of an equipment list shows a guide talk: read it through.
		static void SkipGuide(int type)
		{
			Game.Frames(15);
			for (int i = 0; i < 5 && TypeOfTop() != type; i++) Game.Press(SELECT, 10);
			Assert.Equal(type, TypeOfTop());
		}

		static game.Building FindBuilding(int modelId)
		{
			var v = Game.Data.map_.buildings_;
			for (int i = 0; i < v.Size(); i++)
			{
				var b = (game.Building)v.ElementAt(i);
				if (b.GetModelId() == modelId) return b;
			}
			return null;
		}

		static game.Human FirstStaff()
		{
			var v = Game.Data.humans_;
			for (int i = 0; i < v.Size(); i++)
			{
				var h = (game.Human)v.ElementAt(i);
				if (h.type_ == 0) return h;
			}
			return null;
		}

		[Fact]
		public void HireStaffAtAnEmptyOfficeRefusedWithoutMoney()
		{
			Start();
			var d = Game.Data;
			var office = d.map_.Build(2, 20, 10, true).GetBuilding();
			int humans = d.humans_.Size();
			d.save_.lngs[0] = 500;
			PushBuildInfo(office);
			Game.Press(SELECT, 3);
			Assert.Equal(32, TypeOfTop());
			Game.Press(SELECT, 3);
			Assert.Equal(1, TypeOfTop());
			Assert.Equal(humans, d.humans_.Size());
			Game.Press(SELECT, 3);
			d.save_.lngs[0] = 50000;
			Game.Press(SELECT, 3);
			Assert.Equal(humans + 1, d.humans_.Size());
			Assert.Equal(49000, d.save_.lngs[0]);
			var hired = (game.Human)d.humans_.LastElement();
			Assert.Same(hired, office.resident_);
			Assert.Same(office, hired.home_);
			Game.ReadTalks();
			Game.Frames(200);
			Assert.IsType<form.GameForm>(Game.Top);
		}

		[Fact]
		public void SecondOfficeHiresASecondStaffMember()
		{
			Start();
			var d = Game.Data;
			int humans = d.humans_.Size();
			for (int i = 0; i < 2; i++)
			{
				PushBuildInfo(d.map_.Build(2, 20 + 2 * i, 10, true).GetBuilding());
				Game.Press(SELECT, 3);
				Assert.Equal(32, TypeOfTop());
				Game.Press(SELECT, 3);
				Assert.True(Game.ToMap());
			}
			Assert.Equal(humans + 2, d.humans_.Size());
		}

		[Fact]
		public void StaffListTracksStaffThenInfoMovesTheirHome()
		{
			Start();
			Menu(3, 2);
			Assert.Equal(36, TypeOfTop());
			Game.Press(SELECT, 3);
			Game.ReadTalks();
			var gf = Assert.IsType<form.GameForm>(Game.Top);
			Assert.True(Game.FramesUntil(() => gf.state_ == 0, 100));
			Assert.Same(FirstStaff(), gf.focus_);
			Game.Press(SELECT, 3);
			Game.ReadTalks();
			Assert.Equal(26, TypeOfTop());
			for (int i = 0; i < 4; i++) Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
			Game.ReadTalks();
			Assert.Same(gf, Game.Top);
			Assert.Equal(5, gf.state_);
		}

		[Fact]
		public void RobotHiredAtRobotHutIsDestroyedAfterItsTerm()
		{
			Start();
			var d = Game.Data;
			var hut = FindBuilding(8);
			PushBuildInfo(hut);
			Game.Press(SELECT, 3);
			Game.Press(SELECT, 3);
			var robot = hut.resident_;
			Assert.Equal(5, robot.type_);
			Assert.True(d.humans_.Contains(robot));
			// the month-end check pushes it when the robot's 24 months are over
			var f = new form.SubForm(75);
			f.human_ = robot;
			Game.Forms.Push(f);
			Game.Frames(60);
			Game.Press(SELECT, 3);
			Assert.False(d.humans_.Contains(robot));
			Assert.Null(hut.resident_);
			Assert.True(Game.ToMap());
		}

		[Fact]
		public void LunchChosenFromResidentInfo()
		{
			Start();
			var taro = FirstStaff();
			PushResidentInfo(taro);
			Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
			Assert.Equal(35, TypeOfTop());
			Game.Press(SELECT, 3);
			Game.ReadTalks();
			Assert.Equal(26, TypeOfTop());
			Assert.Same(Game.Data.lunchData_[0], taro.lunch_);
		}

		[Fact]
		public void NewLunchFoundWhenItsCropGrowsNearStaff()
		{
			Start();
			var d = Game.Data;
			var taro = FirstStaff();
			Assert.Equal(0, d.lunchData_[1].state_);
			Assert.False(taro.CheckNewLunch());
			game.Block near = null;
			for (int i = 0; i < d.map_.blocks_.Size(); i++)
			{
				var b = (game.Block)d.map_.blocks_.ElementAt(i);
				if (b.state_ > 1 && (near == null || System.Math.Abs(b.mapchip_.xi_ - taro.home_.xi_) + System.Math.Abs(b.mapchip_.yi_ - taro.home_.yi_) < System.Math.Abs(near.mapchip_.xi_ - taro.home_.xi_) + System.Math.Abs(near.mapchip_.yi_ - taro.home_.yi_))) near = b;
			}
			near.SetCrop(d.cropData_[2]);
			// GameForm checks every staff member at noon
			Assert.True(taro.CheckNewLunch());
			Game.Frames(3);
			Assert.Equal(49, TypeOfTop());
			Assert.Equal(1, d.lunchData_[1].state_);
			Game.Frames(80);
			Game.Press(SELECT, 3);
			Assert.IsType<form.GameForm>(Game.Top);
			Assert.Equal(2, taro.GetLunchList().Size());
		}

		[Fact]
		public void EquipmentPutOnAndTakenOff()
		{
			Start();
			var d = Game.Data;
			var taro = FirstStaff();
			d.licenseStock_[0] = 1;
			PushResidentInfo(taro);
			Game.Press(DOWN, 3);
			Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
			Assert.Equal(38, TypeOfTop());
			SkipGuide(38);
			Game.Press(SELECT, 3);
			Assert.Equal(0, taro.equipment_[0]);
			Assert.Equal(0, d.licenseStock_[0]);
			Game.Press(SELECT, 3);
			SkipGuide(38);
			Game.Press(SELECT, 3);
			Assert.Equal(-1, taro.equipment_[0]);
			Assert.Equal(1, d.licenseStock_[0]);
		}

		[Fact]
		public void BuyEquipmentWithResearchPointsRefusedWithoutThem()
		{
			Start();
			var d = Game.Data;
			Menu(1, 2);
			Assert.Equal(28, TypeOfTop());
			SkipGuide(28);
			Game.Press(SELECT, 3);
			Assert.Equal(0, d.licenseStock_[0]);
			Assert.True(Game.FramesUntil(() => Game.Screen().Contains("研究ﾎﾟｲﾝﾄが足りません"), 100), Game.Screen());
			Game.ReadTalks();
			d.save_.ints[17] = 50;
			Game.Frames(3);
			Game.Press(SELECT, 3);
			Assert.Equal(1, d.licenseStock_[0]);
			Assert.Equal(40, d.save_.ints[17]);
		}

		[Fact]
		public void UseItemOnStaffFromTheItemKeyAndOnACrop()
		{
			Start();
			var d = Game.Data;
			int stock = d.stock_[0];
			Game.Press(SOFT1, 3);
			Assert.Equal(18, TypeOfTop());
			Game.Press(SELECT, 3);
			Assert.Equal(37, TypeOfTop());
			Game.Press(SELECT, 3);
			Assert.Equal(21, TypeOfTop());
			Assert.Equal(stock - 1, d.stock_[0]);
			// on a crop: the breeding screen pushes the item list with the crop
			Game.Forms.RemoveAllForms();
			Game.Forms.Push(d.frmGame_);
			var crop = d.cropData_[0];
			int element = crop.elements_[1];
			int fertilizer = d.stock_[1];
			var list = new form.SubForm(18);
			list.list1_ = d.IntegerVectorToIntAry(d.GetCropItemList());
			list.crop_ = crop;
			Game.Forms.Push(list);
			Game.Frames(3);
			Game.Press(SELECT, 3);
			Assert.Equal(44, TypeOfTop());
			for (int i = 0; i < 6 && TypeOfTop() == 44; i++)
			{
				Game.Frames(60);
				Game.Press(SELECT, 3);
			}
			Assert.Equal(fertilizer - 1, d.stock_[1]);
			Assert.Equal(element + 5, crop.elements_[1]);
		}

		[Fact]
		public void CreateItemSpendsFactoryElements()
		{
			Start();
			var d = Game.Data;
			int stock = d.stock_[1];
			int element = d.factory_.elements_[1];
			Menu(1, 1);
			Assert.Equal(56, TypeOfTop());
			Game.Press(SELECT, 3);
			Assert.Equal(stock + 1, d.stock_[1]);
			Assert.Equal(element - 10, d.factory_.elements_[1]);
		}

		[Fact]
		public void SpecialityProductDevelopedAtTheShop()
		{
			Start();
			var d = Game.Data;
			int element = d.factory_.elements_[1];
			int rp = d.save_.ints[17];
			Menu(1, 3);
			Assert.Equal(73, TypeOfTop());
			Game.Press(SELECT, 3);
			Assert.Equal(57, TypeOfTop());
			Game.Press(SELECT, 3);
			Assert.Equal(58, TypeOfTop());
			Assert.Equal(element - 10, d.factory_.elements_[1]);
			for (int i = 0; i < 6 && TypeOfTop() == 58; i++)
			{
				Game.Frames(60);
				Game.Press(SELECT, 3);
			}
			Assert.Equal(73, TypeOfTop());
			Assert.Equal(1, d.chipModels_[9].chipItemIndex_);
			Assert.Equal(rp + 20, d.save_.ints[17]);
		}
	}
}
