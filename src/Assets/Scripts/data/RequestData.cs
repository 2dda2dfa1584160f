using System;
using java.io;

namespace data
{
	public class RequestData : BaseData
	{
		public const int CROP_ID = 0;
		public const int CROP_QUOTA = 1;
		
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;
		public const int STATE_FINISH = 2;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int SUB_CND_NONE = 0;
		public const int SUB_CND_RANK = 1;
		public const int SUB_CND_URUOI = 2;
		public const int SUB_CND_GROUND_POWER = 3;
		public const int SUB_CND_TASTE0 = 4;
		public const int SUB_CND_TASTE1 = 5;
		public const int SUB_CND_TASTE2 = 6;
		public const int SUB_CND_TASTE3 = 7;
		public const int SUB_CND_PRICE = 8;
		
		public static main.AppData apdat_;
		public int sort_;
		public string name_;
		public int icon_;
		public int company_;
		public int lv_;
		public string comment_;
		public int[] crops_;
		public int[] norma_;
		public int subConditionType_;
		public int subConditionValue_;
		public int monthCount_;
		public int[][] findTermScript_;
		public int[][] findExecScript_;
		public int[][] execScript_;
		public int state_;
		public bool new_;
		public bool enter_;
		public int[] count_;
		public int[] preCount_;
		public int enterYear_;
		public int enterMonth_;
		public bool alreadyExecFindScript_;
		public RequestData () 
		{
		}
		
		public RequestData (int no, string src) 
		{
			Load(no, src);
		}
		
