// Stand-in for the surface framework's GameView (screen size, touch areas, effects) and Matrix; not the original.
// There is no touch screen here: touch areas are kept per frame, and no touch ever comes in.
using System.Collections.Generic;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace surface
{
	public class GameView
	{
		public const int TT_MESSAGE = 0x100000;

		static GameView instance_;

		int x_, y_, width_ = 240, height_ = 240, scale_ = 100, sideSoft_;
		List<TouchComponent> components_ = new List<TouchComponent>();
		List<TouchEffect> effects_ = new List<TouchEffect>();
		TouchComponent first_;
		public int lastTouchX, lastTouchY;

		public static GameView GetInstance()
		{
			return instance_ ?? (instance_ = new GameView());
		}

		internal void SetSize(int width, int height)
		{
			width_ = width;
			height_ = height;
		}

		public int GetX()
		{
			return x_;
		}

		public int GetY()
		{
			return y_;
		}

		public int GetGameWidth()
		{
			return width_;
		}

		public int GetGameHeight()
		{
			return height_;
		}

		public int GetScaleRatio()
		{
			return scale_;
		}

		public int GetSideSoftWidth()
		{
			return sideSoft_;
		}

		public static void AddTouch(int id, TouchOption option)
		{
			GameView v = GetInstance();
			AddTouch(null, id, 0, 0, v.width_, v.height_, 0, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option = null)
		{
			int ox = g != null ? g.GetOriginX() : 0, oy = g != null ? g.GetOriginY() : 0;
			GetInstance().components_.Add(new TouchComponent(id, value, x + ox, y + oy, w, h, option));
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			short[] r = seb.GetBoundingRect(frame);
			AddTouch(g, id, x + r[0], y + r[1], r[2], r[3], value);
		}

		public void ClearTouchComponent()
		{
			components_.Clear();
			effects_.RemoveAll(e => e.frames_ >= 0 && e.frames_-- == 0);
		}

		public bool CheckFirstTouch(int id)
		{
			return first_ != null && first_.id == id;
		}

		public TouchEffect AddEffect(int type, int x, int y, int frames, int[] arg)
		{
			TouchEffect e = new TouchEffect(type, x, y, frames);
			e.arg_ = arg;
			effects_.Add(e);
			return e;
		}
	}

	public class TouchEffect
	{
		public int[] arg_;
		internal int type_, x_, y_, frames_;

		internal TouchEffect(int type, int x, int y, int frames)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			frames_ = frames;
		}
	}

	public class Matrix
	{
		internal float sx_ = 1, sy_ = 1, cx_, cy_;

		public static Matrix ScaleTemporary(float sx, float sy, float cx, float cy)
		{
			return new Matrix { sx_ = sx, sy_ = sy, cx_ = cx, cy_ = cy };
		}
	}
}
