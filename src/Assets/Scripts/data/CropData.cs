// A crop or farm animal (crop.txt) with its price, quantity, tastes and sales records.
namespace data
{
	public class CropData : BaseData
	{
		public const int STATE_CLOSE = 0;
		public const int STATE_OPEN = 1;

		public const int FLAG_INIT_FIND = 1;

		public const int GROW_TYPE_MANUAL = 0;
		public const int GROW_TYPE_ANIMAL = 1;


		public static readonly int[] RANK_POPULAR = { 0, 2, 5, 10, 20 };
		public static readonly int[] BOOM_SCORE = { 10, 1, 3, -2, 2, 2, 2, 2, 2 };

		public int icon_;
		public int bigIcon_;
		public int iconBack_;
		public int se_;
		public int animalType_;
		public int growType_;
		public Character animal_;
		public int cropFrame_;
		public int treeFrame_;
		public int tokonatsuFrame_;
		public int waterRangeMin_;
		public int waterRangeMax_;
		public int seasonFlag_;
		public int[] elements_;
		public int housakuRatio_;
		public int[] rankTerms_;
		public int[] workload_;
		public int[] minWorkload_;
		public int initPrice_;
		public int maxPrice_;
		public int initQuantity_;
		public int maxQuantity_;
		public int initTaste0_;
		public int initTaste1_;
		public int initTaste2_;
		public int initTaste3_;
		public int maxTaste0_;
		public int maxTaste1_;
		public int maxTaste2_;
		public int maxTaste3_;

		public int price_;
		public int quantity_;
		public int taste0_;
		public int taste1_;
		public int taste2_;
		public int taste3_;
		public int upPrice_;
		public int upQuantity_;
		public int upTaste0_;
		public int upTaste1_;
		public int upTaste2_;
		public int upTaste3_;
		public int bestPrice_;
		public int bestTaste0_;
		public int bestTaste1_;
		public int bestTaste2_;
		public int bestTaste3_;
		public int powerupNum_;
		public int boomScore_;
		public int[] contestWin_;
		public long monthSalesMoney_;
		public int monthSalesQuantity_;
		public long monthQuantity_;
		public long yearSalesMoney_;
		public int yearSalesQuantity_;
		public int yearQuantity_;
		public int bestYearQuantity_;
		public long[] monthlySales_;
		public long[] monthlyQuantity_;
		public java.util.Vector imprData_;
		public int imprCharaX_;
		public int imprBgState_;

		public CropData()
		{
		}

