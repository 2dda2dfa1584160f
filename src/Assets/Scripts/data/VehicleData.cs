using System;
using java.io;

namespace data
{
	public class VehicleData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int TYPE_TRACTER = 0;
		public const int TYPE_RUCK = 1;
		public const int TYPE_KABU = 2;
		
        public const int ID_TRACTER = 0;
        public const int ID_TRUCK = 1;
        public const int ID_KABU = 2;
		
		public static main.AppData apdat_;
		public int sort_;
		public string name_;
		public int type_;
		public int body0_;
		public int body1_;
		public int tire_;
		public int bodyOpt0_;
		public int bodyOpt1_;
		public int state_;
		public VehicleData () 
		{
		}
		
		public VehicleData (int no, string src) 
		{
			Load(no, src);
		}
		
		public void  NewGame () 
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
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
            type_ = java.lang.JInteger.ParseInt(sl[index++]);
            body0_ = java.lang.JInteger.ParseInt(sl[index++]);
            body1_ = java.lang.JInteger.ParseInt(sl[index++]);
            tire_ = java.lang.JInteger.ParseInt(sl[index++]);
            bodyOpt0_ = java.lang.JInteger.ParseInt(sl[index++]);
            bodyOpt1_ = java.lang.JInteger.ParseInt(sl[index++]);
            flag_ = java.lang.JInteger.ParseInt(sl[index++]);				
		}
		
		/// <summary>状態変更 </summary>
		public void ChangeState (int state) 
		{
			state_ = state;
		}
		
		public void Serialize (OutputStream os) 
		{
			bririlin.unity.util.StreamUtil.WriteShort(os, (short) state_);
		}
		
		public void Deserialize (InputStream stream) 
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
		}

        
        public int GetBodyOptionImageNo(bool use)
        {
            return (use ? bodyOpt0_: bodyOpt1_);
        }
	}
}
