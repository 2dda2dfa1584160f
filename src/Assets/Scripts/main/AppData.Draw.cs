// AppData: drawing helpers, colours and number glyphs, map geometry, sound and soft keys.
namespace main
{
	using bririlin.unity.ui;
	using data;
	using game;

	public partial class AppData
	{
		public static readonly int COLOR_BLACK = Graphics.GetColorOfRGB(0, 0, 0);
		public static readonly int COLOR_WHITE = Graphics.GetColorOfRGB(255, 255, 255);
		public static readonly int COLOR_RED = Graphics.GetColorOfRGB(230, 0, 0);
		public static readonly int COLOR_BLUE = Graphics.GetColorOfRGB(0, 0, 230);
		public static readonly int COLOR_GRAY = Graphics.GetColorOfRGB(128, 128, 128);
		public static readonly int COLOR_DARK_GRAY = Graphics.GetColorOfRGB(64, 64, 64);
		public static readonly int COLOR_DARK_BLUE = Graphics.GetColorOfRGB(0, 0, 128);
		public static readonly int COLOR_AQUA = Graphics.GetColorOfRGB(0, 150, 190);
		public static readonly int COLOR_SELECT = Graphics.GetColorOfRGB(255, 226, 140);
		public static readonly int COLOR_EVENT_RECT = Graphics.GetColorOfRGB(48, 40, 32);
		public static readonly int COLOR_LIGHT_YELLOW = Graphics.GetColorOfRGB(255, 255, 160);
		public static readonly int COLOR_BTM_WHITE = Graphics.GetColorOfRGB(240, 240, 236);

		// glyphs of the number sebs: frame = char - '0' (10 comma, 12 plus, 13 minus, 18 dot)
		public const string NUM_YEN = ";";
		public const string NUM_PLUS = "<";
		public const string NUM_MINUS = "=";
		public const string NUM_PERCENT = ">";
		public const string NUM_KO = "?";
		public const string NUM_NIN = "@";

		public static readonly string[] FUKIDASHITEXT = { "!", "?", "♪", "…", "♥", "ﾑｶｯ", "ｳﾏｲ!", "Zzz" };

		// per animal (character id - 95): {motion sebs: stand, eat, rest}, {crop icon after the motion}
		public static readonly int[][][] ANIMAL_MOTION_SEB = {
			new int[][] { new int[] { 170, 171, 172 }, new int[] { 0, 1, 0 } },
			new int[][] { new int[] { 173, 174, 175 }, new int[] { 0, 1, 0 } },
			new int[][] { new int[] { 176, 177, 178 }, new int[] { 0, 1, 0 } },
			new int[][] { new int[] { 179, 180, 181 }, new int[] { 0, 1, 0 } },
			new int[][] { new int[] { 182, 183, 184 }, new int[] { 0, 0, 0 } },
			new int[][] { new int[] { 185, 186, 187 }, new int[] { 0, 0, 0 } },
			new int[][] { new int[] { 188, 189, 190 }, new int[] { 0, 1, 0 } },
			new int[][] { new int[] { 191, 192, 193 }, new int[] { 0, 0, 0 } },
		};

		// field seb -> its dried-up seb
		public static readonly int[] DRY_BLOCK_SEB = { 0, 110, 111, 112, 113, 114, 115, 116, 117 };

		public static void FillRect(Graphics g, int x, int y, int w, int h, int color)
		{
			g.SetColor(color);
			g.FillRect(x, y, w, h);
		}

		public static void FillRect2(Graphics g, int x, int y, int w, int h, int frame, int inner)
		{
			g.SetColor(frame);
			g.FillRect(x, y, w, h);
			g.SetColor(inner);
			g.FillRect(x + 1, y + 1, w - 2, h - 2);
		}

		public static void FillRect3(Graphics g, int x, int y, int w, int h, int frame, int edge, int inner)
		{
			FillRect2(g, x, y, w, h, frame, edge);
			g.SetColor(inner);
			g.FillRect(x + 2, y + 2, w - 4, h - 4);
		}

		public static void FillRect4(Graphics g, int x, int y, int w, int h, int frame, int upper, int lower, int line)
		{
			FillRect2(g, x, y, w, h, frame, upper);
			g.SetColor(lower);
			g.FillRect(x + 1, y + h / 2, w - 2, h - h / 2 - 1);
			g.SetColor(line);
			g.FillRect(x + 1, y + 1, w - 2, 1);
		}

