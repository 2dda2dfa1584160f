// Stand-in for the bririlin.unity.ui framework's TextLayout; not the original.
// Lays text out in its box (tags stripped, lines wrapped), types it out at its speed and reports its end.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace bririlin.unity.ui
{
	public class TextLayout
	{
		static readonly Regex TAG = new Regex("<br>|</?[a-zA-Z]+(=[^>]*)?>");

		bool typeOut_, wrap_;
		int width_, height_, speed_ = 1000, color_, lineSpace_, anchor_ = Graphics.LEFT;
		Font font_ = new Font();
		string text_ = "";
		List<string> lines_ = new List<string>();
		int chars_, shown_;

		public TextLayout(bool typeOut = true, bool wrap = true)
		{
			typeOut_ = typeOut;
			wrap_ = wrap;
		}

		internal static string Strip(string s)
		{
			return TAG.Replace(s, m => m.Value == "<br>" ? "\n" : "");
		}

		public void SetSize(float width, float height)
		{
			width_ = (int)width;
			height_ = (int)height;
			Layout();
		}

		public void SetSpeed(int speed)
		{
			speed_ = speed;
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetLineSpace(int space)
		{
			lineSpace_ = space;
		}

		public void SetFontSize(int size)
		{
			font_.SetSize(size);
			Layout();
		}

		public void SetAnchor(int anchor)
		{
			anchor_ = anchor;
		}

		public void SetText(string text)
		{
			text_ = text ?? "";
			Layout();
			shown_ = typeOut_ ? 0 : chars_ * 1000;
		}

		public string GetText()
		{
			return text_;
		}

		void Layout()
		{
			lines_.Clear();
			chars_ = 0;
			foreach(string para in Strip(text_).Split('\n'))
			{
				string line = "";
				foreach(char c in para)
				{
					if(wrap_ && width_ > 0 && line.Length > 0 && font_.StringWidth(line + c) > width_)
					{
						lines_.Add(line);
						line = "";
					}
					line += c;
				}
				lines_.Add(line);
				chars_ += para.Length;
			}
		}

		public void Frame()
		{
			shown_ = System.Math.Min(shown_ + speed_, chars_ * 1000);
		}

		public bool IsEnd()
		{
			return shown_ >= chars_ * 1000;
		}

		public void Flush()
		{
			shown_ = chars_ * 1000;
		}

		public void Reset()
		{
			shown_ = 0;
		}

		public int GetHeight()
		{
			return lines_.Count * (font_.GetSize() + lineSpace_);
		}

		public void Draw(Graphics g, int x, int y)
		{
			int left = shown_ / 1000;
			int lh = font_.GetSize() + lineSpace_;
			int top = y;
			if((anchor_ & Graphics.VCENTER) != 0 && height_ > 0) top += (height_ - GetHeight()) / 2;
			int ax = (anchor_ & Graphics.RIGHT) != 0 ? x + width_ : (anchor_ & Graphics.HCENTER) != 0 ? x + width_ / 2 : x;
			Font old = g.GetFont();
			g.SetFont(font_);
			g.SetColor(color_);
			for(int i = 0; i < lines_.Count && left > 0; i++)
			{
				if(height_ > 0 && top + i * lh - y >= height_) break;
				string s = lines_[i].Length <= left ? lines_[i] : lines_[i].Substring(0, left);
				left -= lines_[i].Length;
				g.Put(s, ax, top + i * lh, anchor_ & (Graphics.RIGHT | Graphics.HCENTER | Graphics.LEFT));
			}
			g.SetFont(old);
		}

		public static void Draw(Graphics g, string text, float x, float y, int color, int anchor)
		{
			Draw(null, g, text, x, y, 0, 0, color, 0, anchor);
		}

		public static void Draw(LayoutFormat f, Graphics g, string text, float x, float y, int color, int anchor)
		{
			Draw(f, g, text, x, y, 0, 0, color, 0, anchor);
		}

		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			Draw(null, g, text, x, y, w, h, color, lineSpace, anchor);
		}

		public static void Draw(LayoutFormat f, Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			TextLayout t = new TextLayout(false, true);
			if(f != null && f.size_ > 0) t.font_.SetSize(f.size_);
			else t.font_.SetSize(g.GetFont().GetSize());
			t.SetSize(w, h);
			t.SetColor(color);
			t.SetLineSpace(lineSpace);
			t.SetAnchor(anchor);
			t.SetText(text);
			int ax = (int)x + (f != null ? f.dx_ : 0);
			t.Draw(g, ax, (int)y + (f != null ? f.dy_ : 0));
		}
	}
}
