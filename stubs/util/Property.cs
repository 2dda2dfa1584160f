// Stand-in for the bririlin.unity.util framework's Property (a save record of ints, longs, strings, byte blocks and nested records); not the original.
using System;
using java.io;

namespace bririlin.unity.util
{
	public class Property
	{
		public Property[] pros;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		// The layout arrays give the entries and their first values; a null layout means none.
		public Property(Property[] pros, int[] ints, long[] lngs, string[] strs, byte[][] bins)
		{
			this.pros = new Property[pros == null ? 0 : pros.Length];
			for(int i = 0; i < this.pros.Length; i++)
			{
				Property p = pros[i];
				this.pros[i] = new Property(p.pros, p.ints, p.lngs, p.strs, p.bins);
			}
			this.ints = ints == null ? new int[0] : (int[])ints.Clone();
			this.lngs = lngs == null ? new long[0] : (long[])lngs.Clone();
			this.strs = strs == null ? new string[0] : (string[])strs.Clone();
			this.bins = new byte[bins == null ? 0 : bins.Length][];
			for(int i = 0; i < this.bins.Length; i++)
			{
				this.bins[i] = bins[i] == null ? new byte[0] : (byte[])bins[i].Clone();
			}
		}

		public void Load(byte[] data)
		{
			ByteArrayInputStream bis = new ByteArrayInputStream(data);
			Read(bis);
			bis.Close();
		}

		public byte[] ToByteArray()
		{
			ByteArrayOutputStream bos = new ByteArrayOutputStream();
			Write(bos);
			return bos.ToByteArray();
		}

		private void Read(InputStream s)
		{
			int n = StreamUtil.ReadInt(s);
			ints = Fit(ints, n);
			for(int i = 0; i < n; i++) ints[i] = StreamUtil.ReadInt(s);
			n = StreamUtil.ReadInt(s);
			lngs = Fit(lngs, n);
			for(int i = 0; i < n; i++) lngs[i] = StreamUtil.ReadLong(s);
			n = StreamUtil.ReadInt(s);
			strs = Fit(strs, n);
			for(int i = 0; i < n; i++) strs[i] = StreamUtil.ReadBoolean(s) ? StreamUtil.ReadString(s) : null;
			n = StreamUtil.ReadInt(s);
			bins = Fit(bins, n);
			for(int i = 0; i < n; i++)
			{
				bins[i] = new byte[StreamUtil.ReadInt(s)];
				StreamUtil.ReadFully(s, bins[i]);
			}
			n = StreamUtil.ReadInt(s);
			pros = Fit(pros, n);
			for(int i = 0; i < n; i++)
			{
				if(pros[i] == null) pros[i] = new Property(null, null, null, null, null);
				pros[i].Read(s);
			}
		}

		private void Write(OutputStream s)
		{
			StreamUtil.WriteInt(s, ints.Length);
			foreach(int v in ints) StreamUtil.WriteInt(s, v);
			StreamUtil.WriteInt(s, lngs.Length);
			foreach(long v in lngs) StreamUtil.WriteLong(s, v);
			StreamUtil.WriteInt(s, strs.Length);
			foreach(string v in strs)
			{
				StreamUtil.WriteBoolean(s, v != null);
				if(v != null) StreamUtil.WriteString(s, v);
			}
			// the game empties blocks it has read by setting them to null
			StreamUtil.WriteInt(s, bins.Length);
			foreach(byte[] v in bins)
			{
				StreamUtil.WriteInt(s, v == null ? 0 : v.Length);
				if(v != null) s.Write(v, 0, v.Length);
			}
			StreamUtil.WriteInt(s, pros.Length);
			foreach(Property v in pros) v.Write(s);
		}

		private static T[] Fit<T>(T[] a, int n)
		{
			if(a.Length < n) Array.Resize(ref a, n);
			return a;
		}
	}
}
