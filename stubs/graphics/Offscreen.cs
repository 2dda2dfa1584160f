// Stand-in for the bririlin.unity.graphics framework's Offscreen and MeshManager; not the original.
// Each frame every live offscreen asks the game for its layout and runs the game's render method into its image.
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.graphics
{
	public class Offscreen
	{
		public delegate bool RenderMethod(Graphics g, Offscreen offscreen);
		public delegate void GetLayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filter);

		static List<Offscreen> live_ = new List<Offscreen>();
		static float lowDepthScaling_;

		RenderMethod render_, statics_;
		GetLayoutMethod layout_;
		int flags_;
		int[] staticsTransform_ = new int[5];
		public Image Image;

		public static void SetLowDepthScaling(float scale)
		{
			lowDepthScaling_ = scale;
		}

		public static Offscreen CreateOffscreen(RenderMethod render, RenderMethod statics, GetLayoutMethod layout, int flags)
		{
			Offscreen o = new Offscreen { render_ = render, statics_ = statics, layout_ = layout, flags_ = flags };
			live_.Add(o);
			return o;
		}

		internal static void RenderAll()
		{
			foreach(Offscreen o in live_.ToArray())
			{
				try
				{
					o.Render();
				}
				catch(System.Exception e)
				{
					UnityEngine.Debug.LogWarning(e);
				}
			}
		}

		void Render()
		{
			int w, h;
			Image.Format format;
			Image.Filter filter;
			layout_(out w, out h, out format, out filter);
			if(Image == null || Image.GetWidth() != w || Image.GetHeight() != h) Image = new Image(w, h);
			Graphics.screen_.Reset();
			render_(Graphics.screen_, this);
			Graphics.screen_.Reset();
		}

		public void SetStaticsTransform(int x, int y, int z, int sx, int sy)
		{
			staticsTransform_ = new int[] { x, y, z, sx, sy };
		}

		public void RenderStatics()
		{
			statics_(Graphics.screen_, this);
		}

		public void Dispose()
		{
			live_.Remove(this);
			Image = null;
		}
	}

	public class MeshManager
	{
		int depth_, layer_;

		public void SetDepth(int depth, bool relative)
		{
			depth_ = relative ? depth_ + depth : depth;
		}

		public void SetDepthFront()
		{
			depth_ = int.MinValue;
		}

		public void SetDepthLayer(int layer)
		{
			layer_ = layer;
		}
	}
}
