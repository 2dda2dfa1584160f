/*
 * Draws numbers as sprite frames and interprets event scripts made of integer rows.
 * DrawNumAnimation moves a value from from_value toward to_value in proportion to frame/count. It
 * then draws a header, the digits with a separator frame after every three digits, and a footer.
 * DrawNumImage draws a string one character per frame with anchor offsets. ExecEvent records a run
 * count and a packed stamp for the event, then passes its rows to ExecuteScript. ExecuteScript
 * stops at a delay row or at the first row that yields a form, and stores the next row in a
 * DelayEvent so the rest can be resumed later; the single-row overload does the work of each
 * opcode.
 */
using form;
using game;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;

namespace main
{
	/**
	 * 実際のゲームデータを格納するクラス.
	 */
	public partial class AppData
	{
		// ----------------------------------------------------------
		// MAIN
		// ----------------------------------------------------------
		/** 数字画像を表示する(表示時のアニメーション効果付き) */
		public void DrawNumAnimation(Graphics g, int seb, string header, long from_value, long to_value, string footer,
			int x, int y, int padding, int anchor, int frame, int count)
		{
			// Clamping keeps rate at or below 1, so when frame reaches count the drawn value
			// equals to_value.
			if(frame > count) frame = count;

			// Element 4 of a sprite entry is its width: dw is the width of frame 10, the
			// separator, and fw is the width of digit 0, which is used for every character.
			int dw = resNum_.seb[seb].GetSprite(10, 0)[4];
			int fw = resNum_.seb[seb].GetSprite(0, 0)[4];

			// 桁数を求める
			long diff = to_value - from_value;
			int keta = 1;
			int skew = 1;
			long v = diff;
			// Example: frame 3 and count 10 give rate 0.3.
			float rate = (float)frame/(float)count;
			while(v/10 > 0)
			{
				v /= 10;
				skew *= 10;
				keta++;
			}
			long push = 1;
			// With push at 1, diff%push is 0 and /push*push changes nothing, so curvalue is
			// from_value + (long)(diff*rate). Example: from 100, to 1100, rate 0.3 gives 100 + 300
			// = 400. The product is taken in float, so very large differences are rounded.
			long curvalue = from_value + (diff%push + (long)(diff*rate)/push*push);

			// 桁数を求める
			keta = 1;
			skew = 1;
			v = curvalue;
			// Afterwards keta is the digit count of curvalue and skew is 10^(keta-1), the place
			// value of its leading digit; 400 gives keta 3 and skew 100. A value of 0 leaves keta
			// 1 and skew 1.
			while(v/10 > 0)
			{
				v /= 10;
				skew *= 10;
				keta++;
			}

			// カンマを加味する
			int w = 0;
			// A non-empty header or footer adds one character slot to the width here, whatever its
			// length.
			if(StringEx.Length(header) > 0) w++;
			if(StringEx.Length(footer) > 0) w++;
			w += keta;

			// ｻｲｽﾞを求める
			w = w*(fw + padding) - padding;
			// Adds one separator width per full group of three digits after the first: keta 7
			// gives 6/3 = 2 separators.
			w += dw*((keta - 1)/3);

			// ｱﾝｶｰに従って開始座標を求める
			if(BitUtil.Check(anchor, 2))
			{
				// When anchor passes BitUtil.Check for 2, the block is centred on x; for 4, x
				// becomes its right edge; otherwise x is the left edge.
				x -= w/2;
			}
			else if(BitUtil.Check(anchor, 4))
			{
				x -= w;
			}

			// ﾍｯﾀﾞｰ
			for(int i = 0;i < StringEx.Length(header);i++)
			{
				char c = StringEx.CharAt(header, i);
				if(c != ' ')
				{
					// Characters map to frames by c - '0', so '0'..'9' draw frames 0 to 9; a space
					// draws nothing but still takes one slot.
					resNum_.seb[seb].DrawFrame(g, x, y, resNum_.img, c - '0');
				}
				x += fw + padding;
			}

			// 数字
			v = curvalue;
			// cp is the index of the last digit in the leading group. Example: keta 7 gives 7 - 6
			// - 1 = 0, so separators follow digits 0 and 3, which draws 1,234,567. The i < keta -
			// 1 test stops a separator after the last digit.
			int cp = keta - (keta - 1)/3*3 - 1;
			for(int i = 0;i < keta;i++)
			{
				// v/skew is the current leading digit, v %= skew drops it and skew /= 10 moves to
				// the next place: 400 draws 4, 0, 0.
				resNum_.seb[seb].DrawFrame(g, x, y, resNum_.img, (int)(v/skew));
				v %= skew;
				skew /= 10;
				x += fw + padding;
				if(i == cp && i < keta - 1)
				{
					// Frame 10 is the digit-group separator.
					resNum_.seb[seb].DrawFrame(g, x, y, resNum_.img, 10);
					cp += 3;
					x += dw + padding;
				}
			}

			// フッター
			for(int i = 0;i < StringEx.Length(footer);i++)
			{
				char c = StringEx.CharAt(footer, i);
				if(c != ' ')
				{
					resNum_.seb[seb].DrawFrame(g, x, y, resNum_.img, c - '0');
				}
				x += fw + padding;
			}
		}

