using System;
using System.IO;
using Xunit;

namespace Program.Tests
{
	// The SubForm screens no other test opens: the popups scripts push (wait 10, new building 22, new resident 70, new crop 48,
	// temporary item 61, present 62), the lists reached by keys (facility list 20, block group list 46, factory info 55,
	// equipment resident list 66), notes 76 and the site dialog 12.
	public class ScreenTests
	{
		const int LEFT = 1 << 16, RIGHT = 1 << 18, DOWN = 1 << 19, SELECT = 1 << 20, SOFT1 = 1 << 21, SOFT2 = 1 << 22, SHARP = 1 << 11;

		static form.SubForm Sub { get { return Game.Top as form.SubForm; } }

		static int Select()
		{
			return (int)typeof(form.SubForm).GetField("select_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Game.Top);
		}

		static void Start()
		{
			Game.NewGame();
			Game.Frames(60);
		}

		// The top screen is this type and shows these texts.
		static void Shows(int type, params string[] texts)
		{
			Assert.True(Sub != null && Sub.type_ == type, "expected " + type + ", top " + (Sub != null ? "" + Sub.type_ : "" + Game.Top));
			foreach(string t in texts) Assert.Contains(t, Game.Screen());
		}

		// A popup's first SELECT ends its animation.
		static void Skip()
		{
			Game.Frames(3);
			Game.Press(SELECT, 3);
		}

		// The next SELECT closes it.
		static void Close()
		{
			for(int i = 0; i < 4 && !(Game.Top is form.GameForm); i++) Game.Press(SELECT, 3);
			Assert.IsType<form.GameForm>(Game.Top);
		}

		// Main menu (soft2) row, then the sub-menu's row.
		static void Menu(int row, int subRow)
		{
			Game.Press(SOFT2, 3);
			for(int i = 0; i < 10 && Select() != row; i++) Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
			for(int i = 0; i < 10 && Select() != subRow; i++) Game.Press(DOWN, 3);
			Game.Press(SELECT, 3);
		}

		[Fact]
		public void ScriptPopupsShowWhatWasFoundAndCloseBackToTheMap()
		{
			Start();
			main.AppData d = Game.Data;
			game.Human taro = (game.Human)d.humans_.ElementAt(0);
			// op 6 waits, then the rest of the event runs (op 7: research points)
			int rp = d.save_.ints[17];
			d.eventData_[149].execsScript_ = new int[][] { new int[] { 6, 20 }, new int[] { 7, 10 } };
			d.ExecEvent(149, null, null);
			Game.Frames(2);
			Shows(form.SubForm.TYPE_WAIT);
			Assert.Equal(rp, d.save_.ints[17]);
			Assert.True(Game.FramesUntil(() => Game.Top is form.GameForm, 60));
			Assert.Equal(rp + 10, d.save_.ints[17]);
			// op 10: a facility not found yet becomes buildable
			d.chipModels_[10].ChangeState(0);
			d.ExecuteScript(new int[][] { new int[] { 10, 10 } });
			Skip();
			Shows(form.SubForm.TYPE_NEW_BUILDING, "公園");
			Close();
			Assert.Equal(1, d.chipModels_[10].state_);
			// op 13: a staff applicant
			d.ExecuteScript(new int[][] { new int[] { 13, 1, 0 } });
			Skip();
			Shows(form.SubForm.TYPE_NEW_RESIDENT, "はなこさんを", "雇用できるようになりました");
			Close();
			// op 25: a crop and its field
			d.ExecuteScript(new int[][] { new int[] { 25, 1 } });
			Skip();
			Shows(form.SubForm.TYPE_NEW_CROP, "新しい作物", "キャベツ畑");
			Close();
			// op 41, from an item's script used on a resident: the item works for a while
			d.ExecuteScript(d.itemData_[4].itemScript_, true, null, new int[] { taro.id_, 4 }, 0);
			Skip();
			Shows(form.SubForm.TYPE_USE_TEMPORARY_ITEM_RESIDENT, "俊足ｼｭｰｽﾞ", "しばらく歩く速度がUP");
			Close();
			int[] kept = (int[])taro.item_.ElementAt(0);
			Assert.Equal(new int[] { 0, 20, 4 }, new int[] { kept[0], kept[1], kept[3] });
			Assert.InRange(kept[2], 1, 600);
			// op 45: a present of money
			long money = d.save_.lngs[0];
			d.ExecuteScript(new int[][] { new int[] { 45, 0, 1, 500 } });
			Skip();
			Shows(form.SubForm.TYPE_PRESENT, "プレゼント", "500円", "をもらいました");
			Assert.Equal(money + 500, d.save_.lngs[0]);
			Close();
		}

		[Fact]
		public void ListScreensTakeTheirKeysAndReturnToTheirCaller()
		{
			Start();
			main.AppData d = Game.Data;
			// facility list (info menu 23 → group list 19 → office): SELECT follows the building on the map
			Menu(3, 1);
			Shows(form.SubForm.TYPE_FACILITY_GROUP_LIST, "事務所");
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_FACILITY_LIST, "事務所 その1", "たろう");
			Game.Press(SELECT, 3);
			form.GameForm gf = Assert.IsType<form.GameForm>(Game.Top);
			Assert.Equal(3, gf.state_);
			// factory info over the create item list: the elements held, closed back to the list
			gf.ChangeState(0);
			d.save_.ints[6] |= 16;
			Menu(1, 1);
			Shows(form.SubForm.TYPE_CREATE_ITEM_LIST);
			Game.Forms.Push(new form.SubForm(form.SubForm.TYPE_FACTORY_INFO));
			Game.Frames(3);
			Shows(form.SubForm.TYPE_FACTORY_INFO, "所持している成分", "でんぷん 25.0");
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_CREATE_ITEM_LIST);
			Game.Press(SOFT2, 3);
			// equipment resident list: SELECT opens the staff's info on the equipment rows, and SELECT there the equipment list
			Game.Forms.Push(new form.SubForm(form.SubForm.TYPE_EQUIP_RESIDENT_LIST));
			Game.Frames(3);
			Shows(form.SubForm.TYPE_EQUIP_RESIDENT_LIST, "装備の変更", "たろう");
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_RESIDENT_INFO, "たろうさん");
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_EQUIPMENT_LIST, "移動道具");
			Game.Forms.RemoveAllForms();
			Game.Forms.Push(d.frmGame_);
			Game.Frames(3);
			// contest: on the field choice, soft1 opens the block group list; its block list puts the cursor on the field
			d.ExecuteScript(new int[][] { new int[] { 27, 0 } });
			Menu(2, 1);
			Game.Press(SELECT, 3);
			Game.ReadTalks();
			Assert.Equal(12, gf.state_);
			Game.Press(SOFT1, 3);
			Shows(form.SubForm.TYPE_BLOCK_GROUP_LIST, "出品する作物の選択", "キャベツ畑");
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_BLOCK_LIST);
			Game.Press(SELECT, 3);
			Assert.Same(gf, Game.Top);
			Assert.Equal(12, gf.state_);
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_BLOCK_INFO, "キャベツ畑", "コンテストに参加");
			// back out of the info, then soft2 (取消) cancels the field choice
			Game.Press(SOFT2, 3);
			Assert.Same(gf, Game.Top);
			Game.Press(SOFT2, 3);
			Assert.Equal(0, gf.state_);
			Assert.Same(gf, Game.Top);   // the press cancelled, it did not also open the main menu
		}

		[Fact]
		public void SharpOverAListShowsTheNotesOfTheChosenEntry()
		{
			Start();
			Game.Press(SOFT1, 3);
			Shows(form.SubForm.TYPE_ITEM_LIST1);
			Game.Press(SHARP, 3);
			Shows(form.SubForm.TYPE_NOTES, "栄養ﾄﾞﾘﾝｸ", "スタッフが元気になります", "閉じる");
			Game.Press(SHARP, 3);
			Shows(form.SubForm.TYPE_ITEM_LIST1);
			Game.Press(SHARP, 3);
			Game.Press(SELECT, 3);
			Shows(form.SubForm.TYPE_ITEM_LIST1);
		}

		[Fact]
		public void ConfigKeepsItsValuesInTheSaves()
		{
			Start();
			main.AppData d = Game.Data;
			d.sysSave_.ints[11] = 1;
			d.sysSave_.ints[3] = 2;
			Menu(4, 1);
			Shows(form.SubForm.TYPE_CONFIG, "ｽﾋﾟｰﾄﾞ 普通", "BG 2");
			Game.Press(DOWN, 3);
			Game.Press(RIGHT, 3);
			Game.Press(DOWN, 3);
			Game.Press(RIGHT, 3);
			Shows(form.SubForm.TYPE_CONFIG, "ｽﾋﾟｰﾄﾞ 高速", "BG 3");
			Game.Press(SOFT2, 3);
			Assert.Equal(1, d.save_.ints[11]);
			d.LoadSystem();
			Assert.Equal(3, d.sysSave_.ints[3]);
		}

		[Fact]
		public void ErrorScreenClosesAndTheApplicationEnds()
		{
			Start();
			Game.Data.map_ = null;
			Game.Press(SHARP, 3);
			Assert.IsType<form.SpForm>(Game.Top);
			Assert.Contains("NullReferenceException", Game.Screen());
			Assert.False(Game.Ended);
			Game.Press(SELECT, 3);
			Assert.Equal(0, Game.Forms.GetFormsNum());
			Assert.True(Game.Ended);
		}

		[Fact]
		public void SiteDialogOpensTheSiteOnYesOnly()
		{
			Start();
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				form.SubForm no = form.SubForm.MakeNoMymenu("公式サイトを開きますか");
				Game.Forms.Push(no);
				Game.Frames(3);
				Shows(form.SubForm.TYPE_NO_MYMENU, "公式サイトを開きますか", "はい", "いいえ");
				Game.Press(RIGHT, 3);
				Game.Press(SELECT, 3);
				Assert.Equal(1, no.result_);
				Assert.IsType<form.GameForm>(Game.Top);
				Assert.DoesNotContain("[browser]", log.ToString());
				form.SubForm yes = form.SubForm.MakeNoMymenu("公式サイトを開きますか");
				Game.Forms.Push(yes);
				Game.Frames(3);
				Game.Press(SELECT, 3);
				Assert.Equal(0, yes.result_);
				Assert.IsType<form.GameForm>(Game.Top);
				Assert.Contains("[browser] " + GameDefines.URL_SITE, log.ToString());
			}
			finally
			{
				Console.SetOut(console);
			}
		}
	}
}
