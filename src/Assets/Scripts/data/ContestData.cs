// A crop contest (contest.txt): entrants, rivals, judges and the prize bonuses.
namespace data
{
	public class ContestData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		public const int FLAG_INIT_FIND = 1;

		public string title_;
		public int type_;
		public int[] crops_;
		public int[] rival_;
		public string rivalName_;
		public int[][] rivalTaste_;
		public int[] judgement_;
		public int[][] execScript_;
		public int popularBonus_;
		public int priceBonus_;

		public int bestPoint_;
		public int bestCrop_;
		public int winYear_;
		public int winNum_;
		public int lastCropId_;
		public int lastTaste0_;
		public int lastTaste1_;
		public int lastTaste2_;
		public int lastTaste3_;
		public int lastGroundPower_;
		public int lastWater_;
		public int lastJunni_;
		public int lastScore_;

		public ContestData()
		{
		}

		public ContestData(int no, string src)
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
			title_ = paral[ptr++];
			type_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			crops_ = main.AppData.GetIntArray(paral[ptr++]);
			rival_ = main.AppData.GetIntArray(paral[ptr++]);
			rivalName_ = paral[ptr++];
			rivalTaste_ = main.AppData.GetInt2Array(paral[ptr++]);
			judgement_ = main.AppData.GetIntArray(paral[ptr++]);
			execScript_ = EventData.ReadScript(paral[ptr++]);
			popularBonus_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			priceBonus_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}
			bestPoint_ = 0;
			bestCrop_ = -1;
			winYear_ = -1;
			winNum_ = 0;
			lastCropId_ = -1;
			lastTaste0_ = lastTaste1_ = lastTaste2_ = lastTaste3_ = 0;
			lastGroundPower_ = lastWater_ = 0;
			lastJunni_ = 0;
			lastScore_ = 0;
		}

		public void ChangeState(int state)
		{
			state_ = state;
			if (state_ == STATE_FINDED)
			{
				new_ = true;
			}
		}

		public void Win(int year)
		{
			if (winYear_ == -1)
			{
				winYear_ = year;
			}
			winNum_ = main.AppData.ClampMax(winNum_ + 1, 9999);
		}

		public void Serialize(java.io.OutputStream os)
		{
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)state_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
			int[] ints = { bestPoint_, bestCrop_, winYear_, winNum_, lastCropId_, lastTaste0_, lastTaste1_, lastTaste2_, lastTaste3_, lastGroundPower_, lastWater_, lastJunni_, lastScore_ };
			for (int i = 0; i < ints.Length; i++)
			{
				bririlin.unity.util.StreamUtil.WriteInt(os, ints[i]);
			}
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
			int[] ints = new int[13];
			for (int i = 0; i < ints.Length; i++)
			{
				ints[i] = bririlin.unity.util.StreamUtil.ReadInt(stream);
			}
			bestPoint_ = ints[0]; bestCrop_ = ints[1]; winYear_ = ints[2]; winNum_ = ints[3];
			lastCropId_ = ints[4]; lastTaste0_ = ints[5]; lastTaste1_ = ints[6]; lastTaste2_ = ints[7]; lastTaste3_ = ints[8];
			lastGroundPower_ = ints[9]; lastWater_ = ints[10]; lastJunni_ = ints[11]; lastScore_ = ints[12];
		}
	}
}
