// A combination of facilities standing together (combination.txt) and its bonuses.
namespace data
{
	public class CombinationData : BaseData
	{
		public const int STATE_NONE = 0;
		public const int STATE_UPDATE = 2;

		public const int DATA_GET_EXIST = 64;
		public const int DATA_GET_MITIGATION = 128;

		// facilities_[i] = {FACILITY_*, value}
		public const int FACILITY_GROUP = 1;
		public const int FACILITY_COMBINATION = 2;

		public int type_;
		public string explain_;
		public int[][] facilities_;
		public int bonusPopular_;
		public int bonusAppeal_;
		public int bonusEarnings_;
		public int bonusPrice_;
		public int bonusQuantity_;
		public int bonusTaste0_;
		public int bonusTaste1_;
		public int bonusTaste2_;
		public int bonusTaste3_;
		public int bonusGroundPower_;
		public int bonusWater_;
		public int[] bonusElements_;
		public int bonusAllSeason_;
		public int bonusSpring_;
		public int bonusSummer_;
		public int bonusAutumn_;
		public int bonusWinter_;

		public CombinationData()
		{
		}

		public CombinationData(int no, string src)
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
			type_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			explain_ = paral[ptr++];
			facilities_ = main.AppData.GetInt2Array(paral[ptr++]);
			bonusPopular_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusAppeal_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusEarnings_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusPrice_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusQuantity_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusTaste0_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusTaste1_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusTaste2_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusTaste3_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusGroundPower_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusWater_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusElements_ = main.AppData.GetIntArray(paral[ptr++]);
			bonusAllSeason_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusSpring_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusSummer_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusAutumn_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusWinter_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			ChangeState(STATE_NONE);
			new_ = false;
		}

		public void ChangeState(int state)
		{
			if (state_ == STATE_NONE && state != STATE_NONE)
			{
				new_ = true;
			}
			state_ = state;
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

		// does facility i accept the model, or a building holding the combinations cmbs ({combination id, ...} each)
		private bool Match(int i, ChipModel model, bririlin.unity.util.FastVector cmbs)
		{
			int[] f = facilities_[i];
			if (f[0] == FACILITY_COMBINATION)
			{
				if (cmbs == null)
				{
					return false;
				}
				for (int j = 0; j < cmbs.Size(); j++)
				{
					if (((int[])cmbs.ElementAt(j))[0] == f[1])
					{
						return true;
					}
				}
				return false;
			}
			if (model == null)
			{
				return false;
			}
			if (f[0] == FACILITY_GROUP)
			{
				return (model.cmbFlag_ & f[1]) != 0;
			}
			return model.id_ == f[1];
		}

		// index of the facility the model fills, skipping the given indexes; -1 if none
		public int ContainChipModel(ChipModel model)
		{
			return ContainChipModel(model, -1, -1);
		}

		public int ContainChipModel(ChipModel model, int skip)
		{
			return ContainChipModel(model, skip, -1);
		}

		public int ContainChipModel(ChipModel model, int skip1, int skip2)
		{
			for (int i = 0; i < facilities_.Length; i++)
			{
				if (i != skip1 && i != skip2 && Match(i, model, null))
				{
					return i;
				}
			}
			return -1;
		}

		public int ContainChipModel(ChipModel model, bririlin.unity.util.FastVector cmbs)
		{
			for (int i = 0; i < facilities_.Length; i++)
			{
				if (Match(i, model, cmbs))
				{
					return i;
				}
			}
			return -1;
		}

		public int ContainChipModel(bririlin.unity.util.FastVector cmbs)
		{
			return ContainChipModel(null, cmbs);
		}

		public int ContainIndex(bririlin.unity.util.FastVector cmbs)
		{
			for (int i = 0; i < cmbs.Size(); i++)
			{
				if (((int[])cmbs.ElementAt(i))[game.Building.CMB_ID] == id_)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
