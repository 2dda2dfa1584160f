// A company that orders crops (company.txt); its buildings on the map and the crops thrown to it.
namespace data
{
	public class CompanyData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		public const int FLAG_INIT_FIND = 1;

		public int chara_;

		public java.util.Vector pos_ = new java.util.Vector();
		public java.util.Vector throws_ = new java.util.Vector();

		public CompanyData()
		{
		}

		public CompanyData(int no, string src)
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
			chara_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}
			throws_.RemoveAllElements();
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
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
		}

		public void AddPos(int xi, int yi)
		{
			pos_.AddElement(new int[] { xi, yi });
		}

		// the running request of this company
		public RequestData GetEnterRequest()
		{
			for (int i = 0; i < apdat_.enterRequests_.Size(); i++)
			{
				RequestData rd = (RequestData)apdat_.enterRequests_.ElementAt(i);
				if (rd.company_ == id_)
				{
					return rd;
				}
			}
			return null;
		}

		// crops in the air: they count for the request when they land (after wait frames)
		public void AddThrowCrop(int cropId, int num, int wait)
		{
			throws_.AddElement(new int[] { cropId, num, wait });
		}

		public void Update()
		{
			for (int i = throws_.Size() - 1; i >= 0; i--)
			{
				int[] t = (int[])throws_.ElementAt(i);
				if (--t[2] > 0)
				{
					continue;
				}
				throws_.RemoveElementAt(i);
				RequestData rd = GetEnterRequest();
				if (rd == null)
				{
					continue;
				}
				for (int j = 0; j < rd.crops_.Length; j++)
				{
					if (rd.crops_[j] == t[0])
					{
						rd.count_[j] = main.AppData.ClampMax(rd.count_[j] + t[1], rd.norma_[j]);
						break;
					}
				}
			}
		}
	}
}
