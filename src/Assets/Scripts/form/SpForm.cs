// エラー表示画面: 起動中やゲーム中に起きた例外の内容を表示する。決定ｷｰで閉じる
using bririlin.unity.ui;
using main;

namespace form
{
	public class SpForm : MyFormBase
	{
		private const int COLS = 38;
		private const int LINE_H = 14;
		private java.util.Vector lines_ = new java.util.Vector();
		private int scroll_;

		public SpForm(System.Exception e) : base(6)
		{
			foreach (string line in e.ToString().Replace("\r", "").Split('\n'))
			{
				for (int i = 0; i == 0 || i < line.Length; i += COLS)
				{
					lines_.AddElement(line.Substring(i, System.Math.Min(COLS, line.Length - i)));
				}
			}
		}

		public override bool Update()
		{
			base.Update();
			if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
			{
				scroll_ = AppData.ClampMin(scroll_ - 1, 0);
			}
			if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
			{
				scroll_ = AppData.ClampMax(scroll_ + 1, lines_.Size() - 1);
			}
			if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
			{
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 128));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetColor(AppData.COLOR_WHITE);
			for (int i = scroll_; i < lines_.Size() && (i - scroll_ + 1) * LINE_H < view_.GetGameHeight(); i++)
			{
				g.DrawString((string)lines_.ElementAt(i), 2, 2 + (i - scroll_) * LINE_H);
			}
		}
	}
}
