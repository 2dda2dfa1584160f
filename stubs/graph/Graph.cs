// Stand-in for the bririlin.unity.graph framework's Graph (easing curves, Bezier); not the original.
using System;

namespace bririlin.unity.graph
{
	public static class Graph
	{
		// From start to end over duration frames at frame t; ease > 0 slows the end, ease < 0 the start (percent).
		public static long Easing(long start, long end, long duration, long t, int ease)
		{
			double p = duration <= 0 ? 1 : Math.Clamp((double)t / duration, 0, 1);
			double k = Math.Min(Math.Abs(ease), 100) / 100.0;
			p = ease >= 0 ? p + (1 - (1 - p) * (1 - p) - p) * k : p + (p * p - p) * k;
			return start + (long)Math.Round((end - start) * p);
		}

		public static int Easing(int start, int end, int duration, int t, int ease)
		{
			return (int)Easing((long)start, end, duration, t, ease);
		}

		// Quadratic Bezier through (x1,y1) (x2,y2) (x3,y3) at t/4096.
		public static int[] Bezier(int x1, int y1, int x2, int y2, int x3, int y3, int t, int[] result)
		{
			long u = 4096 - t;
			result[0] = (int)((u * u * x1 + 2 * u * t * x2 + (long)t * t * x3) >> 24);
			result[1] = (int)((u * u * y1 + 2 * u * t * y2 + (long)t * t * y3) >> 24);
			return result;
		}
	}
}