		/** 数字を画像で表示する */
		public int DrawNumImage(Graphics g, int seb, string value, int x, int y) {return DrawNumImage(g, seb, value, x, y, 0, 17);}
		/** 数字を画像で表示する */
		public int DrawNumImage(Graphics g, int seb, string value, int x, int y, int padding) {return DrawNumImage(g, seb, value, x, y, padding, 17);}
		/** 数字を画像で表示する */
		public int DrawNumImage(Graphics g, int seb, string value, int x, int y, int padding, int anchor)
		{
			// Every character is sized from frame 0: element 4 is its width and element 5 its
			// height.
			int[] spr = resNum_.seb[seb].GetSprite(0, 0);
			int w = spr[4];
			int h = spr[5];

			// 桁数を求める
			int keta = StringEx.Length(value)*(w + padding) - padding;

			// ｱﾝｶｰに従って開始座標を求める
			if((anchor&2) != 0)
			{
				// Bit 2 centres horizontally and bit 4 right-aligns; bit 32 centres vertically and
				// bit 64 bottom-aligns. The default anchor 17 sets none of these, so x and y are
				// the top-left corner.
				x -= keta/2;
			}
			else if((anchor&4) != 0)
			{
				x -= keta;
			}
			if((anchor&32) != 0)
			{
				y -= h/2;
			}
			else if((anchor&64) != 0)
			{
				y -= h;
			}
			for(int i = 0;i < StringEx.Length(value);i++)
			{
				char c = StringEx.CharAt(value, i);
				if(c != ' ')
				{
					resNum_.seb[seb].DrawFrame(g, x, y, resNum_.img, c - '0');
				}
				x += w + padding;
			}
			// Returns the pixel width, not the character count.
			return keta;
		}

		/** イベントを実行する */
		public SubForm ExecEvent(int id, string args, int[] argi)
		{
			// Popups are shown by default.
			return ExecEvent(id, args, argi, true);
		}
		/** イベントを実行する */
		public SubForm ExecEvent(int id, string args, int[] argi, bool popup)
		{
			// An id outside eventData_ returns null before any counter is touched.
			if(id < 0 || eventData_.Length <= id) return null;

			// A null args falls back to save_.strs[0].
			if(args == null)
				args = save_.strs[0];

			EventData edata = eventData_[id];
			// The count stored in eventNum_ is what CheckAlreadyEvent reads.
			eventNum_[id] = ClampMax(eventNum_[id] + 1, int.MaxValue);
			// Packs save_.ints[0] into the high 16 bits and save_.ints[1] into the low bits.
			eventYM_[id] = (save_.ints[0] << 16) | save_.ints[1];
			// An empty script is only logged; ExecuteScript then returns null for a null script.
			if(Config.PRINT)
			{
				if(edata.execsScript_ == null || edata.execsScript_.Length == 0)
					Log.Info("ID["+id+"] のイベントは存在しません");
			}
			return ExecuteScript(edata.execsScript_, popup, args, argi, 0);
		}

