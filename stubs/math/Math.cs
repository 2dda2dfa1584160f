// Stand-in for the bririlin.unity.math and bririlin.unity.m3d4.util3d frameworks' math helpers; not the original.
using System;

namespace bririlin.unity.math
{
	public static class BririlinMath
	{
		public static bool CheckHitRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
		{
			return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
		}

		public static bool CheckHitPointRect(int px, int py, int x, int y, int w, int h)
		{
			return px >= x && px < x + w && py >= y && py < y + h;
		}

		// Dot product of the vectors (x1,y1)->(x2,y2) and (x2,y2)->(x3,y3).
		public static int DotProduct(int x1, int y1, int x2, int y2, int x3, int y3)
		{
			return (x2 - x1) * (x3 - x2) + (y2 - y1) * (y3 - y2);
		}
	}
}

namespace bririlin.unity.m3d4.util3d
{
	public static class FastMath
	{
		public static float Sqrt(float v)
		{
			return MathF.Sqrt(v);
		}

		public static int FloatToInnerInt(float v)
		{
			return BitConverter.SingleToInt32Bits(v);
		}
	}

	public class Vector3D
	{
		float x_, y_, z_;

		public Vector3D()
		{
		}

		public Vector3D(float x, float y, float z)
		{
			Set(x, y, z);
		}

		public float GetX()
		{
			return x_;
		}

		public float GetY()
		{
			return y_;
		}

		public float GetZ()
		{
			return z_;
		}

		public void SetX(float x)
		{
			x_ = x;
		}

		public void SetZ(float z)
		{
			z_ = z;
		}

		public void Set(float x, float y, float z)
		{
			x_ = x;
			y_ = y;
			z_ = z;
		}

		public void Add(Vector3D v)
		{
			Add(v.x_, v.y_, v.z_);
		}

		public void Add(float x, float y, float z)
		{
			Set(x_ + x, y_ + y, z_ + z);
		}

		public void Normalize()
		{
			float l = MathF.Sqrt(x_ * x_ + y_ * y_ + z_ * z_);
			if(l > 0) Set(x_ / l, y_ / l, z_ / l);
		}
	}
}
