/*
 * Draws one of several sub-window layouts, picked by type_: a report popup, a paged list of staff
 * to use an item on, a paged crop list, a crop block detail panel whose content follows
 * scrollValue_, and a paged staff or equipment list; any other type goes to _draw4. Each branch
 * opens a window with DrawWindow and places everything relative to the int[] it returns, indexed
 * by the WNDRET_* constants. The list branches draw up to six rows of ary1_ starting at
 * scrollValue_, highlight the row equal to select_, and register a touch region per row whose
 * value is 128 * 1024 OR'd with the absolute row index. A scroll-bar touch (id 12) carries the
 * same 128 * 1024 base so that both kinds of touch share one index encoding.
 */
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
using UnityEngine;
using bririlin.unity.surface;
using main;
using data;
using game;
using bririlin.unity.graphics;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// 季節近いね
		/// </summary>
		private void _draw3(Graphics g)
		{
			// Any nonzero value in slot 10 of the save's int array counts as set.
			bool isweak = apdat_.save_.ints[10] != 0;
			// These locals are shared by every branch; i in particular is reused as a loop index
			// and as an offset added to touch sizes, so each branch resets it before use.
			int left;
			int y;
			int i;
			// Report popup: a framed icon animated by draw_, a message, and a delayed continue
			// arrow.
			if (type_ == TYPE_PUBLISH)
			{
						// 「回覧板が来た！！」
						string title = LT("報告");
						int wndflag = WNDFLAG_BOX;
						// The returned array holds the window and inner box edges; every position
						// below is an offset from those entries.
						int[] ret = DrawWindow(g, 214, 118, title, 6, 4, 7, wndflag);

						// 枠
						apdat_.resCom_.seb[34].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 14, ret[WNDRET_BOX_TOP] + 12, apdat_.resCom_.img, 0, -1);

						// アイコン
						apdat_.resCom_.seb[95].DrawFrame(
							g,
							ret[WNDRET_BOX_LEFT] + 18, 
							ret[WNDRET_BOX_TOP] + 62,
							apdat_.resCom_.img, draw_ % apdat_.resCom_.seb[95].GetMaxFrame(), -1
						);

						// 文言
						string str = LT("回覧板を\n持ってきました!!");
						// A non-null text_ replaces the default message, including an empty
						// string, which would leave the text area blank.
						if (text_ != null)
						{
							str = text_;
						}

						// The message is laid out in a 108 by 30 area starting 90 px right and 30
						// px down from the box's top-left corner.
						TextLayout.Draw(g, str, (float)ret[WNDRET_BOX_LEFT] + 90, (float)ret[WNDRET_BOX_TOP] + 30, 108, 30, AppData.COLOR_BLACK, 4, 6);

						// 矢印
						if (frame_ >= 17)
						{
							// Frame() advances the arrow animation before it is drawn; the arrow
							// appears only once frame_ has reached 17, so it shows up after a
							// short delay.
							apdat_.resCom_.seb[8].Frame();
							apdat_.resCom_.seb[8].Draw
							(
								g,
								ret[WNDRET_BOX_RIGHT] - 11,
								ret[WNDRET_BOX_BOTTOM] - 8,
								apdat_.resCom_.img, -1
							);
						}

						// Registers touch id 2 through the overload that takes no rectangle, with
						// option 2.
						surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_USE_ITEM_RESIDENT_LIST)
			{
						// 一覧
						int wndflag = WNDFLAG_BOX;
						// Both arrow flags are added to the box flag so the paging arrows are
						// shown; the title always reports three pages.
						wndflag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
						// The page label is one-based, e.g. page_ = 0 gives "1/3" after the
						// localized title.
						int[] ret = DrawWindow(g, 224, 174, LT("誰に使いますか") + " " + (page_ + 1) + "/" + 3, 9, 21, 21, wndflag);
						left = ret[WNDRET_LEFT] + 16;
						y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
						g.DrawString(item_.name_, left, y, 1, AppData.COLOR_BLUE);

						left = ret[WNDRET_LEFT] + 118;

						// ○個
						string ko = LT("<0>個");
						// The <0> marker is replaced with the player's stock of item_, e.g. a
						// stock of 5 gives the count text with 5 in place of the marker.
						ko = StringUtil.Replace(ko, JString.ValueOf(apdat_.stock_[item_.id_]));
						// Non-Japanese text is shifted 5 px to the right.
						g.DrawString(ko, left + (Jp() ? 0 : 5), y, 4, AppData.COLOR_BLACK);

						// i is zero here, so 111 + i below is simply 111.
						i = 0;
						int per_page = 6;
						int size = ary1_.Size();
						// Scroll bar at the window's right edge, 3 px wide and 111 tall, with
						// value 256 * 1024; its option passes the row count, six rows per page,
						// and the 128 * 1024 base that the row touches use.
						surface.GameView.AddTouch(
							g, 12,
							ret[WNDRET_RIGHT] - 7, ret[WNDRET_BOX_TOP],
							3,
							111 + i, 256 * 1024, TouchOption.Create(new int[] { size, per_page, 128 * 1024 })
						);

						left = ret[WNDRET_BOX_LEFT] + 6;
						int left2 = ret[WNDRET_BOX_LEFT] + 4;
						int left3 = ret[WNDRET_BOX_LEFT] + 12;
						int left_d = ret[WNDRET_BOX_LEFT] + 21;
						// The number of stat columns is taken from the first row of qlist1_, so
						// qlist1_ must have at least one row whenever this list is shown.
						int[] left_param = new int[qlist1_[0].Length];
						// Columns are laid out from the right: the last one sits at box left + 182
						// and each earlier one 25 px further left, e.g. three columns give 132,
						// 157 and 182.
						for (i = left_param.Length - 1; i >= 0; --i)
						{
							int d = left_param.Length - 1 - i;
							left_param[i] = ret[WNDRET_BOX_LEFT] + 182  - 25 * d;
						}

						// Header text y is recomputed here because the earlier value was only used
						// for the item line.
						y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);


						// 境界線
						if (page_ == 0)
						{
							// Page 0: a divider at +199, then one divider per stat column at 174 -
							// 25 * d, i.e. 124, 149 and 174 for three columns, each labelled with
							// its stat name.
							int xxx = ret[WNDRET_BOX_LEFT] + 199;
							AppData.DrawLine(g, xxx, ret[WNDRET_BOX_TOP] + 1, xxx, ret[WNDRET_BOX_BOTTOM] - 2, Graphics.GetColorOfRGB(223, 231, 239));
							for (i = qlist1_[0].Length - 1; i >= 0; --i)
							{
								int d = qlist1_[0].Length - 1 - i;
								xxx = ret[WNDRET_BOX_LEFT] + 174 - 25 * d;
								AppData.DrawLine(g, xxx, ret[WNDRET_BOX_TOP] + 1, xxx, ret[WNDRET_BOX_BOTTOM] - 2, Graphics.GetColorOfRGB(223, 231, 239));
								string xxxl = string.Empty;
								switch (i)
								{
									// Only indices 0 to 2 have labels; any further column would
									// get an empty label.
									case 0: xxxl = LT("体力");break;
									case 1: xxxl = LT("労働");break;
									case 2: xxxl = LT("知識");break;
								}

								// Each label starts at its divider's x, so it sits just right of
								// the line.
								g.DrawString(LF("10,,+1"), xxxl, xxx, y, 1, AppData.COLOR_AQUA);
							}
						}
						else if (page_ == 1)
						{
							// Page 1: three parameter icons at box left + 120, 144 and 168 over
							// background bands 24 px wide at 118, 146 and 174, coloured green,
							// yellow, green.
							int x0 = ret[WNDRET_BOX_LEFT] + 118;
							int x1 = ret[WNDRET_BOX_LEFT] + 146;
							int x2 = ret[WNDRET_BOX_LEFT] + 174;
							int x01 = ret[WNDRET_BOX_LEFT] + 96 + 24;
							int x11 = x01 + 24;
							int x21 = x11 + 24;

							apdat_.DrawParamIconChara(g, x01, y - 2, 0);
							apdat_.DrawParamIconChara(g, x11, y - 2, 1);
							apdat_.DrawParamIconChara(g, x21, y - 2, 2);

							// Each band runs from box top + 2 and is 5 px shorter than the box.
							AppData.FillRect(g, x0, ret[WNDRET_BOX_TOP] + 2, 24, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(196, 255, 196));
							AppData.FillRect(g, x1, ret[WNDRET_BOX_TOP] + 2, 24, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(255, 255, 196));
							AppData.FillRect(g, x2, ret[WNDRET_BOX_TOP] + 2, 24, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(196, 255, 196));
						}
						else
						{
							// Page 2: dividers at +199 and at 199 - 40 * d for d = 1 and 2, i.e.
							// +159 and +119.
							int xxx = ret[WNDRET_BOX_LEFT] + 199;
							AppData.DrawLine(g, xxx, ret[WNDRET_BOX_TOP] + 1, xxx, ret[WNDRET_BOX_BOTTOM] - 2, Graphics.GetColorOfRGB(223, 231, 239));
							for (i = 1; i >= 0; --i)
							{
								int d = 2 - i;
								// With i = 1 the second label goes at +167 and with i = 0 the
								// first label goes at +127, each 8 px past its divider.
								xxx = ret[WNDRET_BOX_LEFT] + 199 - 40 * d;
								AppData.DrawLine(g, xxx, ret[WNDRET_BOX_TOP] + 1, xxx, ret[WNDRET_BOX_BOTTOM] - 2, Graphics.GetColorOfRGB(223, 231, 239));
								string xxxl = string.Empty;
								switch (i)
								{
									case 0: xxxl = LT("収穫");break;
									case 1: xxxl = LT("速度");break;
								}

								g.DrawString(LF("10,,+1"), xxxl, xxx + 8, y, 1, AppData.COLOR_AQUA);
							}
						}

						// Kept only to show item_'s explanation in the footer.
						ItemData tool = item_;


						// 一覧
						y = ret[WNDRET_BOX_TOP] + 9;
						// At most six rows starting from scrollValue_; the loop stops early at the
						// end of ary1_, so a scroll position past the end draws no rows.
						for (i = scrollValue_; i < scrollValue_ + 6; ++i)
						{
							if (i >= ary1_.Size())
							{
								break;
							}
							// Every element of ary1_ is cast to Human in this branch; any other
							// type throws InvalidCastException.
							Human h = (Human)ary1_.ElementAt(i);
							
							
							// 選択時は描画... 
							if (select_ == i)
							{
								// 別に存在させてもいいものではある
								g.SetColor(AppData.COLOR_SELECT);
								// The highlight spans from left2 to 8 px inside the box's right
								// edge, one row (16 px) tall.
								g.FillRect(left2, y, ret[WNDRET_BOX_RIGHT] - 8 - left2 + 1, 16);
							}



							// スタッフ情報
							// 女の子顔グラ枠
							h.DrawHumanBustUp(g, left3, y + 16, 1, -1, -1);



							// 名前
							g.DrawString(LF("10,,+1"), h.GetName(), left_d, y + 2, 1, AppData.COLOR_BLACK);


							// qlist1_ is indexed by the absolute row i, so it needs a row for
							// every visible entry of ary1_; zero entries draw nothing.
							if (page_ == 0)
							{
								// パラメータ
								for (int j = 0; j < qlist1_[i].Length; ++j)
								{
									// Only the sign of a nonzero entry is used: positive draws
									// frame 12 of number sheet 21, negative draws frame 13 (22 -
									// 9) of sheet 22.
									if (qlist1_[i][j] != 0)
									{
										// 数字
										int seb = 21;
										int frame = 12;
										if (qlist1_[i][j] < 0)
										{
											seb = 22;
											frame = 22 - 9;
										}

										apdat_.resNum_.seb[seb].DrawFrame(g, left_param[j], y + 2, apdat_.resNum_.img, frame, -1);
									}
								}
							}
							else if (page_ == 1)
							{
								// Page 1 numbers are drawn at box left + 144, 172 and 200, near
								// the right end of each band drawn in the header.
								int x0 = ret[WNDRET_BOX_LEFT] + 144;
								int x1 = ret[WNDRET_BOX_LEFT] + 172;
								int x2 = ret[WNDRET_BOX_LEFT] + 200;

								apdat_.DrawNumImage(g, 20, string.Empty, h.GetStaminaLimit(), string.Empty, x0, y + 1, 0, 4);
								apdat_.DrawNumImage(g, 20, string.Empty, h.GetPower(), string.Empty, x1, y + 1, 0, 4);
								apdat_.DrawNumImage(g, 20, string.Empty, h.GetBrain(), string.Empty, x2, y + 1, 0, 4);	
							}
							else
							{
								// Each equipped entry is an int[] whose slot 0 gives its kind (1
								// or 0) and slot 3 its item id; -1 means no item of that kind, and
								// a later entry of the same kind overwrites an earlier one.
								int harvestItem = -1;
								int speedItem = -1;
								for (int j = 0; j < h.item_.Size(); ++j)
								{
									int[] h_item = (int[])h.item_.ElementAt(j);
									if (h_item[0] == 1)
									{
										harvestItem = h_item[3];
									}
									else if (h_item[0] == 0)
									{
										speedItem = h_item[3];
									}
								}

								if (harvestItem != -1)
								{
									// Each found item is drawn as an item icon with a frame of
									// sheet 123 16 px to its right.
									apdat_.DrawItemIcon(g, ret[WNDRET_BOX_LEFT] + 124, y, harvestItem);
									apdat_.resCom_.seb[123].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 140, y + 1, apdat_.resCom_.img, 0, -1);
								}
								if (speedItem != -1)
								{
									apdat_.DrawItemIcon(g, ret[WNDRET_BOX_LEFT] + 164, y, speedItem);
									apdat_.resCom_.seb[123].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 180, y + 1, apdat_.resCom_.img, 0, -1);
								}
							}


							// タッチ領域
							surface.GameView.AddTouch(
								g, 11,
								ret[WNDRET_BOX_LEFT], y,
								ret[WNDRET_BOX_WIDTH] + 1,
								16,
								128 * 1024 | i,
								TouchOption.Create(16)
							);

							// Rows are 16 px apart, matching the 16 px touch height and highlight
							// height above.
							y += 16;	
						}


						// ポインタ
						y = ret[WNDRET_BOX_TOP] + 9 + 16 * (select_ - scrollValue_);
						// The pointer follows select_'s position within the visible rows, e.g.
						// select_ = 8 and scrollValue_ = 6 put it on the third row, at box top + 9
						// + 32.
						apdat_.resCom_.seb[0].Draw(g, ret[WNDRET_BOX_RIGHT], y + 10, apdat_.resCom_.img, -1);


						// ツールのみ
						left = ret[WNDRET_LEFT] + 9;
						// The footer text below the list is the explanation of item_, centred at x
						// 120.
						y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
						TextLayout.Draw(LF("10,,+1"), g, tool.explain_, 120, y, AppData.COLOR_BLACK, 2);


						// 使用ボタン領域 
						AppData.FillRect3
						(
							g,
							ret[WNDRET_LEFT] + 26,
							ret[WNDRET_BOTTOM] + 2,
							153,
							18,
							Graphics.GetColorOfRGB(235, 113, 178),
							Graphics.GetColorOfRGB(255, 178, 134),
							Graphics.GetColorOfRGB(255, 226, 206)
						);
						// The label is centred at x 120 on the 153 by 18 three-colour bar drawn
						// just below the window.
						g.DrawString(LF("11,,-1"), LT("タッチで使用"), 120, ret[WNDRET_BOTTOM] + 6, 2, AppData.COLOR_BLACK);
			}
			else
			{
						// 作物一覧
						if (type_ == TYPE_CROP_LIST || type_ == TYPE_IMPROVEMENT_CROP_LIST)
						{
							// 一覧
							string title = LT("作物一覧");
							// The improvement-list variant only changes the title and the footer
							// text; the rows are the same.
							if (type_ == TYPE_IMPROVEMENT_CROP_LIST)
							{
								title = LT("品種改良する作物");
							}

							// Same paging as the staff list: the window always shows three pages,
							// e.g. "1/3" on page 0.
							title += string.Empty + " " + (page_ + 1) + string.Empty + "/" + 3;


							int wndflag = WNDFLAG_BOX;
							wndflag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
							int[] ret = DrawWindow(g, 224, 174, title, 9, 21, 21, wndflag);
							i = 0;
							int per_page = 6;
							int size = ary1_.Size();
							// Scroll-bar height is the box height minus 3; i was just set to zero,
							// so it adds nothing.
							int h = ret[WNDRET_BOX_HEIGHT] - 3;
							surface.GameView.AddTouch(
								g, 12,
								ret[WNDRET_RIGHT] - 7, ret[WNDRET_BOX_TOP] + 1,
								3, h + i,
								256 * 1024, TouchOption.Create(new int[] { size, per_page, 128 * 1024 })
							);

							y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

							// 行サイズ
							int w = 199;

							// 行の高さ
							int row_h = 18;

							// Column x positions used by the rows and headers; left_param, left4
							// and left5 also place the four taste columns on page 1.
							left = ret[WNDRET_BOX_LEFT] + 2 + 2;
							int left2 = ret[WNDRET_BOX_LEFT] + 4;
							int left3 = ret[WNDRET_BOX_LEFT] + 24;
							int left_d = ret[WNDRET_BOX_LEFT] + 24 + 2;
							int left_param = ret[WNDRET_BOX_LEFT] + 70;
							int left4 = ret[WNDRET_BOX_LEFT] + 114;
							int left5 = ret[WNDRET_BOX_LEFT] + 158;
					
							g.SetColor(AppData.COLOR_BLACK);
							// Headers differ per page: page 2 shows the season label, page 0 shows
							// quality, quantity and top price, page 1 shows four taste icons.
							if (page_ == 2)
							{
								g.DrawString(LT("季節"), ret[WNDRET_BOX_RIGHT] - 18, y);
							}
							else if (page_ == 0)
							{
								g.DrawString(LF("10,,+1"), LT("品質"), ret[WNDRET_BOX_LEFT] + 18, y, 2);
								g.DrawString(LF("10,,+1"), LT("実る数"), ret[WNDRET_BOX_LEFT] + 92, y, 2);
								g.DrawString(LF("10,,+1"), LT("最高価格"), ret[WNDRET_BOX_RIGHT], y, 4);
							}
							else if (page_ == 1)
							{
								// Each page-1 header pairs a crop parameter icon (8 to 11) with
								// frames 0 to 3 of sheet 86, 18 px to its right.
								apdat_.DrawParamIconCrop(g, left_d, y - 2, 8);
								apdat_.resCom_.seb[86].DrawFrame(g, left_d + 18, y + 1, apdat_.resCom_.img, 0, -1);

								apdat_.DrawParamIconCrop(g, left_param, y - 2, 9);
								apdat_.resCom_.seb[86].DrawFrame(g, left_param + 18, y + 1, apdat_.resCom_.img, 1, -1);

								apdat_.DrawParamIconCrop(g, left4, y - 2, 10);
								apdat_.resCom_.seb[86].DrawFrame(g, left4 + 18, y + 1, apdat_.resCom_.img, 2, -1);

								apdat_.DrawParamIconCrop(g, left5, y - 2, 11);
								apdat_.resCom_.seb[86].DrawFrame(g, left5 + 18, y + 1, apdat_.resCom_.img, 3, -1);

								// Bands 41 px wide behind the four taste columns, alternating two
								// shades of green.
								AppData.FillRect(g, left_d, ret[WNDRET_BOX_TOP] + 2, 41, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(190, 251, 209));
								AppData.FillRect(g, left_param, ret[WNDRET_BOX_TOP] + 2, 41, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(222, 255, 222));
								AppData.FillRect(g, left4, ret[WNDRET_BOX_TOP] + 2, 41, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(190, 251, 209));
								AppData.FillRect(g, left5, ret[WNDRET_BOX_TOP] + 2, 41, ret[WNDRET_BOX_HEIGHT] - 5, Graphics.GetColorOfRGB(222, 255, 222));
							}
					

							// 一覧
							y = ret[WNDRET_BOX_TOP] + 6;
							int j;
							// j counts visible rows and i is the absolute index into ary1_, e.g.
							// scrollValue_ = 4 makes row 0 show element 4.
							for (j = 0; j < 6; ++j)
							{
								i = j + scrollValue_;
								if (i >= ary1_.Size())
								{
									break;
								}
								// All elements are cast to CropData in this branch; another type
								// throws InvalidCastException.
								CropData crop = (CropData)ary1_.ElementAt(i);

								// 選択時は描画... 
								if (select_ == i)
								{
									// 別に存在させてもいいものではある
									AppData.FillRect(g, left2, y - 3, w, row_h, AppData.COLOR_SELECT);
								}


								// The crop icon is drawn on every page; the name is drawn only on
								// page 2.
								apdat_.DrawCropIcon2(g, left, y - 3, crop);
								string str = crop.GetName();

								g.SetColor(AppData.COLOR_BLACK);
								if (page_ == 2)
								{
									g.DrawString(str, left3, y);
								}

								if (page_ == 2)
								{
									apdat_.DrawSeasons(g, ret[WNDRET_BOX_RIGHT] - 124, y, crop.GetSeasonFlag());
								}
								else if (page_ == 0)
								{
									// The sum of the four tastes is passed with the crop to
									// GetCropRank, which picks the frame of sheet 32 shown as the
									// quality mark.
									int taste = crop.GetTaste0() + crop.GetTaste1() + crop.GetTaste2() + crop.GetTaste3();
									apdat_.resCom_.seb[32].DrawFrame(g, 
										ret[WNDRET_BOX_LEFT] + 41, y, apdat_.resCom_.img, 
										apdat_.GetCropRank(crop, taste), -1
									);
									// Quantity goes at box left + 92, and the price with its
									// currency suffix is drawn 10 px inside the box's right edge.
									apdat_.DrawNumImage(g, 7, crop.GetQuantity(), ret[WNDRET_BOX_LEFT] + 92, y, 0, 2);
									apdat_.DrawNumConnmaImage(g, 21, string.Empty, crop.GetPrice(), AppData.NUM_YEN, ret[WNDRET_BOX_RIGHT] - 10, y + 1, 0, 4);
								}
								else if (page_ == 1)
								{
									// Each taste value is drawn 37 px right of the start of its
									// band.
									int leftx0 = left_d + 37;
									int leftx1 = left_param + 37;
									int leftx2 = left4 + 37;
									int leftx3 = left5 + 37;

									int taste0 = crop.GetTaste0();
									int taste1 = crop.GetTaste1();
									int taste2 = crop.GetTaste2();
									int taste3 = crop.GetTaste3();
							
									apdat_.DrawNumImage(g, 20, string.Empty, taste0, string.Empty, leftx0, y + 1, 0, 4);
									apdat_.DrawNumImage(g, 20, string.Empty, taste1, string.Empty, leftx1, y + 1, 0, 4);
									apdat_.DrawNumImage(g, 20, string.Empty, taste2, string.Empty, leftx2, y + 1, 0, 4);
									apdat_.DrawNumImage(g, 20, string.Empty, taste3, string.Empty, leftx3, y + 1, 0, 4);
								}

								// ポインタ
								if (select_ == i)
								{
									// The pointer sits 4 px past the right end of the highlighted
									// row.
									apdat_.resCom_.seb[0].Draw(g, left2 + w + 4, y + 8, apdat_.resCom_.img, -1);
								}

								// Row touch with a 24 px left margin; its value is 128 * 1024 OR'd
								// with the absolute index, e.g. row 3 gives 131075.
								surface.GameView.AddTouch(
									g, 11,
									ret[WNDRET_BOX_LEFT], y - 3,
									ret[WNDRET_BOX_WIDTH] + 1,
									row_h,
									128 * 1024 | i,
									TouchOption.Create().Margin(24, 0, 0, 0)
								);

								// Rows here are 18 px apart, matching row_h used for the highlight
								// and the touch height.
								y += row_h;
							}

							y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
							g.SetColor(AppData.COLOR_BLUE);

							string footerMessage;
							// The footer text says whether a touch opens details (plain list) or
							// picks a crop (improvement list).
							if (type_ == TYPE_CROP_LIST)
							{
								footerMessage = LT("タッチで詳細を見ます");
							}
							else
							{
								footerMessage = LT("タッチで作物を選択します");
							}
							g.DrawString(footerMessage, 120, y, 2);
						}
						else if (type_ == TYPE_BLOCK_INFO)
						{
							// 作物情報
							game.Block block = mapchip_.block_;
							// The panel reads both the block's own values (GetTaste, GetQuantity
							// and so on) and its crop_'s base values, to show how far the block
							// differs.
							CropData crop = block.crop_;


							// 帯
							string buildingName = mapchip_.GetBuilding().GetName();
							int wndflag = WNDFLAG_BOX;
							int[] ret = DrawWindow(g, 224, 174, buildingName, 9, 21, 21, wndflag);
							// Unlike the list branches, the scroll-bar option here carries the two
							// values 4 and 1; the content below switches on scrollValue_ 0 to 3.
							int pre_h = 4, h = 1;
							i = 0;
							surface.GameView.AddTouch(
								g, 12,
								ret[WNDRET_BOX_RIGHT] + 2, ret[WNDRET_BOX_TOP] + 1,
								3, ret[WNDRET_BOX_HEIGHT] - 2 + i,
								256 * 1024, TouchOption.Create(new int[] { pre_h, h })
							);



							// 左端
							left = ret[WNDRET_BOX_LEFT];
				
							y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);
					
							// Header positions: crop icon at the box's left edge, name at +20,
							// quality at +130, seasons 24 px inside the right edge.
							int left1 = ret[WNDRET_BOX_LEFT];
							int left2 = ret[WNDRET_BOX_LEFT] + 16 + 4;
							int left3 = ret[WNDRET_BOX_LEFT] + 130;
							int left4 = ret[WNDRET_BOX_RIGHT] - 24;
					
							// 作物
							apdat_.DrawCropIcon2(g, left1, y - 3, crop);

							g.SetColor(AppData.COLOR_BLACK);
							string str;
							// Flag bits are tested from 16 upward and the first set bit wins, so a
							// block with both 16 and 32 set shows the 2x2 field label; with none
							// of them set the crop's name is shown.
							if (bririlin.unity.util.BitUtil.Check(block.flag_, 16))
							{
								// 畑2x2
								str = LT("畑2x2");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 32))
							{
								str = LT("畑3x3");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 64))
							{
								str = LT("畑4x4");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 128))
							{
								str = LT("畑5x5");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 256))
							{
								str = LT("畑6x6");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 512))
							{
								str = LT("畑7x7");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 1024))
							{
								str = LT("畑8x8");
							}
							else if (bririlin.unity.util.BitUtil.Check(block.flag_, 2048))
							{
								str = LT("畑9x9");
							}
							else
							{
								str = block.crop_.GetName();	
							}
							g.DrawString(LF("10,,+1"), str, left2, y);
							g.DrawString(LF("10,,+1"), LT("品質"), left3 - 2 + (Jp() ? 0 : 5), y, 4);

							// As in the crop list, the sum of the four tastes chooses the quality
							// frame, but here the block's own tastes are used.
							int taste = block.GetTaste0() + block.GetTaste1() + block.GetTaste2() + block.GetTaste3();
					
							apdat_.resCom_.seb[32].DrawFrame(g, 
								left3 + (Jp() ? 0 : 5), y, apdat_.resCom_.img, 
								apdat_.GetCropRank(crop, taste), -1
							);

							// Seasons come from the block rather than its crop.
							apdat_.DrawSeasons(g, left4, y, block.GetSeasonFlag());


							g.SetColor(AppData.COLOR_BLACK);


							// The chip preview appears on scroll pages 0 and 1 only.
							if (scrollValue_ == 0 || scrollValue_ == 1)
							{
								// チップ
								y = ret[WNDRET_BOX_TOP] + 4;

								left = ret[WNDRET_BOX_LEFT] + 6;

								// チップ描画領域
								g.SetColor(Graphics.GetColorOfRGB(216, 231, 138));
								// A 64 by 58 fill forms a 1 px border around the 62 by 56 gradient
								// preview area.
								g.FillRect(ret[WNDRET_BOX_LEFT] + 3, ret[WNDRET_BOX_TOP] + 4, 64, 58);
								AppData.DrawGradation(g, ret[WNDRET_BOX_LEFT] + 4, ret[WNDRET_BOX_TOP] + 5, 62, 56,
									252, 255, 220,
									247, 255, 170
								);
								// Drawing is clipped to the preview until PopClip below; every
								// path between these two calls must stay inside the clip.
								g.ClipRect(ret[WNDRET_BOX_LEFT] + 4, ret[WNDRET_BOX_TOP] + 5, 62, 56, true);
								// x0 is box left + 8, and x1, despite its name, is a vertical
								// coordinate: box top + 16.
								int x0 = ret[WNDRET_BOX_LEFT] + 4 + 34 - 30;
								int x1 = ret[WNDRET_BOX_TOP] + 5 + 26 - 15;
								int blockFrame = mapchip_.blockFrame_;
								ChipModel chipmd = mapchip_.GetModel();
								// Out of season with state_ 2, frame 0 of chip model 162 is drawn
								// in place of the block's own model and crop overlays.
								if (!block.OnSeason(apdat_.GetSeason()) && block.state_ == 2)
								{
									chipmd = apdat_.chipModels_[162];
									blockFrame = 0;
									apdat_.DrawChipModel(g, chipmd, x0, x1, false, blockFrame);
								}
								else
								{
									// The model's frame is read and then replaced by the chip's
									// blockFrame_, so blockFrame_ decides the frame.
									int frame = chipmd.frame_;
									frame = blockFrame;
									int x = x0;
									int y_ = x1;
									ResourceManager re = apdat_.GetChipResource(chipmd);
									int seb = chipmd.seb_;
									// When the health state is 1, the sheet index is remapped
									// through DRY_BLOCK_SEB; indices outside that table keep their
									// original sheet.
									if (block.GetHealthState() == 1 && seb < AppData.DRY_BLOCK_SEB.Length)
									{
										seb = AppData.DRY_BLOCK_SEB[seb];
									}
									re.DrawSeb(g, x, y_, seb, frame);
									// The crop, tree and other overlays are drawn only when
									// blockFrame is 3 and the matching frame field is not -1.
									if (crop.cropFrame_ != -1 && blockFrame == 3)
									{
										apdat_.resChip_.seb[17].DrawFrame(g, x, y_, apdat_.resChip_.img, crop.cropFrame_, -1);
									}

									if (crop.treeFrame_ != -1 && blockFrame == 3)
									{
										apdat_.resChip_.seb[9].DrawFrame(g, x, y_, apdat_.resChip_.img, crop.treeFrame_, -1);
									}

									if (crop.tokonatsuFrame_ != -1 && blockFrame == 3)
									{
										// とこなつ
										apdat_.resChip_.seb[19].DrawFrame(g, x, y_, apdat_.resChip_.img, crop.tokonatsuFrame_, -1);
									}
							
							
									// Crops with an animal type draw their animal on the chip;
									// animal types 0 to 2 sit 5 px lower than the base offset,
									// others 10 px, and the crop icon moves 16 px right.
									if (crop.animalType_ != -1) 
									{
										// 畜産は動物足す
										Character cha = crop.animal_;
							
										int animal_h = 10;
										if (cha.animalType_ == 0 || cha.animalType_ == 1 || cha.animalType_ == 2)
										{
											animal_h = 5;
										}
								
										cha.Draw(g, x + 30, y_ + 15 + animal_h, 16, 0);
						
										apdat_.DrawCropIconOnChip(g, x + 16, y_ + 10, crop);
									}
									else
									{
										// 作物アイコン
										apdat_.DrawCropIconOnChip(g, x, y_ + 10, crop);														
									}
								}
								// Ends the clip started for the preview.
								g.PopClip();
				
								// 休閑地フキダシ
				
								if (!block.OnSeason(apdat_.GetSeason()))
								{
									apdat_.DrawFukidashiSeb(g,
										99,
										ret[WNDRET_BOX_LEFT] + 4 + 34,
										x1 + 2 + (draw_ / 10) % 2
									);
								}
							}


							// スクロール0ならチップ
							if (scrollValue_ == 0)
							{
								// 水、状態
								apdat_.DrawBox2(g, ret[WNDRET_BOX_LEFT] + 74, ret[WNDRET_BOX_TOP] + 4, ret[WNDRET_BOX_LEFT] + 74 + 134, ret[WNDRET_BOX_TOP] + 4 + 62);

								// Page 0 fills the panel right of the chip with ground power,
								// water and a comparison table.
								y = ret[WNDRET_BOX_TOP] + 9;


								apdat_.DrawParamIconCrop(g, ret[WNDRET_BOX_LEFT] + 84, y, 6);
								apdat_.resCom_.seb[93].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 84 + 21, y, apdat_.resCom_.img, 0, -1);		

								// Ground power appears as a gauge scaled against
								// POINT_DIV_QUANTITY with its number 11 px below.
								apdat_.DrawGauge00(g, ret[WNDRET_BOX_LEFT] + 166, y, block.GetGroundPower(), POINT_DIV_QUANTITY, 0);
								apdat_.DrawNumImage(g, 21, string.Empty, block.GetGroundPower(), string.Empty, ret[WNDRET_BOX_LEFT] + 166, y + 11, 0, 2);

								y += 26;
						
								apdat_.DrawParamIconCrop(g, ret[WNDRET_BOX_LEFT] + 84, y, 7);
								apdat_.resCom_.seb[93].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 84 + (Jp() ? 24 : 21), y, apdat_.resCom_.img, 1, -1);
						
								// Water above POINT_DIV_QUANTITY is capped there, so both the
								// percent number and the gauge never go past that cap.
								int water = block.GetWater();
								if (water > POINT_DIV_QUANTITY)
								{
									water = POINT_DIV_QUANTITY;
								}
								// Japanese layout moves the water number and gauge 9 px left (157
								// against 166).
								apdat_.DrawNumImage(g, 21, string.Empty, water, AppData.NUM_PERCENT, ret[WNDRET_BOX_LEFT] + (Jp() ? 157 : 166), y + 13, 0, 2);

							
								int state = block.GetHealthState();
								apdat_.DrawGaugeUruoi(g, ret[WNDRET_BOX_LEFT] + (Jp() ? 157 : 166), y, water, POINT_DIV_QUANTITY, block);
						
								// Health states 1 and 2 blink frames 2 and 3 of sheet 101, shown
								// on even ten-draw spans of draw_.
								if (state == 1)
								{
									if ((draw_ / 10)  % 2 == 0)
									{
										// バッドステート
										apdat_.resCom_.seb[101].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 163, ret[WNDRET_BOX_TOP] + 4 + 57, apdat_.resCom_.img, 2, -1);
									}
								}
								if (state == 2)
								{
									if ((draw_ / 10) % 2 == 0)
									{							
										// バッドステート
										apdat_.resCom_.seb[101].DrawFrame(g, ret[WNDRET_BOX_LEFT] + 163, ret[WNDRET_BOX_TOP] + 4 + 57, apdat_.resCom_.img, 3, -1);
									}
								}
							
							
								// Table layout: label column at +5, two value columns at +64 and
								// +141; a header row at top + 63 covers only the value columns,
								// and two data rows start at top + 80 and + 93.
								left1 = ret[WNDRET_BOX_LEFT] + 5;
								left2 = ret[WNDRET_BOX_LEFT] + 64;
								left3 = ret[WNDRET_BOX_LEFT] + 141;
								int top1 = ret[WNDRET_BOX_TOP] + 63;
								int top2 = ret[WNDRET_BOX_TOP] + 80;
								int top3 = ret[WNDRET_BOX_TOP] + 93;
								int w0 = 62;
								int w1 = 61;
								int w2 = 61;
								int wh1 = 11;
								int wh2 = 18;
								int wh3 = 18;

								g.SetColor(Graphics.GetColorOfRGB(109, 186, 225));
								// タイトル
								g.FillRect(left2, top1, w1, wh1);
								g.FillRect(left3, top1, w2, wh1);

								g.SetColor(Graphics.GetColorOfRGB(195, 234, 245));
								g.FillRect(left1, top2, w0, wh2);
								g.FillRect(left2, top2, w1, wh2);
								g.FillRect(left3, top2, w2, wh2);

								g.FillRect(left1, top3, w0, wh3);
								g.FillRect(left2, top3, w1, wh3);
								g.FillRect(left3, top3, w2, wh3);	
								
								// Column headers are frames 4 and 5 of sheet 93, placed
								// differently for Japanese text.
								apdat_.resCom_.seb[93].DrawFrame(g, left2 + (Jp() ? 26 : 34), top1 - 3, apdat_.resCom_.img, 4, -1);
								apdat_.resCom_.seb[93].DrawFrame(g, left3 + (Jp() ? 15 : 20), top1 - 3, apdat_.resCom_.img, 5, -1);
								
								int currentValue = 0;
								int referenceValue = 0;
								int delta = 0;

								// 収穫量
								currentValue = block.GetQuantity();
								// The second column shows the crop's base quantity and the third
								// the block's difference from it, e.g. block 12 and base 10 show
								// 10 and +2.
								referenceValue = block.crop_.GetQuantity();
								delta = currentValue - referenceValue;
								apdat_.DrawParamIconCrop(g, left1 + 2, top2 + 1, 5);
								apdat_.resCom_.seb[93].DrawFrame(g, left1 + (Jp() ? 22 : 25), top2 + 2, apdat_.resCom_.img, 2, -1);
								apdat_.DrawNumImage(g, 21, string.Empty, referenceValue, AppData.NUM_KO, left2 + w1 - 2, top2 + 5, 0, 4);
						
								// Sheet 20 is used for positive differences and 22 for negative
								// ones; a difference of zero draws nothing.
								int delta_seb = 20;
								if (delta < 0)
								{
									delta_seb = 22;
								}	
								if (delta != 0)
								{
									apdat_.DrawNumImagePlusMinus(g, delta_seb, delta, AppData.NUM_KO, left3 + w2 - 2, top2 + 5, 0, 4);
								}


								// 価値
								currentValue = block.GetPrice(true, block.state_ == 2 ? false : true);
								referenceValue = block.GetPriceBonus();
								delta = currentValue - referenceValue;
								apdat_.DrawParamIconCrop(g, left1 + 2, top3 + 1, 0);
								apdat_.resCom_.seb[93].DrawFrame(g, left1 + 25, top3 + 2, apdat_.resCom_.img, 3, -1);
								apdat_.DrawNumImage(g, 21, string.Empty, currentValue, AppData.NUM_YEN, left2 + w1 - 2, top3 + 5, 0, 4);

								delta_seb = 20;
								// The third column shows GetPriceBonus() itself, with its sign
								// choosing the sheet; a bonus of zero draws nothing.
								if (referenceValue < 0)
								{
									delta_seb = 22;
								}	
								if (referenceValue != 0)
								{
									apdat_.DrawNumImagePlusMinus(g, delta_seb, referenceValue, AppData.NUM_YEN, left3 + w2 - 2, top3 + 5, 0, 4);
								}
							
							
								// With no animal on the block, a mark from sheet 92 is drawn at
								// the centre of the quantity label cell.
								if (block.animal_ == null)
								{
									apdat_.resCom_.seb[92].DrawFrame(g, left1 + w0 / 2, top2, apdat_.resCom_.img, 0, -1);
								}
							}
							else if (scrollValue_ == 1)
							{
								// 成分
								g.SetColor(AppData.COLOR_RED);
								y = ret[WNDRET_BOX_TOP] + 6;
								int left_name = ret[WNDRET_BOX_LEFT] + 15;
								int left_race = ret[WNDRET_BOX_LEFT] + 150;

								// Page 1 lists the four tastes 17 px apart from box top + 2, then
								// top price and yearly quantity lower down.
								y = ret[WNDRET_BOX_TOP] + 2;
								left = ret[WNDRET_BOX_LEFT] + 80;
						
						
								for (int j = 0; j < 4; ++j)
								{
									int k = j;
									apdat_.DrawParamIconCrop(g, left, y, 8 + k);
									g.SetColor(AppData.COLOR_BLACK);
									apdat_.resCom_.seb[86].DrawFrame(g, left + 16 + 2, y + 2, apdat_.resCom_.img, k, -1);							
							
									// 基準数値を出すべきかも... 
									int now = block.GetTaste(j);
									int def = block.crop_.GetTaste(j);
									int delta = now - def;
							
									int x;
									x = left + 80;

									apdat_.DrawNumImage(g, 21, string.Empty, def, string.Empty, x, y + 3, 0, 2);	
									int seb = 20;
									if (delta < 0)
									{
										seb = 22;
									}	

									if (delta != 0)
									{
										apdat_.DrawNumImagePlusMinus(g, seb, delta, string.Empty, left + 96, y + 3, 0, 1);
									}

									y += 17;
								}

						
								// 最高価格
								y = ret[WNDRET_BOX_TOP] + 80;
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LT("最高価格"), left_name, y);
								g.SetColor(AppData.COLOR_BLUE);
								// The top price shown is the block's own record.
								g.DrawString(YEN(block.recordPrice_), left_race, y, 2);

						
								// 収穫量
								y += 20;
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LT("年間収穫量"), left_name, y);
								g.SetColor(AppData.COLOR_BLUE);
								g.DrawString(StringUtil.Replace(LT("<0>個"), JString.ValueOf(block.yearQuantity_)), left_race, y, 2);
							}
							else if (scrollValue_ == 2)
							{

								// 成績
								int def_seb = Graphics.GetColorOfRGB(212, 212, 212);
								int lightFrameColor = Graphics.GetColorOfRGB(233, 233, 233);
								int blueFrameColor = Graphics.GetColorOfRGB(119, 152, 255);
								int separatorColor = Graphics.GetColorOfRGB(142, 204, 206);
								int background1t = Graphics.GetColorOfRGB(208, 234, 235);
								int background_blue = Graphics.GetColorOfRGB(255, 179, 197);
								int background_bluet = Graphics.GetColorOfRGB(255, 212, 222);
								int col_select = Graphics.GetColorOfRGB(255, 250, 198);
								int background_yellow = Graphics.GetColorOfRGB(234, 232, 230);
								int background_yellow1 = Graphics.GetColorOfRGB(247, 249, 251);
								int[] choices = new int[] { background_yellow, background_yellow1 };

								// グラフ					
								y = ret[WNDRET_BOX_TOP] + 3;
								left = ret[WNDRET_BOX_LEFT] + 12;
								int w = 182;
								int box_h = 57;
								int graph_left = left + 21;
								int top1 = y + 16;
								int graph_w = 13;
								int graph_h = 9;

								g.SetColor(def_seb);
								g.FillRect(left, y, w, box_h);
								g.SetColor(lightFrameColor);
								g.FillRect(left + 1, y + 1, w - 2, box_h - 2);
								g.SetColor(blueFrameColor);
								g.FillRect(left + 2, y + 2, w - 4, box_h - 4);
								g.SetColor(col_select);
								g.FillRect(left + 3, y + 3, w - 6, box_h - 6);
								g.SetColor(separatorColor);
								// A 1 px separator under the graph area, at top1 - 1, which is
								// also the baseline the bars grow up from.
								g.FillRect(left + 2, top1 - 1, w - 4, 1);
							
								// 最高質
								long t = 10000L;
								for (int j = 0; j < crop.monthlySales_.Length; ++j)
								{
									long c = crop.monthlySales_[j];
									if (c < 0)
									{
										c *= -1;
									}
									if (t < c)
									{
										t = c;
									}
								}

								int day = graph_left;
								int hour = top1;
								// Adding and subtracting 12 cancels, so month starts at save slot
								// 1 modulo 12; it is incremented before each column, so the first
								// column is the following month and the twelfth is the current
								// one, e.g. slot 4 gives 5 to 11 then 0 to 4.
								int month = (apdat_.save_.ints[1] - 12 + 12) % 12;
								int j2;
								for (j2 = 0; j2 < 12; ++j2)
								{
									g.SetColor(background1t);
									g.FillRect(day, hour, 13, 9);
									// Column shading alternates through choices, starting with the
									// second colour.
									g.SetColor(choices[(j2 + 1) % 2]);
									g.FillRect(day + 1, hour, graph_w - 2, graph_h);

									month = (month + 1) % 12;
									apdat_.resNum_.seb[11].DrawFrame(g, day, hour + 1, apdat_.resNum_.img, month, -1);

									long c = crop.monthlySales_[month];
									// Bar height is scaled to at most 48 px through per-mille
									// steps, e.g. c = 5000 and t = 10000 give 500 * 48 / 1000 =
									// 24.
									int m = (int)((((c*1000) / (t) ) * 48 ) / 1000);
									// A positive sale that rounds to zero still gets a 1 px bar.
									if (m == 0 && c > 0)
									{
										m = 1;
									}
									int barX = graph_left + j2 * graph_w;
							
							
							
									// The bar sprite is drawn with the same per-mille ratio of c
									// to t, against POINT_DIV_MONEY.
									apdat_.DrawSeb2(g, barX + 2, top1 - 1 - m, apdat_.resCom_.seb[117], apdat_.resCom_.img, 0, POINT_DIV_MONEY, (int)((c * 1000) / t ));
									// The column for the month held in save slot 1 gets two
									// outlined rectangles around it.
									if (month == apdat_.save_.ints[1])
									{
										c = crop.monthlySales_[j2];
										if (c < 0)
										{
											c *= -1;
										}


										g.SetColor(background_blue);
										g.DrawRect(day - 1, top1 - 24 - 24, 13, 61);
										g.SetColor(background_bluet);
										g.DrawRect(day, top1 - 13 - 24, 11, 59);
									}

									day += graph_w;
								}
								// An extra cell one column to the left of the graph shows frame 12
								// of number sheet 11.
								day = graph_left - graph_w;
								g.SetColor(background1t);
								g.FillRect(day, hour, 13, 9);
								g.SetColor(choices[0]);
								g.FillRect(day + 1, hour, graph_w - 2, graph_h);

								apdat_.resNum_.seb[11].DrawFrame(g, day, hour + 1, apdat_.resNum_.img, 12, -1);

								y = ret[WNDRET_BOX_TOP] + 84;
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LF("10,,+1"), LT("今月出荷金額"), ret[WNDRET_BOX_LEFT] + 20, y);
								apdat_.DrawNumConnmaImage(g, 21, string.Empty, crop.monthSalesMoney_, AppData.NUM_YEN, ret[WNDRET_BOX_LEFT] + 148, y, 0, 2);
								y += 14;
								g.DrawString(LF("10,,+1"), LT("年間出荷金額"), ret[WNDRET_BOX_LEFT] + 20, y);
								apdat_.DrawNumConnmaImage(g, 21, string.Empty, crop.yearSalesMoney_, AppData.NUM_YEN, ret[WNDRET_BOX_LEFT] + 148, y, 0, 2);
								y += 14;
								g.DrawString(LF("10 ,,+1"), LT("野菜ﾗﾝｷﾝｸﾞ"), ret[WNDRET_BOX_LEFT] + 20, y);
								RankingCropData crop_ranking = null;
								// First ranking entry whose crop_ matches this crop's id, skipping
								// null slots.
								for (int j = 0; j < apdat_.rankingCropData_.Length; ++j)
								{
									if (apdat_.rankingCropData_[j] == null)
									{
										continue;
									}
									if (apdat_.rankingCropData_[j].crop_ == crop.id_)
									{
										// ランキング発見
										crop_ranking = apdat_.rankingCropData_[j];
										break;
									}
								}

								string rank_str = LT("―");
								// The best rank is shown in blue only when below
								// POINT_DIV_QUANTITY; otherwise the dash is drawn in the black set
								// above.
								if (crop_ranking != null && crop_ranking.best_ < POINT_DIV_QUANTITY)
								{
									g.SetColor(AppData.COLOR_BLUE);
									rank_str = StringUtil.Replace(LT("最高 <0>位"), JString.ValueOf(crop_ranking.best_));
								}
								g.DrawString(rank_str, ret[WNDRET_BOX_LEFT] + 148, y, 2);
								y += 14;
							}
							else if (scrollValue_ == 3)
							{
								// 成分表
								y = ret[WNDRET_BOX_TOP] + 6;
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LF("11,,"), LT("成分表"), 120, y, 2);
								// Page 3 reads element values from the block's building.
								Building building = block.GetBuilding();
								int w = 98;
								int cell_h = 16;
								left = ret[WNDRET_BOX_LEFT] + 4;
						
								// 列0
								int j2;
								// Background pass: two columns of four cells 98 wide and 16 tall
								// with 1 px gaps, alternating shades by row, each with a darker
								// square at its left for the icon.
								for (j2 = 0; j2 < 2; ++j2)
								{
									y = ret[WNDRET_BOX_TOP] + 21;
									int j;
									for (j = 0; j < 4; ++j)
									{
										if (j % 2 == 0)
										{
											g.SetColor(Graphics.GetColorOfRGB(208, 243, 255));
										}
										else
										{
											g.SetColor(Graphics.GetColorOfRGB(208, 220, 255));
										}
										g.FillRect(left, y, w, cell_h);

										if (j % 2 == 0)
										{
											g.SetColor(Graphics.GetColorOfRGB(141, 212, 232));
										}
										else
										{
											g.SetColor(Graphics.GetColorOfRGB(141, 168, 232));
										}
										g.FillRect(left, y, cell_h, cell_h);

										y += cell_h + 1;
									}
							
									left += w + 2;
								}

								// Text pass over the same grid; the left position is reset because
								// the background pass moved it.
								left = ret[WNDRET_BOX_LEFT] + 4;

								for (int j = 0; j < 2; ++j)
								{
									y = ret[WNDRET_BOX_TOP] + 21;
									for (i = 0; i < 4; ++i)
									{
										// Cells are numbered by column then row, so column 0 holds
										// elements 0 to 3 and column 1 holds 4 to 7.
										int index = (j * 4) + i;
										int x = left;
										int x1_ = x + cell_h + 2;
										int x2_ = left + w - 2;
										apdat_.resCom_.seb[162].DrawFrame(g, x, y, apdat_.resCom_.img, index, -1);
										g.SetColor(AppData.COLOR_BLACK);
										g.DrawString(LF("10,,+1"), Factory.ELEMENT_NAME[index], x1_, y + 2);
										// Values are right-edge placed 2 px inside the cell and
										// formatted by Factory.ValueToString.
										g.DrawString(LF("10,,+1"), Factory.ValueToString(building.GetElement(index)), x2_, y + 2, 4);
								
										y += cell_h + 1;
									}
									left += w + 2;
								}
						
								y += 6;
								g.SetColor(AppData.COLOR_BLUE);
								g.DrawString(LF("10,,+1"), LT("研究所に運ぶと成分が抽出されます"), 120, y, 2);
							}

							// Footer command shown below every scroll page of the block panel.
							y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
							g.SetColor(AppData.COLOR_BLACK);


							string commandLabel = LT("品種改良");
							// value1_ equal to 1 switches the label from breeding to entering a
							// contest.
							if (value1_ == 1)
							{
								commandLabel = LT("コンテストに参加");
							}

							// The command is highlighted when select_ is 0; its returned rectangle
							// becomes touch id 2 with value 0, widened by a 40 px margin on every
							// side.
							int[] commandRect = DrawCommand(g, commandLabel, 120, y, 2, select_ == 0, 10, select_ == 0);
							surface.GameView.AddTouch(g, 2, commandRect[0], commandRect[1], commandRect[2], commandRect[3], 0,
								TouchOption.Create(2).Margin(40, 40, 40, 40)
							);
				}
				else if (type_ == TYPE_RESIDENT_LIST || type_ == TYPE_EQUIP_RESIDENT_LIST)
				{
						// スタッフ一覧
						string title = LT("ｽﾀｯﾌ一覧");
						// The equipment list shows no page count; the staff list shows one of two
						// pages, with a space before the count only outside Japanese.
						if (type_ == TYPE_EQUIP_RESIDENT_LIST)
						{
							// 装備
							title = LT("装備の変更");
						}
						else
						{
							// スタッフ
							title += (Jp() ? string.Empty : " ") + (page_ + 1) + string.Empty + "/" + 2;
						}

						int wndflag = WNDFLAG_BOX;
						wndflag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
						int[] ret = DrawWindow(g, 224, 174, title, 9, 21, 21, wndflag);
						i = 0;
						int per_page = 6;
						int size = ary1_.Size();
						// Scroll-bar height is the box height minus 3, as in the crop list.
						int h = ret[WNDRET_BOX_HEIGHT] - 3;
						surface.GameView.AddTouch(
							g, 12,
							ret[WNDRET_RIGHT] - 7, ret[WNDRET_BOX_TOP] + 1,
							3, h + i,
							256 * 1024, TouchOption.Create(new int[] { size, per_page, 128 * 1024 })
						);

						y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);


						// スタッフ一覧

						// 行サイズ
						int w = 198;

						// 行の高さ
						int row_h = 17;

						// Positions for the bust-up, highlight, name, stat headers, stat numbers,
						// stat bands and the two equipment columns; the work column starts 86 px
						// right of the move column.
						int left_1 = ret[WNDRET_BOX_LEFT] + 16;
						int left_2 = ret[WNDRET_BOX_LEFT] + 4;
						int left_3 = ret[WNDRET_BOX_LEFT] + 24;
						int left_param0 = ret[WNDRET_BOX_LEFT] + 120;
						int left_param1 = ret[WNDRET_BOX_LEFT] + 150;
						int left_param2 = ret[WNDRET_BOX_LEFT] + 180;
				
				
						int left_num0 = ret[WNDRET_BOX_LEFT] + 144;
						int left_num1 = ret[WNDRET_BOX_LEFT] + 172;
						int left_num2 = ret[WNDRET_BOX_LEFT] + 200;


						int left_p0 = ret[WNDRET_BOX_LEFT] + 118;
						int left_p1 = ret[WNDRET_BOX_LEFT] + 146;
						int left_p2 = ret[WNDRET_BOX_LEFT] + 174;

						int left_move = left_3;
						int left_work = left_move + 86; 
						g.SetColor(AppData.COLOR_BLACK);
						// Page 0 shows stat headers and three 24 px bands; page 1 shows the move
						// and work tool headers.
						if (page_ == 0)
						{
							g.DrawString(LF("10,,+1"), LT("体力"), left_param0, y);
							g.DrawString(LF("10,-1,+1"), LT("労働"), left_param1, y);
							g.DrawString(LF("10,-4,+1"), LT("知識"), left_param2, y);
							y = ret[WNDRET_BOX_TOP] + 1;

							// 色
							AppData.FillRect(g, left_p0, y, 24, ret[WNDRET_BOX_HEIGHT] - 3, Graphics.GetColorOfRGB(196, 255, 196));
							AppData.FillRect(g, left_p1, y, 24, ret[WNDRET_BOX_HEIGHT] - 3, Graphics.GetColorOfRGB(255, 255, 196));
							AppData.FillRect(g, left_p2, y, 24, ret[WNDRET_BOX_HEIGHT] - 3, Graphics.GetColorOfRGB(196, 255, 196));
						}
						else if (page_ == 1)
						{
							g.DrawString(LF("10,-5,+2"), LT("移動道具"), left_move, y);
							g.DrawString(LF("10,+5,+2"), LT("作業道具"), left_work, y);
						}

						// 一覧
						y = ret[WNDRET_BOX_TOP] + 6;
						int j;
						// Up to six rows, 17 px tall, starting at scrollValue_, with i as the
						// absolute index into ary1_.
						for (j = 0; j < 6; ++j)
						{
							i = j + scrollValue_;
							if (i >= ary1_.Size())
							{
								break;
							}
							// Elements are cast to Human, and drawing goes through their
							// Character.
							Human staffMember = (Human)ary1_.ElementAt(i);
							Character c = staffMember.GetCharacter();
					

							// 選択時は描画... 
							if (select_ == i)
							{
								// 別に存在させてもいいものではある
								AppData.FillRect(g, left_2, y - 2, w, row_h, AppData.COLOR_SELECT);
							}

							// キャラ
							c.DrawBustup(g, left_1, y + 14);

							// Page 0 shows name and three stats; staff of type_ 5 show frame 13 of
							// sheet 20 in all three stat columns in place of numbers.
							if (page_ == 0)
							{
								// 名前
								g.SetColor(AppData.COLOR_BLACK);
								g.DrawString(LF("11,,"), c.GetName(), left_3, y);

								// パラメータ
								if (staffMember.type_ == 5)
								{
									// 死体は - のみ
									apdat_.resNum_.seb[20].DrawFrame(g, left_num0 - 8, y + 1, apdat_.resNum_.img, 13, -1);
									apdat_.resNum_.seb[20].DrawFrame(g, left_num1 - 8, y + 1, apdat_.resNum_.img, 13, -1);
									apdat_.resNum_.seb[20].DrawFrame(g, left_num2 - 8, y + 1, apdat_.resNum_.img, 13, -1);
								}
								else
								{
									// Stat numbers sit at box left + 144, 172 and 200, the right
									// ends of the stat bands.
									apdat_.DrawNumImage(g, 20, string.Empty, staffMember.GetStaminaLimit(), string.Empty, left_num0, y + 1, 0, 4);
									apdat_.DrawNumImage(g, 20, string.Empty, staffMember.GetPower(), string.Empty, left_num1, y + 1, 0, 4);
									apdat_.DrawNumImage(g, 20, string.Empty, staffMember.GetBrain(), string.Empty, left_num2, y + 1, 0, 4);
								}
							}
							else if (page_ == 1)
							{
								// 名前
								g.SetColor(AppData.COLOR_BLACK);
								string str;
								// Slot 0 of equipment_ is the move tool and slot 1 the work tool;
								// -1 leaves the default text, otherwise the license's name and
								// icon are shown.
								str = LT("なし");
								if (staffMember.type_ == 5)
								{
									// 死体は - のみ
									g.SetColor(AppData.COLOR_GRAY);
									// Type 5 staff show a grey dash in both columns, and the grey
									// stays set until the next row sets black again.
									str = LT("―");
								}
								else
								{

									if (staffMember.equipment_[0] != -1)
									{
										str = apdat_.licenseData_[staffMember.equipment_[0]].name_;
									}

									if (staffMember.equipment_[0] != -1)
									{
										apdat_.resCom_.seb[100].DrawFrame(g, left_move, y - 2, apdat_.resCom_.img, apdat_.licenseData_[staffMember.equipment_[0]].icon_, -1);
									}
								}

								g.DrawString(LF("10,,+1"), str, left_move + 18, y);

								str = LT("なし");
								if (staffMember.type_ == 5)
								{
									// 死体は - のみ
									g.SetColor(AppData.COLOR_GRAY);
									str = LT("―");
								}
								else
								{
									if (staffMember.equipment_[1] != -1)
									{
										str = apdat_.licenseData_[staffMember.equipment_[1]].name_;
									}


									if (staffMember.equipment_[1] != -1)
									{
										// Outside Japanese the work column's icon and text move 4
										// px right.
										apdat_.resCom_.seb[100].DrawFrame(g, left_work + (Jp() ? 0 : 4), y - 2, apdat_.resCom_.img, apdat_.licenseData_[staffMember.equipment_[1]].icon_, -1);
									}
								}

								g.DrawString(LF("10,,+1"), str, left_work + 18 + (Jp() ? 0 : 4), y);
							}


							// ポインタ
							if (select_ == i)
							{
								// Pointer 4 px past the right end of the highlighted row, as in
								// the crop list.
								apdat_.resCom_.seb[0].Draw(g, left_2 + w + 4, y + 8, apdat_.resCom_.img, -1);
							}

							// Same row touch encoding as the other lists: 128 * 1024 OR'd with the
							// absolute index, with a 24 px left margin.
							surface.GameView.AddTouch(
								g, 11,
								ret[WNDRET_BOX_LEFT], y - 2,
								ret[WNDRET_BOX_WIDTH] + 1,
								row_h,
								128 * 1024 | i,
								TouchOption.Create().Margin(24, 0, 0, 0)
							);

							y += row_h;
						}


						left = ret[WNDRET_BOX_LEFT] + 4;
						y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);

						// メッセージ
						string footerMessage = LT("タッチでスタッフを追跡");
						// Footer text is centred at x 120 under the list.
						TextLayout.Draw(g, footerMessage, 120, y, AppData.COLOR_BLACK, 2);
					}
					else
					{
						// Any type not handled above is drawn by _draw4.
						_draw4(g);
			}
			}

		}
	}
}