		public void  NewGame () 
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			count_ = new int[0];
			preCount_ = new int[0];
			new_ = true;
			alreadyExecFindScript_ = false;
			enterYear_ = 0;
			enterMonth_ = 0;
			enter_ = false;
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
            icon_ = java.lang.JInteger.ParseInt(sl[index++]);
            company_ = java.lang.JInteger.ParseInt(sl[index++]);
            lv_ = java.lang.JInteger.ParseInt(sl[index++]);
            comment_ = sl[index++];
			crops_ = main.AppData.GetIntArray(sl[index++]);
			norma_ = main.AppData.GetIntArray(sl[index++]);
            subConditionType_ = java.lang.JInteger.ParseInt(sl[index++]);
            subConditionValue_ = java.lang.JInteger.ParseInt(sl[index++]); 
            monthCount_ = java.lang.JInteger.ParseInt(sl[index++]); 
            findTermScript_ = EventData.ReadScript(sl[index++]);
            findExecScript_ = EventData.ReadScript(sl[index++]);
            execScript_ = EventData.ReadScript(sl[index++]);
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
			bririlin.unity.util.StreamUtil.WriteBoolean(os, enter_);
			bririlin.unity.util.StreamUtil.WriteByte(os, (sbyte) count_.Length);
			for (int i = 0; i < count_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(os, (short) count_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteByte(os, (sbyte) preCount_.Length);
			for (int i = 0; i < preCount_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(os, (short) preCount_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteShort(os, (short) enterYear_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short) enterMonth_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, alreadyExecFindScript_);
		}
		
		public void  Deserialize (InputStream stream) 
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			enter_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
			int l = bririlin.unity.util.StreamUtil.ReadByte(stream);
			count_ = new int[l];
			for (int i = 0; i < l; i++) {
				count_[i] = bririlin.unity.util.StreamUtil.ReadShort(stream);
			}
			l = bririlin.unity.util.StreamUtil.ReadByte(stream);
			preCount_ = new int[l];
			for (int i = 0; i < l; i++) {
				preCount_[i] = bririlin.unity.util.StreamUtil.ReadShort(stream);
			}
			enterYear_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			enterMonth_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
			alreadyExecFindScript_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
		}

        public void Enter(int year, int month)
        {
            enter_ = true;
            enterYear_ = year;
            enterMonth_ = month;
            count_ = new int[crops_.Length];
			preCount_ = new int[crops_.Length];

            string mes = bririlin.unity.util.StringUtil.Replace(bririlin.unity.util.Language.TranslateText("<0>が始まりました"), name_);
            apdat_.AddPopupMessage(0, mes);
            
            if (!apdat_.enterRequests_.Contains(this))
            {
                apdat_.enterRequests_.AddElement(this);
            }
        }

        public void Cancel()
        {
            enter_ = false;
            enterYear_ = -1;
            enterMonth_ = -1;
            apdat_.enterRequests_.RemoveElement(this);
        }

        /// <summary>依頼期間の月数を返す </summary>
        public int GetMonthCount()
        {
            return monthCount_;
        }
        
        /// <summary>依頼完了しているかどうか
        /// 依頼期間内に達成するかは別 </summary>
        public bool IsNormaOK()
        {
            if (!enter_)
            {
                return false;
            }
            
            for (int i = 0; i < count_.Length; i++)
            {
                if(count_[i] < norma_[i])
                {
                    return false;
                }
            }
            
            return true;
        }

        public string GetComment()
        {
            return comment_;
        }

		public int[] GetCrops()
		{
			return crops_;
		}
		
		public int[] GetNormas()
		{
			return norma_;
		}

        public int GetRestNorma(CropData crop)
        {
            int index = -1;
			for (int i = 0; i < crops_.Length; i++)
			{
				if (crops_[i] == crop.id_)
				{
					index = i;
					break;
				}
			}
			
			if (index == -1)
			{
				return 0;
			}
			
			int rest = norma_[index] - count_[index];
			if (rest <= 0)
			{
				return 0;
			}
			
			return rest;
        }

        /// <summary>締め切りまでの残り月数 ｎヶ月目なら残りはｎかもとめる </summary>
        public int GetRestMonthCount(int year, int month)
        {
            if (!enter_)
            {
                return -1;
            }
            
            int endYear = enterYear_;
            int endMonth = (enterMonth_ + GetMonthCount()) % 12;
            if (endMonth < enterMonth_)
            {
                endYear++;
            }
            
            int now = year * 12 + month;
            int end = endYear * 12 + endMonth;
            return end - now;
        }
        
        public string GetRestMonthMsg(int year, int month)
        {
            string msg = string.Empty;
            if (!enter_)
            {
                msg = bririlin.unity.util.StringUtil.Replace(bririlin.unity.util.Language.TranslateText("期間:<0>ヵ月"), java.lang.JString.ValueOf(GetMonthCount()));
            }
            else
            {
                int restMonth = GetRestMonthCount(year, month);
                if (restMonth == 1)
                {
                    msg = bririlin.unity.util.Language.TranslateText("今月が最終月です!!");
                }
                else
                {
                    msg = bririlin.unity.util.StringUtil.Replace(bririlin.unity.util.Language.TranslateText("終了まで残り<0>ヵ月"), java.lang.JString.ValueOf(restMonth));
                }
            }
            return msg;
        }

        public string GetRestMonthMsgShort(int year, int month)
        {
            string msg = string.Empty;
            if (!enter_)
            {
            }
            else
            {
                int restMonth = GetRestMonthCount(year, month);
                if (restMonth == 1)
                {
                    msg = bririlin.unity.util.Language.TranslateText("最終月");
                }
                else
                {
                    msg = bririlin.unity.util.StringUtil.Replace(bririlin.unity.util.Language.TranslateText("ｱﾄ<0>ヵ月"), java.lang.JString.ValueOf(restMonth));
                }
            }
            return msg;
        }
		
		public int  GetTotalProgress () 
		{
			if (!enter_) {
				return 0;
			}
			int ret = 0;
			int[] goals = GetCrops();
			int[] normas = GetNormas();
			for (int i = 0; i < goals.Length; i++) {
				int val = count_[i];
				if (val > normas[i]) {
					val = normas[i];
				}
				int rate = val * 100 / normas[i];
				ret += rate;
			}
			
			ret /= goals.Length;
			return ret;
		}
	}
}
