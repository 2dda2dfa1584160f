// Stand-in for the bririlin.unity.io framework's RecordStore and Storage (records and files kept under Application.persistentDataPath); not the original.
using System;
using System.IO;

namespace bririlin.unity.io
{
	// One folder per record store, one file per record (named by its number).
	public class RecordStore
	{
		private static Action<int> listener_;

		private int store_;
		private bool open_;

		private RecordStore(int store)
		{
			store_ = store;
			open_ = true;
			Directory.CreateDirectory(Folder(store));
		}

		private static string Folder(int store)
		{
			return Path.Combine(UnityEngine.Application.persistentDataPath, store.ToString());
		}

		private static string File(int store, int record)
		{
			return Path.Combine(Folder(store), record.ToString());
		}

		public static void CreateRecordStore()
		{
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
		}

		public static RecordStore OpenRecordStore(int store)
		{
			return new RecordStore(store);
		}

		public static void SetListener(Action<int> listener)
		{
			listener_ = listener;
		}

		public static byte[] ReadRecord(int store, int record)
		{
			string path = File(store, record);
			return System.IO.File.Exists(path) ? System.IO.File.ReadAllBytes(path) : null;
		}

		public static void WriteRecord(int store, int record, byte[] data)
		{
			Directory.CreateDirectory(Folder(store));
			System.IO.File.WriteAllBytes(File(store, record), data);
			listener_?.Invoke(record);
		}

		// Adds an empty record after the last one; size is the room the caller plans for it.
		public void AddRecord(int size)
		{
			CheckOpen();
			int record = 0;
			while(System.IO.File.Exists(File(store_, record))) record++;
			System.IO.File.WriteAllBytes(File(store_, record), new byte[0]);
		}

		public byte[] ReadRecord(int record)
		{
			CheckOpen();
			return ReadRecord(store_, record);
		}

		public void WriteRecord(int record, byte[] data)
		{
			CheckOpen();
			WriteRecord(store_, record, data);
		}

		public void CloseRecordStore()
		{
			open_ = false;
		}

		private void CheckOpen()
		{
			if(!open_) throw new IOException("record store " + store_ + " is closed");
		}
	}

	public static class Storage
	{
		// A file in the storage folder; null when it is absent, unless it is required.
		public static byte[] Read(int area, bool required, string name)
		{
			string path = Path.Combine(UnityEngine.Application.persistentDataPath, name);
			if(!File.Exists(path) && !required) return null;
			return File.ReadAllBytes(path);
		}
	}
}