		public static void DrawRect(Graphics g, int x, int y, int w, int h, int color)
		{
			g.SetColor(color);
			g.DrawRect(x, y, w, h);
		}

		public static void DrawLine(Graphics g, int x1, int y1, int x2, int y2, int color)
		{
			g.SetColor(color);
			g.DrawLine(x1, y1, x2, y2, 1f);
		}

		public static void DrawDotLine(Graphics g, int x1, int y1, int x2, int y2, int color)
		{
			g.SetColor(color);
			int dx = x2 - x1;
			int dy = y2 - y1;
			int n = Max(System.Math.Abs(dx), System.Math.Abs(dy));
			for (int i = 0; i <= n; i += 2)
			{
				g.FillRect(x1 + (n == 0 ? 0 : dx * i / n), y1 + (n == 0 ? 0 : dy * i / n), 1, 1);
			}
		}

		public void DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum)
		{
			DrawVerticalScroll(g, x, y, w, h, value, maximum, 1);
		}

		public void DrawChipModel(Graphics g, ChipModel model, int x, int y)
		{
			DrawChipModel(g, model, x, y, false);
		}

		public ResourceManager GetChipResource(ChipModel model)
		{
			return model.type_ == 1 ? resSeasonChip_ : resChip_;
		}

		// w x h chips of the selection seb, x/y = the first chip
		public void DrawSelectChipSeb(Graphics g, int x, int y, ResourceManager res, int seb, int frame, int w, int h)
		{
			for (int i = 0; i < h; i++)
			{
				for (int j = 0; j < w; j++)
				{
					res.seb[seb].DrawFrame(g, x + j * 30 - i * 30, y + j * 15 + i * 15, res.img, frame, -1);
				}
			}
		}

		public void DrawCharacter(Graphics g, int x, int y, int seb, int frame, int height, int body)
		{
			DrawCharacter(g, x, y, seb, frame, height, body, -1, -1, -1);
		}

		public void DrawCharacter(Graphics g, int x, int y, int seb, int frame, int height, int body, int face)
		{
			DrawCharacter(g, x, y, seb, frame, height, body, face, -1, -1);
		}

		public void DrawCharacter(Graphics g, int x, int y, int seb, int frame, int height, int body, int face, int eye)
		{
			DrawCharacter(g, x, y, seb, frame, height, body, face, eye, -1);
		}

		public void DrawCharacter(Graphics g, int x, int y, int seb, int frame, int height, int body, int face, int eye, int mouth)
		{
			DrawCharacter(g, x, y, seb, frame, height, body, face, eye, mouth, -1, -1, -1, -1, -1, -1);
		}

		// body: body image (-1 = head only); face: face seb; eye/mouth: expression frames (-1 = normal); the rest: part sebs or -1
		public void DrawCharacter(Graphics g, int x, int y, int seb, int frame, int height, int body, int face, int eye, int mouth,
			int bag, int hat, int wear, int accessory, int shoes, int earing)
		{
			Seb s = resBody_.seb[seb];
			if (body >= 0)
			{
				DrawSeb(g, x, y, s, resBody_.img[body], frame);
				foreach (int part in new int[] { wear, shoes, bag, accessory })
				{
					if (part >= 0)
					{
						resBody_.seb[part].DrawFrame(g, x, y, resBody_.img, frame, -1);
					}
				}
			}
			if (face < 0)
			{
				return;
			}
			int hx = x;
			int hy = y - height;
			if (s.GetLayersNum() > 1)
			{
				int[] head = s.GetSprite(frame, s.GetLayersNum() - 1);
				hx += head[6];
				hy += head[7];
			}
			resFace_.seb[face].DrawFrame(g, hx, hy, resFace_.img, 0, -1);
			resEye_.seb[face].DrawFrame(g, hx, hy, resEye_.img, ClampMin(eye, 0), -1);
			resMouth_.seb[face].DrawFrame(g, hx, hy, resMouth_.img, ClampMin(mouth, 0), -1);
			foreach (int part in new int[] { hat, earing })
			{
				if (part >= 0)
				{
					resBody_.seb[part].DrawFrame(g, hx, hy, resBody_.img, 0, -1);
				}
			}
		}

