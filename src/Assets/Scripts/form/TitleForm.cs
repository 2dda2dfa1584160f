// タイトル画面: 左右でﾃﾞｰﾀ1/2、上下でそのｵｰﾄｾｰﾌﾞを選び、セーブメニューから続き・新規・削除を選ぶ
using bririlin.unity.ui;
using bririlin.unity.io;
using java.lang;
using main;

namespace form
{
	public class TitleForm : MyFormBase
	{
		private SubForm menu_;
		private int result_;
		private int frame_;
		private bool auto_;

		public TitleForm() : base(1)
		{
		}

		public override string ToString()
		{
			return "TitleForm:" + result_;
		}

		public override bool Init()
		{
			base.Init();
			canvas_.DecideKeyState();
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
			menu_ = null;
			result_ = -1;
			frame_ = 0;
			auto_ = false;
			apdat_.PlayBgm(1);
			return true;
		}

		public override bool Resume()
		{
			base.Resume();
			if (menu_ != null)
			{
				result_ = menu_.result_;
				menu_ = null;
			}
			return true;
		}

		public override bool Update()
		{
			base.Update();
			frame_ = (frame_ + 1) % int.MaxValue;
			int slot = apdat_.sysSave_.ints[AppData.SYSTEM_CURRENT_SAVESLOT];
			int date = (int)(auto_ ? AppData.SYS.autoDate_ : AppData.SYS.saveDate_) + slot;
			int result = result_;
			result_ = -1;
			if (result == 0)
			{
				if (apdat_.sysSave_.ints[date] == -1)
				{
					return Push(SubForm.MakeDialog(LT("ｾｰﾌﾞﾃﾞｰﾀがありません")));
				}
				apdat_.LoadGame(slot, auto_);
				return formMan_.ChangeCurrentForm(apdat_.frmGame_);
			}
			if (result == 1)
			{
				string name = apdat_.sysSave_.strs[(int)(auto_ ? AppData.SYS.autoName_ : AppData.SYS.saveName_) + slot];
				if (name == null || name.Length == 0)
				{
					name = LT("ﾌﾞﾘﾘﾝ農園");
				}
				apdat_.NewGame(slot, name);
				return formMan_.ChangeCurrentForm(apdat_.frmGame_);
			}
			if (result == 2)
			{
				RecordStore.WriteRecord(0, (auto_ ? 3 : 1) + slot, new byte[0]);
				apdat_.sysSave_.ints[date] = -1;
				apdat_.SaveSystem();
				return true;
			}
			if (canvas_.CheckKeyPulse(65536 | 262144))
			{
				apdat_.sysSave_.ints[AppData.SYSTEM_CURRENT_SAVESLOT] = 1 - slot;
			}
			if (canvas_.CheckKeyPulse(131072 | 524288))
			{
				auto_ = !auto_;
			}
			if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
			{
				menu_ = new SubForm(SubForm.TYPE_SAVE_MENU);
				return Push(menu_);
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int w = view_.GetGameWidth();
			int h = view_.GetGameHeight();
			AppData.DrawGradation(g, 0, 0, w, h, 78, 151, 255, 255, 255, 255);
			g.SetColor(AppData.COLOR_WHITE);
			g.DrawString(IApplication.GetCurrentApp().GetPackageName(), 20, 60);
			int slot = apdat_.sysSave_.ints[AppData.SYSTEM_CURRENT_SAVESLOT];
			int date = apdat_.sysSave_.ints[(int)(auto_ ? AppData.SYS.autoDate_ : AppData.SYS.saveDate_) + slot];
			string text = LT("ﾃﾞｰﾀ") + (slot + 1) + (auto_ ? LT(" ｵｰﾄ ") : " ");
			if (date == -1)
			{
				text += LT("なし");
			}
			else
			{
				text += (date / 10000 + 1) + LT("年") + (date / 100 % 100 + 1) + LT("月") + (date % 100 + 1) + LT("週") + " " + apdat_.sysSave_.strs[(int)(auto_ ? AppData.SYS.autoName_ : AppData.SYS.saveName_) + slot];
				g.DrawString(YEN(JLong.ParseLong(apdat_.sysSave_.strs[(int)(auto_ ? AppData.SYS.autoMoney_ : AppData.SYS.saveMoney_) + slot])), 20, 140);
			}
			g.DrawString(text, 20, 120);
			if (frame_ / 10 % 2 == 0)
			{
				g.DrawString(LT("決定ｷｰでｽﾀｰﾄ"), 20, h - 40);
			}
		}
	}
}