		public CropData(int no, string src)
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
			icon_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			bigIcon_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			iconBack_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			se_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			animalType_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			growType_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			int animal = java.lang.JInteger.ParseInt(paral[ptr++]);
			if (animal >= 0)
			{
				animal_ = apdat_.characters_[animal];
			}
			cropFrame_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			treeFrame_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			tokonatsuFrame_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			waterRangeMin_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			waterRangeMax_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			seasonFlag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			elements_ = main.AppData.GetIntArray(paral[ptr++]);
			housakuRatio_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			rankTerms_ = main.AppData.GetIntArray(paral[ptr++]);
			workload_ = main.AppData.GetIntArray(paral[ptr++]);
			minWorkload_ = main.AppData.GetIntArray(paral[ptr++]);
			initPrice_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			maxPrice_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initQuantity_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			maxQuantity_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initTaste0_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initTaste1_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initTaste2_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initTaste3_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			maxTaste0_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			maxTaste1_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			maxTaste2_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			maxTaste3_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			ChangeState(STATE_CLOSE);
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_OPEN);
			}
			price_ = initPrice_;
			quantity_ = initQuantity_;
			taste0_ = initTaste0_;
			taste1_ = initTaste1_;
			taste2_ = initTaste2_;
			taste3_ = initTaste3_;
			upPrice_ = upQuantity_ = upTaste0_ = upTaste1_ = upTaste2_ = upTaste3_ = 0;
			bestPrice_ = bestTaste0_ = bestTaste1_ = bestTaste2_ = bestTaste3_ = 0;
			powerupNum_ = 0;
			boomScore_ = 0;
			contestWin_ = new int[apdat_.contestData_.Length];
			monthSalesMoney_ = monthQuantity_ = yearSalesMoney_ = 0;
			monthSalesQuantity_ = yearSalesQuantity_ = yearQuantity_ = bestYearQuantity_ = 0;
			monthlySales_ = new long[12];
			monthlyQuantity_ = new long[12];
			imprData_ = null;
			imprCharaX_ = 0;
			imprBgState_ = 0;
		}

		public void ChangeState(int state)
		{
			state_ = state;
			if (state_ == STATE_OPEN)
			{
				new_ = true;
			}
		}

		public void Serialize(java.io.OutputStream os)
		{
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)state_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
			int[] ints = { price_, quantity_, taste0_, taste1_, taste2_, taste3_, upPrice_, upQuantity_, upTaste0_, upTaste1_, upTaste2_, upTaste3_,
				bestPrice_, bestTaste0_, bestTaste1_, bestTaste2_, bestTaste3_, powerupNum_, boomScore_, yearSalesQuantity_, yearQuantity_, bestYearQuantity_, imprCharaX_, imprBgState_ };
			for (int i = 0; i < ints.Length; i++)
			{
				bririlin.unity.util.StreamUtil.WriteInt(os, ints[i]);
			}
			for (int i = 0; i < contestWin_.Length; i++)
			{
				bririlin.unity.util.StreamUtil.WriteInt(os, contestWin_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteLong(os, monthSalesMoney_);
			bririlin.unity.util.StreamUtil.WriteLong(os, monthSalesQuantity_);
			bririlin.unity.util.StreamUtil.WriteLong(os, monthQuantity_);
			bririlin.unity.util.StreamUtil.WriteLong(os, yearSalesMoney_);
			for (int i = 0; i < 12; i++)
			{
				bririlin.unity.util.StreamUtil.WriteLong(os, monthlySales_[i]);
				bririlin.unity.util.StreamUtil.WriteLong(os, monthlyQuantity_[i]);
			}
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
			int[] ints = new int[24];
			for (int i = 0; i < ints.Length; i++)
			{
				ints[i] = bririlin.unity.util.StreamUtil.ReadInt(stream);
			}
			int p = 0;
			price_ = ints[p++]; quantity_ = ints[p++];
			taste0_ = ints[p++]; taste1_ = ints[p++]; taste2_ = ints[p++]; taste3_ = ints[p++];
			upPrice_ = ints[p++]; upQuantity_ = ints[p++];
			upTaste0_ = ints[p++]; upTaste1_ = ints[p++]; upTaste2_ = ints[p++]; upTaste3_ = ints[p++];
			bestPrice_ = ints[p++];
			bestTaste0_ = ints[p++]; bestTaste1_ = ints[p++]; bestTaste2_ = ints[p++]; bestTaste3_ = ints[p++];
			powerupNum_ = ints[p++]; boomScore_ = ints[p++];
			yearSalesQuantity_ = ints[p++]; yearQuantity_ = ints[p++]; bestYearQuantity_ = ints[p++];
			imprCharaX_ = ints[p++]; imprBgState_ = ints[p++];
			for (int i = 0; i < contestWin_.Length; i++)
			{
				contestWin_[i] = bririlin.unity.util.StreamUtil.ReadInt(stream);
			}
			monthSalesMoney_ = bririlin.unity.util.StreamUtil.ReadLong(stream);
			monthSalesQuantity_ = (int)bririlin.unity.util.StreamUtil.ReadLong(stream);
			monthQuantity_ = bririlin.unity.util.StreamUtil.ReadLong(stream);
			yearSalesMoney_ = bririlin.unity.util.StreamUtil.ReadLong(stream);
			for (int i = 0; i < 12; i++)
			{
				monthlySales_[i] = bririlin.unity.util.StreamUtil.ReadLong(stream);
				monthlyQuantity_[i] = bririlin.unity.util.StreamUtil.ReadLong(stream);
			}
		}

		public string GetName()
		{
			return bririlin.unity.util.Language.TranslateText(name_, true);
		}

		public Character GetCharacter()
		{
			return animal_;
		}

		public bool IsGrowTypeAnimal()
		{
			return growType_ == GROW_TYPE_ANIMAL;
		}

		public int GetSeasonFlag()
		{
			return seasonFlag_;
		}

		// frames from sowing to harvest
		public int GetGrowFrame()
		{
			int total = 0;
			for (int i = 0; i < workload_.Length; i++)
			{
				total += workload_[i];
			}
			return total;
		}

		// price with the bonus (percent) of the contests this crop has won
		public int GetPrice()
		{
			int bonus = 0;
			for (int i = 0; i < contestWin_.Length; i++)
			{
				if (contestWin_[i] != 0)
				{
					bonus += apdat_.contestData_[i].priceBonus_;
				}
			}
			return price_ + price_ * bonus / 100;
		}

		public int GetQuantity()
		{
			return quantity_;
		}

		// popularity by rank while grown, plus the won contests' bonus
		public int GetPopular()
		{
			if (state_ != STATE_OPEN)
			{
				return 0;
			}
			int v = RANK_POPULAR[main.AppData.Clamp(apdat_.GetCropRank(this, GetTaste()), 0, RANK_POPULAR.Length - 1)];
			for (int i = 0; i < contestWin_.Length; i++)
			{
				if (contestWin_[i] != 0)
				{
					v += apdat_.contestData_[i].popularBonus_;
				}
			}
			return v;
		}

		public int GetTaste()
		{
			return (taste0_ + taste1_ + taste2_ + taste3_) / 4;
		}

		public int GetTaste(int index)
		{
			switch (index)
			{
			case 0: return taste0_;
			case 1: return taste1_;
			case 2: return taste2_;
			}
			return taste3_;
		}

		public int GetMaxTaste(int index)
		{
			switch (index)
			{
			case 0: return maxTaste0_;
			case 1: return maxTaste1_;
			case 2: return maxTaste2_;
			}
			return maxTaste3_;
		}

		public int GetTaste0()
		{
			return taste0_;
		}

		public int GetTaste1()
		{
			return taste1_;
		}

		public int GetTaste2()
		{
			return taste2_;
		}

		public int GetTaste3()
		{
			return taste3_;
		}

		public void AddPrice(int add)
		{
			price_ = main.AppData.Clamp(price_ + add, 0, maxPrice_);
			upPrice_ += add;
		}

		public void AddQuantity(int add)
		{
			quantity_ = main.AppData.Clamp(quantity_ + add, 0, maxQuantity_);
			upQuantity_ += add;
		}

		public void AddTaste0(int add)
		{
			taste0_ = main.AppData.Clamp(taste0_ + add, 0, maxTaste0_);
			upTaste0_ += add;
		}

		public void AddTaste1(int add)
		{
			taste1_ = main.AppData.Clamp(taste1_ + add, 0, maxTaste1_);
			upTaste1_ += add;
		}

		public void AddTaste2(int add)
		{
			taste2_ = main.AppData.Clamp(taste2_ + add, 0, maxTaste2_);
			upTaste2_ += add;
		}

		public void AddTaste3(int add)
		{
			taste3_ = main.AppData.Clamp(taste3_ + add, 0, maxTaste3_);
			upTaste3_ += add;
		}

		public void AddQuantityReport(int quantity)
		{
			monthQuantity_ += quantity;
			yearQuantity_ += quantity;
			if (yearQuantity_ > bestYearQuantity_)
			{
				bestYearQuantity_ = yearQuantity_;
			}
		}

		public void AddSales(int price, int quantity)
		{
			monthSalesMoney_ += (long)price * quantity;
			yearSalesMoney_ += (long)price * quantity;
			monthSalesQuantity_ += quantity;
			yearSalesQuantity_ += quantity;
		}

		// month end: this month's sales go into the monthly records
		public void Monthly()
		{
			int month = apdat_.save_.ints[1];
			monthlySales_[month] = monthSalesMoney_;
			monthlyQuantity_[month] = monthQuantity_;
			monthSalesMoney_ = 0;
			monthSalesQuantity_ = 0;
			monthQuantity_ = 0;
		}

		// what happened to the crop (BOOM_SCORE by kind) makes a boom likelier
		public void AddBoomScore(int kind)
		{
			boomScore_ += BOOM_SCORE[kind];
		}

		public int GetBoomScore()
		{
			return boomScore_;
		}

		public void ClearBoomScore()
		{
			boomScore_ = 0;
		}

		public string GetBoomInfoAtari()
		{
			return bririlin.unity.util.StringUtil.Replace(bririlin.unity.util.Language.TranslateText("<0>のﾌﾞｰﾑが来そうです"), GetName());
		}

		public string GetBoomInfoHazure()
		{
			return bririlin.unity.util.StringUtil.Replace(bririlin.unity.util.Language.TranslateText("<0>の人気が落ちそうです"), GetName());
		}
	}
}