		// the vehicle's back, wheels, the driver, then its front and (when working) its attachments
		public void DrawRideCharacter(Graphics g, int x, int y, int seb, int frame, int height, int body, int face, int eye, int mouth,
			VehicleData vehicle, bool flag_)
		{
			foreach (int part in new int[] { vehicle.body0_, vehicle.tire_ })
			{
				if (part >= 0)
				{
					resVehicle_.seb[part].DrawFrame(g, x, y, resVehicle_.img, frame, -1);
				}
			}
			DrawCharacter(g, x, y, seb, frame, height, body, face, eye, mouth);
			foreach (int part in flag_ ? new int[] { vehicle.body1_, vehicle.bodyOpt0_, vehicle.bodyOpt1_ } : new int[] { vehicle.body1_ })
			{
				if (part >= 0)
				{
					resVehicle_.seb[part].DrawFrame(g, x, y, resVehicle_.img, frame, -1);
				}
			}
		}

		public void DrawParamIconCrop(Graphics g, int x, int y, int type)
		{
			resCom_.seb[42].DrawFrame(g, x, y, resCom_.img, type, -1);
		}

		public void DrawParamIconChara(Graphics g, int x, int y, int type)
		{
			resCom_.seb[44].DrawFrame(g, x, y, resCom_.img, type, -1);
		}

		public void DrawIcon00(Graphics g, int x, int y, int type)
		{
			resCom_.seb[45].DrawFrame(g, x, y, resCom_.img, type, -1);
		}

		public void DrawFukidashi(Graphics g, int x, int y, int id)
		{
			resCom_.seb[79].DrawFrame(g, x, y, resCom_.img, id, -1);
		}

		// the old text balloon
		public void DrawFukidashiOLD(Graphics g, int x, int y, int id)
		{
			string text = FUKIDASHITEXT[id];
			int w = g.GetFont().StringWidth(text) + 8;
			DrawFillArcRect(g, x - w / 2, y - 14, w, 14, 4, 255, 255, 255, 64, 64, 64);
			g.SetColor(COLOR_BLACK);
			g.DrawString(text, x - w / 2 + 4, y - 13);
		}

