// First run: brings the shipped records (StreamingAssets/<store>/<record>/) into storage as jars.
using System.IO;
using System.IO.Compression;
using bririlin.unity.io;

namespace Assets.Scripts.data
{
	public class MonkeyForBanhao
	{
		private static MonkeyForBanhao instance_;
		public static bool IsCreateRecordStoreOK;

		public static MonkeyForBanhao GetInstance()
		{
			if (instance_ == null) instance_ = new MonkeyForBanhao();
			return instance_;
		}

		public System.Collections.IEnumerator FirstTimeCopyStorage()
		{
			string root = UnityEngine.Application.streamingAssetsPath;
			if (RecordStore.ReadRecord(1, 0) == null && Directory.Exists(root))
			{
				foreach (string storeDir in Directory.GetDirectories(root))
				{
					int store;
					if (!int.TryParse(Path.GetFileName(storeDir), out store)) continue;
					foreach (string recordDir in Directory.GetDirectories(storeDir))
					{
						int record;
						if (!int.TryParse(Path.GetFileName(recordDir), out record)) continue;
						RecordStore.WriteRecord(store, record, MakeJar(recordDir));
					}
				}
			}
			yield break;
		}

		private static byte[] MakeJar(string dir)
		{
			MemoryStream ms = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			{
				string[] files = Directory.GetFiles(dir);
				System.Array.Sort(files, System.StringComparer.Ordinal);
				foreach (string file in files)
				{
					ZipArchiveEntry entry = zip.CreateEntry(Path.GetFileName(file));
					using (Stream s = entry.Open())
					{
						byte[] b = File.ReadAllBytes(file);
						s.Write(b, 0, b.Length);
					}
				}
			}
			return ms.ToArray();
		}
	}
}
