// Stand-in for the bririlin.unity.util framework's BitUtil, FastVector and Log; not the original.
using System;

namespace bririlin.unity.util
{
	public static class BitUtil
	{
		public static bool Check(long value, long mask)
		{
			return (value & mask) != 0;
		}

		public static int On(int value, int mask)
		{
			return value | mask;
		}

		public static int Off(int value, int mask)
		{
			return value & ~mask;
		}
	}

	// FastVector is the framework's faster Vector: the same list here.
	public class FastVector : java.util.Vector
	{
	}

	public static class Log
	{
		public static void Info(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void Info(string message, Exception e)
		{
			Console.Error.WriteLine(e == null ? message : message + " " + e);
		}
	}
}