		/** イベントを起動済みかどうか*/
		public bool CheckAlreadyEvent(int id)
		{
			if(id < 0 || eventData_.Length <= id) return false;
			// True once ExecEvent has run this id at least once.
			return (eventNum_[id] > 0);
		}

		/** スクリプトを実行(遅延再開付き) */
		public SubForm ExecuteScript(int[][] script, bool popup, string args, int[] argi, int line)
		{
			if(script == null) return null;

			SubForm form = null;
			// line lets a resumed run start at the row that was saved in its DelayEvent.
			for(int i = line;i < script.Length;i++)
			{
				int[] scr = script[i];
				switch(scr[0])
				{
				case 5:	// [遅延イベント]
				{
					// Opcode 5 queues a DelayEvent that resumes at row i + 1, passing scr[1] and
					// save_.ints[8]; an optional scr[2] sets hour_. Returning here leaves the
					// later rows to that queued event.
					DelayEvent dev = new DelayEvent(GetDelayId(script), i + 1, scr[1], -1, save_.ints[8], args, argi);
					if(2 < scr.Length) dev.hour_ = scr[2];
					delayEvents_.AddElement(dev);
					return form;
				}
				default:
					// Every other opcode is run by the single-row overload, which also receives
					// the whole script.
					form = ExecuteScript(scr, popup, args, argi, script);
					// When a row yields a form and rows remain, the form carries a DelayEvent for
					// row i + 1 with 0 in place of scr[1], and execution stops. If the last row
					// yields a form, that form is returned with no DelayEvent.
					if(form != null && i + 1 < script.Length)
					{
						form.delayEvent_ = new DelayEvent(GetDelayId(script), i + 1, 0, -1, save_.ints[8], args, argi);
						return form;
					}
					break;
				}
			}
			return form;
		}

