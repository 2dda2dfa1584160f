// Stand-in for the bririlin.unity.util framework's BitUtil, FastVector and Log; not the original.
using System;
using System.Collections.Generic;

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

	public class FastVector
	{
		private List<object> items_ = new List<object>();

		public int Size()
		{
			return items_.Count;
		}

		public object ElementAt(int index)
		{
			return items_[index];
		}

		public object FirstElement()
		{
			return items_[0];
		}

		public void AddElement(object o)
		{
			items_.Add(o);
		}

		public void InsertElementAt(object o, int index)
		{
			items_.Insert(index, o);
		}

		public void RemoveElementAt(int index)
		{
			items_.RemoveAt(index);
		}

		public void RemoveElement(object o)
		{
			items_.Remove(o);
		}

		public void RemoveAllElements()
		{
			items_.Clear();
		}

		public bool Contains(object o)
		{
			return items_.Contains(o);
		}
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
