// An entry of the event log (event_log.txt): shown once its event has run.
namespace data
{
	public class EventLog : BaseData
	{
		public int type_;
		public int icon_;
		public int event_;
		public long clearPoint_;

		public EventLog()
		{
		}

		public EventLog(int no, string src)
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
			type_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			name_ = paral[ptr++];
			icon_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			event_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			clearPoint_ = java.lang.JLong.ParseLong(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			new_ = true;
		}
	}
}
