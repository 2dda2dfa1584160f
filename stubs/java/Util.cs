// Stand-in for the framework's java.util port (Vector, array helper); not the original.
using System;
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		private List<object> items_ = new List<object>();

		public int Size()
		{
			return items_.Count;
		}

		public object LastElement()
		{
			return items_[items_.Count - 1];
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

		public void SetElementAt(object o, int index)
		{
			items_[index] = o;
		}

		public void RemoveElementAt(int index)
		{
			items_.RemoveAt(index);
		}

		public bool RemoveElement(object o)
		{
			return items_.Remove(o);
		}

		public void RemoveAllElements()
		{
			items_.Clear();
		}

		public int IndexOf(object o)
		{
			return items_.IndexOf(o);
		}

		public bool Contains(object o)
		{
			return items_.Contains(o);
		}
	}

	public static class JTool
	{
		public static T MakeArray<T>(params int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type type, int[] dims, int level)
		{
			Type elem = type.GetElementType();
			Array a = Array.CreateInstance(elem, dims[level]);
			if(elem.IsArray && level + 1 < dims.Length)
			{
				for(int i = 0; i < a.Length; i++) a.SetValue(Make(elem, dims, level + 1), i);
			}
			return a;
		}
	}
}

namespace java.util
{
	public class Random
	{
		private readonly System.Random random_ = new System.Random();

		public int NextInt()
		{
			return unchecked((int)(uint)random_.NextInt64(0, 1L << 32));
		}
	}
}
