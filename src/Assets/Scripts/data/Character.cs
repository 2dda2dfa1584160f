// A resident, customer, animal or robot (charas.txt).
namespace data
{
	public class Character : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		public const int FLAG_INIT_FIND = 1;
		public const int SATISFACTION_MAX = 100;
		public const int SATISFACTION_NUM_MAX = 9;
		public const int PARAM_MAX = 999;

		public static readonly string[] GENERATION_TEXT = {
			bririlin.unity.util.Language.TranslateText("子供", true),
			bririlin.unity.util.Language.TranslateText("若者", true),
			bririlin.unity.util.Language.TranslateText("大人", true),
			bririlin.unity.util.Language.TranslateText("お年寄り", true),
		};
		public static readonly string EXPLAINT_ROBOT_TANEMAKI = bririlin.unity.util.Language.TranslateText("畑に種をまいてくれます", true);
		public static readonly string EXPLAINT_ROBOT_MIZUYARI = bririlin.unity.util.Language.TranslateText("畑に水をまいてくれます", true);
		public static readonly string EXPLAINT_ROBOT_KUSATORI = bririlin.unity.util.Language.TranslateText("畑の草を取ってくれます", true);
		public static readonly string EXPLAINT_ROBOT_SYUUKAKU = bririlin.unity.util.Language.TranslateText("作物を収穫してくれます", true);

		public int type_;
		public int animalType_;
		public int gender_;
		public int generation_;
		public int height_;
		public int face_;
		public int body_;
		public int talk_;
		public int crop_;
		public int initStamina_;
		public int initPower_;
		public int initBrain_;
		public int initMaxStamina_;
		public int initMaxPower_;
		public int initMaxBrain_;
		public int enterCost_;
		public int salary_;

		public int stamina_;
		public int power_;
		public int brain_;
		public int maxStamina_;
		public int maxPower_;
		public int maxBrain_;
		public int satisfaction_;
		public int satisfactionNum_;
		public int employMonthCount_;
		public int comeNum_;

		public Character()
		{
		}

		public Character(int no, string src)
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
			animalType_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			gender_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			generation_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			height_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			face_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			body_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			talk_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			crop_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initStamina_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initPower_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initBrain_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initMaxStamina_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initMaxPower_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			initMaxBrain_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			enterCost_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			salary_ = java.lang.JInteger.ParseInt(paral[ptr++]);
			flag_ = java.lang.JInteger.ParseInt(paral[ptr++]);
		}

		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}
			stamina_ = initStamina_;
			power_ = initPower_;
			brain_ = initBrain_;
			maxStamina_ = initMaxStamina_;
			maxPower_ = initMaxPower_;
			maxBrain_ = initMaxBrain_;
			satisfaction_ = 0;
			satisfactionNum_ = 0;
			employMonthCount_ = 0;
			comeNum_ = 0;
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
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)stamina_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)power_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)brain_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)maxStamina_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)maxPower_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)maxBrain_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)satisfaction_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)satisfactionNum_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)employMonthCount_);
			bririlin.unity.util.StreamUtil.WriteShort(os, (short)comeNum_);
			bririlin.unity.util.StreamUtil.WriteBoolean(os, new_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			stamina_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			power_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			brain_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			maxStamina_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			maxPower_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			maxBrain_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			satisfaction_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			satisfactionNum_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			employMonthCount_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			comeNum_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
			new_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
		}

		public string GetName()
		{
			return bririlin.unity.util.Language.TranslateText(name_, true);
		}

		public int GetStamina()
		{
			return stamina_;
		}

		public int GetPower()
		{
			return power_;
		}

		public int GetBrain()
		{
			return brain_;
		}

		public void AddStamina(int add)
		{
			stamina_ = main.AppData.Clamp(stamina_ + add, 0, maxStamina_);
		}

		public void AddPower(int add)
		{
			power_ = main.AppData.Clamp(power_ + add, 0, maxPower_);
		}

		public void AddBrain(int add)
		{
			brain_ = main.AppData.Clamp(brain_ + add, 0, maxBrain_);
		}

		// the gauge fills to SATISFACTION_MAX, then the level goes up
		public void AddSatisfaction(int add)
		{
			satisfaction_ += add;
			while (satisfaction_ >= SATISFACTION_MAX && satisfactionNum_ < SATISFACTION_NUM_MAX)
			{
				satisfaction_ -= SATISFACTION_MAX;
				satisfactionNum_++;
			}
			satisfaction_ = main.AppData.Clamp(satisfaction_, 0, SATISFACTION_MAX);
		}

		// crops carried at once
		public static int CalcPullPower(int power)
		{
			return 1 + main.AppData.Clamp(power, 0, PARAM_MAX) / 200;
		}

		public int GetPullPower()
		{
			return CalcPullPower(GetPower());
		}

		// monthly pay: the base pay and a tenth of the skills
		public int GetSalary()
		{
			return salary_ + (GetStamina() + GetPower() + GetBrain()) / 10;
		}

		public void Draw(bririlin.unity.ui.Graphics g, int x, int y, int seb, int frame)
		{
			apdat_.DrawCharacter(g, x, y, seb, frame, height_, body_, face_);
		}

		public void DrawBustup(bririlin.unity.ui.Graphics g, int x, int y)
		{
			g.ClipRect(0, 0, 240, y, true);
			apdat_.DrawCharacter(g, x, y + 12 + height_, 20, 0, height_, body_, face_);
			g.PopClip();
		}
	}
}
