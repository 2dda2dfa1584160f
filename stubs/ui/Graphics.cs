// Stand-in for the bririlin.unity.ui framework's Graphics, Font, Image and text formats; not the original.
// Images and shapes paint nothing; every string drawn is recorded with its place, per frame.
using System;
using System.Collections.Generic;
using System.Linq;
using bririlin.unity.graphics;
using surface;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		public const int LEFT = 1, HCENTER = 2, RIGHT = 4, TOP = 16, VCENTER = 32;
		public const int RENDER_NORMAL = 0, RENDER_ALPHA = 1, ALPHA = 1, ADD = 2;

		static List<(int x, int y, string s)> frame_ = new List<(int x, int y, string s)>();
		static List<(int x, int y, string s)> last_ = new List<(int x, int y, string s)>();
		static bool autoLayout_;
		static float outline_;
		internal static readonly Graphics screen_ = new Graphics();

		int color_;
		Font font_ = new Font();
		int ox_, oy_;
		int[] clip_, imageClip_;
		Stack<int[]> clips_ = new Stack<int[]>();
		Stack<int[]> origins_ = new Stack<int[]>();
		Stack<Matrix> matrices_ = new Stack<Matrix>();
		int op_ = RENDER_NORMAL, src_ = 255, dst_;
		bool sharp_;
		int[] sharpness_ = new int[3];
		MeshManager mesh_ = new MeshManager();

		public static void BeginFrame()
		{
			frame_.Clear();
			screen_.Reset();
		}

		public static void EndFrame()
		{
			last_ = new List<(int x, int y, string s)>(frame_);
		}

		public static string ScreenText()
		{
			return string.Join("\n", last_.GroupBy(t => t.y).OrderBy(r => r.Key)
				.Select(r => string.Join(" ", r.OrderBy(t => t.x).Select(t => t.s))));
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (r & 255) << 16 | (g & 255) << 8 | (b & 255);
		}

		public static void SetAutoTextLayout(bool on)
		{
			autoLayout_ = on;
		}

		public static void SetOutlineWidth(float width)
		{
			outline_ = width;
		}

		internal void Reset()
		{
			ox_ = oy_ = 0;
			clip_ = imageClip_ = null;
			clips_.Clear();
			origins_.Clear();
			matrices_.Clear();
			SetRenderMode();
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetColor(int r, int g, int b)
		{
			color_ = GetColorOfRGB(r, g, b);
		}

		public void SetFont(Font font)
		{
			font_ = font;
		}

		public Font GetFont(Font fallback = null)
		{
			return font_ ?? fallback;
		}

		public MeshManager GetMeshManager()
		{
			return mesh_;
		}

		public void SetRenderMode(int op = RENDER_NORMAL, int src = 255, int dst = 0)
		{
			op_ = op;
			src_ = src;
			dst_ = dst;
		}

		public int GetRenderModeOperator()
		{
			return op_;
		}

		public int GetRenderModeSrcRatio()
		{
			return src_;
		}

		public void SetSharpnessEnable(bool on, int level = 0, int w = 0, int h = 0)
		{
			sharp_ = on;
			sharpness_ = new int[] { level, w, h };
		}

		public void SetOrigin(int x, int y)
		{
			ox_ = x;
			oy_ = y;
		}

		public int GetOriginX()
		{
			return ox_;
		}

		public int GetOriginY()
		{
			return oy_;
		}

		public void PushOrigin(int x, int y, bool absolute)
		{
			origins_.Push(new int[] { ox_, oy_ });
			ox_ = absolute ? x : ox_ + x;
			oy_ = absolute ? y : oy_ + y;
		}

		public void PopOrigin()
		{
			int[] o = origins_.Pop();
			SetOrigin(o[0], o[1]);
		}

		public void PushMatrix(Matrix m)
		{
			matrices_.Push(m);
		}

		public void PopMatrix()
		{
			matrices_.Pop();
		}

		public void BeginLocalCoordination(ref int width, ref int height)
		{
			clips_.Push(clip_);
			clip_ = null;
			foreach(Matrix m in matrices_)
			{
				width = (int)(width / m.sx_);
				height = (int)(height / m.sy_);
			}
		}

		public void EndLocalCoordination()
		{
			clip_ = clips_.Pop();
		}

		public void SetClip(float x, float y, float w, float h)
		{
			clip_ = new int[] { (int)x + ox_, (int)y + oy_, (int)w, (int)h };
		}

		public void ClearClip()
		{
			clip_ = null;
		}

		public void ClipRect(float x, float y, float w, float h, bool intersect)
		{
			clips_.Push(clip_);
			int[] r = { (int)x + ox_, (int)y + oy_, (int)w, (int)h };
			if(intersect && clip_ != null)
			{
				int l = Math.Max(r[0], clip_[0]), t = Math.Max(r[1], clip_[1]);
				int rr = Math.Min(r[0] + r[2], clip_[0] + clip_[2]), b = Math.Min(r[1] + r[3], clip_[1] + clip_[3]);
				r = new int[] { l, t, Math.Max(0, rr - l), Math.Max(0, b - t) };
			}
			clip_ = r;
		}

		public void PopClip()
		{
			clip_ = clips_.Pop();
		}

		public void SetImageClip(float x, float y, float w, float h)
		{
			imageClip_ = new int[] { (int)x + ox_, (int)y + oy_, (int)w, (int)h };
		}

		public void ClearImageClip()
		{
			imageClip_ = null;
		}

		// Shapes: an opaque filled area hides the text drawn under it this frame.
		public void FillRect(float x, float y, float w, float h)
		{
			Cover(x, y, w, h);
		}

		public void FillArc(float x, float y, float w, float h, float start, float arc)
		{
			if(arc >= 360) Cover(x, y, w, h);
		}

		public void DrawRect(float x, float y, float w, float h)
		{
			Cover(x, y, w, 1);
			Cover(x, y + h, w, 1);
		}

		public void DrawLine(float x1, float y1, float x2, float y2, float width)
		{
			Cover(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1) + width, Math.Abs(y2 - y1) + width);
		}

		public void DrawArc(float x, float y, float w, float h, float start, float arc, float width)
		{
			Cover(x, y, w, width);
		}

		// Images are blank: nothing to paint.
		public void DrawImage(Image img, int x, int y, int sx, int sy, int w, int h)
		{
		}

		public void DrawScaledImage(Image img, int x, int y, int w, int h, int sx, int sy, int sw, int sh)
		{
		}

		void Cover(float x, float y, float w, float h)
		{
			if(op_ != RENDER_NORMAL || src_ < 255) return;
			int l = (int)x + ox_, t = (int)y + oy_;
			frame_.RemoveAll(s => s.x >= l && s.x < l + w && s.y >= t && s.y < t + h);
		}

		public void DrawString(string s, float x, float y, int anchor = LEFT)
		{
			Put(s, x, y, anchor);
		}

		public void DrawString(string s, float x, float y, int anchor, int color)
		{
			SetColor(color);
			Put(s, x, y, anchor);
		}

		public void DrawString(long n, float x, float y, int anchor = LEFT)
		{
			Put(n.ToString(), x, y, anchor);
		}

		public void DrawString(LayoutFormat f, string s, float x, float y, int anchor = LEFT)
		{
			Put(f, s, x, y, anchor);
		}

		public void DrawString(LayoutFormat f, long n, float x, float y, int anchor = LEFT)
		{
			Put(f, n.ToString(), x, y, anchor);
		}

		public void DrawString(LayoutFormat f, string s, float x, float y, int anchor, int color)
		{
			SetColor(color);
			Put(f, s, x, y, anchor);
		}

		public void DrawStringBold(string s, float x, float y, int edgeColor, int anchor = LEFT)
		{
			Put(s, x, y, anchor);
		}

		public void DrawStringBold(LayoutFormat f, string s, float x, float y, int edgeColor, int anchor = LEFT)
		{
			Put(f, s, x, y, anchor);
		}

		void Put(LayoutFormat f, string s, float x, float y, int anchor)
		{
			Font old = font_;
			font_ = new Font();
			font_.SetSize(f.size_ > 0 ? f.size_ : old.GetSize());
			Put(s, x + f.dx_, y + f.dy_, anchor);
			font_ = old;
		}

		internal void Put(string s, float x, float y, int anchor)
		{
			if(s == null || src_ == 0) return;
			string[] lines = autoLayout_ ? TextLayout.Strip(s).Split('\n') : new string[] { s };
			foreach(string line in lines)
			{
				float w = font_.StringWidth(line);
				float ax = x + ox_ - ((anchor & RIGHT) != 0 ? w : (anchor & HCENTER) != 0 ? w / 2 : 0);
				float ay = y + oy_ - ((anchor & VCENTER) != 0 ? font_.GetSize() / 2 : 0);
				foreach(Matrix m in matrices_)
				{
					ax = (ax - m.cx_) * m.sx_ + m.cx_;
					ay = (ay - m.cy_) * m.sy_ + m.cy_;
				}
				bool inside = clip_ == null || (ay >= clip_[1] && ay < clip_[1] + clip_[3] && ax + w > clip_[0] && ax < clip_[0] + clip_[2]);
				if(inside && line.Trim().Length > 0) frame_.Add(((int)Math.Round(ax), (int)Math.Round(ay), line));
				y += font_.GetSize() + 2;
			}
		}
	}

	// The text format the forms' LF("size,dx,dy") makes: font size and offsets ("+1", "-15" or empty).
	public class LayoutFormat
	{
		internal int size_, dx_, dy_;

		public LayoutFormat(string spec)
		{
			string[] p = (spec ?? "").Split(',');
			int.TryParse(p[0], out size_);
			if(p.Length > 1) int.TryParse(p[1], out dx_);
			if(p.Length > 2) int.TryParse(p[2], out dy_);
		}
	}

	public class Font
	{
		static int defaultSize_ = 12;
		int size_ = defaultSize_;

		public void SetSize(int size, bool asDefault = false)
		{
			size_ = size;
			if(asDefault) defaultSize_ = size;
		}

		public int GetSize()
		{
			return size_;
		}

		public int StringWidth(string s)
		{
			int w = 0;
			foreach(char c in s ?? "")
			{
				w += c < 0x100 || (c >= 0xFF61 && c <= 0xFF9F) ? size_ / 2 : size_;
			}
			return w;
		}

		public void Dispose()
		{
			size_ = defaultSize_;
		}
	}

	public class Image
	{
		public enum Format { ARGB32 }
		public enum Filter { Point, Bilinear }

		int width_, height_;

		public Image(int width = 16, int height = 16)
		{
			width_ = width;
			height_ = height;
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}
	}
}
