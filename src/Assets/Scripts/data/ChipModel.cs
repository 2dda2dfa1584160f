// A map chip model: ground, road, field, facility or building part (chips.txt).
namespace data
{
	public class ChipModel : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		public const int FLAG_INIT_FIND = 1;
		public const int US_MERGE = 512;
		public const int U_PARK_SIGN = 65536;
		public const int US_BLOCK_EDGE = 1048576;

		public const int TYPE_PARK = 12;

		public static readonly string[] CMB_NAME = {
			bririlin.unity.util.Language.TranslateText("畑", true),
			bririlin.unity.util.Language.TranslateText("お店", true),
			bririlin.unity.util.Language.TranslateText("自然", true),
		};

		public int type_;
		public int category_;
		public int crop_;
		public int company_;
		public int seb_;
		public int frame_;
		public int dir_;
		public int height_;
		public int[][] structure_;
		public int[][] structureFrame_;
		public int sizeWidth_;
		public int sizeHeight_;
		public int price_;
		public int upkeep_;
		public int cost_;
		public int buildWait_;
		public int research_;
		public int researchRange_;
		public int walkRatio_;
		public int useTime_;
		public int[] fukidashi_;
		public int[] chipItems_;
		public int haveNum_;
		public int removal_;
		public int[][] removalTermScript_;
		public int rotateFlag_;
		public int depth_;
		public int sebUse_;
		public int cmbFlag_;
		public int bonusStamina_;
		public int bonusBrain_;
		public int popular_;
		public int appeal_;
		public int earnings_;
		public int groundPower_;
		public int[] placements_;
		public int parentMapChip_;
		public string explain_;

		public int chipItemIndex_;
		public int buildCount_;
		public int useNum_;

		public ChipModel()
		{
		}

		public ChipModel(int no, string src)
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
			category_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			crop_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			company_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			seb_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			frame_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			dir_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			height_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			structure_ = main.AppData.GetInt2Array(paral[ptr++]);
			structureFrame_ = main.AppData.GetInt2Array(paral[ptr++]);
			price_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			upkeep_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			cost_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			buildWait_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			research_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			researchRange_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			walkRatio_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			useTime_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			fukidashi_ = main.AppData.GetIntArray(paral[ptr++]);
			chipItems_ = main.AppData.GetIntArray(paral[ptr++]);
			haveNum_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			removal_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			removalTermScript_ = EventData.ReadScript(paral[ptr++]);
			rotateFlag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			depth_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			sebUse_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			cmbFlag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusStamina_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bonusBrain_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			popular_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			appeal_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			earnings_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			groundPower_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			placements_ = main.AppData.GetIntArray(paral[ptr++]);
			parentMapChip_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			explain_ = paral[ptr++];
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			sizeHeight_ = structure_.Length;
			sizeWidth_ = structure_[0].Length;
		}

		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}
			chipItemIndex_ = 0;
			buildCount_ = 0;
			useNum_ = 0;
		}

		public void ChangeState(int state)
		{
			state_ = state;
			if (state_ == STATE_FINDED)
			{
				new_ = true;
			}
		}

		public void Serialize(java.io.OutputStream os)
		{
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)state_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)chipItemIndex_);
			bririlin.unity.util.StreamUtil.WriteInt(os, buildCount_);
			bririlin.unity.util.StreamUtil.WriteInt(os, useNum_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			chipItemIndex_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			buildCount_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
			useNum_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
		}

		public int GetWidthNum()
		{
			return structure_[0].Length;
		}

		public int GetHeightNum()
		{
			return structure_.Length;
		}

		public bool IsRotateModel()
		{
			return rotateFlag_ != 0;
		}

		public CropData GetCropData()
		{
			if (crop_ < 0)
			{
				return null;
			}
			return apdat_.cropData_[crop_];
		}

		public void CountUseNum()
		{
			useNum_ = main.AppData.ClampMax(useNum_ + 1, int.MaxValue);
		}

		// the base values plus the developed speciality items (chipItems_[0..chipItemIndex_-1])
		public int GetPopular()
		{
			int v = popular_;
			for (int i = 0; i < chipItemIndex_ && i < chipItems_.Length; i++)
			{
				v += apdat_.chipItemData_[chipItems_[i]].bonusPopular_;
			}
			return v;
		}

		public int GetAppeal()
		{
			int v = appeal_;
			for (int i = 0; i < chipItemIndex_ && i < chipItems_.Length; i++)
			{
				v += apdat_.chipItemData_[chipItems_[i]].bonusAppeal_;
			}
			return v;
		}

		public int GetEarnings()
		{
			int v = earnings_;
			for (int i = 0; i < chipItemIndex_ && i < chipItems_.Length; i++)
			{
				v += earnings_ * apdat_.chipItemData_[chipItems_[i]].bonusPrice_ / 100;
			}
			return v;
		}

		public int GetGroundPower()
		{
			return groundPower_;
		}

		// name of a combination group (one cmbFlag_ bit)
		public static string GetCmbName(int group)
		{
			for (int i = 0; i < CMB_NAME.Length; i++)
			{
				if (group == (1 << i))
				{
					return CMB_NAME[i];
				}
			}
			return "";
		}
	}
}
