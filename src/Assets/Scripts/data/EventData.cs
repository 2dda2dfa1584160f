// An event (events.txt: id, terms script, execs script) and the script text reader.
namespace data
{
	public class EventData : BaseData
	{
		public static string[] stringTable_ = new string[0];

		public int[][] termsScript_;
		public int[][] execsScript_;

		public EventData()
		{
		}

		public EventData(string src)
		{
			string[] paral = bririlin.unity.util.StringUtil.Split(src, "\t");
			id_ = java.lang.JInteger.ParseInt(paral[0]);
			termsScript_ = ReadScript(paral[1]);
			execsScript_ = ReadScript(paral[2]);
		}

		public static void LoadStringTable(string src)
		{
			stringTable_ = bririlin.unity.util.StringUtil.Split(src.Replace("\r", ""), "\n");
		}

		// "op,arg,arg;op,arg" -> one int[] per command; "$n" refers to argi[n]
		public static int[][] ReadScript(string text)
		{
			text = text.Trim();
			if (text.Length == 0)
			{
				return new int[0][];
			}
			string[] commands = bririlin.unity.util.StringUtil.Split(text, ";");
			int[][] script = new int[commands.Length][];
			for (int i = 0; i < commands.Length; i++)
			{
				string[] values = bririlin.unity.util.StringUtil.Split(commands[i].Trim(), ",");
				script[i] = new int[values.Length];
				for (int j = 0; j < values.Length; j++)
				{
					string v = values[j].Trim();
					if (v.StartsWith("$"))
					{
						script[i][j] = int.MinValue + java.lang.JInteger.ParseInt(v.Substring(1));
					}
					else
					{
						script[i][j] = java.lang.JInteger.ParseInt(v);
					}
				}
			}
			return script;
		}
	}
}
