// A farmer's bible rank (bible.txt): the terms to reach the next rank and what it gives.
namespace data
{
	public class BibleData : BaseData
	{
		public int rank_;
		public int chara_;
		public int[][] termsScript_;
		public int[][] execsScript_;

		public BibleData()
		{
		}

		public BibleData(int no, string src)
		{
			Load(no, src);
		}

		public void Load(int no, string src)
		{
			if (apdat_ == null)
			{
				apdat_ = main.AppData.GetInstance();
			}
			sort_ = no;
			int ptr = 0;
			string[] paral = bririlin.unity.util.StringUtil.Split(src, "\t");
			id_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			name_ = paral[ptr++];
			rank_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			chara_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			termsScript_ = EventData.ReadScript(paral[ptr++]);
			execsScript_ = EventData.ReadScript(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			new_ = true;
		}
	}
}
