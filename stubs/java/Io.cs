// Stand-in for the framework's java.io port (byte streams); not the original.
using System;
using System.IO;

namespace java.io
{
	public abstract class InputStream
	{
		public abstract int Read();

		public virtual int Read(byte[] b, int off, int len)
		{
			int n = 0;
			for(; n < len; n++)
			{
				int c = Read();
				if(c < 0) break;
				b[off + n] = (byte)c;
			}
			return n == 0 && len > 0 ? -1 : n;
		}

		public virtual void Close()
		{
		}
	}

	public abstract class OutputStream
	{
		public abstract void Write(int b);

		public virtual void Write(byte[] b, int off, int len)
		{
			for(int i = 0; i < len; i++) Write(b[off + i]);
		}

		public virtual void Close()
		{
		}
	}

	public class ByteArrayInputStream : InputStream
	{
		private byte[] buf_;
		private int pos_;

		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = buf;
		}

		public override int Read()
		{
			return pos_ < buf_.Length ? buf_[pos_++] : -1;
		}

		public override int Read(byte[] b, int off, int len)
		{
			if(len > 0 && pos_ >= buf_.Length) return -1;
			int n = Math.Min(len, buf_.Length - pos_);
			Array.Copy(buf_, pos_, b, off, n);
			pos_ += n;
			return n;
		}

		public int Available()
		{
			return buf_.Length - pos_;
		}

		public void Skip(int n)
		{
			pos_ = Math.Min(buf_.Length, pos_ + Math.Max(0, n));
		}
	}

	public class ByteArrayOutputStream : OutputStream
	{
		private MemoryStream buf_ = new MemoryStream();

		public override void Write(int b)
		{
			buf_.WriteByte((byte)b);
		}

		public override void Write(byte[] b, int off, int len)
		{
			buf_.Write(b, off, len);
		}

		public byte[] ToByteArray()
		{
			return buf_.ToArray();
		}
	}

	// Named by a using alias of AppData; the game calls nothing on it.
	public class DataInputStream
	{
	}
}
