// Stand-in for the framework's touch options (bririlin.unity.surface) and touch events (bririlin.unity.ui); not the original.
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int[] args_, margin_ = new int[4], drag_;
		public int flag_;

		public static TouchOption Create(params int[] args)
		{
			return new TouchOption { args_ = args };
		}

		public static TouchOption Drag(int x, int y)
		{
			return new TouchOption { args_ = new int[0], drag_ = new int[] { x, y } };
		}

		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			margin_ = new int[] { left, right, top, bottom };
			return this;
		}

		public TouchOption Arg(params int[] args)
		{
			args_ = args;
			return this;
		}

		public TouchOption Flag(int flag)
		{
			flag_ |= flag;
			return this;
		}
	}
}

namespace bririlin.unity.ui
{
	using bririlin.unity.surface;

	public class TouchComponent
	{
		public int id, value, x, y, w, h;
		public TouchOption option;

		public TouchComponent(int id, int value, int x, int y, int w, int h, TouchOption option)
		{
			this.id = id;
			this.value = value;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.option = option;
		}
	}

	public class TouchEvent
	{
		public int type;
		public TouchComponent component;
	}
}
