// Stand-in for the bririlin.unity.io framework's JarInflater (reads a zip archive held in memory), Http (System.Net.Http) and JBAIO; not the original.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using java.io;

namespace bririlin.unity.io
{
	public class JarInflater
	{
		private ZipArchive zip_;

		public JarInflater(byte[] data)
		{
			zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}

		// The entry's bytes, or null when the archive has no such entry.
		public byte[] GetData(string name)
		{
			ZipArchiveEntry e = zip_.GetEntry(name);
			if(e == null) return null;
			using(Stream s = e.Open())
			{
				MemoryStream m = new MemoryStream();
				s.CopyTo(m);
				return m.ToArray();
			}
		}

		public InputStream GetInputStream(string name)
		{
			byte[] data = GetData(name);
			return data == null ? null : new ByteArrayInputStream(data);
		}

		public void Close()
		{
			zip_.Dispose();
		}
	}

	public static class Http
	{
		private static readonly HttpClient client_ = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		// GET, or POST of post when it is given; on a failure it throws when mustSucceed, otherwise answers null.
		public static byte[] Connect(string url, byte[] post, bool mustSucceed)
		{
			try
			{
				HttpResponseMessage res = post == null
					? client_.GetAsync(url).GetAwaiter().GetResult()
					: client_.PostAsync(url, new ByteArrayContent(post)).GetAwaiter().GetResult();
				res.EnsureSuccessStatusCode();
				return res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			}
			catch(Exception) when(!mustSucceed)
			{
				return null;
			}
		}
	}

	// Named by a using alias of AppData (MSystem); the game calls nothing on it.
	public static class JBAIO
	{
	}
}
