/*
 * Draws one of four info windows into g, chosen by type_: a resident's details, a building's
 * details, a list of equipment licenses to buy, or a combination entry; every other type is passed
 * to _draw5. Each branch first calls DrawWindow and places all later text, number images and
 * sprites at offsets from the box coordinates it returns. Buttons are drawn with DrawCommand and
 * then registered as touch regions through GameView.AddTouch, often with consecutive ids that
 * match the selection index. The method only reads the form's fields (type_, human_, ary1_ to
 * ary4_, select_, select2_, page_, scrollValue_, frame_, loopCounter_, mapchip_, chipModel_,
 * value1_, list1_), so they must be set before it is called.
 */
using data;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// The window has to be drawn before anything else in a branch, because the WNDRET_ entries
		/// of its result are the origin for every later position.
		/// </summary>
		private void _draw4(Graphics g)
		{
			// x and y serve as a drawing cursor; each branch sets them before it reads them.
			int x, y;
			if (type_ == TYPE_RESIDENT_INFO)
			{
				string title;
				// With more than one resident the title carries a position counter: with select_
				// at 1 and three entries the values become name, 2 and 3, and StringUtil.Replace
				// fills them into <0>, <1> and <2> from the tab-separated string.
				if (ary1_.Size() > 1)
					title = StringUtil.Replace(LT("<0>さん <1>/<2>"), human_.GetName() + "\t" + (select_ + 1) + "\t" + ary1_.Size());
				else
					title = StringUtil.Replace(LT("<0>さん"), human_.GetName());
				int flag = WNDFLAG_BOX;
				// The left and right arrows appear only when there is another resident to page to.
				if (ary1_.Size() > 1)
					flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				// dim is indexed by the WNDRET_ constants; box left, top and bottom from it anchor
				// the whole layout below.
				int[] dim = DrawWindow(g, 224, 174, title, 9, 3, 21, flag);
				y = GetBoxHeaderY(dim[WNDRET_BOX_TOP]);

				// パラメータ
				Character c = human_.GetCharacter();
				int[] btnDim = null;
				// The parameter panel and the equipment rows are drawn only for residents with
				// type_ 0 on page_ 0; on any other page this part of the window stays empty.
				if (human_.type_ == 0)
				{
					if (page_ == 0)
					{
						apdat_.DrawBox2(g, dim[WNDRET_BOX_LEFT] + 46, dim[WNDRET_BOX_TOP] + 4, dim[WNDRET_BOX_LEFT] + 202, dim[WNDRET_BOX_TOP] + 68);
						// Two stat columns share one row: icons at titleX and titleX2, labels 18
						// px to the right of each icon, numbers 70 px to the right.
						int titleX = dim[WNDRET_BOX_LEFT] + 50;
						int valueX = titleX + 18;
						int valueX2 = titleX + 70;

						int titleX2 = dim[WNDRET_BOX_LEFT] + 75;
						int valueX3 = titleX2 + 18;
						int valueX4 = titleX2 + 70;
						y = dim[WNDRET_BOX_TOP] + 11;
						// 体力
						apdat_.DrawParamIconChara(g, titleX, y - 2, 0);
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,+1"), LT("体力"), valueX, y);
						// Number image set 20 is the normal colour, and set 22 marks a stat that
						// has reached the character's maximum; stamina and labour compare with >=,
						// knowledge compares with ==.
						int numImageIdx = 20;
						if (human_.GetStaminaLimit() >= c.maxStamina_)
							numImageIdx = 22;
						apdat_.DrawNumImage(g, numImageIdx, human_.GetStaminaLimit(), valueX2, y + 1, 0, 4);
						apdat_.DrawParamIconChara(g, titleX2, y - 2, 2);
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,+1"), LT("知識"), valueX3, y);
						numImageIdx = 20;
						if (human_.GetBrain() == c.maxBrain_)
							numImageIdx = 22;
						// When Jp() is false the number moves 2 px to the right, and the other
						// Jp() offsets in this file shift positions the same way.
						apdat_.DrawNumImage(g, numImageIdx, human_.GetBrain(), valueX4 + (Jp() ? 0 : 2), y + 1, 0, 4);
						y += 21;
						// 労働
						apdat_.DrawParamIconChara(g, titleX, y - 2, 1);
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,+1"), LT("労働"), valueX, y);
						numImageIdx = 20;
						if (human_.GetPower() >= c.maxPower_)
							numImageIdx = 22;
						apdat_.DrawNumImage(g, numImageIdx, human_.GetPower(), valueX2 + (Jp() ? 0 : 2), y + 1, 0, 4);
						apdat_.DrawParamIconChara(g, titleX2, y - 2, 3);
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,+1"), LT("収穫"), valueX3, y);
						// The harvest value always uses set 20 because it has no maximum check.
						numImageIdx = 20;
						apdat_.DrawNumImage(g, numImageIdx, human_.GetPullPower(), valueX4, y + 1, 0, 4);
						y += 20;
						// 移動範囲
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,-15,"), LT("移動範囲"), titleX + 30, y);
						// The walk range is converted to a string with JString.ValueOf and
						// inserted into a colour-tagged template, so it is drawn in blue followed
						// by the unit.
						TextLayout.Draw(LF("10,+15,"), g, StringUtil.Replace(LT("<co=0,0,255><0>ﾏｽ</co>"), java.lang.JString.ValueOf(human_.GetWalkRange())), titleX2 + 30 + (Jp() ? 0 : 5), y, AppData.COLOR_BLUE, 4);

						// 装備
						int leftX = dim[WNDRET_BOX_LEFT] + 18 + 8;
						int iconX = dim[WNDRET_BOX_LEFT] + 77 + 8;
						int dataX = dim[WNDRET_BOX_LEFT] + 97 + 8;
						y = dim[WNDRET_BOX_TOP] + 72;
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF(",-15,"), LT("ｱｲﾃﾑ"), leftX - (Jp() ? 0 : 3), y);
						g.SetColor(AppData.COLOR_BLUE);
						btnDim = DrawCommand(g, "使用する", dataX - (Jp() ? 0 : 15), y, 80 + (Jp() ? 0 : 20), 2, select2_ == 0, 0, select2_ == 0);
						// The touch argument copies the button rectangle with its height reduced
						// by 1, and Margin enlarges the area that responds to a tap.
						GameView.AddTouch(g, 3, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 786432, TouchOption.Create(256).Arg(new int[] { btnDim[0], btnDim[1], btnDim[2], btnDim[3] - 1 }).Margin(50, 20, 10, 10));
						y += 14;
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF(",-15,"), LT("お弁当"), leftX - (Jp() ? 0 : 3), y);
						g.SetColor(AppData.COLOR_BLUE);
						// A null lunch_ shows the "none" label, and in that case no icon is drawn.
						string lunchName = LT("なし");
						if (human_.lunch_ != null)
							lunchName = human_.lunch_.name_;
						btnDim = DrawCommand(g, lunchName, dataX - (Jp() ? 0 : 15), y, 80 + (Jp() ? 0 : 20), 2, select2_ == 1, 0, select2_ == 1);
						GameView.AddTouch(g, 3, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 786433, TouchOption.Create(256).Arg(new int[] { btnDim[0], btnDim[1], btnDim[2], btnDim[3] - 1 }).Margin(50, 20, 10, 10));
						if (human_.lunch_ != null)
							apdat_.resCom_.seb[51].DrawFrame(g, iconX - (Jp() ? 0 : 14), y - 3, apdat_.resCom_.img, human_.lunch_.icon_);
						y += 14;
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF(",-15,"), LT("移動道具 "), leftX - (Jp() ? 0 : 3), y);
						g.SetColor(AppData.COLOR_BLUE);
						string moveName = LT("なし");
						// A value of -1 in equipment_[0] marks an empty movement-tool slot; any
						// other value is used as an index into licenseData_ for the name and the
						// icon.
						if (human_.equipment_[0] != -1)
							moveName = apdat_.licenseData_[human_.equipment_[0]].name_;
						btnDim = DrawCommand(g, moveName, dataX - (Jp() ? 0 : 15), y, 80 + (Jp() ? 0 : 19), 2, select2_ == 2, 0, select2_ == 2);
						GameView.AddTouch(g, 3, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 786434, TouchOption.Create(256).Arg(new int[] { btnDim[0], btnDim[1], btnDim[2], btnDim[3] - 1 }).Margin(50, 20, 10, 10));
						if (human_.equipment_[0] != -1)
						{
							LicenseData licenseData = apdat_.licenseData_[human_.equipment_[0]];
							apdat_.resCom_.seb[49].DrawFrame(g, iconX - (Jp() ? 0 : 13), y - 3, apdat_.resCom_.img, licenseData.icon_);
						}
						y += 14;
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF(",-15,"), LT("作業道具"), leftX - (Jp() ? 0 : 3), y);
						g.SetColor(AppData.COLOR_BLUE);
						string workName = LT("なし");
						// equipment_[1] is the work-tool slot and uses the same -1 rule and the
						// same lookup.
						if (human_.equipment_[1] != -1)
							workName = apdat_.licenseData_[human_.equipment_[1]].name_;
						btnDim = DrawCommand(g, workName, dataX - (Jp() ? 0 : 15), y, 80 + (Jp() ? 0 : 20), 2, select2_ == 3, 0, select2_ == 3);
						GameView.AddTouch(g, 3, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 786435, TouchOption.Create(256).Arg(new int[] { btnDim[0], btnDim[1], btnDim[2], btnDim[3] - 1 }).Margin(50, 20, 10, 10));
						if (human_.equipment_[1] != -1)
						{
							LicenseData workTool = apdat_.licenseData_[human_.equipment_[1]];
							apdat_.resCom_.seb[49].DrawFrame(g, iconX - (Jp() ? 0 : 13), y - 1, apdat_.resCom_.img, workTool.icon_);
						}
						y += 14;
						// 宿舎の移動
						y = GetBoxFooterY(dim[WNDRET_BOX_BOTTOM]);
						g.SetColor(AppData.COLOR_BLACK);
						string moveHomeName = LT("宿舎の場所を移動する");
						if (c.type_ == 5)
							moveHomeName = LT("ﾛﾎﾞｯﾄﾊｳｽを移動する");
						btnDim = DrawCommand(g, moveHomeName, 120, y, 2, select2_ == 4, 10, select2_ == 4);
						GameView.AddTouch(g, 3, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 786436, TouchOption.Create(256).Arg(new int[] { btnDim[0], btnDim[1], btnDim[2], btnDim[3] - 1 }).Margin(50, 0, 20, 20));
					}
				}

				// Types other than 2, 3 and 5 get a portrait frame, an item silhouette, the
				// character sprite and a stamina bar, while those three types take the else branch
				// with an animated body and a text box.
				if (human_.type_ != 3 && human_.type_ != 2 && human_.type_ != 5)
				{
					y = dim[WNDRET_BOX_TOP] + 4;
					x = dim[WNDRET_BOX_LEFT] + 4;
					apdat_.resCom_.seb[23].DrawFrame(g, x, y, apdat_.resCom_.img);
					// シルエット
					y = dim[WNDRET_BOX_TOP] + 56;
					x = dim[WNDRET_BOX_LEFT] + 24;
					bool forBlueCrop = false;
					bool forRedCrop = false;
					// Every entry of item_ is an int[] whose first element is checked: 1 sets the
					// blue flag and 0 sets the red flag, and any other value sets neither.
					for (int i = 0; i < human_.item_.Size(); i++)
					{
						int[] itemData = (int[])human_.item_.ElementAt(i);
						if (itemData[0] == 1)
							forBlueCrop = true;
						else if (itemData[0] == 0)
							forRedCrop = true;
					}
					// frame_ / 10 % 2 changes between 0 and 1 every 10 ticks (frame_ 25 gives 0,
					// frame_ 35 gives 1), so each silhouette blinks between two frames. The base
					// frame is 6 for both colours, 2 for blue only and 0 for red only, and when
					// neither flag is set no silhouette is drawn.
					if (forBlueCrop && forRedCrop)
						apdat_.resCom_.seb[12].DrawFrame(g, x, y, apdat_.resCom_.img, frame_ / 10 % 2 + 6);
					else if (forBlueCrop)
						apdat_.resCom_.seb[12].DrawFrame(g, x, y, apdat_.resCom_.img, frame_ / 10 % 2 + 2);
					else if (forRedCrop)
						apdat_.resCom_.seb[12].DrawFrame(g, x, y, apdat_.resCom_.img, frame_ / 10 % 2);
					// The character is drawn after the silhouette so that it is drawn over it.
					apdat_.DrawCharacter(g, x, y, 21, 0, c.height_, human_.body_, human_.face_);
					y = dim[WNDRET_BOX_TOP] + 56;
					apdat_.DrawStamina(g, dim[WNDRET_BOX_LEFT] + 16, y, human_.stamina_, human_.GetStaminaLimit());
				}
				else
				{
					y = dim[WNDRET_BOX_TOP] + 4;
					x = POINT_DIV_QUANTITY;
					apdat_.resCom_.seb[23].DrawFrame(g, x, y, apdat_.resCom_.img);
					// シルエット
					if (human_.type_ == 5)
					{
						// frame_ % frameMax loops the sprite animation whatever the frame count of
						// the sprite is.
						int frameMax = apdat_.resBody_.seb[162].GetMaxFrame();
						y = dim[WNDRET_BOX_TOP] + 56;
						apdat_.DrawCharacter(g, 120, y, 162, frame_ % frameMax, human_.GetCharacter().height_, human_.body_, human_.face_);
						g.SetColor(AppData.COLOR_BLUE);
						g.DrawString(LF("10,,+1"), LT("残りｴﾈﾙｷﾞｰ"), 180, y + 1 - 14, 2);
						// The gauge shows 24 minus employMonthCount_ out of 24: after 6 months it
						// shows 18 of 24.
						apdat_.DrawGaugeRobot(g, RACE_W, y + 1, 24 - human_.GetCharacter().employMonthCount_, 24);
					}
					else
					{
						int frameMax = apdat_.resBody_.seb[54].GetMaxFrame();
						y = dim[WNDRET_BOX_TOP] + 56;
						apdat_.DrawCharacter(g, 120, y, 54, frame_ % frameMax, human_.GetCharacter().height_, human_.body_, human_.face_);
					}
					// テキスト
					g.SetColor(AppData.COLOR_GRAY);
					x = dim[WNDRET_BOX_LEFT] + 6;
					y = dim[WNDRET_BOX_TOP] + 74;
					g.DrawRect(x, y, 193, 51);
					// These are separate ifs, but because type_ holds a single value at most one
					// text is drawn.
					if (human_.type_ == 3)
						TextLayout.Draw(LF("10,,+1"), g, LT("笑顔がチャーミングです\n<co=255,0,0>ｱｲﾃﾑを使用して\n退治しましょう</co>"), x, y, 194, 52, AppData.COLOR_BLACK, 4, 34);
					if (human_.type_ == 2)
						TextLayout.Draw(LF("10,,+1"), g, LT("すくすく育っています"), x, y, 194, 52, AppData.COLOR_BLACK, 4, 34);
					if (human_.type_ == 5)
					{
						// The robot's description is picked by the first flag that matches, in the
						// order 32, 128, 64, 16; if none match, an empty string is drawn.
						string rmsg = "";
						if (c.Check(32))
							rmsg = Character.EXPLAINT_ROBOT_TANEMAKI;
						else if (c.Check(128))
							rmsg = Character.EXPLAINT_ROBOT_MIZUYARI;
						else if (c.Check(64))
							rmsg = Character.EXPLAINT_ROBOT_KUSATORI;
						else if (c.Check(16))
							rmsg = Character.EXPLAINT_ROBOT_SYUUKAKU;
						TextLayout.Draw(g, rmsg, x, y, 194, 52, AppData.COLOR_BLACK, 4, 34);
					}

					// コマンド
					y = GetBoxFooterY(dim[WNDRET_BOX_BOTTOM]);
					g.SetColor(AppData.COLOR_BLACK);
					// The three types share one footer button with touch id 0 and touch kind 2;
					// only its label depends on the type.
					if (human_.type_ == 2)
						btnDim = DrawCommand(g, LT("品種改良"), 120, y, 2, true, 10, true);
					else if (human_.type_ == 3)
						btnDim = DrawCommand(g, LT("殺虫剤を使う"), 120, y, 2, true, 10, true);
					else
						btnDim = DrawCommand(g, LT("ﾛﾎﾞｯﾄﾊｳｽを移動する"), 120, y, 2, true, 10, true);

					GameView.AddTouch(g, 2, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
				}
			}
			else if (type_ == TYPE_BUILD_INFO)
			{
				game.Building build = null;
				if (mapchip_ != null)
					build = mapchip_.GetBuilding();
				// The resident-housing layout is used only when there is a map chip, it holds a
				// building, and the model's type_ is 16; every other case, including no map chip
				// at all, uses the general facility layout below.
				if (mapchip_ != null && build != null && chipModel_.type_ == 16)
				{
					// 宿舎情報表示
					string title = LT("施設情報");
					int[] dim = DrawWindow(g, 224, 174, title, 9, 21, 21, WNDFLAG_BOX);
					y = dim[WNDRET_BOX_TOP] + 3;
					int w = 82;
					int[] grpDim = DrawBuildBack(g, w, y, 76, 53, false);
					// The clip is inset 2 px inside the background so the model is cut at its
					// border, and PopClip must follow the model draw to restore the previous clip.
					g.ClipRect(grpDim[0] + 2, grpDim[1] + 2, grpDim[2] - 4, grpDim[3] - 4, true);
					// x centres a 60-px-wide model in the background (an 80-px background gives
					// grpDim[0] + 10), and y2 places its base 32 px above the background's bottom.
					x = grpDim[0] + (grpDim[2] - 60) / 2;
					int y2 = grpDim[1] + grpDim[3] - 29 - 3;
					// The model's own frame, clamped to at least 0, is the fallback; a map chip's
					// current frame takes its place when one is present.
					int frame = AppData.ClampMin(chipModel_.frame_, 0);
					if (mapchip_ != null)
						frame = mapchip_.GetFrame();
					apdat_.DrawChipModel(g, chipModel_, x, y2, false, frame);
					g.PopClip();

					y = GetBoxHeaderY(dim[WNDRET_BOX_TOP]);
					// Flag 268435456 on the model chooses the robot-house wording over the
					// staff-quarters wording; both paths then split on whether a resident lives
					// there.
					if (chipModel_.Check(268435456))
					{
						game.Human pare = build.GetHomeResident();
						if (pare == null)
						{
							// ロボット空き宿舎
							g.SetColor(AppData.COLOR_RED);
							g.DrawString(LT("ﾛﾎﾞｯﾄが居ません"), 120, y, 2);
							string text;
							int txtColor;
							// title is reused as the button label: "close" while under
							// construction, or the purchase command otherwise, which is drawn in
							// blue text.
							if (build.IsConstructing())
							{
								text = LT("現在建築中です。");
								title = LT("閉じる");
								txtColor = AppData.COLOR_BLACK;
							}
							else
							{
								text = LT("ﾛﾎﾞｯﾄを購入しましょう。");
								title = LT("ﾛﾎﾞｯﾄを購入する");
								txtColor = AppData.COLOR_BLUE;
							}
							g.SetColor(AppData.COLOR_GRAY);
							x = dim[WNDRET_BOX_LEFT] + 6;
							y = dim[WNDRET_BOX_TOP] + 59;
							g.DrawRect(x, y, 193, 51);
							TextLayout.Draw(g, text, x, y, 194, 52, txtColor, 4, 34);
							y = GetBoxFooterY(dim[WNDRET_BOX_BOTTOM]);
							g.SetColor(AppData.COLOR_BLACK);
							grpDim = DrawCommand(g, title, 120, y, 2, true, 10, true);
							GameView.AddTouch(g, 2, grpDim[0], grpDim[1], grpDim[2], grpDim[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
						}
						else
						{
							// ロボット建築済み宿舎
							g.SetColor(AppData.COLOR_BLACK);
							g.DrawString(StringUtil.Replace(LT("<0>のﾛﾎﾞｯﾄﾊｳｽ"), pare.GetName()), 120, y, 2);
							Character pchar = pare.GetCharacter();
							// x still holds the centred model position from above, so the
							// resident's sprite is drawn inside the building picture: sprite 21
							// for type_ 0 and 161 for type_ 5.
							if (pare.type_ == 0)
								apdat_.DrawCharacter(g, x + 4, y2 + 28, 21, 0, pchar.height_, pchar.body_, pchar.face_);
							if (pare.type_ == 5)
								apdat_.DrawCharacter(g, x + 4, y2 + 28, 161, 0, pchar.height_, pchar.body_, pchar.face_);
							g.SetColor(AppData.COLOR_GRAY);
							x = dim[WNDRET_BOX_LEFT] + 6;
							y = dim[WNDRET_BOX_TOP] + 59;
							g.DrawRect(x, y, 193, 51);
							TextLayout.Draw(g, StringUtil.Replace(LT("このﾛﾎﾞｯﾄﾊｳｽを中心に\n<co=255,0,0><0>マス</co>移動できます。"), java.lang.JString.ValueOf(pare.GetWalkRange())), x, y, 194, 52, AppData.COLOR_BLACK, 4, 34);
							y = GetBoxFooterY(dim[WNDRET_BOX_BOTTOM]);
							// Two footer buttons at x 65 and x 170 are highlighted by select_ 0
							// and 1, and their touch ids 131072 and 131073 follow the same order.
							grpDim = DrawCommand(g, LT("タッチで追跡"), 65, y, 2, select_ == 0, 10, select_ == 0);
							GameView.AddTouch(g, 3, grpDim[0], grpDim[1], grpDim[2], grpDim[3], 131072, TouchOption.Create(2).Margin(10, 10, 20, 20));
							grpDim = DrawCommand(g, LT("ﾛﾎﾞｯﾄﾊｳｽの移動"), 170, y, 2, select_ == 1, 10, select_ == 1);
							GameView.AddTouch(g, 3, grpDim[0], grpDim[1], grpDim[2], grpDim[3], 131073, TouchOption.Create(2).Margin(10, 10, 20, 20));
						}
					}
					else
					{
						game.Human resident = build.GetHomeResident();
						if (resident == null)
						{
							// 空き宿舎
							g.SetColor(AppData.COLOR_RED);
							g.DrawString(LT("空き宿舎"), 120, y, 2);
							// cnt is the number of entries in the employable-character list; when
							// the building is finished it is shown as a bobbing icon with a count,
							// moved by 1 px as draw_ / 10 % 2 toggles.
							int cnt = apdat_.GetEmployCharacterList().Size();
							if (!build.IsConstructing())
							{
								apdat_.resCom_.seb[29].DrawFrame(g, x + 30, y2 + 6 - 10 + draw_ / 10 % 2, apdat_.resCom_.img);
								apdat_.DrawNumImage(g, 21, "", cnt, "", x + 30 + 26, y2 - 20 + draw_ / 10 % 2, 0, 4);
							}
							string text;
							string buttonLabel;
							int txtColor;
							// Construction is checked before the applicant count, so a building
							// that is still under construction shows "close" even when cnt is
							// above 0.
							if (build.IsConstructing())
							{
								text = LT("現在建築中です。");
								buttonLabel = LT("閉じる");
								txtColor = AppData.COLOR_BLACK;
							}
							else if (cnt > 0)
							{
								text = LT("ｽﾀｯﾌ希望者がいます。\nｽﾀｯﾌを雇用しましょう。");
								buttonLabel = LT("ｽﾀｯﾌを雇用する");
								txtColor = AppData.COLOR_BLUE;
							}
							else
							{
								text = LT("ｽﾀｯﾌ希望者がいません。");
								buttonLabel = LT("閉じる");
								txtColor = AppData.COLOR_RED;
							}
							g.SetColor(AppData.COLOR_GRAY);
							x = dim[WNDRET_BOX_LEFT] + 6;
							y = dim[WNDRET_BOX_TOP] + 59;
							g.DrawRect(x, y, 193, 51);
							TextLayout.Draw(g, text, x, y, 194, 52, txtColor, 4, 34);
							y = GetBoxFooterY(dim[WNDRET_BOX_BOTTOM]);
							g.SetColor(AppData.COLOR_BLACK);
							grpDim = DrawCommand(g, buttonLabel, 120, y, 2, true, 10, true);
							GameView.AddTouch(g, 2, grpDim[0], grpDim[1], grpDim[2], grpDim[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
						}
						else
						{
							// 建築済み宿舎
							g.SetColor(AppData.COLOR_BLACK);
							// A filled staff house shows the owner's name in the header, their
							// sprite inside the picture and their walk range in the text box,
							// using the same layout as the robot house above.
							g.DrawString(StringUtil.Replace(LT("<0>さんの宿舎"), resident.GetName()), 120, y, 2);
							Character ccharacter = resident.GetCharacter();
							if (resident.type_ == 0)
								apdat_.DrawCharacter(g, x + 4, y2 + 28, 21, 0, ccharacter.height_, ccharacter.body_, ccharacter.face_);
							if (resident.type_ == 5)
								apdat_.DrawCharacter(g, x + 4, y2 + 28, 161, 0, ccharacter.height_, ccharacter.body_, ccharacter.face_);
							g.SetColor(AppData.COLOR_GRAY);
							x = dim[WNDRET_BOX_LEFT] + 6;
							y = dim[WNDRET_BOX_TOP] + 59;
							g.DrawRect(x, y, 193, 51);
							TextLayout.Draw(g, StringUtil.Replace(LT("この宿舎を中心に\n<co=255,0,0><0>マス</co>移動できます。"), java.lang.JString.ValueOf(resident.GetWalkRange())), x, y, 194, 52, AppData.COLOR_BLACK, 4, 34);
							y = GetBoxFooterY(dim[WNDRET_BOX_BOTTOM]);
							grpDim = DrawCommand(g, LT("タッチで追跡"), 65, y, 2, select_ == 0, 10, select_ == 0);
							GameView.AddTouch(g, 3, grpDim[0], grpDim[1], grpDim[2], grpDim[3], 131072, TouchOption.Create(2).Margin(10, 10, 20, 20));
							grpDim = DrawCommand(g, LT("宿舎の移動"), 170, y, 2, select_ == 1, 10, select_ == 1);
							GameView.AddTouch(g, 3, grpDim[0], grpDim[1], grpDim[2], grpDim[3], 131073, TouchOption.Create(2).Margin(10, 10, 20, 20));
						}
					}
				}
				else
				{
					// The building's own name, when there is a building, replaces the model name
					// as the window title.
					string windowTitle = chipModel_.name_;
					if (build != null)
						windowTitle = build.GetName();
					// focusMax is the number of pages, and later assignments win: 3 when flag
					// 32768 is set and the model has chip items, otherwise 2, then forced to 1
					// while the building is under construction, when there is no map chip, or when
					// flag 32768 is clear.
					int focusMax = 2;
					if (chipModel_.Check(32768) && chipModel_.chipItems_.Length > 0)
						focusMax = 3;
					if (build != null && build.IsConstructing())
						focusMax = 1;
					if (mapchip_ == null || !chipModel_.Check(32768))
						focusMax = 1;
					int row = 3;
					int[] win = DrawWindow(g, 224, 174, windowTitle, 9, row, 21, WNDFLAG_BOX);
					// The vertical page arrows are registered only when there is more than one
					// page, with the page count passed in the touch option.
					if (focusMax > 1)
					{
						// 特産品用の上下矢印
						int focusX = 0;
						int focusY = 1;
						int pageCount = focusMax;
						int arrowHei = win[WNDRET_BOX_HEIGHT] - 2;
						GameView.AddTouch(g, 12, win[WNDRET_BOX_RIGHT] + 2, win[WNDRET_BOX_TOP] + 1, 3, arrowHei + focusX, 262144, TouchOption.Create(new int[] { pageCount, focusY }));
					}
					// && binds tighter than ||, so the exterior is drawn on page 0 in every case,
					// and also on page 1 when there are three pages; the last page of a two- or
					// three-page window has no picture.
					if (focusMax == 3 && scrollValue_ != 2 || (focusMax == 2 && scrollValue_ != 1) || scrollValue_ == 0)
					{
						// 外観
						y = win[WNDRET_BOX_TOP] + 3;
						int w3 = 82;
						int[] grpDim = DrawBuildBack(g, w3, y, 76, 53, false);
						g.ClipRect(grpDim[0] + 2, grpDim[1] + 2, grpDim[2] - 4, grpDim[3] - 4, true);
						x = grpDim[0] + (grpDim[2] - 60) / 2;
						int y2 = grpDim[1] + grpDim[3] - 29 - 3;
						int frame = AppData.ClampMin(chipModel_.frame_, 0);
						if (mapchip_ != null)
							frame = mapchip_.GetFrame();
						apdat_.DrawChipModel(g, chipModel_, x, y2, false, frame);
						g.PopClip();
						// A positive research_ value adds a bobbing icon with the number, moved by
						// loopCounter_ / 10 % 2.
						if (chipModel_.research_ > 0)
						{
							apdat_.DrawIcon00(g, w3 + 38 - 18, y - 1 + loopCounter_ / 10 % 2, 0);
							apdat_.DrawNumImage(g, 4, ":" + chipModel_.research_, w3 + 38, y + 4 + loopCounter_ / 10 % 2, 0, 1);
						}
					}
					// Page 0 shows one of three boxes: a construction notice, the stats box for
					// models with flag 32768, or a plain explanation.
					if (scrollValue_ == 0)
					{
						if (build != null && build.IsConstructing())
						{
							// 建築中
							int y3 = win[WNDRET_BOX_TOP] + 60;
							int y4 = win[WNDRET_BOX_TOP] + 128;
							int hei = y4 - y3;
							apdat_.DrawBox2(g, win[WNDRET_BOX_LEFT] + 5, y3, win[WNDRET_BOX_LEFT] + 201, y4);
							TextLayout.Draw(g, LT("建築中です"), win[WNDRET_BOX_LEFT] + 5, y3, 196, hei, AppData.COLOR_BLACK, 4, 34);
						}
						else if (chipModel_.Check(32768))
						{
							// 施設情報ウィンドウ
							apdat_.DrawBox2(g, win[WNDRET_BOX_LEFT] + 5, win[WNDRET_BOX_TOP] + 60, win[WNDRET_BOX_LEFT] + 5 + 196, win[WNDRET_BOX_TOP] + 60 + 52);
							int titleX = win[WNDRET_BOX_LEFT] + 18;
							int valueX = win[WNDRET_BOX_LEFT] + 69;
							int valueX2 = win[WNDRET_BOX_LEFT] + 92;
							int valueX3 = win[WNDRET_BOX_LEFT] + 192;
							g.SetColor(Graphics.GetColorOfRGB(252, 223, 237));
							g.FillRect(win[WNDRET_BOX_LEFT] + 11, win[WNDRET_BOX_TOP] + 67, 76, 38);
							y = win[WNDRET_BOX_TOP] + 70;
							g.SetColor(AppData.COLOR_BLACK);
							apdat_.resCom_.seb[94].DrawFrame(g, titleX, y, apdat_.resCom_.img, 2);
							// Popularity, earnings and appeal start from the model's values and
							// are replaced by the building's values when a building exists;
							// earnings use the building's total. Upkeep always comes from the
							// model.
							int num = chipModel_.GetPopular();
							if (build != null)
								num = build.GetPopular();
							apdat_.DrawNumImage(g, 6, "", num, "", valueX, y, 0, 2);
							// Frame 12 of number sprite 21 is drawn 18 px to the left of the value
							// only when the value is positive.
							if (num > 0)
								apdat_.resNum_.seb[21].DrawFrame(g, valueX - 18, y, apdat_.resNum_.img, 12);
							g.SetColor(AppData.COLOR_BLACK);
							apdat_.resCom_.seb[94].DrawFrame(g, valueX2, y, apdat_.resCom_.img, 0);
							int earnings = chipModel_.GetEarnings();
							if (build != null)
								earnings = build.GetTotalEarnings();
							g.SetColor(AppData.COLOR_BLUE);
							apdat_.DrawNumConnmaImage(g, 20, "", earnings, AppData.NUM_YEN, valueX3, y, 0, 4);
							y += 20;
							g.SetColor(AppData.COLOR_BLACK);
							apdat_.resCom_.seb[94].DrawFrame(g, titleX, y, apdat_.resCom_.img, 1);
							int appeal = chipModel_.GetAppeal();
							if (build != null)
								appeal = build.GetAppeal();
							apdat_.DrawNumImage(g, 6, "", appeal, "", valueX, y, 0, 2);
							if (appeal > 0)
								apdat_.resNum_.seb[21].DrawFrame(g, valueX - 18, y, apdat_.resNum_.img, 12);
							g.SetColor(AppData.COLOR_BLACK);
							g.DrawString(LF("10,,"), LT("維持/月"), valueX2, y);
							g.SetColor(AppData.COLOR_BLUE);
							apdat_.DrawNumConnmaImage(g, 20, "", chipModel_.upkeep_, AppData.NUM_YEN, valueX3, y, 0, 4);
							// The explanation goes on a single 16-px line along the bottom of the
							// box, below the stats.
							TextLayout.Draw(LF("10,-5,"), g, chipModel_.explain_, win[WNDRET_BOX_LEFT] + 4, win[WNDRET_BOX_BOTTOM] - 16, win[WNDRET_BOX_WIDTH], 16, AppData.COLOR_BLACK, 4, 2);
						}
						else
						{
							// 説明文ウィンドウ
							int y3 = win[WNDRET_BOX_TOP] + 60;
							int y4 = win[WNDRET_BOX_TOP] + 128;
							// An upkeep row is added only for models with upkeep above 0, and it
							// pushes the explanation box down 20 px, leaving it 20 px shorter.
							if (chipModel_.upkeep_ > 0)
							{
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LT("維持/月"), 60, y3 + 4);
								// For type_ 19 with bit 4 set in build.flag_, frame 13 of sprite
								// 20 replaces the upkeep amount, and the text below is drawn in
								// gray.
								if (build != null && chipModel_.type_ == 19 && BitUtil.Check(build.flag_, 4))
									apdat_.resNum_.seb[20].DrawFrame(g, 60 + 112, y3 + 4, apdat_.resNum_.img, 13);
								else
									apdat_.DrawNumConnmaImage(g, 20, "", chipModel_.upkeep_, AppData.NUM_YEN, RACE_W, y3 + 4, 0, 4);
								y3 += 20;
							}
							int hei = y4 - y3;
							apdat_.DrawBox2(g, win[WNDRET_BOX_LEFT] + 5, y3, win[WNDRET_BOX_LEFT] + 201, y4);
							int col = AppData.COLOR_BLACK;
							if (build != null && chipModel_.type_ == 19 && BitUtil.Check(build.flag_, 4))
								col = AppData.COLOR_GRAY;
							TextLayout.Draw(g, chipModel_.explain_, win[WNDRET_BOX_LEFT] + 5, y3, 196, hei, col, 4, 34);
						}
					}
					else if (focusMax == 3 && scrollValue_ == 1)
					{
						// The three-page specialty table: a header row of three coloured cells for
						// the values, then one row for each chip item.
						apdat_.DrawBox2(g, win[WNDRET_BOX_LEFT] + 3, win[WNDRET_BOX_TOP] + 58, win[WNDRET_BOX_LEFT] + 3 + 199, win[WNDRET_BOX_TOP] + 58 + 71);
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,"), LT("特産品"), win[WNDRET_BOX_LEFT] + 28 - (Jp() ? 0 : 3), win[WNDRET_BOX_TOP] + 63);
						apdat_.resCom_.seb[140].DrawFrame(g, win[WNDRET_BOX_LEFT] + 10 - (Jp() ? 0 : 3), win[WNDRET_BOX_TOP] + 60, apdat_.resCom_.img, 9);
						int titleX = win[WNDRET_BOX_LEFT] + 7;
						int valueX = win[WNDRET_BOX_LEFT] + 80;
						int valueX2 = win[WNDRET_BOX_LEFT] + 113;
						int valueX3 = win[WNDRET_BOX_LEFT] + 146;
						int wid1 = 71;
						int wid2 = 31;
						int wid3 = 31;
						int wid4 = 51;
						y = win[WNDRET_BOX_TOP] + 63;
						int y2 = win[WNDRET_BOX_TOP] + 76;
						int hei1 = 14;
						int hei2 = 16;
						g.SetColor(Graphics.GetColorOfRGB(119, 231, 224));
						g.FillRect(valueX, y, wid2, hei1);
						apdat_.resCom_.seb[94].DrawFrame(g, valueX + (Jp() ? 5 : 8), y, apdat_.resCom_.img, 2);
						g.SetColor(Graphics.GetColorOfRGB(242, 204, 129));
						g.FillRect(valueX2, y, wid3, hei1);
						apdat_.resCom_.seb[94].DrawFrame(g, valueX2 + (Jp() ? 5 : 4), y, apdat_.resCom_.img, 1);
						g.SetColor(Graphics.GetColorOfRGB(249, RACE_W, 159));
						g.FillRect(valueX3, y, wid4, hei1);
						apdat_.resCom_.seb[94].DrawFrame(g, valueX3 + (Jp() ? 15 : 18), y, apdat_.resCom_.img, 0);
						y = y2;
						// Exactly three rows are drawn, reading chipItems_[0] to chipItems_[2];
						// each row is 17 px lower (hei2 16 plus 1).
						for (int i = 0; i < 3; i++)
						{
							ChipItemData chipItem = apdat_.chipItemData_[chipModel_.chipItems_[i]];
							g.SetColor(Graphics.GetColorOfRGB(221, 255, 200));
							g.FillRect(titleX, y, wid1, hei2);
							g.SetColor(Graphics.GetColorOfRGB(198, 252, 250));
							g.FillRect(valueX, y, wid2, hei2);
							g.SetColor(Graphics.GetColorOfRGB(255, 245, 208));
							g.FillRect(valueX2, y, wid3, hei2);
							g.SetColor(Graphics.GetColorOfRGB(255, 232, 222));
							g.FillRect(valueX3, y, wid4, hei2);
							// chipItemIndex_ counts the revealed items: with chipItemIndex_ 2,
							// rows 0 and 1 show their names and bonuses, while row 2 shows "？？？？？"
							// and frame 13 in place of each bonus.
							if (chipModel_.chipItemIndex_ <= i)
							{
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LT("？？？？？"), titleX + wid1 / 2, y + 3, 2);
							}
							else
							{
								g.SetColor(AppData.COLOR_BLUE);
								g.DrawString(LF("9,,+1"), chipItem.name_, titleX + wid1 / 2, y + 3, 2);
							}
							// A bonus number is drawn only when it is positive and its row is
							// revealed; otherwise the same frame-13 placeholder is centred in the
							// cell.
							if (chipItem.bonusPopular_ > 0 && chipModel_.chipItemIndex_ > i)
								apdat_.DrawNumImage(g, 20, "", chipItem.bonusPopular_, "", valueX + wid2 / 2, y + 3, 0, 2);
							else
								apdat_.resNum_.seb[20].DrawFrame(g, valueX + wid2 / 2 - 4, y + 3, apdat_.resNum_.img, 13);
							if (chipItem.bonusAppeal_ > 0 && chipModel_.chipItemIndex_ > i)
								apdat_.DrawNumImage(g, 20, "", chipItem.bonusAppeal_, "", valueX2 + wid3 / 2, y + 3, 0, 2);
							else
								apdat_.resNum_.seb[20].DrawFrame(g, valueX2 + wid3 / 2 - 4, y + 3, apdat_.resNum_.img, 13);
							if (chipItem.bonusPrice_ > 0 && chipModel_.chipItemIndex_ > i)
								apdat_.DrawNumImage(g, 20, "", chipItem.bonusPrice_, AppData.NUM_YEN, valueX3 + wid4 - 1, y + 3, 0, 4);
							else
								apdat_.resNum_.seb[20].DrawFrame(g, valueX3 + wid4 / 2 - 4, y + 3, apdat_.resNum_.img, 13);
							y += hei2 + 1;
						}
					}
					else if (scrollValue_ == 2 || (focusMax == 2 && scrollValue_ == 1))
					{
						// The last page lists combination bonuses, with column icons at the top of
						// the box and a 1-px divider line under them.
						y = win[WNDRET_BOX_TOP] + 4;
						g.SetColor(AppData.COLOR_AQUA);
						g.DrawString(LT("ｽﾎﾟｯﾄ名"), win[WNDRET_BOX_LEFT] + 4, y);
						apdat_.resCom_.seb[94].DrawFrame(g, win[WNDRET_BOX_LEFT] + POINT_DIV_QUANTITY, y, apdat_.resCom_.img, 2);
						apdat_.resCom_.seb[94].DrawFrame(g, win[WNDRET_BOX_LEFT] + 133, y, apdat_.resCom_.img, 1);
						apdat_.resCom_.seb[94].DrawFrame(g, win[WNDRET_BOX_LEFT] + 170, y, apdat_.resCom_.img, 0);
						g.SetColor(Graphics.GetColorOfRGB(222, 235, 230));
						g.FillRect(win[WNDRET_BOX_LEFT] + 1, y + 16, win[WNDRET_BOX_WIDTH] - 3, 1);
						java.util.Vector arrayList = new java.util.Vector();
						if (build != null)
						{
							// A combination from build.combinations_ is kept only if its data has
							// state_ 1, has flag 16, has not already been added, and element 5 of
							// its entry equals POINT_DIV_QUANTITY; Vector.Contains removes
							// duplicates because several entries can point to the same data.
							for (int i = 0; i < build.combinations_.Size(); i++)
							{
								int[] cmbFacilities = (int[])build.combinations_.ElementAt(i);
								if (apdat_.combinations_[cmbFacilities[0]].state_ != 1)
									continue;
								if (!apdat_.combinations_[cmbFacilities[0]].Check(16))
									continue;
								if (arrayList.Contains(apdat_.combinations_[cmbFacilities[0]]))
									continue;
								if (cmbFacilities[5] != POINT_DIV_QUANTITY)
									continue;
								arrayList.AddElement(apdat_.combinations_[cmbFacilities[0]]);
							}
						}
						string title = LT("ありません");
						y = win[WNDRET_BOX_TOP] + 24;
						if (arrayList.Size() > 0)
						{
							// At most six entries are looked at; entries with flag 4 are skipped
							// without moving y, and they still count toward the six.
							for (int i2 = 0; i2 < arrayList.Size() && i2 < 6; i2++)
							{
								CombinationData cmbData = (CombinationData)arrayList.ElementAt(i2);
								if (!cmbData.Check(4))
								{
									g.SetColor(AppData.COLOR_BLACK);
									g.DrawString(LF("10,,"), cmbData.name_, win[WNDRET_BOX_LEFT] + 4, y);
									// Each of the three bonuses is drawn with a plus prefix only
									// when it is above 0, right-aligned near its column icon.
									if (cmbData.bonusPopular_ > 0)
										apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, cmbData.bonusPopular_, "", win[WNDRET_BOX_LEFT] + 111, y, 0, 2);
									if (cmbData.bonusAppeal_ > 0)
										apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, cmbData.bonusAppeal_, "", win[WNDRET_BOX_LEFT] + 144, y, 0, 2);
									if (cmbData.bonusEarnings_ > 0)
										apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, cmbData.bonusEarnings_, AppData.NUM_YEN, win[WNDRET_BOX_LEFT] + 202, y, 0, 4);
									y += 16;
								}
							}
						}
						else
							TextLayout.Draw(g, title, win[WNDRET_BOX_LEFT], y, win[WNDRET_BOX_WIDTH], 100, AppData.COLOR_GRAY, 0, 34);
					}
					// The footer uses the first case that matches: a construction close button,
					// the type 19 extraction toggle, a request button on page 0, a hint on page 1
					// while save flag 16 is unset, close once all chip items are revealed, and
					// otherwise close or the develop button.
					y = GetBoxFooterY(win[WNDRET_BOX_BOTTOM]);
					string buttonLabel = LT("閉じる");
					if (build != null && build.IsConstructing())
					{
						g.SetColor(AppData.COLOR_BLACK);
						int[] btnDim = DrawCommand(g, buttonLabel, 120, y, 2, true, 10, true);
						GameView.AddTouch(g, 2, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
					}
					else if (build != null && chipModel_.type_ == 19)
					{
						// The extraction toggle shows "ON" normally and a red "OFF" label when bit
						// 4 of build.flag_ is set, with a highlight bar behind it that is 70 px
						// wider when Jp() is false.
						g.SetColor(AppData.COLOR_SELECT);
						g.FillRect(77 - (Jp() ? 0 : 35), y - 1, 86 + (Jp() ? 0 : 70), 14);
						g.SetColor(AppData.COLOR_BLACK);
						string extractionLabel = LT("成分抽出ON");
						if (BitUtil.Check(build.flag_, 4))
						{
							extractionLabel = LT("成分抽出OFF");
							g.SetColor(AppData.COLOR_RED);
						}
						g.DrawString(extractionLabel, 120, y, 2);
						// The two arrow sprites on either side move outward by frame_ % 20 / 5,
						// which cycles 0 to 3 px, to animate them.
						GameView.AddTouch(g, 1, (Jp() ? 120 : 80) - 38 - 15 - frame_ % 20 / 5, 6 + y, apdat_.resCom_.seb[9], 3, 16);
						GameView.AddTouch(g, 1, (Jp() ? 120 : 156) + 38 + 15 + frame_ % 20 / 5, 6 + y, apdat_.resCom_.seb[9], 1, 18);
					}
					else if (build != null && apdat_.ExistRequest(build) && scrollValue_ == 0)
					{
						g.SetColor(AppData.COLOR_BLACK);
						int[] btnDim = DrawCommand(g, LT("依頼を確認する"), 120, y, 2, true, 10, true);
						// This button opens the building's request and reuses touch id 131073,
						// which the close buttons below also use.
						GameView.AddTouch(g, 2, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 131073, TouchOption.Create(2).Margin(40, 40, 40, 40));
					}
					else if (focusMax > 2 && scrollValue_ == 1 && !BitUtil.Check(apdat_.save_.ints[6], 16))
					{
						g.SetColor(AppData.COLOR_RED);
						g.DrawString(LT("特殊な施設があると…"), 120, y, 2);
					}
					else if (focusMax > 2 && chipModel_.chipItemIndex_ >= chipModel_.chipItems_.Length)
					{
						g.SetColor(AppData.COLOR_BLACK);
						int[] btnDim = DrawCommand(g, buttonLabel, 120, y, 2, true, 10, true);
						GameView.AddTouch(g, 2, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 131073, TouchOption.Create(2).Margin(40, 40, 40, 40));
					}
					else
					{
						// With three pages and save flag 16 set, the default button becomes
						// "develop specialty".
						if (focusMax > 2 && BitUtil.Check(apdat_.save_.ints[6], 16))
							buttonLabel = LT("特産品を開発する");
						g.SetColor(AppData.COLOR_BLACK);
						int[] btnDim = DrawCommand(g, buttonLabel, 120, y, 2, true, 10, true);
						GameView.AddTouch(g, 2, btnDim[0], btnDim[1], btnDim[2], btnDim[3], 131073, TouchOption.Create(2).Margin(40, 40, 40, 40));
					}
					// A banner below the window is drawn when there are several pages and save
					// flag 16 is set; its text is hidden when page_ is 2.
					if (focusMax > 1 && BitUtil.Check(apdat_.save_.ints[6], 16))
					{
						AppData.FillRect3(g, win[WNDRET_LEFT] + 39, win[WNDRET_BOTTOM] + 2, 153, 18, Graphics.GetColorOfRGB(235, 113, 73), Graphics.GetColorOfRGB(255, 178, 134), Graphics.GetColorOfRGB(255, 226, 206));
						g.SetColor(AppData.COLOR_BLACK);
						if (page_ != 2)
							g.DrawString(LF("10,,-1"), LT("2ﾍﾟｰｼﾞ目に特産品情報!"), 120, win[WNDRET_BOTTOM] + 6, 2, AppData.COLOR_BLACK);
					}
				}
			}
			else if (type_ == TYPE_PURCHASE_LICENSE_LIST)
			{
				// The purchase list always has three pages, so both arrows are always shown and
				// the title carries "n/3".
				string title = LT("装備の購入") + " " + (page_ + 1) + "/" + 3;
				int flag = WNDFLAG_BOX;
				flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				int[] win = DrawWindow(g, 224, 191, title, 9, 21, 21, flag);
				// page_ 0, 1 and 2 choose ary1_, ary2_ and ary3_, and the subtitle matches: all
				// tools, movement tools, work tools.
				java.util.Vector arrayList = ary1_;
				if (page_ == 1)
					arrayList = ary2_;
				else if (page_ == 2)
					arrayList = ary3_;
				int focusX = 0;
				int focusY = 5;
				int focusMax = arrayList.Size();
				int arrowHei = win[WNDRET_BOX_HEIGHT] - 3;
				// The scroll touch is given the list size and five visible rows, so it can map a
				// drag to a scroll position.
				GameView.AddTouch(g, 12, win[WNDRET_RIGHT] - 7, win[WNDRET_BOX_TOP] + 1, 3, arrowHei + focusX, 262144, TouchOption.Create(new int[] { focusMax, focusY, 131072 }));
				y = GetBoxHeaderY(win[WNDRET_BOX_TOP]);
				int leftX = win[WNDRET_BOX_LEFT] + 6;
				int dataX = win[WNDRET_BOX_LEFT] + 28;
				int numX = win[WNDRET_BOX_LEFT] + 140;
				int priceX = win[WNDRET_BOX_LEFT] + 196;
				int iconX = leftX + 16;
				g.SetColor(AppData.COLOR_BLUE);
				if (page_ == 0)
					title = LT("全ての道具");
				else if (page_ == 1)
					title = LT("移動道具");
				else if (page_ == 2)
					title = LT("作業道具");
				g.DrawString(title + "", win[WNDRET_BOX_LEFT], y);
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(LT("所持"), numX, y, 2);
				x = win[WNDRET_BOX_LEFT] + 179;
				apdat_.DrawIcon00(g, x, y - 3, 0);
				g.SetColor(Graphics.GetColorOfRGB(255, 204, 133));
				// Two 1-px lines and two fills mark the stock column, which is 32 px wide and
				// centred on numX.
				g.FillRect(numX - 16, win[WNDRET_BOX_TOP] + 1, 1, win[WNDRET_BOX_HEIGHT] - 37);
				g.FillRect(numX + 16, win[WNDRET_BOX_TOP] + 1, 1, win[WNDRET_BOX_HEIGHT] - 37);
				g.SetColor(Graphics.GetColorOfRGB(251, 225, 203));
				g.FillRect(numX - 16 + 1, win[WNDRET_BOX_TOP] + 1, 31, win[WNDRET_BOX_BOTTOM] - 36 - win[WNDRET_BOX_TOP]);
				g.SetColor(Graphics.GetColorOfRGB(252, 217, 192));
				g.FillRect(numX - 16 + 2, win[WNDRET_BOX_TOP] + 1, 29, win[WNDRET_BOX_BOTTOM] - 36 - win[WNDRET_BOX_TOP]);
				y = win[WNDRET_BOX_TOP] + 6;
				int itemH = 17;
				// Up to five rows are drawn, starting at scrollValue_: with scrollValue_ 3 and 10
				// items, items 3 to 7 are shown; break ends the loop early near the end of the
				// list.
				for (int i = 0; i < 5; i++)
				{
					int index = i + scrollValue_;
					if (index >= arrayList.Size())
						break;
					LicenseData licenseData = (LicenseData)arrayList.ElementAt(index);
					if (select_ == index)
						AppData.FillRect(g, iconX, y - 2, 182, itemH - 1, AppData.COLOR_SELECT);
					apdat_.resCom_.seb[49].DrawFrame(g, leftX, y - 2, apdat_.resCom_.img, licenseData.icon_);
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LF("10,,+1"), licenseData.name_, dataX, y);
					apdat_.DrawNumImage(g, 20, "", apdat_.licenseStock_[licenseData.id_], "", numX, y + 1, 0, 2);
					int col = 21;
					// A price is drawn in set 22 instead of 21 when save_.ints[17] is below the
					// item's cost.
					if (apdat_.save_.ints[17] < licenseData.GetCost())
						col = 22;
					apdat_.DrawNumImage(g, col, licenseData.GetCost(), priceX, y + 1, 0, 4);
					AppData.DrawDotLine(g, leftX + 16, y + itemH - 4, win[WNDRET_BOX_RIGHT] - 2, y + itemH - 4, Graphics.GetColorOfRGB(239, 132, 24));
					// value1_ at -1 shows a pointer next to the selected row; any other value
					// shows an animated frame over the stock column instead.
					if (value1_ == -1 && select_ == index)
						apdat_.resCom_.seb[0].Draw(g, win[WNDRET_BOX_RIGHT] + 2, y + 8, apdat_.resCom_.img);
					// Each row's touch id ORs its index into 131072, which keeps the ids distinct
					// as long as the index stays below 131072.
					GameView.AddTouch(g, 11, win[WNDRET_BOX_LEFT], y - 3, win[WNDRET_BOX_WIDTH] + 1, itemH, 131072 | index, TouchOption.Create(16));
					y += itemH;
				}
				// The box under the list describes the item at select_, even when that row is
				// scrolled out of view.
				LicenseData selectedLicense = (LicenseData)arrayList.ElementAt(select_);
				g.SetColor(Graphics.GetColorOfRGB(160, 160, 164));
				y = win[WNDRET_BOX_BOTTOM] - 36;
				g.FillRect(win[WNDRET_BOX_LEFT], y, win[WNDRET_BOX_WIDTH] - 2, 1);
				x = win[WNDRET_BOX_LEFT] + 6;
				y = win[WNDRET_BOX_BOTTOM] - 32 + 8;
				TextLayout.Draw(LF("10,,+1"), g, selectedLicense.explain_, 130, y, AppData.COLOR_BLACK, 2);
				apdat_.resCom_.seb[95].DrawFrame(g, win[WNDRET_BOX_LEFT] + 12, y + 20, apdat_.resCom_.img);
				if (value1_ != -1)
				{
					// The row position is found from select_ minus scrollValue_: with select_ 6
					// and scrollValue_ 4 it is the third visible row, at box top + 6 + 2 × 17.
					y = win[WNDRET_BOX_TOP] + 6 + (select_ - scrollValue_) * itemH;
					apdat_.resCom_.seb[60].DrawFrame(g, numX, y + 6, apdat_.resCom_.img, frame2_);
				}
				g.SetColor(AppData.COLOR_BLACK);
				y = GetBoxFooterY(win[WNDRET_BOX_BOTTOM]);
				g.DrawString(LT("タッチで購入"), 120, y, 2);
			}
			else if (type_ == TYPE_COMBINATION_DETAIL)
			{
				string windowTitle = LT("相性辞典 <0>/<1>");
				// The title counter works like the resident title: select_ 0 among five entries
				// gives "1/5".
				windowTitle = StringUtil.Replace(windowTitle, (select_ + 1) + "\t" + ary1_.Size());
				int flag = WNDFLAG_BOX;
				if (ary1_.Size() > 1)
					flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				int[] dim = DrawWindow(g, 224, 192, windowTitle, 4, 21, 21, flag);

				CombinationData cmb = (CombinationData)ary1_.ElementAt(select_);
				// New entries get a blinking badge: loopCounter_ % 20 / 10 is 0 for 10 ticks and
				// then 1, so frame 1 is shown during the first half of each 20-tick cycle.
				if (cmb.new_)
				{
					int frm = 0;
					if (loopCounter_ % 20 / 10 == 0)
						frm = 1;
					apdat_.resCom_.seb[45].DrawFrame(g, dim[WNDRET_BOX_LEFT] + 40, dim[WNDRET_TOP] + 5 + 3, apdat_.resCom_.img, frm);
				}
				g.DrawString(LF("10,,+1"), cmb.name_, 120, dim[WNDRET_TOP] + 5, 2, AppData.COLOR_BLACK);
				y = dim[WNDRET_BOX_TOP] + 35;
				// The starting x depends on how many facilities are involved: one is fixed at 90,
				// two start at box left + 22, three start at box left + 4.
				x = dim[WNDRET_BOX_LEFT] + 22;
				if (cmb.facilities_.Length == 1)
					x = 90;
				if (cmb.facilities_.Length == 3)
					x = dim[WNDRET_BOX_LEFT] + 4;
				int cmbX = x;
				// Each facility slot has its own list of candidate models: slot 0 uses ary2_, slot
				// 1 uses ary3_ and slot 2 uses ary4_.
				java.util.Vector[] fclArr = new java.util.Vector[cmb.facilities_.Length];
				fclArr[0] = ary2_;
				if (cmb.facilities_.Length > 1)
					fclArr[1] = ary3_;
				if (cmb.facilities_.Length > 2)
					fclArr[2] = ary4_;
				bool isOpen = true;
				for (int i = 0; i < cmb.facilities_.Length; i++)
				{
					int wid = 75;
					int hei = 58;
					int gap = 90;
					// Three slots use narrower pictures (67 px) and a smaller step (70 px) than
					// one or two slots (75 px and 90 px).
					if (cmb.facilities_.Length > 2)
					{
						wid = 67;
						gap = 70;
					}
					int fcX = cmbX + i * gap;
					int fcY = dim[WNDRET_BOX_TOP] + 17;
					int[] grpDim = DrawBuildBack3(g, fcX, fcY, wid, hei);
					// The shown candidate changes every 50 ticks: with three candidates and frame_
					// 120, 120 / 50 = 2 and 2 % 3 = 2.
					int frame = frame_ / 50 % fclArr[i].Size();
					ChipModel chipModel = (ChipModel)fclArr[i].ElementAt(frame);
					g.SetClip(grpDim[0] + 2, grpDim[1] + 2, grpDim[2] - 4, grpDim[3] - 4);
					int w = grpDim[0] + (grpDim[2] - 60) / 2;
					int y2 = grpDim[1] + grpDim[3] - 29 - 3;
					int modelFrame = AppData.ClampMin(chipModel.frame_, 0);
					if (mapchip_ != null)
						modelFrame = mapchip_.GetFrame();
					// A single candidate is drawn all the time; with several, the model shows for
					// 30 ticks of each 50-tick cycle and the word for "or" shows for the other 20.
					if (fclArr[i].Size() == 1)
						apdat_.DrawChipModel(g, chipModel, w, y2, false, modelFrame);
					else if (i == 0)
					{
						g.SetColor(AppData.COLOR_RED);
						if (frame_ % 50 < 30)
							apdat_.DrawChipModel(g, chipModel, w, y2, false, modelFrame);
						else
							g.DrawString(LT("または"), fcX + wid / 2, y - 14, 2);
					}
					else
					{
						g.SetColor(AppData.COLOR_RED);
						if (frame_ % 50 < 30)
							apdat_.DrawChipModel(g, chipModel, w, y2, false, modelFrame);
						else
							g.DrawString(LT("または"), fcX + wid / 2, y - 14, 2);
					}
					g.ClearClip();
					g.SetColor(AppData.COLOR_AQUA);
					// Slot type 0 names one specific model, and if that model's state_ is not 1
					// the combination is marked as not buildable and its name is drawn in red.
					if (cmb.facilities_[i][0] == 0 && apdat_.chipModels_[chipModel.id_].state_ != 1)
					{
						isOpen = false;
						g.SetColor(AppData.COLOR_RED);
					}
					string name = "";
					// Slot type 1 takes a group name from GetCmbName; the candidate model's own
					// name is used when the slot is not type 1 or that name has length 0.
					if (cmb.facilities_[i][0] == 1)
						name = ChipModel.GetCmbName(cmb.facilities_[i][1]);
					if (java.lang.StringEx.Length(name) == 0)
						name = chipModel.name_;
					g.DrawString(LF("10,,+1"), name, fcX + wid / 2, fcY + 2 - 14, 2);
					x += 92;
				}
				string buildStatus = LT("建設可能");
				g.SetColor(AppData.COLOR_BLUE);
				// One unavailable slot is enough to switch the header status to "cannot build" in
				// red.
				if (!isOpen)
				{
					buildStatus = LT("建設不可");
					g.SetColor(AppData.COLOR_RED);
				}
				g.DrawString(LF("10,,+1"), buildStatus, dim[WNDRET_BOX_RIGHT], dim[WNDRET_TOP] + 5, 4);

				int valueX = dim[WNDRET_BOX_LEFT] + 7;
				int bonusY = dim[WNDRET_BOX_TOP] + 92;
				// The bonus row starts at box top + 82 and is drawn only when the combination has
				// flag 2.
				bonusY -= 10;
				g.SetColor(AppData.COLOR_BLUE);
				if (cmb.Check(2))
				{
					y = bonusY;
					x = valueX;
					apdat_.resCom_.seb[94].DrawFrame(g, x, y, apdat_.resCom_.img, 2);
					if (cmb.bonusPopular_ != 0)
					{
						// Number set 21 is used for positive bonuses and set 22 for negative ones;
						// only popularity gets an explicit minus prefix, while appeal and earnings
						// have an empty prefix when negative.
						int col = cmb.bonusPopular_ > 0 ? 21 : 22;
						string varStr = cmb.bonusPopular_ > 0 ? AppData.NUM_PLUS : "";
						if (cmb.bonusPopular_ < 0)
							varStr = AppData.NUM_MINUS;
						apdat_.DrawNumImage(g, col, varStr, cmb.bonusPopular_, "", x + 40 - (Jp() ? 0 : 7), y + 1, 0, 2);
					}
					x += 68;
					apdat_.resCom_.seb[94].DrawFrame(g, x - (Jp() ? 0 : 5), y, apdat_.resCom_.img, 1);
					if (cmb.bonusAppeal_ != 0)
					{
						int col = cmb.bonusAppeal_ > 0 ? 21 : 22;
						string varStr = cmb.bonusAppeal_ > 0 ? AppData.NUM_PLUS : "";
						apdat_.DrawNumImage(g, col, varStr, cmb.bonusAppeal_, "", x + 40 - (Jp() ? 0 : 10), y + 1, 0, 1);
					}
					x += 75;
					apdat_.resCom_.seb[94].DrawFrame(g, x - (Jp() ? 0 : 10), y, apdat_.resCom_.img, 0);
					if (cmb.bonusEarnings_ != 0)
					{
						int col = cmb.bonusEarnings_ > 0 ? 21 : 22;
						string varStr = cmb.bonusEarnings_ > 0 ? AppData.NUM_PLUS : "";
						apdat_.DrawNumConnmaImage(g, col, varStr, cmb.bonusEarnings_, AppData.NUM_YEN, x + 24 - (Jp() ? 0 : 10), y + 1, 0, 1);
					}
				}
				// The explanation is optional and sits in a 28-px strip above the box bottom.
				if (cmb.explain_ != null)
					TextLayout.Draw(g, cmb.explain_, dim[WNDRET_LEFT] + 4, dim[WNDRET_BOX_BOTTOM] - 32, dim[WNDRET_BOX_WIDTH] - 8, 28, AppData.COLOR_BLACK, 4, 2);
				// list1_ is indexed by the combination id, and a value of 0 reports that the
				// combination is not on the map.
				if (list1_[cmb.id_] == 0)
				{
					g.SetColor(AppData.COLOR_RED);
					g.DrawString(LT("マップ内に存在しません"), 120, dim[WNDRET_BOX_BOTTOM] + 6, 2);
				}
				else
				{
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(LT("マップ内に存在します"), 120, dim[WNDRET_BOX_BOTTOM] + 6, 2);
				}
			}
			else
			{
				// Every type_ not handled above is drawn by _draw5.
				this._draw5(g);
			}

		}
	}
}