		/** スクリプトを実行 */
		public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi)
		{
			return ExecuteScript(scr, popup, args, argi, (int[][])null);
		}
		/** スクリプトを実行 */
		public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi, int[][] script)
		{
			if(scr == null || scr.Length == 0) return null;

			SubForm form = null;
			string pop_msg = null;
			Human human = null;

			// チェック
			int opn = scr[0];

			// 指定された引数をint型配列の要素から取り出す
			int[] _scr = new int[scr.Length];
			// Substitution is done on a copy, so the shared script rows keep their argument
			// references.
			JSystem.Arraycopy(scr, 0, _scr, 0, _scr.Length);
			for(int i = 1;i < _scr.Length;i++)
			{
				// Values below int.MinValue + 100 refer to argi: index = value - int.MinValue, so
				// int.MinValue + 2 reads argi[2]. Index 0, the opcode, is never substituted.
				if(_scr[i] < (System.Int32.MinValue + 100))
				{
					int index = _scr[i] - int.MinValue;

					// Under Config.DEBUG, a dialog reports a null argi or an index past its end.
					if(Config.DEBUG)
					{
						if(argi == null)
						{
							Dialog  dialog = new Dialog(0, "ｴﾗｰ");
							dialog.SetText("スクリプトの実行に失敗しました。整数引数への参照が null です。");
							dialog.Show();
						}
						else if(argi.Length <= index)
						{
							Dialog  dialog = new Dialog(0, "ｴﾗｰ");
							dialog.SetText("スクリプトの実行に失敗しました。整数引数への参照番号が範囲外です。"+index+"/"+argi.Length);
							dialog.Show();
						}
					}
					_scr[i] = argi[index];
				}
			}
			// Every case below reads substituted values; opn comes from the unsubstituted row.
			scr = _scr;

			// 実行
			switch(opn)
			{
			case 0:		// [所持金を増減]
			{
				// Example: scr[1] = -500 calls AddReport(1, 4, 500) and SubMoney(500, 4); a
				// positive amount calls AddReport with 0 and AddMoney.
				if(scr[1] < 0)
				{
					AddReport(1, 4, -scr[1]);
				}
				else
				{
					AddReport(0, 4, scr[1]);
				}
				if(scr[1] < 0)
				{
					SubMoney(-scr[1], 4);
					if(popup)
					{
						pop_msg = Language.TranslateText("<co=FF0000><0></co> 引かれました");
						pop_msg = StringUtil.Replace(pop_msg, MyFormBase.YEN(scr[1]));
						AddPopupMessage(0, pop_msg);
					}
				}
				else
				{
					AddMoney(scr[1], 4);
					if(popup)
					{
						pop_msg = Language.TranslateText("臨時収入 <co=0000FF><0></co> 入手しました");
						pop_msg = StringUtil.Replace(pop_msg, MyFormBase.YEN(scr[1]));
						AddPopupMessage(0, pop_msg);
					}
				}
				break;
			}
			case 1:		// [他のイベントを実行]
			{
				// The nested event runs through the three-argument ExecEvent, so its popups are on
				// whatever popup this call received.
				form = ExecEvent(scr[1], args, argi);
				break;
			}
			case 2:		// [打ち合わせ]
			{
				// The talk form depends on argi: none or empty gives MakeTalkForm; exactly one
				// entry gives a talk with that human if GetHuman finds one; a longer argi does
				// nothing.
				if(argi == null || (argi != null && argi.Length == 0))
				{
					if(2 < scr.Length)
					{
						if(3 < scr.Length)
						{
							string tmp = string.Empty;
							// scr[3] onward index EventData.stringTable_. Each string has args
							// substituted into it, and the results are joined with tabs to become
							// the new args.
							for(int i = 3;i < scr.Length;i++)
							{
								if(i != 3) tmp += "\t";
								string str = EventData.stringTable_[scr[i]];
								tmp += StringUtil.Replace(str, args);
							}
							args = tmp;
						}
						// scr[2] temporarily replaces save_.ints[8] while the form is built, and
						// the old value is restored afterwards.
						int _hour = save_.ints[8];
						save_.ints[8] = scr[2];
						form = SubForm.MakeTalkForm(scr[1], args);
						save_.ints[8] = _hour;
					}
					else
					{
						form = SubForm.MakeTalkForm(scr[1], args);
					}
					Push(form);
				}
				else if(argi.Length == 1)
				{
					human = GetHuman(argi[0]);
					if(human != null)
					{
						form = SubForm.MakeTalkHuman(scr[1], argi[0], args);
						Push(form);
					}
				}
				break;
			}
			case 3:		// [ﾆｭｰｽを流す]
			{
				// A TYPE_PUBLISH form is pushed before the news form, but only the news form is
				// returned.
				Push(new SubForm(SubForm.TYPE_PUBLISH));
				form = SubForm.MakeNews(scr[1], args);
				Push(form);
				break;
			}
			case 4:	// [ｲﾍﾞﾝﾄ画面]
			{
				// Same tab-joined string building as opcode 2, starting at index 2.
				if(2 < scr.Length)
				{
					string tmp = string.Empty;
					for(int i = 2;i < scr.Length;i++)
					{
						if(i != 2) tmp += "\t";
						string str = EventData.stringTable_[scr[i]];
						tmp += StringUtil.Replace(str, args);
					}
					args = tmp;
				}
				form = SubForm.MakeEvent(eventMsgs_[scr[1]], args);
				Push(form);
				break;
			}
			case 6:			// [時間ﾒｯｾｰｼﾞ表示ﾌｫｰﾑ]
			{
				form = SubForm.MakeWait(scr[1]);
				Push(form);
				break;
			}
			case 7:		// [RPを取得]
			{
				AddResearchPoint(scr[1]);
				if(popup)
				{
					pop_msg = Language.TranslateText("研究ﾎﾟｲﾝﾄを<co=0000FF><0></co>入手しました");
					pop_msg = StringUtil.Replace(pop_msg, CommaSeparate(scr[1]));
					AddPopupMessage(0, pop_msg);
				}
				break;
			}
			case 9:		// [ｱｲﾃﾑを取得(点数)]
			{
				itemData_[scr[1]].AddHaveNum(1);
				break;
			}
			case 10:		// [チップを取得]
			{
				int index = scr[1];
				// A chip with flag 64 is stocked: it gains one, or scr[2] when that value is
				// present.
				if(chipModels_[index].Check(64))
				{
					if(scr.Length <= 2)
					{
						haveChipModels_[index]++;
					}
					else
					{
						haveChipModels_[index] += scr[2];
					}
				}
				// A chip still in state 0 whose type_ is not 16 gets a new-building form and a
				// popup. A stocked chip whose type_ is not 16 gets the form with value1_ 1 and no
				// popup. In every case the chip ends in state 1 with new_ set.
				if(chipModels_[index].state_ == 0 && chipModels_[index].type_ != 16)
				{
					form = new SubForm(SubForm.TYPE_NEW_BUILDING);
					form.chipModel_ = chipModels_[index];
					Push(form);
					if(popup)
					{
						pop_msg = Language.TranslateText("<co=0000FF><0></co>が設置可能");
						pop_msg = StringUtil.Replace(pop_msg, chipModels_[index].name_);
						AddPopupMessage(0, pop_msg);
					}
				}
				else if(chipModels_[index].Check(64) && chipModels_[index].type_ != 16)
				{
					form = new SubForm(SubForm.TYPE_NEW_BUILDING);
					form.chipModel_ = chipModels_[index];
					form.value1_ = 1;
					Push(form);
				}
				chipModels_[index].ChangeState(1);
				chipModels_[index].new_ = true;
				break;
			}
			case 11:		// [ｱｲﾃﾑ発見]
			{
				// The popup appears only on first discovery; the count rises on every run.
				if(itemData_[scr[1]].state_ == 0)
				{
					itemData_[scr[1]].ChangeState(1);
					if(popup)
					{
						pop_msg = Language.TranslateText("ｱｲﾃﾑ <co=0000FF><0></co>を発見しました");
						pop_msg = StringUtil.Replace(pop_msg, itemData_[scr[1]].name_);
						AddPopupMessage(0, pop_msg);
					}
				}
				itemData_[scr[1]].AddHaveNum(1);
				break;
			}
			case 12:		// [ｷｬﾗｸﾀｰ発見]
			case 13:		// [ﾋｭｰﾏﾝ発見]
			{
				// Flag 8 gives a customer form, where opcode 13 carries scr[2] in value1_ and bit
				// 2 of save_.ints[6] is set. Flag 4 gives a resident form, and its popup ignores
				// popup.
				characters_[scr[1]].ChangeState(1);
				if(characters_[scr[1]].Check(8))
				{
					form = new SubForm(SubForm.TYPE_NEW_CUSTOMER);
					form.chara_ = characters_[scr[1]];
					form.value1_ = -1;
					if(opn == 13) form.value1_ = scr[2];
					Push(form);
					save_.ints[6] = BitUtil.On(save_.ints[6], 2);
				}
				else if(characters_[scr[1]].Check(4))
				{
					form = new SubForm(SubForm.TYPE_NEW_RESIDENT);
					form.chara_ = characters_[scr[1]];
					form.value1_ = -1;
					Push(form);
					pop_msg = Language.TranslateText("新しいｽﾀｯﾌの応募があります");
					pop_msg = StringUtil.Replace(pop_msg, characters_[scr[1]].GetName());
					AddPopupMessage(0, pop_msg);
				}
				break;
			}
			case 15:		// [ｱｲﾃﾑ発見]
			{
				// Raises save_.ints[19], then sets every item with level_ at or below the new
				// value to state 1. Example: a counter of 3 enables items of level 0 to 3.
				save_.ints[19]++;
				for(int i = 0;i < itemData_.Length;i++)
				{
					if(itemData_[i].state_ == 1) continue;
					if(itemData_[i].level_ <= save_.ints[19])
					{
						itemData_[i].ChangeState(1);
					}
				}
				break;
			}
			case 18:
			{
				save_.ints[6] = BitUtil.On(save_.ints[6], 1);
				break;
			}
			case 23:
			{
				frmGame_.ResetOffscreen();
				for(int number = 0;number < scr[2];number++)
				{
					// mon is the month index after save_.ints[1], wrapping 11 to 0.
					int mon = (save_.ints[1] + 1 + 12)%12;
					SetWeatherAtMonth(mon, scr[1]);
				}
				form = SubForm.MakeDialog(StringUtil.Replace(Language.TranslateText("翌月の天気が\n<co=0,0,255><0></co>になりました"), WEATHER_TEXT[scr[1]]));
				Push(form);
				if(Config.PRINT) PrintWeather();
				break;
			}
			case 24:
			{
				form = new SubForm(SubForm.TYPE_WEATHER);
				Push(form);
				break;
			}
			case 25:
			{
				cropData_[scr[1]].ChangeState(1);
				// Only the first chip model whose crop_ matches scr[1] is enabled.
				for(int i = 0;i < chipModels_.Length;i++)
				{
					if(chipModels_[i] == null) continue;
					if(chipModels_[i].crop_ != scr[1]) continue;
					chipModels_[i].ChangeState(1);
					break;
				}
				form = new SubForm(SubForm.TYPE_NEW_CROP);
				form.crop_ = cropData_[scr[1]];
				Push(form);
				break;
			}
			case 26:
			{
				companyData_[scr[1]].ChangeState(1);
				break;
			}
			case 27:
			{
				contestData_[scr[1]].ChangeState(1);
				if(popup && contestData_[scr[1]].Check(16))
				{
					pop_msg = Language.TranslateText("新しいｺﾝﾃｽﾄを発見しました");
					AddPopupMessage(0, pop_msg);
				}
				// Bit 4 is set whether or not the popup appears.
				save_.ints[6] = BitUtil.On(save_.ints[6], 4);
				break;
			}
			case 28:
			{
				tourData_[scr[1]].ChangeState(1);
				if(popup)
				{
					pop_msg = Language.TranslateText("<co=0,0,255><0></co>を発見しました");
					pop_msg = StringUtil.Replace(pop_msg, tourData_[scr[1]].name_);
					AddPopupMessage(0, pop_msg);
				}
				break;
			}
			case 29:		// [NPCと打ち合わせ]
			{
				// Takes the first human whose characterIndex_ equals scr[2]; if there is none, no
				// form is made.
				for(int i = 0;i < humans_.Size();i++)
				{
					Human h = (Human)humans_.ElementAt(i);
					if(h.characterIndex_ == scr[2])
					{
						human = h;
						break;
					}
				}
				if(human != null)
				{
					form = SubForm.MakeTalkHuman(scr[1], human.id_, args);
					Push(form);
				}
				break;
			}
			case 30:
			{
				save_.ints[24] += scr[1];
				break;
			}
			case 31:	// [征服者ｽﾃｰﾀｽ上昇]
			{
				for(int i = 0;i < humans_.Size();i++)
				{
					Human h = (Human)humans_.ElementAt(i);
					// Only humans of type 3 without FLAG_IMPR_POWER_UP are changed, and the flag
					// keeps a later run from changing them again.
					if(h.type_ != 3) continue;
					if(BitUtil.Check(h.flag_, FLAG_IMPR_POWER_UP)) continue;
					h.ReturnExit();
					h.flag_ = BitUtil.On(h.flag_, FLAG_IMPR_POWER_UP);
				}
				break;
			}
			case 32:	// [BGM設定]
			{
				// scr[1] indexes MAINBGM, and that table value is stored.
				save_.ints[9] = MAINBGM[scr[1]];
				break;
			}
			case 33:
			{
				form = new SubForm(SubForm.TYPE_PULL_POWER_UP);
				// Opcodes 33, 34, 35, 41 and 44 read argi directly, so the caller must supply it.
				form.human_ = GetHuman(argi[0]);
				Push(form);
				break;
			}
			case 34:
			{
				form = new SubForm(SubForm.TYPE_NEW_LUNCH);
				form.lunch_ = lunchData_[argi[0]];
				Push(form);
				lunchData_[argi[0]].ChangeState(1);
				break;
			}
			case 35:
			{
				form = new SubForm(SubForm.TYPE_NEW_CROP);
				form.crop_ = cropData_[argi[0]];
				Push(form);
				cropData_[argi[0]].ChangeState(1);
				break;
			}
			case 36:
			{
				save_.ints[6] = BitUtil.On(save_.ints[6], 8);
				AddPopupMessage(0, Language.TranslateText("新しい投資が増えました"));
				break;
			}
			case 37:
			{
				requestData_[scr[1]].ChangeState(1);
				if(popup)
				{
					pop_msg = Language.TranslateText("新しい依頼が追加されました");
					pop_msg = StringUtil.Replace(pop_msg, MyFormBase.YEN(scr[1]));
					AddPopupMessage(0, pop_msg);
					map_.UpdateAllRequestHelpMe();
				}
				save_.ints[6] = BitUtil.On(save_.ints[6], FLAG_REQUEST);
				break;
			}
			case 38:
			{
				factory_.AddElement(scr[1], scr[2]);
				if(popup)
				{
					pop_msg = Language.TranslateText("<co=0000FF><0></co>を<co=0000FF><1></co>入手しました");
					pop_msg = StringUtil.Replace(pop_msg, Factory.ELEMENT_NAME[scr[1]] + "\t" + scr[2]);
					AddPopupMessage(0, pop_msg);
				}
				break;
			}
			case 39:
			{
				save_.ints[6] = BitUtil.On(save_.ints[6], 16);
				break;
			}
			case 40:
			{
				save_.ints[6] = BitUtil.On(save_.ints[6], 32);
				map_.UpdateHiddenAreaState();
				// StartCatchExplorationExplain runs only for the first non-null placeData_ entry.
				for(int i = 0;i < placeData_.Length;i++)
				{
					if(placeData_[i] == null) continue;
					frmGame_.StartCatchExplorationExplain(map_.GetHiddenAreaCenterChip(i));
					break;
				}
				frmGame_.ResetOffscreen();
				break;
			}
			case 41:
			{
				human = GetHuman(argi[0]);
				form = new SubForm(SubForm.TYPE_USE_TEMPORARY_ITEM_RESIDENT);
				form.item_ = itemData_[argi[1]];
				form.human_ = human;
				Push(form);
				break;
			}
			case 42:
			{
				form = new SubForm(SubForm.TYPE_BIBLE);
				Push(form);
				save_.ints[6] = BitUtil.On(save_.ints[6], FLAG_BIBLE);
				break;
			}
			case 43:
			{
				save_.ints[28]++;
				break;
			}
			case 44:
			{
				human = GetHuman(argi[0]);
				form = new SubForm(SubForm.TYPE_USE_TEMPORARY_ITEM_RESIDENT);
				form.item_ = itemData_[argi[1]];
				form.human_ = human;
				Push(form);
				break;
			}
			case 45:
			case 47:
			case 55:
			{
				form = new SubForm(SubForm.TYPE_PRESENT);
				form.chara_ = characters_[scr[1]];
				form.value1_ = scr[2];
				form.value2_ = scr[3];
				if(scr.Length >= 5) {
					form.value3_ = scr[4];
				}

				// Opcodes 45, 47 and 55 are told apart only by value4_ 0, 1 and 2.
				if(opn == 47)
				{
					form.value4_ = 1;
				}
				else if(opn == 55)
				{
					form.value4_ = 2;
				}
				else {
					form.value4_ = 0;
				}
				Push(form);
				// The form is pushed in every case, but the reward itself is granted only when
				// popup is true. scr[2] picks the kind: 0 research points, 1 money, 2 item, 3
				// license stock, and 4 or more the factory element scr[2] - 4.
				if(popup)
				{
					if(scr[2] == 0)
					{
						pop_msg = Language.TranslateText("研究ﾎﾟｲﾝﾄを<co=0000FF><0></co>入手しました");
						pop_msg = StringUtil.Replace(pop_msg, CommaSeparate(scr[3]));
						AddPopupMessage(0, pop_msg);
						AddResearchPoint(scr[3]);
					}
					else if(scr[2] == 1)
					{
						// scr[0] is the opcode, which substitution never changes.
						if(scr[0] == 55)
						{
							pop_msg = Language.TranslateText("依頼報酬 <co=0000FF><0></co> 入手しました");
						}
						else
						{
							pop_msg = Language.TranslateText("臨時収入 <co=0000FF><0></co> 入手しました");
						}
						pop_msg = StringUtil.Replace(pop_msg, MyFormBase.YEN(scr[3]));
						AddPopupMessage(0, pop_msg);
						AddMoney(scr[3], 4);
					}
					else if(scr[2] == 2)
					{
						pop_msg = Language.TranslateText("ｱｲﾃﾑ <co=0000FF><0></co>をもらいました");
						pop_msg = StringUtil.Replace(pop_msg, itemData_[scr[3]].name_);
						AddPopupMessage(0, pop_msg);
						itemData_[scr[3]].ChangeState(1);
						// A quantity in scr[4] is used only when above 1; otherwise one is added.
						if(scr.Length >= 5 && scr[4] > 1)
						{
							itemData_[scr[3]].AddHaveNum(scr[4]);
						}
						else
						{
							itemData_[scr[3]].AddHaveNum(1);
						}
					}
					else if(scr[2] == 3)
					{
						pop_msg = Language.TranslateText("装備<co=0000FF>『<0>』</co>をもらいました");
						pop_msg = StringUtil.Replace(pop_msg, licenseData_[scr[3]].name_);
						AddPopupMessage(0, pop_msg);
						if(scr.Length >= 5 && scr[4] > 1)
						{
							licenseStock_[scr[3]] += scr[4];
						}
						else
						{
							licenseStock_[scr[3]]++;
						}
					}
					else
					{
						pop_msg = Language.TranslateText("<co=0000FF><0></co>を<co=0000FF><1></co>入手しました");
						// The message shows scr[3]/10 while scr[3] itself is added: 50 shows 5.
						pop_msg = StringUtil.Replace(pop_msg, Factory.ELEMENT_NAME[scr[2] - 4] + "\t" + (scr[3]/10));
						AddPopupMessage(0, pop_msg);
						factory_.AddElement(scr[2] - 4, scr[3]);
					}
				}
				break;
			}
			case 46:
			{
				save_.ints[6] = BitUtil.On(save_.ints[6], FLAG_CROP_RANKING);
				break;
			}
			case 48:
			{
				save_.ints[6] = BitUtil.On(save_.ints[6], FLAG_REQUEST);
				break;
			}
			case 49:
			{
				investData_[scr[1]].ChangeState(1);
				// This popup needs bit 8 already set in save_.ints[6] and scr[1] equal to 60.
				if(popup && BitUtil.Check(save_.ints[6], 8) && scr[1] == 60)
				{
					AddPopupMessage(0, Language.TranslateText("新しい投資が増えました"));
				}
				break;
			}
			case 50:
			{
				AllBlockUruoiUp();
				break;
			}
			case 51:
			{
				itemData_[scr[1]].ChangeState(1);
				itemData_[scr[1]].createOk_ = true;
				if(popup)
				{
					pop_msg = Language.TranslateText("新しいｱｲﾃﾑが作成できます");
					AddPopupMessage(0, pop_msg);
				}
				break;
			}
			case 52:
			{
				if(companyData_[scr[1]].pos_.Size() > 0)
				{
					// Each pos_ entry holds x at index 0 and y at index 1, and mapchips_ is
					// indexed by y first.
					int[] xy = (int[])companyData_[scr[1]].pos_.ElementAt(0);
					frmGame_.StartCatch(map_.mapchips_[xy[1]][xy[0]]);
				}
				break;
			}
			case 53:
			{
				save_.ints[34] = scr[1];
				save_.ints[35] = scr[2];
				if(popup)
				{
					pop_msg = Language.TranslateText("しばらく観光客が増えそうです!!");
					AddPopupMessage(0, pop_msg);
				}
				break;
			}
			case 54:
			{
				save_.ints[38] = 13;
				break;
			}
			case 56:		// [組み合わせ発見]
			{
				combinations_[scr[1]].ChangeState(1);
				form = new SubForm(SubForm.TYPE_COMBINATION_DETAIL);
				form.value1_ = scr[1];
				Push(form);
				break;
			}
			}
			// Returns the last form this case assigned, or null.
			return form;
		}

		/** スクリプト条件をチェック */
		public bool CheckTermScript(int[][] terms, int[] argi)
		{
			// An empty terms array gives true; the loop stops at the first row that fails.
			bool result = true;
			for(int i = 0;i < terms.Length;i++)
			{
				result = CheckTermScript(terms[i], argi);
				if(!result) break;
			}
			return result;
		}
	}
}
