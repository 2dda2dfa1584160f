using System;
using java.io;

namespace data
{
	public class TourData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;
		public const int STATE_FINISH = 2;
		
		public const int FLAG_INIT_FIND = 1<<0;
		public const int FLAG_ONCE = 1<<1;
		
		public const int FLAG_BUILDING = 1<<2;
		public const int FLAG_CONTEST = 1<<3;
		public const int FLAG_MAN = 1<<4;
		public const int FLAG_WOMAN = 1<<5;
		public const int FLAG_CHILD = 1<<6;
		public const int FLAG_YOUNG = 1<<7;
		public const int FLAG_ADULT = 1<<8;
		public const int FLAG_SENIOR = 1<<9;
		public const int FLAG_SYOUTAI = 1<<10;
		public const int FLAG_ANIMAL = 1<<11;
		
		public const int DROPITEM_RATIO = 0;
		public const int DROPITEM_ITEM = 1;
		
		public const int COSTTYPE_MONEY = 0;
		public const int COSTTYPE_RESEARCH_POINT = 1;
		
		public const int SATISFACTION_VALUE = 80;

		public const int F_NATIVE = 1<<12;
		public const int F_PLOT = 1<<13;
		public const int STATE_COMMENTARY = 1<<14;
		
		public static main.AppData apdat_;
		public int sort_;
		public string name_;
		public int ratioMoney_;
		public int ratioResearchPoint_;
		public int ratioItem_;
		public int moneyMin_;
		public int moneyMax_;
		public int researchPointMin_;
		public int researchPointMax_;
		public int[][] dropItems_;
		public int num_;
		public int chara_;
		public int findChip_;
		
		public int popular_;
		public int appeal_;
		public int[][] scoreRatio_;
		public int state_;
		public int execNum_;

		public TourData () 
		{
		}
		
		public TourData (int no, string src) 
		{
			Load(no, src);
		}
		
		public void  NewGame () 
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			execNum_ = 0;
		}

		public void Load(int no, string src)
		{
			if (apdat_ == null) {
				apdat_ = main.AppData.GetInstance();
			}
            sort_ = no;
            int index = 0;
            string[] sl = bririlin.unity.util.StringUtil.Split(src, "\t");
            id_ = java.lang.JInteger.ParseInt(sl[index++]);
            name_ = sl[index++];
            ratioMoney_ = java.lang.JInteger.ParseInt(sl[index++]);
            ratioResearchPoint_ = java.lang.JInteger.ParseInt(sl[index++]);
            ratioItem_ = java.lang.JInteger.ParseInt(sl[index++]);
            moneyMin_ = java.lang.JInteger.ParseInt(sl[index++]);
            moneyMax_ = java.lang.JInteger.ParseInt(sl[index++]);
            researchPointMin_ = java.lang.JInteger.ParseInt(sl[index++]);
            researchPointMax_ = java.lang.JInteger.ParseInt(sl[index++]);
			dropItems_ = main.AppData.GetInt2Array(sl[index++]);
            num_ = java.lang.JInteger.ParseInt(sl[index++]);
            chara_ = java.lang.JInteger.ParseInt(sl[index++]);
            findChip_ = java.lang.JInteger.ParseInt(sl[index++]);
            popular_ = java.lang.JInteger.ParseInt(sl[index++]);
            appeal_ = java.lang.JInteger.ParseInt(sl[index++]);
			scoreRatio_ = main.AppData.GetInt2Array(sl[index++]);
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
			bririlin.unity.util.StreamUtil.WriteInt(os, execNum_);
		}
		
		public void  Deserialize (InputStream stream) 
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			execNum_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
		}
	}
}
