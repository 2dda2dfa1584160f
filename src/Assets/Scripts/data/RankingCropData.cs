using System;
using java.io;

namespace data
{
	public class RankingCropData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int TYPE_SALES = 0;
		public const int TYPE_QUANTITY = 1;
		public const int TYPE_POPULAR = 2;
		public const int TYPE_RESIDENT = 3;
		
		public const int BONUSFLAG_30 = 0x1;
		public const int BONUSFLAG_10 = 0x2;
		public const int BONUSFLAG_1 = 0x4;
		
		public static main.AppData apdat_;
		public int sort_;
		public int crop_;
		public int[] top10_;
		public int[][] bonusScript30_;
		public int[][] bonusScript10_;
		public int[][] bonusScript1_;
		public int best_;
		public int state_;
		public int bonusFlag_;
		public RankingCropData () 
		{
		}
		
		public RankingCropData (int no, string src) 
		{
			Load(no, src);
		}
		
		public void  NewGame () 
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			best_ = 100;
			bonusFlag_ = 0;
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
            crop_ = java.lang.JInteger.ParseInt(sl[index++]);
			top10_ = main.AppData.GetIntArray(sl[index++]);
			bonusScript30_ = EventData.ReadScript(sl[index++]);
			bonusScript10_ = EventData.ReadScript(sl[index++]);
			bonusScript1_ = EventData.ReadScript(sl[index++]);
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
			bririlin.unity.util.StreamUtil.WriteShort(os, (short) bonusFlag_);
		}
		
		public void  Deserialize (InputStream stream) 
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			best_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			bonusFlag_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
		}
		
		public long GetValue () 
		{
			int max = apdat_.cropData_[this.crop_].bestYearQuantity_;
			if (apdat_.cropData_[this.crop_].yearQuantity_ > max) {
				max = apdat_.cropData_[this.crop_].yearQuantity_;
			}
			return (long) max;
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
			
			int RANKINGMAX = 100;
			float div = (float) (top10_[9] - 1) / (float) (RANKINGMAX - top10_.Length);
			for (int i = 0; i < RANKINGMAX - top10_.Length; i++) {
				float ranking = div * (RANKINGMAX - top10_.Length - i);
				if (val >= ranking) {
					return (11 + i);
				}
			}
			if (RANKINGMAX > 100) {
				RANKINGMAX = 100;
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
			if (before > 1 && best <= 1 && !bririlin.unity.util.BitUtil.Check(bonusFlag_, BONUSFLAG_1)) {
				apdat_.ExecuteScript(bonusScript1_, true, apdat_.cropData_[crop_].name_);
				bonusFlag_ = bririlin.unity.util.BitUtil.On(bonusFlag_, BONUSFLAG_1);
			}
			else if (before > 10 && best <= 10 && !bririlin.unity.util.BitUtil.Check(bonusFlag_, BONUSFLAG_10)) {
				apdat_.ExecuteScript(bonusScript10_, true, apdat_.cropData_[crop_].name_);
				bonusFlag_ = bririlin.unity.util.BitUtil.On(bonusFlag_, BONUSFLAG_10);
			}
			else if (before > 30 && best <= 30 && !bririlin.unity.util.BitUtil.Check(bonusFlag_, BONUSFLAG_30)) {
				apdat_.ExecuteScript(bonusScript30_, true, apdat_.cropData_[crop_].name_);
				bonusFlag_ = bririlin.unity.util.BitUtil.On(bonusFlag_, BONUSFLAG_30);
			}
		}
		
		public string  GetName () 
		{
			return apdat_.cropData_[crop_].name_;
		}
	}
}
