// Stand-in for the bririlin.unity.util framework's StreamUtil (big-endian reads and writes as Java's DataInput/DataOutput); not the original.
using System;
using System.IO;
using System.Text;
using java.io;

namespace bririlin.unity.util
{
	public static class StreamUtil
	{
		private static int Next(InputStream s)
		{
			int b = s.Read();
			if(b < 0) throw new EndOfStreamException();
			return b;
		}

		internal static void ReadFully(InputStream s, byte[] b)
		{
			int off = 0;
			while(off < b.Length)
			{
				int n = s.Read(b, off, b.Length - off);
				if(n < 0) throw new EndOfStreamException();
				off += n;
			}
		}

		public static bool ReadBoolean(InputStream s)
		{
			return Next(s) != 0;
		}

		public static sbyte ReadByte(InputStream s)
		{
			return (sbyte)Next(s);
		}

		public static short ReadShort(InputStream s)
		{
			return (short)((Next(s) << 8) | Next(s));
		}

		public static int ReadInt(InputStream s)
		{
			return (Next(s) << 24) | (Next(s) << 16) | (Next(s) << 8) | Next(s);
		}

		public static long ReadLong(InputStream s)
		{
			return ((long)ReadInt(s) << 32) | (uint)ReadInt(s);
		}

		public static float ReadFloat(InputStream s)
		{
			return BitConverter.Int32BitsToSingle(ReadInt(s));
		}

		public static string ReadString(InputStream s)
		{
			byte[] b = new byte[(ushort)ReadShort(s)];
			ReadFully(s, b);
			return Encoding.UTF8.GetString(b);
		}

		// The whole rest of the stream, or with prefixed a block of the length written before it.
		public static byte[] Read(InputStream s, bool prefixed = false)
		{
			if(prefixed)
			{
				byte[] b = new byte[ReadInt(s)];
				ReadFully(s, b);
				return b;
			}
			ByteArrayOutputStream bos = new ByteArrayOutputStream();
			byte[] buf = new byte[4096];
			int n;
			while((n = s.Read(buf, 0, buf.Length)) > 0) bos.Write(buf, 0, n);
			return bos.ToByteArray();
		}

		public static void WriteBoolean(OutputStream s, bool v)
		{
			s.Write(v ? 1 : 0);
		}

		public static void WriteByte(OutputStream s, int v)
		{
			s.Write(v & 0xff);
		}

		public static void WriteShort(OutputStream s, int v)
		{
			s.Write((v >> 8) & 0xff);
			s.Write(v & 0xff);
		}

		public static void WriteInt(OutputStream s, int v)
		{
			WriteShort(s, v >> 16);
			WriteShort(s, v);
		}

		public static void WriteLong(OutputStream s, long v)
		{
			WriteInt(s, (int)(v >> 32));
			WriteInt(s, (int)v);
		}

		public static void WriteFloat(OutputStream s, float v)
		{
			WriteInt(s, BitConverter.SingleToInt32Bits(v));
		}

		public static void WriteString(OutputStream s, string v)
		{
			byte[] b = Encoding.UTF8.GetBytes(v);
			if(b.Length > 0xffff) throw new IOException("string too long");
			WriteShort(s, b.Length);
			s.Write(b, 0, b.Length);
		}
	}
}