		public void DrawFukidashiSeb(Graphics g, int seb, int x, int y)
		{
			resCom_.seb[79].DrawFrame(g, x, y, resCom_.img, 0, -1);
			resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, drawCounter_ / 10 % 2, -1);
		}

		// a talk balloon of w x h with its tail at the left
		public void DrawFukidashiEvent(Graphics g, int x, int y, int w, int h)
		{
			DrawFillArcRect(g, x, y, w, h, 6, 255, 255, 255, 96, 96, 96);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			for (int i = 0; i < 6; i++)
			{
				g.FillRect(x - 6 + i, y + h / 2 - i / 2, 1, i + 1);
			}
			g.SetColor(Graphics.GetColorOfRGB(96, 96, 96));
			g.DrawLine(x - 6, y + h / 2, x, y + h / 2 - 3, 1f);
			g.DrawLine(x - 6, y + h / 2, x, y + h / 2 + 3, 1f);
		}

		public void DrawGauge00(Graphics g, int x, int y, int value, int max, int type)
		{
			resGame_.seb[115].DrawFrame(g, x, y, resGame_.img, type, -1);
			FillRect2(g, x, y, 32, 5, Graphics.GetColorOfRGB(60, 40, 20), Graphics.GetColorOfRGB(90, 70, 50));
			g.SetColor(Graphics.GetColorOfRGB(120, 220, 60));
			g.FillRect(x + 1, y + 1, 30 * Clamp(value, 0, max) / ClampMin(max, 1), 3);
		}

		public void DrawGauge01(Graphics g, int x, int y, int value, int max, int type)
		{
			resGame_.seb[55].DrawFrame(g, x, y, resGame_.img, type, -1);
			FillRect2(g, x, y, 32, 5, Graphics.GetColorOfRGB(80, 40, 0), Graphics.GetColorOfRGB(110, 80, 40));
			g.SetColor(Graphics.GetColorOfRGB(255, 150, 0));
			g.FillRect(x + 1, y + 1, 30 * Clamp(value, 0, max) / ClampMin(max, 1), 3);
		}

		// remaining weeks: one cell per week, the left ones filled
		public void DrawGauge02s(Graphics g, int x, int y, int value, int max, int type)
		{
			resCom_.seb[46].DrawFrame(g, x, y, resCom_.img, type, -1);
			for (int i = 0; i < max; i++)
			{
				FillRect2(g, x + i * 5, y, 4, 6, Graphics.GetColorOfRGB(70, 60, 50),
					i < value ? Graphics.GetColorOfRGB(80, 200, 255) : Graphics.GetColorOfRGB(200, 200, 200));
			}
		}

		public void DrawGaugeStamina(Graphics g, int x, int y, int value, int max, int type)
		{
			resCom_.seb[47].DrawFrame(g, x, y, resCom_.img, type, -1);
			DrawStamina(g, x + 8, y, value, max);
		}

		public void DrawStamina(Graphics g, int x, int y, int value, int max)
		{
			int w = 24;
			FillRect2(g, x, y, w, 5, Graphics.GetColorOfRGB(40, 40, 40), Graphics.GetColorOfRGB(100, 100, 100));
			int ws = (w - 2) * Clamp(value, 0, max) / ClampMin(max, 1);
			g.SetColor(value * 4 < max ? COLOR_RED : Graphics.GetColorOfRGB(60, 210, 60));
			g.FillRect(x + 1, y + 1, ws, 3);
		}

		public void DrawGaugeSatisfaction(Graphics g, int x, int y, int value, int max)
		{
			int w = 30;
			FillRect2(g, x, y, w, 5, Graphics.GetColorOfRGB(90, 30, 40), Graphics.GetColorOfRGB(120, 90, 100));
			g.SetColor(Graphics.GetColorOfRGB(255, 110, 150));
			g.FillRect(x + 1, y + 1, (w - 2) * Clamp(value, 0, max) / ClampMin(max, 1), 3);
		}

		// robot: months of work left
		public void DrawGaugeRobot(Graphics g, int x, int y, int value, int max)
		{
			int w = 24;
			FillRect2(g, x, y, w, 5, Graphics.GetColorOfRGB(30, 40, 60), Graphics.GetColorOfRGB(90, 100, 120));
			g.SetColor(Graphics.GetColorOfRGB(80, 180, 255));
			g.FillRect(x + 1, y + 1, (w - 2) * Clamp(value, 0, max) / ClampMin(max, 1), 3);
		}

		// water of a field, with the crop's good range marked
		public void DrawGaugeUruoi(Graphics g, int x, int y, int value, int max, Block block)
		{
			int w = 40;
			FillRect2(g, x, y, w, 5, Graphics.GetColorOfRGB(20, 40, 80), Graphics.GetColorOfRGB(90, 100, 110));
			int state = block.GetHealthState();
			g.SetColor(state == Block.HEALTH_STATE_GOOD ? Graphics.GetColorOfRGB(60, 160, 255)
				: state == Block.HEALTH_STATE_DRY ? Graphics.GetColorOfRGB(230, 160, 60) : Graphics.GetColorOfRGB(40, 60, 200));
			g.FillRect(x + 1, y + 1, (w - 2) * Clamp(value, 0, max) / ClampMin(max, 1), 3);
			g.SetColor(COLOR_WHITE);
			g.FillRect(x + 1 + (w - 2) * Clamp(block.crop_.waterRangeMin_, 0, max) / ClampMin(max, 1), y - 1, 1, 7);
			g.FillRect(x + 1 + (w - 2) * Clamp(block.crop_.waterRangeMax_, 0, max) / ClampMin(max, 1), y - 1, 1, 7);
		}

		// map: cell (xi, yi) is a 60 x 30 diamond, xi runs down-right, yi down-left; these give its box's top-left
		public int GetIsometricX(int xi, int yi)
		{
			return (xi - yi) * 30;
		}

		public int GetIsometricY(int xi, int yi)
		{
			return (xi + yi) * 15;
		}

		public int[] GetIsometric(int xi, int yi)
		{
			return new int[] { GetIsometricX(xi, yi), GetIsometricY(xi, yi) };
		}

		public int[] GetCellCenter(int xi, int yi)
		{
			return GetCellCenter(xi, yi, 0, 0);
		}

		public int[] GetCellCenter(int xi, int yi, int ofsX, int ofsY)
		{
			return new int[] { GetIsometricX(xi, yi) + 30 + ofsX, GetIsometricY(xi, yi) + 15 + ofsY };
		}

		// the cell whose diamond holds the point
		public int[] GetCellLocation(int x, int y)
		{
			return new int[] { FloorDiv(x + 2 * y - 30, 60), FloorDiv(2 * y - x + 30, 60) };
		}

		private static int FloorDiv(int a, int b)
		{
			return (int)System.Math.Floor((double)a / b);
		}

		// going from 1 to 2 along the two map axes: the corner after the xi leg, and after the yi leg
		public int[][] GetCrossPoint(int x1, int y1, int x2, int y2)
		{
			int dx = x2 - x1;
			int dy = y2 - y1;
			int s = (dx + 2 * dy) / 4;
			int t = (2 * dy - dx) / 4;
			return new int[][] { new int[] { x1 + 2 * s, y1 + s }, new int[] { x1 - 2 * t, y1 + t } };
		}

		public int[] GetCrossPoint(int x1, int y1, int x2, int y2, bool side)
		{
			return GetCrossPoint(x1, y1, x2, y2)[side ? 1 : 0];
		}

		// sound: sysSave_.ints[3] = BGM volume, [4] = SE volume (0-5)
		public void PlayBgm(int id)
		{
			if (resSound_ == null || resSound_.sound[id].GetState() == 2)
			{
				return;
			}
			StopBGM();
			SoundPlayer.GetInstance().SetVolume(0, Main.GetJingle() == null ? sysSave_.ints[3] * 51 : 0);
			resSound_.sound[id].Play();
		}

		public void StopBGM()
		{
			if (resSound_ == null)
			{
				return;
			}
			for (int i = 0; i < BGM.Length; i++)
			{
				if (resSound_.sound[BGM[i]].GetState() == 2)
				{
					resSound_.sound[BGM[i]].Stop();
				}
			}
		}

		public void PlaySe(int id)
		{
			if (resSound_ == null)
			{
				return;
			}
			SoundPlayer.GetInstance().SetVolume(1, sysSave_.ints[4] * 51);
			resSound_.sound[id].Play();
		}

		// a jingle mutes the BGM until it ends (Main.OnUpdate)
		public void PlayJingle(int id)
		{
			if (resSound_ == null)
			{
				return;
			}
			SoundPlayer.GetInstance().SetVolume(1, sysSave_.ints[4] * 51);
			resSound_.sound[id].Play();
			Main.SetJingle(resSound_.sound[id]);
		}

		// the map BGM, set by script 32
		public int GetMainBGM()
		{
			return save_.ints[9];
		}

		// soft1 = left label, soft2 = right label
		public bool IsPushSoftLabel(int label)
		{
			return IsPushSoftLabel(label, 0);
		}

		public bool IsPushSoftLabel(int label, int key)
		{
			Canvas cv = Canvas.GetInstance();
			if (key != 0 && cv.CheckKeyPulse(key))
			{
				return true;
			}
			return (cv.GetSoftLabel(0) == softLabels_[label] && cv.CheckKeyPulse(1 << 21))
				|| (cv.GetSoftLabel(1) == softLabels_[label] && cv.CheckKeyPulse(1 << 22));
		}

		// back to the form under the menus: the menus go, a form the menu has just pushed stays on top
		public bool RemoveAllMenuForms()
		{
			FormManager fm = FormManager.GetInstance();
			int n = fm.GetFormsNum();
			System.Collections.Generic.List<bririlin.unity.form.FormBase> keep = new System.Collections.Generic.List<bririlin.unity.form.FormBase>();
			while (fm.GetFormsNum() > 1)
			{
				form.SubForm sf = fm.GetTopForm() as form.SubForm;
				if (sf == null || !sf.IsMenu())
				{
					keep.Insert(0, fm.GetTopForm());
				}
				fm.Pop();
			}
			foreach (bririlin.unity.form.FormBase f in keep)
			{
				fm.Push(f);
			}
			return fm.GetFormsNum() < n;
		}
	}
}
