/*
 * Draws one of several sub-form screens, picked by type_: the animated result of using an item on
 * a crop (three pages of changing numbers), a land purchase window, two paged and scrollable field
 * lists, a paged lunch list, and a new-crop announcement, while any other type is passed to
 * _draw9. Each screen lays itself out from the int[] that DrawWindow returns, indexed by the
 * MyFormBase.WNDRET_* constants. Animation is driven by counters read from fields (frame_,
 * frame2_, frame3_, loopCounter_, draw_), with value1_ to value3_ as finish frames and qlist
 * arrays as delta and start-frame tables. Touch regions are registered through
 * surface.GameView.AddTouch during drawing, so they follow the current layout and scroll state.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Drawing has side effects here: touch regions are added on every call, and the new-crop
		/// branch increments every eventAnim_ entry, so that animation advances once per call
		/// rather than by a timer.
		/// </summary>
		private void _draw8(bririlin.unity.ui.Graphics g)
		{
			bool simpleView = (apdat_.save_.ints[10] != 0);
			int x;
			int y;
			if (type_ == TYPE_USE_ITEM_CROP)
			{
				// 作物効果発動
				string strName = crop_.GetName();
				int boxFlag = WNDFLAG_BOX;
				// Every later coordinate in this branch is an offset from this rect, so changing
				// the window size moves all content with it.
				int[] rect = DrawWindow(g, 224, 174, LT("アイテムを使う"), 9, 21, 3, boxFlag);
				y = rect[MyFormBase.WNDRET_TOP] + 5;
				// Pages 0 and 1 both show the crop name, and only the last page replaces it with a
				// heading.
				if (page_ == 0)
				{
					bririlin.unity.ui.TextLayout.Draw(g, strName, 120, y, main.AppData.COLOR_BLACK, 2);
				}
				else if (page_ == 1)
				{
					bririlin.unity.ui.TextLayout.Draw(g, strName, 120, y, main.AppData.COLOR_BLACK, 2);
				}
				else
				{
					bririlin.unity.ui.TextLayout.Draw(g, LT("成分の変化"), 120, y, main.AppData.COLOR_BLACK, 2);
				}
				// loopEnd counts how much the item changed: it starts as the quantity delta plus
				// the price delta from qlist1_[0], and later pages add the taste and element
				// deltas. The result decides the effect sprite, the balloon and the seb[91] marker
				// after the page block. For example, quantity +3 and price +0 on page 0 gives 3.
				// On the last page, elements whose animation has started add 1 more each (see
				// further down), so this value must be complete before the shared overlay is
				// drawn.
				int loopEnd = (qlist1_[0][0] + qlist1_[0][1]);
				if (page_ > 0)
				{
					for (int i = 0; i < qlist2_[0].Length; i++)
					{
						loopEnd += qlist2_[0][i];
					}
				}
				if (page_ > 1)
				{
					for (int i = 0; i < qlist3_[0].Length; i++)
					{
						loopEnd += qlist3_[0][i];
					}
				}
				x = 88;
				y = rect[MyFormBase.WNDRET_BOX_TOP] + 2;
				DrawCropBigIconBack(g, x, y);
				// A crop with an animalType_ other than -1 is drawn as its character plus a small
				// crop icon; otherwise the frame chosen by crop_.bigIcon_ is drawn from the crop
				// sheet.
				if (crop_.animalType_ != -1)
				{
					data.Character character = crop_.GetCharacter();
					if (character != null)
					{
						character.Draw(g, x + 20, y + 50, 53, 0);
					}
					apdat_.DrawCropIcon(g, x + 40, y + 35, crop_);
				}
				else
				{
					apdat_.resCrop_.seb[0].DrawFrame(g, x + 2, y + 2, apdat_.resCrop_.img, crop_.bigIcon_, -1);
				}
				// Page 0 animates two rows, quantity then price. qlist1_[0][k] holds the delta and
				// qlist1_[1][k] the frame_ value at which that row starts changing.
				if (page_ == 0)
				{
					x = rect[MyFormBase.WNDRET_BOX_LEFT] + 41;
					y = rect[MyFormBase.WNDRET_BOX_TOP] + 74 + 12;
					int w = 150;
					int h = 17;
					// Centres the 150-wide bar inside the box: with a box 200 wide, sx = BOX_LEFT
					// + (200 - 150) / 2 = BOX_LEFT + 25. The icon, value and plus-badge columns
					// are fixed offsets from sx.
					int sx = rect[MyFormBase.WNDRET_BOX_LEFT] + (rect[MyFormBase.WNDRET_BOX_WIDTH] - w) / 2;
					int ix = sx + 12;
					int rx = sx + 91;
					int rx2 = sx + 103;
					int ex = sx + 44;
					main.AppData.FillRect2(g, sx, y, w, h, bririlin.unity.ui.Graphics.GetColorOfRGB(
						163, 163, 163), bririlin.unity.ui.Graphics.GetColorOfRGB(246, 246, 246));
					main.AppData.FillRect(g, ex, y + 1, 56, h - 2, bririlin.unity.ui.Graphics.GetColorOfRGB(
						217, 217, 217));
					apdat_.resCom_.seb[93].DrawFrame(g, ix, y + 3 - 2, apdat_.resCom_.img, 2, -1);
					int number = crop_.GetQuantity();
					int addValue = qlist1_[0][0];
					// Before the start frame the plain current value is shown; from then on
					// DrawNumAnimation is given the old and new values and the frames elapsed
					// since the start, frame_ - qlist1_[1][0].
					if (frame_ >= qlist1_[1][0])
					{
						apdat_.DrawNumAnimation(g, 6, string.Empty, number, number + addValue
							, string.Empty, rx, y + 3, 0, 4, frame_ - qlist1_[1][0], 10);
					}
					else
					{
						apdat_.DrawNumImage(g, 6, number, rx, y + 3, 0, 4);
					}
					int cursorY = 0;
					// For frames start+4 up to start+9 the plus badge is raised one pixel, a short
					// hop. With a start of 20 that is frames 24 to 29.
					if (frame_ >= qlist1_[1][0] + 4 && frame_ < qlist1_[1][0] + 10)
					{
						cursorY = -1;
					}
					// The plus badge appears only after the start frame and only for a nonzero
					// delta, so a +0 row shows no badge.
					if (frame_ >= qlist1_[1][0] && addValue != 0)
					{
						apdat_.DrawNumImage(g, 20, main.AppData.NUM_PLUS, qlist1_[0][0], string.Empty
							, rx2, y + 4 + cursorY, 0, 1);
					}
					// Rows advance by 16 for a 17-high bar, so neighbouring bars share one border
					// line.
					y = y + 17 - 1;
					main.AppData.FillRect2(g, sx, y, w, h, bririlin.unity.ui.Graphics.GetColorOfRGB(
						163, 163, 163), bririlin.unity.ui.Graphics.GetColorOfRGB(246, 246, 246));
					main.AppData.FillRect(g, ex, y + 1, 56, h - 2, bririlin.unity.ui.Graphics.GetColorOfRGB(
						217, 217, 217));
					apdat_.resCom_.seb[93].DrawFrame(g, ix, y + 3 - 2, apdat_.resCom_.img, 3, -1);
					number = crop_.GetPrice();
					addValue = qlist1_[0][1];
					// The price row follows the same pattern with its own start frame
					// qlist1_[1][1] and a yen suffix. Its value is placed 8 px further right than
					// the quantity.
					if (frame_ >= qlist1_[1][1])
					{
						apdat_.DrawNumAnimation(g, 21, string.Empty, number, number + addValue
							, main.AppData.NUM_YEN, rx + 8, y + 4, 0, 4, frame_ - qlist1_[1][1], 10);
					}
					else
					{
						apdat_.DrawNumImage(g, 21, string.Empty, number, main.AppData.NUM_YEN
							, rx + 8, y + 4, 0, 4);
					}
					cursorY = 0;
					if (frame_ >= qlist1_[1][1] + 4 && frame_ < qlist1_[1][1] + 10)
					{
						cursorY = -1;
					}
					if (frame_ >= qlist1_[1][1] && addValue != 0)
					{
						apdat_.DrawNumImage(g, 20, main.AppData.NUM_PLUS, qlist1_[0][1], main.AppData.NUM_YEN
							, rx2, y + 4 + cursorY, 0, 1);
					}
					// value1_ serves as the finish frame of page 0; the seb[8] marker appears at
					// the bottom-right corner only once frame_ reaches it.
					if (frame_ >= value1_)
					{
						apdat_.resCom_.seb[8].Draw(g, rect[MyFormBase.WNDRET_RIGHT] - 4, rect[MyFormBase.WNDRET_BOTTOM] - 5, apdat_.resCom_.img, -1);
					}
				}
				// テイスト変化
				else if (page_ == 1)
				{
					// Page 1 shows four taste values in a 2×2 grid driven by frame2_, not frame_.
					// The index i = gx + gy * 2 fills row by row: 0 and 1 on top, 2 and 3 below.
					x = rect[MyFormBase.WNDRET_BOX_LEFT] + 41;
					y = rect[MyFormBase.WNDRET_BOX_TOP] + 74 + 12;
					int w = 98;
					int h = 17;
					int sx = rect[MyFormBase.WNDRET_BOX_LEFT] + 5;
					for (int gy = 0; gy < 2; gy++)
					{
						x = sx;
						for (int gx = 0; gx < 2; gx++)
						{
							int i = gx + gy * 2;
							int number = crop_.GetTaste(i);
							main.AppData.FillRect2(g, x, y, w, h, bririlin.unity.ui.Graphics.GetColorOfRGB(
								163, 163, 163), bririlin.unity.ui.Graphics.GetColorOfRGB(246, 246, 246));
							main.AppData.FillRect(g, x + 44, y + 1, 53, h - 2, bririlin.unity.ui.Graphics.GetColorOfRGB(
								217, 217, 217));
							// Taste i uses frame 4 + i of seb[86]; the list screens below use
							// frames 0 to 3 of the same sheet for their column headers.
							apdat_.resCom_.seb[86].DrawFrame(g, x + 24, y + 3, apdat_.resCom_.img, 4 + i, -1);
							int addValue = qlist2_[0][i];
							// Same start-frame rule as page 0, but read from qlist2_ and frame2_
							// for each taste index.
							if (frame2_ >= qlist2_[1][i])
							{
								apdat_.DrawNumAnimation(g, 6, string.Empty, number, number + addValue
									, string.Empty, x + 68, y + 3, 0, 4, frame2_ - qlist2_[1][i], 10);
							}
							else
							{
								apdat_.DrawNumImage(g, 6, number, x + 68, y + 3, 0, 4);
							}
							int cursorY = 0;
							if (frame2_ >= qlist2_[1][i] + 4 && frame2_ < qlist2_[1][i] + 10)
							{
								cursorY = -1;
							}
							if (frame2_ >= qlist2_[1][i] && addValue != 0)
							{
								apdat_.DrawNumImage(g, 20, main.AppData.NUM_PLUS, qlist2_[0][i], string.Empty
									, x + 71, y + 4 + cursorY, 0, 1);
							}
							// Cells advance by w - 1 = 97 horizontally and 16 vertically, so
							// adjacent cells share borders in both directions.
							x = x + w - 1;
						}
						y = y + 17 - 1;
					}
					// value2_ is the finish frame for page 1.
					if (frame2_ >= value2_)
					{
						apdat_.resCom_.seb[8].Draw(g, rect[MyFormBase.WNDRET_RIGHT] - 4, rect[MyFormBase.WNDRET_BOTTOM] - 5,
							apdat_.resCom_.img, -1);
					}
				}
				// 成分変化
				else
				{
					// The last page lists eight elements in two columns of four, each column 99 px
					// wide (198 / 2). Element i = gy * 4 + ix, so 0 to 3 go on the left and 4 to 7
					// on the right. y is reset at the top of each column.
					int bw = 198;
					int barw = bw / 2;
					int by = 16;
					x = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
					for (int gy = 0; gy < 2; gy++)
					{
						y = rect[MyFormBase.WNDRET_BOX_TOP] + 66;
						for (int ix = 0; ix < 4; ix++)
						{
							int i = gy * 4 + ix;
							int bx = x + 2;
							// by2 is the x of the element name, 18 px to the right of the icon
							// drawn at bx.
							int by2 = bx + 16 + 2;
							int bx2 = x + barw - 2;
							apdat_.resCom_.seb[58].DrawFrame(g, bx, y, apdat_.resCom_.img,
								i, -1);
							g.SetColor(main.AppData.COLOR_BLACK);
							string text = game.Factory.ValueToString(crop_.elements_[i]);
							// Once frame3_ reaches this element's start frame, the shown value is
							// eased from the old value to old + delta over 20 frames via
							// Graph.Easing. It is then formatted with the same ValueToString used
							// for the static value.
							if (frame3_ >= qlist3_[1][i])
							{
								int addFrame = frame3_ - qlist3_[1][i];
								int addNumber =
									bririlin.unity.graph.Graph.Easing(crop_.elements_[i], crop_.elements_[i] +
									                                                   qlist3_[0][i], 20
										, addFrame, POINT_DIV_QUANTITY);
								text = game.Factory.ValueToString(addNumber);
								// A changed element is coloured blue for a gain and red for a
								// loss; an unchanged or not-yet-started one stays black. The
								// colour applies to both the name and the value drawn below.
								if (qlist3_[0][i] != 0)
								{
									// Each element that has started and has a nonzero delta adds
									// one to loopEnd, which feeds the effect selection after this
									// block.
									loopEnd += 1;
									g.SetColor(main.AppData.COLOR_BLUE);
									if (qlist3_[0][i] < 0)
									{
										g.SetColor(main.AppData.COLOR_RED);
									}
								}
							}
							g.DrawString(game.Factory.ELEMENT_NAME[i], by2, y + 2);
							g.DrawString(text, bx2, y + 2, 4);
							y += by;
						}
						x += barw;
					}
					// value3_ is the finish frame for the last page.
					if (frame3_ >= value3_)
					{
						apdat_.resCom_.seb[8].Draw(g, rect[MyFormBase.WNDRET_RIGHT] - 4, rect[MyFormBase.WNDRET_BOTTOM] - 5,
							apdat_.resCom_.img, -1);
					}
				}
				// Shared overlay for all three pages. The used item's icon drops in while frame_ <
				// 36, blinks afterwards, and disappears once frame_ reaches value1_.
				x = rect[MyFormBase.WNDRET_BOX_LEFT] + 103;
				int chipY = rect[MyFormBase.WNDRET_BOX_TOP] + 11;
				if (frame_ < 36)
				{
					// Drop-in offset: at frame 0 the icon is 18 px above its rest position, at
					// frame 30 it is 3 px above, and at 36 it lands.
					chipY -= (36 - frame_) / 2;
				}
				else if (((frame_ / 4) % 2) == 0)
				{
					// Setting -1 hides the icon in alternate 4-frame blocks (frames 40 to 43, 48
					// to 51 and so on), because the draw below requires chipY > 0.
					chipY = -1;
				}
				if (chipY > 0 && frame_ < value1_)
				{
					apdat_.resCom_.seb[43].DrawFrame(g, x - 8, chipY, apdat_.resCom_.img,
						item_.icon_, -1);
				}
				// Frames 36 to 47 play frames 0 to 11 of seb[60] at the icon's position.
				if (frame_ >= 36 && frame_ < 48)
				{
					int cFrame = frame_ - 36;
					apdat_.resCom_.seb[60].DrawFrame(g, x, rect[MyFormBase.WNDRET_BOX_TOP] + 11,
						apdat_.resCom_.img, cFrame, -1);
				}
				// The balloon is shown only when nothing changed (loopEnd == 0). It is gated on
				// frame2_ reaching value1_, and it bobs one pixel every 11 loopCounter_ ticks.
				if (frame2_ >= value1_ && loopEnd == 0)
				{
					apdat_.DrawFukidashi(g, x, rect[MyFormBase.WNDRET_BOX_TOP] + 18 + (loopCounter_ 
					                                                                   / 11 % 2), 93);
				}
				int effecttX = 30;
				int effecttY = rect[MyFormBase.WNDRET_BOX_TOP] - 13;
				// && binds tighter than ||, so this reads as (page 0 and frame_ < value1_) or
				// (page 1 and frame2_ < value1_). While that holds, the still frame 0 of seb[65]
				// is shown; on the last page this test is always false.
				if (page_ == 0 && frame_ < value1_ || page_ == 1 && frame2_ < value1_)
				{
					apdat_.resCom_.seb[65].DrawFrame(g, effecttX, effecttY, apdat_.resCom_.img, 0, -1);
				}
				else if (loopEnd > 0)
				{
					// Loops seb[65] when something changed. The frame is (frame_ - value1_) %
					// maxFrame; for example, with 8 frames and 19 frames past value1_, frame 3 is
					// shown.
					int maxFrame = apdat_.resCom_.seb[65].GetMaxFrame();
					apdat_.resCom_.seb[65].DrawFrame(g, effecttX, effecttY, apdat_.resCom_.img, (frame_ 
					                                                                               - value1_) % maxFrame, -1);
				}
				else
				{
					// With no change at all, seb[66] is looped instead, using the same frame
					// arithmetic.
					int maxFrame = apdat_.resCom_.seb[66].GetMaxFrame();
					apdat_.resCom_.seb[66].DrawFrame(g, effecttX, effecttY, apdat_.resCom_.img, (frame_ 
					                                                                               - value1_) % maxFrame, -1);
				}
				// seb[91] appears above the crop only after value1_ and only when there were
				// changes, bobbing one pixel every 10 loopCounter_ ticks.
				if (frame_ >= value1_ && loopEnd > 0)
				{
					apdat_.resCom_.seb[91].DrawFrame(g, 120, rect[MyFormBase.WNDRET_BOX_TOP] + 20 + (loopCounter_ / 10 % 2), apdat_.resCom_.img, 0
						, -1);
				}
				// Registers touch code 2 with no region, as the other single-action screens in
				// this method also do.
				surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			}
			// 土地を購入する
			else if (type_ == TYPE_HIDDEN_PLACE_INFO)
			{
				int boxFlag = WNDFLAG_BOX;
				int[] rect = DrawWindow(g, 210, 143, LT("土地の購入"), 9, 8, 21, boxFlag);
				apdat_.DrawBox(g, rect[MyFormBase.WNDRET_BOX_LEFT] + 6, rect[MyFormBase.WNDRET_BOX_TOP]
					+ 4, rect[MyFormBase.WNDRET_BOX_RIGHT] - 6, rect[MyFormBase.WNDRET_BOX_TOP] + 
					4 + 58);
				apdat_.resCom_.seb[7].Draw(g, rect[MyFormBase.WNDRET_BOX_LEFT] + 142, rect[MyFormBase.WNDRET_BOX_TOP] + 
					4 + 56, apdat_.resCom_.img, -1);
				string explainString = place_.explain_;
				// Buying is refused when bit 32 of save_.ints[6] is not set or the place has
				// state_ 0. In that case a fixed message replaces the place's own explain_ text
				// and the cost line is omitted.
				if (!BitUtil.Check(apdat_.save_.ints[6], 32) || place_.state_ == 0)
				{
					explainString = LT("<co=255,0,0>購入ができません。</co>");
					// Non-Japanese text is shifted 3 px right, as also in the purchasable branch
					// below.
					bririlin.unity.ui.TextLayout.Draw(LF("11,,"), g, explainString, rect[MyFormBase.WNDRET_BOX_LEFT] 
					                                                            + 8 + (Jp() ? 0 : 3), rect[MyFormBase.WNDRET_BOX_TOP] + 6, 190, 54, main.AppData.COLOR_BLACK
						, 4, 34);
				}
				else
				{
					bririlin.unity.ui.TextLayout.Draw(LF("11,,"), g, explainString, rect[MyFormBase.WNDRET_BOX_LEFT] 
					                                                            + 7 + (Jp() ? 0 : 3), rect[MyFormBase.WNDRET_BOX_TOP] + 15, 178, 41, main.AppData.COLOR_BLACK
						, 12, 1);
					y = rect[MyFormBase.WNDRET_BOX_BOTTOM] - 21;
					g.SetColor(main.AppData.COLOR_BLUE);
					// The cost is drawn blue when save_.lngs[0] covers place_.cost_, and red when
					// it falls short.
					if (apdat_.save_.lngs[0] < place_.cost_)
					{
						g.SetColor(main.AppData.COLOR_RED);
					}
					g.DrawString(LF("11,,"), StringUtil.Replace(LT("費用 <0>"), YEN((long
						)place_.cost_)), 110, y, 2);
				}
				// The same refusal condition picks the sprite: frame 0 of seb[96] when refused, or
				// otherwise the seb[50] frame taken from characters_[8].talk_.
				if (!BitUtil.Check(apdat_.save_.ints[6], 32) || place_.state_ == 0)
				{
					apdat_.resCom_.seb[96].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_LEFT] + 162, rect[
						MyFormBase.WNDRET_BOX_TOP] + 90, apdat_.resCom_.img, 0, -1);
				}
				else
				{
					apdat_.resCom_.seb[50].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_LEFT] + 162, rect[
						MyFormBase.WNDRET_BOX_TOP] + 90, apdat_.resCom_.img, apdat_.characters_[8].talk_
						, -1);
				}
				int[] point = null;
				y = GetBoxFooterY(rect[MyFormBase.WNDRET_BOX_BOTTOM]);
				// The footer checks only the bit, not place_.state_. Without it, a single close
				// command is shown; with too little money, a red notice is shown; otherwise the
				// buy command is shown.
				if (!BitUtil.Check(apdat_.save_.ints[6], 32))
				{
					g.SetColor(main.AppData.COLOR_BLACK);
					point = DrawCommand(g, LT("閉じる"), 120, y, 2, true, 10, true);
					surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
				}
				else if (apdat_.save_.lngs[0] < place_.cost_)
				{
					g.SetColor(main.AppData.COLOR_RED);
					g.DrawString(LF("11,,"), LT("費用がたりません"), 120, y, 2);
					surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
				}
				else
				{
					g.SetColor(main.AppData.COLOR_BLACK);
					point = DrawCommand(LF("11,,"), g, LT("購入する"), 120, y, 2, true, 10, true);
					// The rectangle returned by DrawCommand becomes the purchase touch area,
					// enlarged by 40 px on every side.
					surface.GameView.AddTouch(g, 2, point[0], point[1], point[2], point[3], 0, bririlin.unity.surface.TouchOption.Create(2).Margin(40, 40, 40, 40));
				}
			}
			// 作物出品
			else if (type_ == TYPE_BLOCK_GROUP_LIST)
			{
				string strTitle = LT("畑一覧");
				if (value1_ != 0)
				{
					strTitle = LT("出品する作物の選択");
				}
				// The title carries a fixed page count of 3, e.g. "… 2/3" when page_ is 1.
				strTitle = strTitle + " " + (page_ + 1) + "/" + 3;
				int boxFlag = WNDFLAG_BOX;
				boxFlag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				int[] rect = DrawWindow(g, 224, 174, strTitle, 9, 21, 21, boxFlag);
				int listY = 0;
				int listLs = 6;
				int listLineS = ary1_.Size();
				int listH = rect[MyFormBase.WNDRET_BOX_BOTTOM] - rect[MyFormBase.WNDRET_BOX_TOP];
				// Scroll-bar touch region (code 12): a 3 px strip along the right edge, as tall as
				// the box. It is given the total row count, the 6 visible rows, and the 131072
				// base also OR'd into each row's touch value below.
				surface.GameView.AddTouch(g, 12, rect[MyFormBase.WNDRET_RIGHT] - 6, rect[MyFormBase.WNDRET_BOX_TOP]
					, 3, listH + listY, 262144, bririlin.unity.surface.TouchOption.Create(new int[] {listLineS, listLs, 
					131072}));
				int barW = 199;
				int barH = 18;
				int barX = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
				int iconX = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
				int textX = rect[MyFormBase.WNDRET_BOX_LEFT] + 24;
				int rankX = rect[MyFormBase.WNDRET_LEFT] + RACE_W;
				int i0X = rect[MyFormBase.WNDRET_BOX_LEFT] + 26;
				int i1X = rect[MyFormBase.WNDRET_BOX_LEFT] + 70;
				int i2X = rect[MyFormBase.WNDRET_BOX_LEFT] + 114;
				int i3X = rect[MyFormBase.WNDRET_BOX_LEFT] + 158;
				y = GetBoxHeaderY(rect[MyFormBase.WNDRET_BOX_TOP]);
				g.SetColor(main.AppData.COLOR_BLACK);

				// Column headers per page: count on page 0; quality, yield and best price on page
				// 1; four taste icons with alternating green column fills on page 2.
				if (page_ == 0)
				{
					g.DrawString(LT("設置数"), rankX, y, 2);
				}
				else if (page_ == 1)
				{
					g.DrawString(LT("品質"), rect[MyFormBase.WNDRET_BOX_LEFT] + 46, y, 2);
					g.DrawString(LT("実る数"), rect[MyFormBase.WNDRET_BOX_LEFT] + 92, y, 2);
					g.DrawString(LT("最高価格"), rect[MyFormBase.WNDRET_BOX_RIGHT], y, 4);
				}
				else if (page_ == 2)
				{
					apdat_.DrawParamIconCrop(g, i0X, y - 2, 8);
					apdat_.resCom_.seb[86].DrawFrame(g, i0X + 18, y + 1, apdat_.resCom_.img, 0, -1);
					apdat_.DrawParamIconCrop(g, i1X, y - 2, 9);
					apdat_.resCom_.seb[86].DrawFrame(g, i1X + 18, y + 1, apdat_.resCom_.img, 1, -1);
					apdat_.DrawParamIconCrop(g, i2X, y - 2, 10);
					apdat_.resCom_.seb[86].DrawFrame(g, i2X + 18, y + 1, apdat_.resCom_.img, 2, -1);
					apdat_.DrawParamIconCrop(g, i3X, y - 2, 11);
					apdat_.resCom_.seb[86].DrawFrame(g, i3X + 18, y + 1, apdat_.resCom_.img, 3, -1);
					main.AppData.FillRect(g, i0X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(190, 251, 209
							));
					main.AppData.FillRect(g, i1X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(222, 255, 222
							));
					main.AppData.FillRect(g, i2X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(190, 251, 209
							));
					main.AppData.FillRect(g, i3X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(222, 255, 222
							));
				}
				y = rect[MyFormBase.WNDRET_BOX_TOP] + 6;
				// At most six rows are drawn, starting at scrollValue_, and the loop stops early
				// at the end of ary1_. With 8 items and a scroll of 4, rows 4 to 7 are drawn and
				// the loop breaks at n = 8.
				for (int ix = 0; ix < 6; ix++)
				{
					int n = ix + scrollValue_;
					if (n >= ary1_.Size())
					{
						break;
					}
					data.ChipModel cm = (data.ChipModel)ary1_.ElementAt(n);
					data.CropData crop = cm.GetCropData();
					if (select_ == n)
					{
						main.AppData.FillRect(g, barX, y - 3, barW, barH, main.AppData.COLOR_SELECT
							);
					}
					apdat_.DrawCropIcon2(g, iconX, y - 3, crop);
					g.SetColor(main.AppData.COLOR_BLACK);
					if (page_ == 0)
					{
						g.DrawString(cm.name_, textX, y);
						// コンテスト優勝
						if (contest_ != null && crop.contestWin_[contest_.id_] != 0)
						{
							g.SetColor(main.AppData.COLOR_RED);
							if (draw_ / 10 % 2 == 0)
							{
								g.DrawString(LT("優勝 "), textX + 82 + (Jp() ? 0 : 25), y);
							}
						}
					}
					if (page_ == 0)
					{
						// The count shown is looked up in map_.modelTable_ by the model's id_.
						int blockNum = apdat_.map_.modelTable_[cm.id_];
						g.SetColor(main.AppData.COLOR_BLUE);
						g.DrawString(java.lang.JString.ValueOf(blockNum), rankX, y, 2);
					}
					else if (page_ == 1)
					{
						// The rank sprite frame comes from GetCropRank, given the sum of the four
						// taste values.
						int tasteValue = crop.GetTaste0() + crop.GetTaste1() + crop.GetTaste2() + crop
							.GetTaste3();
						apdat_.resCom_.seb[32].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_LEFT] + 41, y, 
							apdat_.resCom_.img, apdat_.GetCropRank(crop, tasteValue), -1);
						apdat_.DrawNumImage(g, 7, crop.GetQuantity(), rect[MyFormBase.WNDRET_BOX_LEFT] + 
							92, y, 0, 2);
						apdat_.DrawNumConnmaImage(g, 21, string.Empty, crop.bestPrice_, main.AppData.NUM_YEN, rect
							[MyFormBase.WNDRET_BOX_RIGHT] - 10, y + 1, 0, 4);
					}
					else if (page_ == 2)
					{
						int paramX1 = i0X + 37;
						int paramX2 = i1X + 37;
						int paramX3 = i2X + 37;
						int paramX4 = i3X + 37;
						apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetMaxTasteBlock(crop, 0), string.Empty
							, paramX1, y + 1, 0, 4);
						apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetMaxTasteBlock(crop, 1), string.Empty
							, paramX2, y + 1, 0, 4);
						apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetMaxTasteBlock(crop, 2), string.Empty
							, paramX3, y + 1, 0, 4);
						apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetMaxTasteBlock(crop, 3), string.Empty
							, paramX4, y + 1, 0, 4);
					}
					if (select_ == n)
					{
						apdat_.resCom_.seb[0].Draw(g, rect[MyFormBase.WNDRET_RIGHT] - 10, y + 6, apdat_.resCom_
							.img, -1);
					}
					// Row touch (code 11) carries the row index in its value as 131072 | n,
					// covering the full box width plus one, with a 50 px left margin.
					surface.GameView.AddTouch(g, 11, rect[MyFormBase.WNDRET_BOX_LEFT], y - 3, rect[
						MyFormBase.WNDRET_BOX_WIDTH] + 1, barH, 131072 | n, bririlin.unity.surface.TouchOption.Create
						().Margin(50, 0, 0, 0));
					y += barH;
				}
				y = GetBoxFooterY(rect[MyFormBase.WNDRET_BOX_BOTTOM]);
				g.DrawString(LT("タッチで詳細を見ます"), 120, y, 2, main.AppData.COLOR_BLUE
					);
			}
			else if (type_ == TYPE_BLOCK_LIST)
			{
				// block
				string strTitle = LT("畑一覧");
				// The field list has four pages, so the title ends in "/4".
				strTitle = strTitle + " " + (page_ + 1) + "/" + 4;
				int boxFlag = WNDFLAG_BOX;
				boxFlag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				int[] rect = DrawWindow(g, 224, 174, strTitle, 9, 21, 21, boxFlag);
				int listY = 0;
				int listLs = 6;
				int listLineS = ary1_.Size();
				int listH = rect[MyFormBase.WNDRET_BOX_BOTTOM] - rect[MyFormBase.WNDRET_BOX_TOP];
				surface.GameView.AddTouch(g, 12, rect[MyFormBase.WNDRET_RIGHT] - 6, rect[MyFormBase.WNDRET_BOX_TOP]
					, 3, listH + listY, 262144, bririlin.unity.surface.TouchOption.Create(new int[] {listLineS, listLs, 
					131072}));
				x = rect[MyFormBase.WNDRET_LEFT] + 46;
				y = rect[MyFormBase.WNDRET_TOP] + 6;
				int barW = 199;
				int barH = 18;
				int barX = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
				int iconX = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
				int textX = rect[MyFormBase.WNDRET_BOX_LEFT] + 24;
				int i0X = rect[MyFormBase.WNDRET_BOX_LEFT] + 26;
				int i1X = rect[MyFormBase.WNDRET_BOX_LEFT] + 70;
				int i2X = rect[MyFormBase.WNDRET_BOX_LEFT] + 114;
				int i3X = rect[MyFormBase.WNDRET_BOX_LEFT] + 158;
				y = GetBoxHeaderY(rect[MyFormBase.WNDRET_BOX_TOP]);
				g.SetColor(main.AppData.COLOR_BLACK);
				if (page_ == 0)
				{
					g.DrawString(LT("品質"), rect[MyFormBase.WNDRET_BOX_RIGHT] - 60, y, 2);
					g.DrawString(LT("実る数"), rect[MyFormBase.WNDRET_BOX_RIGHT] - 20, y, 2);
				}
				else if (page_ == 1)
				{
					g.DrawString(LT("最高価格"), rect[MyFormBase.WNDRET_BOX_RIGHT], y, 4);
				}
				else if (page_ == 2)
				{
					apdat_.DrawParamIconCrop(g, i0X, y - 2, 8);
					apdat_.resCom_.seb[86].DrawFrame(g, i0X + 18, y + 1, apdat_.resCom_.img, 0, -1);
					apdat_.DrawParamIconCrop(g, i1X, y - 2, 9);
					apdat_.resCom_.seb[86].DrawFrame(g, i1X + 18, y + 1, apdat_.resCom_.img, 1, -1);
					apdat_.DrawParamIconCrop(g, i2X, y - 2, 10);
					apdat_.resCom_.seb[86].DrawFrame(g, i2X + 18, y + 1, apdat_.resCom_.img, 2, -1);
					apdat_.DrawParamIconCrop(g, i3X, y - 2, 11);
					apdat_.resCom_.seb[86].DrawFrame(g, i3X + 18, y + 1, apdat_.resCom_.img, 3, -1);
					main.AppData.FillRect(g, i0X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(190, 251, 209
							));
					main.AppData.FillRect(g, i1X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(222, 255, 222
							));
					main.AppData.FillRect(g, i2X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(190, 251, 209
							));
					main.AppData.FillRect(g, i3X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 41, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(222, 255, 222
							));
				}
				else if (page_ == 3)
				{
					// Page 3 moves the last two column positions to make two 33-wide columns. The
					// row loop relies on this, since its health icon is placed from i3X.
					i2X = rect[MyFormBase.WNDRET_BOX_LEFT] + 136;
					i3X = rect[MyFormBase.WNDRET_BOX_LEFT] + 169;
					int csX1 = rect[MyFormBase.WNDRET_BOX_LEFT] + 96 + 49;
					int csX2 = csX1 + 28 + 3;
					apdat_.DrawParamIconCrop(g, csX1, y - 2, 6);
					apdat_.DrawParamIconCrop(g, csX2, y - 2, 7);
					main.AppData.FillRect(g, i2X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 33, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 196
							));
					main.AppData.FillRect(g, i3X, rect[MyFormBase.WNDRET_BOX_TOP] + 2, 33, rect[MyFormBase
						.WNDRET_BOX_HEIGHT] - 5, bririlin.unity.ui.Graphics.GetColorOfRGB(196, 255, 196
							));
				}
				y = rect[MyFormBase.WNDRET_BOX_TOP] + 6;
				for (int ix = 0; ix < 6; ix++)
				{
					int n = ix + scrollValue_;
					if (n >= ary1_.Size())
					{
						break;
					}
					game.Building bg = (game.Building)ary1_.ElementAt(n);
					game.Block bk = bg.GetBlock();
					data.CropData crop = bk.crop_;
					if (select_ == n)
					{
						main.AppData.FillRect(g, barX, y - 3, barW, barH, main.AppData.COLOR_SELECT
							);
					}
					apdat_.DrawCropIcon2(g, iconX, y - 3, crop);
					string name = bg.GetName();
					g.SetColor(main.AppData.COLOR_BLACK);
					// On page 2 the name is skipped because the taste columns start at BOX_LEFT +
					// 26, overlapping the name at BOX_LEFT + 24.
					if (page_ != 2)
					{
						g.DrawString(name, textX, y);
					}
					if (page_ == 0)
					{
						// The rank here uses the block's own taste, and the yield uses the block's
						// quantity, rather than the crop data's values.
						int taste = bk.GetTaste();
						apdat_.resCom_.seb[32].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_RIGHT] - 62, y, 
							apdat_.resCom_.img, apdat_.GetCropRank(crop, taste), -1);
						apdat_.DrawNumImage(g, 7, bk.GetQuantity(), rect[MyFormBase.WNDRET_BOX_RIGHT] - 
							20, y, 0, 2);
					}
					else if (page_ == 1)
					{
						apdat_.DrawNumConnmaImage(g, 21, string.Empty, bk.recordPrice_, main.AppData.NUM_YEN
							, rect[MyFormBase.WNDRET_BOX_RIGHT] - 10, y + 1, 0, 4);
					}
					else if (page_ == 2)
					{
						int paramX1 = i0X + 37;
						int paramX2 = i1X + 37;
						int paramX3 = i2X + 37;
						int paramX4 = i3X + 37;
						apdat_.DrawNumImage(g, 20, string.Empty, bk.GetTaste0(), string.Empty, paramX1
							, y + 1, 0, 4);
						apdat_.DrawNumImage(g, 20, string.Empty, bk.GetTaste1(), string.Empty, paramX2
							, y + 1, 0, 4);
						apdat_.DrawNumImage(g, 20, string.Empty, bk.GetTaste2(), string.Empty, paramX3
							, y + 1, 0, 4);
						apdat_.DrawNumImage(g, 20, string.Empty, bk.GetTaste3(), string.Empty, paramX4
							, y + 1, 0, 4);
					}
					else if (page_ == 3)
					{
						int graph1X = rect[MyFormBase.WNDRET_BOX_LEFT] + 162;
						int graph2X = rect[MyFormBase.WNDRET_BOX_LEFT] + 195;
						int power = bk.GetGroundPower();
						apdat_.DrawNumImage(g, 20, string.Empty, power, string.Empty, graph1X, y +
						                                                                       1, 0, 4);
						// For health state 0 the water value is shown: number frame 22 when it is
						// outside the crop's waterRangeMin_ to waterRangeMax_, otherwise 20. The
						// colour is chosen before clamping the shown value to POINT_DIV_QUANTITY,
						// so an over-range value is capped on screen but still marked.
						if (bk.GetHealthState() == 0)
						{
							int water = bk.GetWater();
							int frame = 20;
							if (water < bk.crop_.waterRangeMin_ || water > bk.crop_.waterRangeMax_)
							{
								frame = 22;
							}
							if (water > POINT_DIV_QUANTITY)
							{
								water = POINT_DIV_QUANTITY;
							}
							apdat_.DrawNumImage(g, frame, string.Empty, water, string.Empty
								, graph2X, y + 1, 0, 4);
						}
						else
						{
							// Any other health state shows seb[101] instead of the water value:
							// frame 1 for state 2, frame 0 for the rest.
							int frame = 0;
							if (bk.GetHealthState() == 2)
							{
								frame = 1;
							}
							apdat_.resCom_.seb[101].DrawFrame(g, i3X + 1, y, 
								apdat_.resCom_.img, frame, -1);
						}
					}
					if (select_ == n)
					{
						// The selection marker sits just right of the bar here, while the group
						// list places it 10 px inside the window's right edge.
						apdat_.resCom_.seb[0].Draw(g, barX + barW + 4, y + 8, apdat_.resCom_.img, -1);
					}
					surface.GameView.AddTouch(g, 11, rect[MyFormBase.WNDRET_BOX_LEFT], y - 3, rect[
						MyFormBase.WNDRET_BOX_WIDTH] + 1, barH, 131072 | n, bririlin.unity.surface.TouchOption.Create
						().Margin(50, 0, 0, 0));
					y += barH;
				}
				y = GetBoxFooterY(rect[MyFormBase.WNDRET_BOX_BOTTOM]);
				g.DrawString(LT("タッチでカーソル移動"), 120, y, 2, main.AppData.COLOR_BLUE
					);
			}
			// お弁当の選択
			else if (type_ == TYPE_LUNCH_LIST)
			{
				string strTitle = LT("お弁当の選択");
				int boxFlag = WNDFLAG_BOX;
				boxFlag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				int[] rect = DrawWindow(g, 224, 174, strTitle + " " + (page_ + 1) + "/" + 2
					, 9, 21, 21, boxFlag);
				int listY = 0;
				int listLs = 6;
				int listLineS = ary1_.Size();
				// The scroll strip in this list is one pixel lower and lower by the box height
				// minus 3, unlike the two field lists above.
				int listH = rect[MyFormBase.WNDRET_BOX_HEIGHT] - 3;
				surface.GameView.AddTouch(g, 12, rect[MyFormBase.WNDRET_RIGHT] - 7, rect[MyFormBase.WNDRET_BOX_TOP] + 1
					, 3, listH + listY, 262144, bririlin.unity.surface.TouchOption.Create(new int[] {listLineS, listLs, 
					131072}));
				y = GetBoxHeaderY(rect[MyFormBase.WNDRET_BOX_TOP]);
				int barW = 199;
				int barH = 18;
				int barX = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
				int iconX = rect[MyFormBase.WNDRET_BOX_LEFT] + 4;
				int textX = rect[MyFormBase.WNDRET_BOX_LEFT] + 20;
				g.SetColor(main.AppData.COLOR_BLACK);
				g.DrawString(LT("名前"), textX, y);
				if (page_ == 0)
				{
					g.DrawString(LT("回復"), rect[MyFormBase.WNDRET_BOX_RIGHT] - 10, y, 4);
				}
				else if (page_ == 1)
				{
					g.DrawString(LF("10,+1,+1"), LT("体力"), rect[MyFormBase.WNDRET_BOX_RIGHT] - 10 - 
						58, y, 4);
					g.DrawString(LF("10,,+1"), LT("労働"), rect[MyFormBase.WNDRET_BOX_RIGHT] - 10 - 
						29, y, 4);
					g.DrawString(LF("10,+4,+1"), LT("知識"), rect[MyFormBase.WNDRET_BOX_RIGHT] - 10
						, y, 4);
				}
				y = rect[MyFormBase.WNDRET_BOX_TOP] + 6;
				for (int ix = 0; ix < 6; ix++)
				{
					int n = ix + scrollValue_;
					if (n >= ary1_.Size())
					{
						break;
					}
					data.LunchData ld = (data.LunchData)ary1_.ElementAt(n);
					if (select_ == n)
					{
						main.AppData.FillRect(g, barX, y - 3, barW, barH, main.AppData.COLOR_SELECT
							);
					}
					apdat_.resCom_.seb[51].DrawFrame(g, iconX, y - 3, apdat_.resCom_.img, ld.icon_
						, -1);
					string name = ld.name_;
					g.SetColor(main.AppData.COLOR_BLACK);
					g.DrawString(name, textX, y);
					if (page_ == 0)
					{
						apdat_.DrawNumImage(g, 21, string.Empty, ld.recoveryRatio_, main.AppData.NUM_PERCENT, rect
							[MyFormBase.WNDRET_BOX_RIGHT] - 12, y + 1, 0, 4);
					}
					else if (page_ == 1)
					{
						// Page 1 marks each of the three stats with frame 12 of resNum_ seb[21],
						// drawn 15 px left of its column, only when that value is positive. The
						// columns are 29 px apart.
						if (ld.staminaValue_ > 0)
						{
							apdat_.resNum_.seb[21].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_RIGHT] - 10 - 
								58 - 15, y + 1, apdat_.resNum_.img, 12, -1);
						}
						if (ld.powerValue_ > 0)
						{
							apdat_.resNum_.seb[21].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_RIGHT] - 10 - 
								29 - 15, y + 1, apdat_.resNum_.img, 12, -1);
						}
						if (ld.brainValue_ > 0)
						{
							apdat_.resNum_.seb[21].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_RIGHT] - 10 - 
								15, y + 1, apdat_.resNum_.img, 12, -1);
						}
					}
					if (select_ == n)
					{
						apdat_.resCom_.seb[0].Draw(g, barX + barW + 4, y + 8, apdat_.resCom_.img, -1);
					}
					// Rows here use touch option 16 rather than a margin.
					surface.GameView.AddTouch(g, 11, rect[MyFormBase.WNDRET_BOX_LEFT], y - 3, rect[
						MyFormBase.WNDRET_BOX_WIDTH] + 1, barH, 131072 | n, bririlin.unity.surface.TouchOption.Create
						(16));
					y += barH;
				}
				y = GetBoxFooterY(rect[MyFormBase.WNDRET_BOX_BOTTOM]);
				g.SetColor(main.AppData.COLOR_BLUE);
				string txtL = LT("タッチでお弁当の選択");
				if (page_ == 1)
				{
					txtL = LT("食後に能力UPすることがあります");
				}
				// The footer text falls through a priority order: a mapchip_ being set overrides
				// everything, then page 1's hint, and finally the default hint.
				if (mapchip_ != null)
				{
					txtL = LT("閉じる");
				}
				g.DrawString(txtL, 120, y, 2);
			}
			else if (type_ == TYPE_NEW_CROP)
			{
				string strName = LT("新しい作物");
				int boxFlag = WNDFLAG_BOX;
				int[] rect = DrawWindow(g, 224, 174, strName, 4, 1, 6, boxFlag);
				// eventIds_[0] selects which event resource set supplies both the background
				// picture and the two animated sprites. Index 0 also selects the first pair of
				// offset tables below.
				int index = eventIds_[0];
				resEvents_[index].seb[0].DrawFrame(g, 120, rect[MyFormBase.WNDRET_BOX_TOP] + 3, 
					resEvents_[index].img, 2, -1);
				// Frame 2's bounding rect gives the width at [2] and the height at [3]. The
				// outline is drawn one pixel outside a picture centred on x = 120.
				short[] bounds = resEvents_[index].seb[0].GetBoundingRect(2);
				int edgeX = 120 - (int) bounds[2] / 2 - 1;
				int edgeY = rect[MyFormBase.WNDRET_BOX_TOP] + 3 - 1;
				int edgeW = (int) bounds[2] + 1;
				int edgeH = (int) bounds[3] + 1;
				g.SetColor(main.AppData.COLOR_EVENT_RECT);
				g.DrawRect(edgeX, edgeY, edgeW, edgeH);
				y = rect[MyFormBase.WNDRET_BOX_TOP] + 11;
				x = 89;
				apdat_.resCom_.seb[31].DrawFrame(g, x, y, apdat_.resCom_.img, 0, -1);
				if (crop_.Check(256))
				{
					data.Character character = crop_.GetCharacter();
					if (character != null)
					{
						character.Draw(g, x + 20, y + 50, 53, 0);
					}
					apdat_.DrawCropIcon(g, x + 40, y + 35, crop_);
				}
				else
				{
					apdat_.resCrop_.seb[0].DrawFrame(g, x + 2, y + 2, apdat_.resCrop_.img, crop_.
						bigIcon_, -1);
				}
				// The clip keeps the two sprites drawn next inside the picture area.
				g.SetClip(120 - (int) bounds[2] / 2, rect[MyFormBase.WNDRET_BOX_TOP] + 3, bounds[2], bounds
					[3]);
				int[] cc;
				int[] dy;
				// cc and dy hold vertical pixel offsets for the left and right sprites. Each pair
				// has equal length, 31 entries for index 0 and 25 otherwise.
				if (index == 0)
				{
					cc = new int[] {10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 2
						, 3, 4, 3, 2, 1, 0};
					dy = new int[] {5, 6, 7, 8, 9, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 1, 2, 3, 4, 5, 6, 6
						, 5, 4, 3, 2, 1, 0};
				}
				else
				{
					cc = new int[] {0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3}
						;
					dy = new int[] {5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 0, 0, 1, 1, 2, 3, 4, 5, 6, 6, 5, 4, 3}
						;
				}
				// Each eventAnim_ counter steps through the tables at half speed (entry counter /
				// 2) and then holds the last entry. For counter 7 with index 0, entry 3 gives
				// offsets 7 and 8. A negative counter uses cc[0] for both sprites. Every counter
				// is incremented after drawing.
				for (int i = 0; i < eventAnim_.Length; i++)
				{
					int y1 = cc[0];
					int y2 = cc[0];
					if (eventAnim_[i] >= 0)
					{
						if (cc.Length > eventAnim_[i] / 2)
						{
							y1 = cc[eventAnim_[i] / 2];
							y2 = dy[eventAnim_[i] / 2];
						}
						else
						{
							y1 = cc[cc.Length - 1];
							y2 = dy[dy.Length - 1];
						}
					}
					resEvents_[index].seb[1].DrawFrame(g, 88, rect[MyFormBase.WNDRET_BOX_TOP] + 86
						 + y1, resEvents_[index].img, 0, 0);
					resEvents_[index].seb[1].DrawFrame(g, 152, rect[MyFormBase.WNDRET_BOX_TOP] + 86
						 + y2, resEvents_[index].img, 0, 1);
					eventAnim_[i]++;
				}
				g.ClearClip();
				int effecttX = 30;
				// effecttX is also used as a frame threshold: frames 30 to 41 play frames 0 to 11
				// of seb[60] at the centre of the box.
				if (frame_ >= effecttX && frame_ < effecttX + 12)
				{
					// 開花エフェクト
					int cFrame = frame_ - effecttX;
					apdat_.resCom_.seb[60].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_LEFT] + rect[
						MyFormBase.WNDRET_BOX_WIDTH] / 2, rect[MyFormBase.WNDRET_BOX_TOP] + 24, apdat_
						.resCom_.img, cFrame, -1);
				}
				// From frame 38 the seb[17] sprite is shown, bobbing one pixel every 4 frames.
				if (frame_ >= effecttX + 8)
				{
					// 新しいカーソル
					apdat_.resCom_.seb[17].DrawFrame(g, rect[MyFormBase.WNDRET_BOX_LEFT] + 92, rect[
						MyFormBase.WNDRET_BOX_TOP] + 19 + frame_ / 4 % 2, 
						apdat_.resCom_.img, 0, -1);
				}
				y = rect[MyFormBase.WNDRET_BOX_TOP] + 93;
				// The text clip's height equals frame_, so the message is revealed downward one
				// pixel per frame. At frame 20, the top 20 px are visible.
				int scrollY = frame_;
				if (scrollY > y + 240)
				{
					scrollY = 240 - y;
				}
				g.SetClip(0, y, 240, scrollY);
				string strText;
				// Crops passing Check(256) name their chip model in the message; others use the
				// crop's own name.
				if (crop_.Check(256))
				{
					data.ChipModel cModel = apdat_.GetCropChipModel(crop_);
					strText = StringUtil.Replace(LT("<co=003CFF>『<0>』</co>が\n設置可能になりました!!"), cModel.name_);
				}
				else
				{
					strText = StringUtil.Replace(LT("<co=003CFF>『<0>畑』</co>が\n設置可能になりました!!"), crop_.name_);
				}
				bririlin.unity.ui.TextLayout.Draw(g, strText, 30, y, 180, 44, main.AppData.COLOR_BLACK, 4
					, 34);
				g.ClearClip();
				// The seb[8] marker appears from frame 60.
				if (frame_ >= 60)
				{
					apdat_.resCom_.seb[8].Draw(g, rect[MyFormBase.WNDRET_BOX_RIGHT] - 4, rect[MyFormBase.WNDRET_BOX_BOTTOM] - 5
						, apdat_.resCom_.img, -1);
				}
				surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			}
			else
			{
				// Every type not handled above is drawn by _draw9.
				_draw9(g);
			}
		}
	}
}
