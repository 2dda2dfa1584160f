// Stand-in for the framework's java.lang port (number parsing, strings, system, threads); not the original.
using System;
using System.Globalization;
using System.Text;
using System.Threading;

namespace java.lang
{
	public class JInteger
	{
		private int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		public static int ParseInt(string s)
		{
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public static class JLong
	{
		public static long ParseLong(string s)
		{
			return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public static class JShort
	{
		public static short ParseShort(string s)
		{
			return short.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public static class JFloat
	{
		public static float ParseFloat(string s)
		{
			return float.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}

	public static class JMath
	{
		public static int Abs(int v)
		{
			return v < 0 ? -v : v;
		}

		public static float Abs(float v)
		{
			return v < 0 ? -v : v;
		}

		public static double Sqrt(double v)
		{
			return System.Math.Sqrt(v);
		}
	}

	public static class JString
	{
		public static string ValueOf(long v)
		{
			return v.ToString(CultureInfo.InvariantCulture);
		}

		public static string New(byte[] b)
		{
			return Encoding.UTF8.GetString(b);
		}
	}

	public static class StringEx
	{
		public static int Length(this string s)
		{
			return s.Length;
		}

		public static char CharAt(this string s, int i)
		{
			return s[i];
		}

		public static string SubstringJ(this string s, int begin)
		{
			return s.Substring(begin);
		}

		public static string SubstringJ(this string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}
	}

	public static class JSystem
	{
		public static void Arraycopy(Array src, int srcPos, Array dest, int destPos, int length)
		{
			Array.Copy(src, srcPos, dest, destPos, length);
		}

		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}

	public interface JRunnable
	{
		void Run();
	}

	public class JThread
	{
		private Thread thread_;

		public JThread(JRunnable target)
		{
			thread_ = new Thread(target.Run);
			thread_.IsBackground = true;
		}

		public JThread(ThreadStart target)
		{
			thread_ = new Thread(target);
			thread_.IsBackground = true;
		}

		public void Start()
		{
			thread_.Start();
		}

		public static void Sleep(long millis)
		{
			Thread.Sleep((int)millis);
		}
	}

	public class JRuntime
	{
		private static readonly JRuntime runtime_ = new JRuntime();

		public static JRuntime GetRuntime()
		{
			return runtime_;
		}

		public long FreeMemory()
		{
			return Math.Max(0L, GC.GetGCMemoryInfo().TotalCommittedBytes - GC.GetTotalMemory(false));
		}
	}

	public class NotPermitException : Exception
	{
		public string DisplayMessage
		{
			get { return Message; }
		}
	}
}
