// AppData: table re-indexing, int array cells and the single script term.
namespace main
{
	public partial class AppData
	{
		public const int TERM_OP_MORE = 0;
		public const int TERM_OP_LESS = 1;
		public const int TERM_OP_EQUAL = 2;
		public const int TERM_OP_BITS = 3;

		public const int TERM_YEAR = 0;
		public const int TERM_MONTH = 1;
		public const int TERM_PROGRESS = 2;
		public const int TERM_EVENT_NUM = 3;
		public const int TERM_MONEY = 52;

		// rows by id_: list[id] holds the row whose id_ is id, gaps stay null
		public T[] AdjustDataList<T>(T[] list, int kind) where T : data.BaseData
		{
			int max = -1;
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] != null && list[i].id_ > max)
				{
					max = list[i].id_;
				}
			}
			T[] adjusted = new T[max + 1];
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] != null)
				{
					adjusted[list[i].id_] = list[i];
				}
			}
			if (bririlin.common.cfg.Config.PRINT)
			{
				bririlin.unity.util.Log.Info("data kind " + kind + ": " + list.Length + " rows, ids 0-" + max, null);
			}
			return adjusted;
		}

		// "1,2,3" -> {1,2,3}; "" -> {}
		public static int[] GetIntArray(string src)
		{
			src = src.Trim();
			if (src.Length == 0)
			{
				return new int[0];
			}
			string[] values = bririlin.unity.util.StringUtil.Split(src, ",");
			int[] ret = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				ret[i] = java.lang.JInteger.ParseInt(values[i].Trim());
			}
			return ret;
		}

		// "1,2;3,4" -> {{1,2},{3,4}}; "" -> {}
		public static int[][] GetInt2Array(string src)
		{
			src = src.Trim();
			if (src.Length == 0)
			{
				return new int[0][];
			}
			string[] rows = bririlin.unity.util.StringUtil.Split(src, ";");
			int[][] ret = new int[rows.Length][];
			for (int i = 0; i < rows.Length; i++)
			{
				ret[i] = GetIntArray(rows[i]);
			}
			return ret;
		}

		// term = {operator, kind, value[, event id]}; "$n" values come from argi
		public bool CheckTermScript(int[] term, int[] argi)
		{
			int[] t = new int[term.Length];
			for (int i = 0; i < term.Length; i++)
			{
				t[i] = term[i];
				if (i > 0 && t[i] < int.MinValue + 100)
				{
					t[i] = argi[t[i] - int.MinValue];
				}
			}
			long v;
			switch (t[1])
			{
			case TERM_YEAR:
				v = save_.ints[0];
				break;
			case TERM_MONTH:
				v = save_.ints[1];
				break;
			case TERM_PROGRESS:
				v = save_.ints[6];
				break;
			case TERM_EVENT_NUM:
				v = eventNum_[t[3]];
				break;
			case TERM_MONEY:
				v = save_.lngs[0];
				break;
			default:
				return false;
			}
			switch (t[0])
			{
			case TERM_OP_MORE:
				return v >= t[2];
			case TERM_OP_LESS:
				return v < t[2];
			case TERM_OP_EQUAL:
				return v == t[2];
			case TERM_OP_BITS:
				return (v & t[2]) == t[2];
			}
			return false;
		}
	}
}
