// The game's form base: form stack, soft labels, texts and the window and command frames its forms draw.
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	public class MyFormBase : bririlin.unity.form.FormBase
	{
		// DrawWindow の戻り値の添字
		public const int WNDRET_LEFT = 0;
		public const int WNDRET_TOP = 1;
		public const int WNDRET_RIGHT = 2;
		public const int WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4;
		public const int WNDRET_BOX_TOP = 5;
		public const int WNDRET_BOX_RIGHT = 6;
		public const int WNDRET_BOX_BOTTOM = 7;
		public const int WNDRET_BOX_WIDTH = 8;
		public const int WNDRET_BOX_HEIGHT = 9;

		public const int WNDFLAG_BOX = 1;
		public const int WNDFLAG_LEFT_ARW = 2;
		public const int WNDFLAG_RIGHT_ARW = 4;

		// DrawCommand の戻り値の添字
		public const int CMND_RECT_X = 0;
		public const int CMND_RECT_Y = 1;
		public const int CMND_RECT_W = 2;
		public const int CMND_RECT_H = 3;

		private const int TITLE_H = 18;
		private const int CMND_H = 16;

		protected AppData apdat_;
		protected Canvas canvas_ = Canvas.GetInstance();
		protected FormManager formMan_ = FormManager.GetInstance();
		protected surface.GameView view_ = surface.GameView.GetInstance();
		protected IApplication app_ = IApplication.GetCurrentApp();
		protected int draw_;
		private int[] softLabel_;

		public MyFormBase(int id) : base(id)
		{
		}

		public override bool Init()
		{
			apdat_ = AppData.GetInstance();
			if (app_ == null) app_ = IApplication.GetCurrentApp();
			return base.Init();
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			draw_ = (draw_ + 1) % int.MaxValue;
		}

		public bool Push(bririlin.unity.form.FormBase form)
		{
			return formMan_.Push(form);
		}

		// 文言だけのﾀﾞｲｱﾛｸﾞを開く
		public bool Push(string text)
		{
			return Push(SubForm.MakeDialog(text));
		}

		public bool Pop()
		{
			return formMan_.Pop(this);
		}

		public bool Active()
		{
			return formMan_.GetTopForm() == this;
		}

		public void SetSoftLabel(int left, int right, string leftText = null, string rightText = null)
		{
			softLabel_ = new int[] { left, right };
			canvas_.SetSoftLabel(left, right);
		}

		// 上のﾌｫｰﾑが閉じて戻ったとき、このﾌｫｰﾑのｿﾌﾄｷｰﾗﾍﾞﾙに戻す
		public override bool Resume()
		{
			if (softLabel_ != null)
			{
				canvas_.SetSoftLabel(softLabel_[0], softLabel_[1]);
			}
			return base.Resume();
		}

		// 設定画面の値 (SubForm.CONFIG_VALUES の順: 画面, ｽﾋﾟｰﾄﾞ, BG, 効果音, 画面回転) はｾｰﾌﾞに持つ: ｽﾋﾟｰﾄﾞは save_.ints、他は sysSave_.ints
		private static readonly int[] CONFIG_SAVE_INDEX = { 14, 11, 3, 4, 13 };

		public override int GetTouchValue(int type, int index)
		{
			int i = System.Array.IndexOf(SubForm.CONFIG_VALUES, type | index);
			return (i == SubForm.CONFIG_SPEED ? apdat_.save_ : apdat_.sysSave_).ints[CONFIG_SAVE_INDEX[i]];
		}

		public override void SetTouchValue(int type, int value)
		{
			int i = System.Array.IndexOf(SubForm.CONFIG_VALUES, type);
			(i == SubForm.CONFIG_SPEED ? apdat_.save_ : apdat_.sysSave_).ints[CONFIG_SAVE_INDEX[i]] = value;
		}

		public int GetGameWidth()
		{
			return view_.GetGameWidth();
		}

		public int GetGameHeight()
		{
			return view_.GetGameHeight();
		}

		public static string LT(string text)
		{
			return Language.TranslateText(text, true);
		}

		public static LayoutFormat LF(string spec)
		{
			return new LayoutFormat(spec);
		}

		public static bool Jp()
		{
			return Language.Japanese();
		}

		public static bool En()
		{
			return Language.GetLanguageCode() == "en-US";
		}

		public static string YEN(long value)
		{
			return YEN(value, LT("円"), false);
		}

		public static string YEN(long value, string unit, bool front)
		{
			string num = value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
			return front ? unit + num : num + unit;
		}

		// 画面中央に幅 w 高さ h のｳｨﾝﾄﾞｳ。side/header/footer はボックスと枠の間の余白。
		public int[] DrawWindow(Graphics g, int w, int h, string title, int side, int header, int footer, int flag)
		{
			int left = (GetGameWidth() - w) / 2;
			int top = (GetGameHeight() - h) / 2;
			int[] r = new int[10];
			r[WNDRET_LEFT] = left;
			r[WNDRET_TOP] = top + TITLE_H;
			r[WNDRET_RIGHT] = left + w;
			r[WNDRET_BOTTOM] = top + h;
			r[WNDRET_BOX_LEFT] = left + side;
			r[WNDRET_BOX_TOP] = r[WNDRET_TOP] + header;
			r[WNDRET_BOX_RIGHT] = r[WNDRET_RIGHT] - side;
			r[WNDRET_BOX_BOTTOM] = r[WNDRET_BOTTOM] - footer;
			r[WNDRET_BOX_WIDTH] = r[WNDRET_BOX_RIGHT] - r[WNDRET_BOX_LEFT];
			r[WNDRET_BOX_HEIGHT] = r[WNDRET_BOX_BOTTOM] - r[WNDRET_BOX_TOP];

			g.SetColor(Graphics.GetColorOfRGB(235, 113, 73));
			g.FillRect(left, top, w, h);
			g.SetColor(Graphics.GetColorOfRGB(255, 246, 228));
			g.FillRect(left + 2, r[WNDRET_TOP], w - 4, h - TITLE_H - 2);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(title, left + w / 2, top + 3, Graphics.HCENTER);
			if (BitUtil.Check(flag, WNDFLAG_BOX))
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.FillRect(r[WNDRET_BOX_LEFT], r[WNDRET_BOX_TOP], r[WNDRET_BOX_WIDTH], r[WNDRET_BOX_HEIGHT]);
				g.SetColor(Graphics.GetColorOfRGB(200, 160, 120));
				g.DrawRect(r[WNDRET_BOX_LEFT], r[WNDRET_BOX_TOP], r[WNDRET_BOX_WIDTH], r[WNDRET_BOX_HEIGHT]);
			}
			int arrowY = top + h / 2 - 6;
			g.SetColor(Graphics.GetColorOfRGB(235, 113, 73));
			if (BitUtil.Check(flag, WNDFLAG_LEFT_ARW))
			{
				g.DrawString("<", left - 1, arrowY, Graphics.RIGHT);
			}
			if (BitUtil.Check(flag, WNDFLAG_RIGHT_ARW))
			{
				g.DrawString(">", left + w + 1, arrowY, Graphics.LEFT);
			}
			return r;
		}

		// ボックスの上の見出し行、下のｺﾏﾝﾄﾞ行の y
		public int GetBoxHeaderY(int boxTop)
		{
			return boxTop - 16;
		}

		public int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + 3;
		}

		// ｺﾏﾝﾄﾞﾎﾞﾀﾝ: 今の色で文字と枠を描き、{x, y, w, h} を返す。
		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return DrawCommand(null, g, text, x, y, -1, anchor, active, margin, cursor);
		}

		public int[] DrawCommand(Graphics g, string text, int x, int y, int width, int anchor, bool active, int margin, bool cursor)
		{
			return DrawCommand(null, g, text, x, y, width, anchor, active, margin, cursor);
		}

		public int[] DrawCommand(LayoutFormat f, Graphics g, string text, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return DrawCommand(f, g, text, x, y, -1, anchor, active, margin, cursor);
		}

		private int[] DrawCommand(LayoutFormat f, Graphics g, string text, int x, int y, int width, int anchor, bool active, int margin, bool cursor)
		{
			int w = width >= 0 ? width : g.GetFont().StringWidth(text) + margin * 2;
			int left = (anchor & Graphics.HCENTER) != 0 ? x - w / 2 : (anchor & Graphics.RIGHT) != 0 ? x - w : x;
			if (active)
			{
				g.DrawRect(left, y, w, CMND_H);
			}
			if (cursor)
			{
				g.DrawString("▶", left - 13, y + 2, Graphics.LEFT);
			}
			if (f != null)
			{
				g.DrawString(f, text, left + w / 2, y + 2, Graphics.HCENTER);
			}
			else
			{
				g.DrawString(text, left + w / 2, y + 2, Graphics.HCENTER);
			}
			return new int[] { left, y, w, CMND_H };
		}
	}
}
