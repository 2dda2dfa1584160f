// A speciality product a facility can develop (chip_item.txt): cost in elements and bonuses.
namespace data
{
	public class ChipItemData : BaseData
	{
		public const int STATE_UNDEVELOPED = 0;

		public int element_;
		public int elementNum_;
		public int bonusPopular_;
		public int bonusAppeal_;
		public int bonusPrice_;
		public int[][] execsScript_;

		public ChipItemData()
		{
		}

		public ChipItemData(int no, string src)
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
			element_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			elementNum_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusPopular_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusAppeal_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusPrice_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			execsScript_ = EventData.ReadScript(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			state_ = STATE_UNDEVELOPED;
			new_ = true;
		}

		public void Serialize(java.io.OutputStream os)
		{
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)state_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
		}

		// {factory element, amount}
		public int[] GetNeedsElement()
		{
			return new int[] { element_, elementNum_ };
		}
	}
}
