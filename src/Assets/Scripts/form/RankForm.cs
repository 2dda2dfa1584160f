// ハイスコア画面: システムメニューから開き、総合評価と売上の最高記録を表示する
using bririlin.unity.ui;
using main;

namespace form
{
	public class RankForm : MyFormBase
	{
		public RankForm() : base(3)
		{
		}

		public override bool Init()
		{
			base.Init();
			canvas_.DecideKeyState();
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3], null, null);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3) || canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
			{
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int x = (view_.GetGameWidth() - 240) / 2;
			g.SetColor(Graphics.GetColorOfRGB(0, 49, 174));
			g.FillRect(x, 40, 240, 150);
			g.SetColor(AppData.COLOR_WHITE);
			g.DrawString(LT("ハイスコア"), x + 10, 50);
			g.DrawString(LT("総合評価"), x + 10, 80);
			g.DrawString(AppData.CommaSeparate(apdat_.GetHighScore()) + " " + apdat_.sysSave_.strs[0], x + 20, 96);
			g.DrawString(LT("売上金額"), x + 10, 130);
			g.DrawString(YEN(apdat_.GetMoneyHighScore()) + " " + apdat_.sysSave_.strs[(int)AppData.SYS.scoreName_], x + 20, 146);
		}
	}
}
