// The save copy kept outside the game's storage (the Android external folder; here a sub-folder of the save folder).
using System.IO;

namespace Assets.Scripts.data
{
	public static class MonkeyData
	{
		public static void SaveDataToAndroidExternDir(byte[] data)
		{
			string dir = Path.Combine(UnityEngine.Application.persistentDataPath, "extern");
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(Path.Combine(dir, "save.dat"), data);
		}
	}
}
