// Stand-in for the bririlin.unity.ui framework's Canvas (key input, soft labels, browser); not the original.
using System;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		public const int KEY_0 = 1, KEY_LEFT = 1 << 16, KEY_UP = 1 << 17, KEY_RIGHT = 1 << 18, KEY_DOWN = 1 << 19, KEY_FIRE = 1 << 20;
		public const int KEY_SOFT3 = 3;

		static Canvas instance_;

		int queued_, state_, pulse_, repeat_;
		int[] held_ = new int[32];
		int repeatInterval_ = 10, doubleInterval_ = 4;
		int background_;
		bool linearFilter_ = true;
		IApplication display_;
		int[] softLabels_ = new int[2], shownLabels_ = new int[2];

		public static Canvas GetInstance()
		{
			return instance_ ?? (instance_ = new Canvas());
		}

		public static void OpenBrowser(string url)
		{
			Console.WriteLine("[browser] " + url);
		}

		public void PressKey(int mask)
		{
			queued_ |= mask;
		}

		public void DecideKeyState()
		{
			int prev = state_;
			state_ = queued_;
			queued_ = 0;
			pulse_ = state_ & ~prev;
			repeat_ = 0;
			for(int i = 0; i < held_.Length; i++)
			{
				held_[i] = (state_ >> i & 1) != 0 ? held_[i] + 1 : 0;
				int h = held_[i] - repeatInterval_;
				if(held_[i] == 1 || (h >= 0 && h % Math.Max(1, doubleInterval_) == 0)) repeat_ |= state_ & 1 << i;
			}
			softLabels_.CopyTo(shownLabels_, 0);
		}

		public bool CheckKeyState(int key)
		{
			return (state_ & key) != 0;
		}

		public bool CheckKeyPulse(int key)
		{
			return (pulse_ & key) != 0;
		}

		public bool CheckKeyRepeat(int key)
		{
			return (repeat_ & key) != 0;
		}

		public int GetKeypadState()
		{
			return state_;
		}

		public void ClearKeyBuffer()
		{
			queued_ = pulse_ = repeat_ = 0;
		}

		public void SetKeyRepeatInterval(int frames)
		{
			repeatInterval_ = frames;
		}

		public void SetKeyDoubleInterval(int frames)
		{
			doubleInterval_ = frames;
		}

		public void SetLinearFilterEnable(bool on)
		{
			linearFilter_ = on;
		}

		public void SetBackground(int color)
		{
			background_ = color;
		}

		public void SetDisplayCurrent(IApplication app)
		{
			display_ = app;
		}

		public void SetSoftLabel(int left, int right)
		{
			softLabels_[0] = left;
			softLabels_[1] = right;
		}

		// the label shown when the keys were read: a soft key press counts for it, not for one set later in the frame
		public int GetSoftLabel(int side)
		{
			return shownLabels_[side];
		}
	}
}
