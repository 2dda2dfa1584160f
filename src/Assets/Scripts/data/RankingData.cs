using System;
using java.io;

namespace data
{
	public class RankingData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int TYPE_SALES = 0;
		public const int TYPE_QUANTITY = 1;
		public const int TYPE_POPULAR = 2;
		public const int TYPE_RESIDENT = 3;
		public const int TYPE_YEARSALES = TYPE_SALES;
		public const int TYPE_MAXCROP_POINT = TYPE_QUANTITY;
		public const int TYPE_CHIPMODEL_WEEK = TYPE_POPULAR;
		public const int TYPE_FARMERPOINT = TYPE_RESIDENT;
		
		public const int BONUS_TYPE_MONEY = 0;
		public const int BONUS_TYPE_RESEARCH = 1;
		
		public static main.AppData apdat_;
		public int sort_;
		public string name_;
		public int type_;
		public int icon_;
        public int back_;
		public int chara_;
		public int[] top10_;
		public int bonusType_;
		public int bonusValue_;
		public int[][] bonusScript_;
		public int best_;
		public int state_;
		public RankingData () 
		{
		}
		
		public RankingData (int no, string src) 
		{
			Load(no, src);
		}
		
		public void  NewGame () 
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			best_ = 999;
		}
		
		public void  Load (int no, string src) 
		{
			if (apdat_ == null) {
				apdat_ = main.AppData.GetInstance();
			}
            sort_ = no;
            int index = 0;
            string[] sl = bririlin.unity.util.StringUtil.Split(src, "\t");
            id_ = java.lang.JInteger.ParseInt(sl[index++]);
            name_ = sl[index++];
            type_ = java.lang.JInteger.ParseInt(sl[index++]);
            icon_ = java.lang.JInteger.ParseInt(sl[index++]);
            back_ = java.lang.JInteger.ParseInt(sl[index++]);
            chara_ = java.lang.JInteger.ParseInt(sl[index++]);
            top10_ = main.AppData.GetIntArray(sl[index++]);
            bonusType_ = java.lang.JInteger.ParseInt(sl[index++]);
            bonusValue_ = java.lang.JInteger.ParseInt(sl[index++]);
            bonusScript_ = EventData.ReadScript(sl[index++]);
            flag_ = java.lang.JInteger.ParseInt(sl[index++]);				
		}
		
		/// <summary>状態変更 </summary>
		public void  ChangeState (int state) 
		{
			state_ = state;
		}
		
		public void  Serialize (OutputStream os) 
		{
			bririlin.unity.util.StreamUtil.WriteShort(os, (short) state_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short) best_);
		}
		
		public void  Deserialize (InputStream stream) 
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			best_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
		}
		
		public long  GetValue () 
		{
			if (type_ == TYPE_SALES) {
				return apdat_.recordReports_[1][0][0];
			}
			else if (type_ == TYPE_QUANTITY) {
				return apdat_.recordReports_[1][0][6];
			}
			else if (type_ == TYPE_POPULAR) {
				return apdat_.GetPopular();
			}
			else if (type_ == TYPE_RESIDENT) {
				int stamina = apdat_.GetAverageStamina();
				int power = apdat_.GetAveragePower();
				int brain = apdat_.GetAverageBrain();
				return (stamina + power + brain) / 3;
			}
			return -1;
		}
		
		public int  GetRanking () 
		{
			long val = GetValue();
			return GetRanking(val);
		}
		
		public int  GetRanking (long val) 
		{
			if (val >= top10_[9]) {
				for (int i = 0; i < top10_.Length; i++) {
					if (val >= top10_[i]) {
						return i + 1;
					}
				}
				return top10_.Length;
			}
			
			int RANKINGMAX = 999;
			float div = (float) (top10_[9] - 1) / (float) (RANKINGMAX - top10_.Length);
			for (int i = 0; i < RANKINGMAX - top10_.Length; i++) {
				float ranking = div * (RANKINGMAX - top10_.Length - i);
				if (val >= ranking) {
					return (11 + i);
				}
			}
			if (RANKINGMAX > 999) {
				RANKINGMAX = 999;
			}
			return RANKINGMAX;
		}
		
		public void  SetBest (int best) 
		{
			if (best >= best_) {
				return ;
			}
			
			int before = best_;
			best_ = best;
			
			if (before > 1 && best_ == 1) {
				apdat_.ExecEvent(127, name_ + "\t" + 1);
			}
			else if (before > 2 && best_ == 2) {
				apdat_.ExecEvent(127, name_ + "\t" + 2);
			}
			else if (before > 3 && best_ == 3) {
				apdat_.ExecEvent(127, name_ + "\t" + 3);
			}
			else if (before > 10 && best_ <= 10) {
				apdat_.ExecEvent(125, name_ + "\t" + 10);
			}
			else if (before > 50 && best_ <= 50) {
				apdat_.ExecEvent(125, name_ + "\t" + 50);
			}
			else if (before > 100 && best_ <= 100) {
				apdat_.ExecEvent(125, name_ + "\t" + 100);
			}
			else if (before > 300 && best_ <= 300) {
				apdat_.ExecEvent(125, name_ + "\t" + 300);
			}
		}
		
		public void  Bonus (int ranking) 
		{
			if (bonusType_ == BONUS_TYPE_MONEY) {
				apdat_.AddMoney(GetBonusValue(ranking), 4);
			}
			else {
				apdat_.AddResearchPoint((int) GetBonusValue(ranking));
			}
		}
		
		public long  GetBonusValue (int ranking) 
		{
			if (ranking == 1) {
				return bonusValue_;
			}
			
			int value;
			if (bonusType_ == BONUS_TYPE_MONEY) {
				value = (bonusValue_ - 50000) / 1000 * (999 - ranking);
				value -= value % 20000;
				if (value < 20000) {
					value = 20000;
				}
			}
			else {
				float fValue = (bonusValue_ - 5) / 1000f * (999 - ranking);
				value = (int) fValue;
				value += 3;
				if (value < 3) {
					value = 3;
				}
			}
			
			return value;
		}
		
		public int  GetSankasyou (int ranking) 
		{
			java.util.Vector vec = new java.util.Vector();
			
			for (int i = 0; i < apdat_.itemData_.Length; i++) {
				if (apdat_.itemData_[i] == null) {
					continue;
				}
				if (!apdat_.itemData_[i].Check(1 << 27)) {
					continue;
				}
				vec.AddElement(apdat_.itemData_[i]);
			}
			
			int index = ranking;
			int actIndex = (index + vec.Size()) % vec.Size();
			
			ItemData data = (ItemData) vec.ElementAt(actIndex);
			
			return data.id_;
		}
	}
}
