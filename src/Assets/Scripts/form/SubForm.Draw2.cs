/*
 * Draws the body of the sub form for the window kind held in `type_`. The kinds are profit
 * reports, the farm overview with its sales graph and crop ranking, the item list, the facility
 * lists, the item-use animation on a resident, and the announcements for a new building, customer
 * or resident; any other kind is passed on to `_draw3`. Each branch first calls `DrawWindow`,
 * which returns a coordinate array read through the `WNDRET_` constants, and lays out everything
 * relative to it. The branches read form state (`page_`, `select_`, `scrollValue_`, `frame_`,
 * `value1_`, `ary1_`, `list1_` and others) and `apdat_`, and register tap areas with
 * `GameView.AddTouch`. Animated branches take every phase from comparisons of `frame_` with fixed
 * or stored thresholds, so they rely on `frame_` advancing between draws.
 */
using game;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using surface;
using main;
using data;

namespace form
{
	public partial class SubForm : MyFormBase 
	{
		/// <summary>
		/// Each `if` branch is self-contained and returns nothing; within a branch, later fills
		/// paint over earlier ones, so moving a fill changes what stays visible.
		/// </summary>
		private void _draw2(Graphics g)
		{
			bool free = 0 != apdat_.save_.ints[10];

			int x, y;
			int left, top, bottom;

			// Report window with three pages: pages 0 and 1 share one table layout fed from
			// `recordReports_[page_]`, and any other page lists upkeep details.
			if (type_ == TYPE_REPORT)
			{
				if (page_ == 0 || page_ == 1)
				{
					// Both arrays are indexed by `page_`, which the enclosing check limits to 0 or
					// 1.
					string [] pageName = { LT("今月"), LT("年間") };
					string [] text = { LT("今月利益表"), LT("本年度利益表") };
					
					// ウィンドウ
					int [] box = DrawWindow(g, 224, 174, text[page_] + " " + (page_+1) + "/" + 3,
						8, 24, 21, WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW);
					// `left` is the inner box's left edge, and every column below is offset from
					// it.
					left = box[WNDRET_BOX_LEFT];
					top = box[WNDRET_BOX_TOP];
					
					// ヘッダー
					top = GetBoxHeaderY(box[WNDRET_BOX_TOP]);

					// The header row uses the y from `GetBoxHeaderY`, while the table rows below
					// are measured from the raw box top instead.
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(pageName[page_], 	left+10, top);
					g.DrawString(LT("収入"), 		left+96, top);
					g.DrawString(LT("支出"), 		left+156, top);

					// `top` goes back to the inner box top because the row formula below adds its
					// own 9-pixel offset.
					top = box[WNDRET_BOX_TOP];
					long income = 0;
					long spend = 0;
					// `rep[0]` holds incomes and `rep[1]` holds spends, each indexed by report
					// category; only categories 0 to 4 are read here.
					long [][] rep = apdat_.recordReports_[page_];

					// リスト
					for(int i = 0; i < 6; ++i)
					{
						// Rows are 16 pixels apart from `top` plus 9, so for example row 2 sits 41
						// pixels below the box top.
						int	rowY = top + 9 + i*16;
						string rowLabel = string.Empty;
						long inc = 0;
						long spe = 0;
						// The sixth row shows the totals. Rows 0 to 4 add into `income` and
						// `spend` before it, so the totals are complete only because this row
						// comes last in the loop.
						if (i == 5)
						{
							rowLabel = LT("合計");
							inc = income;
							spe = spend;
						}
						else
						{
							// `REPORTTEXT` is read for indexes 0 to 4 only; the totals row
							// supplies its own label.
							rowLabel = LT(AppData.REPORTTEXT[i]);
							inc = rep[0][i];	// 収入
							spe = rep[1][i];	// 支出
							income += inc;	// 収入合計
							spend += spe;	// 支出合計
						}
						
						g.SetColor(AppData.COLOR_AQUA);
						g.DrawString(rowLabel, left + 43, rowY, 4);
						
						// `REPORTFLAGS` is read for all six rows, the totals row included.
						// Checking it against 1 decides whether the income figure is drawn for
						// that row, and checking it against 2 does the same for the spend figure.
						if (BitUtil.Check(AppData.REPORTFLAGS[i], 1))
						{
							g.SetColor(AppData.COLOR_DARK_BLUE);
							g.DrawString(YEN(inc), left + 114, rowY, 4);
						}
						if (BitUtil.Check(AppData.REPORTFLAGS[i], 2))
						{
							g.SetColor(AppData.COLOR_RED);
							g.DrawString(YEN(spe), left + 197, rowY, 4);
						}

						// A one-pixel separator under each row, starting 24 pixels in and ending 6
						// pixels short of the box's right edge.
						g.SetColor(Graphics.GetColorOfRGB(255, 240, 255));
						g.FillRect(left+24, rowY+12, box[WNDRET_BOX_WIDTH]-6-24, 1);
					}
				
					// フッター
					top = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
					
					// `top` and `bottom` both receive the footer y; only `bottom` is used for the
					// close command.
					top = bottom 	= GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
					
					g.SetColor(AppData.COLOR_BLACK);
					// `DrawCommand` returns the command's rectangle, and its four values become
					// the tap area for touch id 2, with a margin of 40 on every side.
					int [] rect = DrawCommand(g, LT("閉じる"), 120, bottom, 2, true, 10, true);
					
					GameView.AddTouch(g, 2,
					                  rect[0], rect[1], rect[2], rect[3], 0,
					                  TouchOption.Create(2).Margin(40, 40, 40, 40));
				}
				else
				{
					// Upkeep page. Each `ary1_` entry is an `int[]`: index 0 selects a model in
					// `chipModels_`, index 1 is drawn as a plain number in the building column,
					// and index 2 is drawn as yen.
					int [] box = DrawWindow(g, 224, 174, LT("維持費の詳細") + " " + (page_+1) + "/" + 3,
						8, 24, 21,
						WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW);
					
					x = box[WNDRET_BOX_LEFT] + 10;
					y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
					
					int up = 0;
					
					int lineMax = 6;
					// The scrollbar is sized by the entry count against six visible lines,
					// matching the six rows drawn below.
					int count = ary1_.Size();
					int h = box[WNDRET_BOX_HEIGHT] - 3;
					
					// スクロールバー
					GameView.AddTouch(g, 12,
					                  box[WNDRET_RIGHT]-6, box[WNDRET_BOX_TOP]+1, 3, h+up, 0x040000,
					                  TouchOption.Create(count, lineMax).Margin(240, 0, 0, 0));
					
					// ヘッダー
					g.SetColor(Graphics.GetColorOfRGB(60, POINT_DIV_QUANTITY, 200));
					
					g.DrawString(LT("名前"),   box[WNDRET_BOX_LEFT] + 10, y);
					g.DrawString(LT("建築"),   box[WNDRET_BOX_RIGHT] - 80, y,	4);
					g.DrawString(LT("維持費/月"), box[WNDRET_BOX_RIGHT] - 10, y, 4);

					// List rows start 7 pixels below the box top and step 16 pixels.
					y = box[WNDRET_BOX_TOP] + 7;

					for(int i = 0; i < 6; ++i)
					{
						// The window shows six consecutive entries starting at `scrollValue_`.
						// Indexes past the end are skipped, so a short list leaves blank rows
						// rather than failing.
						int fi = scrollValue_+i;
						if (fi >= ary1_.Size())
						{
							continue;
						}

						int [] a = (int[])ary1_.ElementAt(fi);

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(apdat_.chipModels_[a[0]].name_, x, y);

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(JString.ValueOf(a[1]), box[WNDRET_BOX_RIGHT] - 86, y, 4);

						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(YEN(a[2]), box[WNDRET_BOX_RIGHT] - 10, y, 4);

						y += 16;
					}
					
					x = box[WNDRET_BOX_LEFT]+5;


					// The footer row shows totals from `value1_` and `value2_`, which this method
					// does not compute; they must be kept in step with `ary1_` elsewhere.
					y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
					
					g.SetColor(Graphics.GetColorOfRGB(60, POINT_DIV_QUANTITY, 200));
					g.DrawString(LT("合計"),   box[WNDRET_BOX_LEFT] + 10, y);

					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.DrawString(JString.ValueOf(value1_), box[WNDRET_BOX_RIGHT] - 86, y, 4);
					g.DrawString(YEN(value2_), box[WNDRET_BOX_RIGHT] - 10, y, 4);
				}
			}
			else if (type_ == TYPE_ZENTAI_INFO)
			{
				// Farm overview window: the title is the saved string at `strs[0]` followed by the
				// page number out of 2.
				string name = apdat_.save_.strs[0];	// 農園の農場名
				
				int flag = WNDFLAG_BOX;
				flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				
				int [] box = DrawWindow(g, 224, 205, name+" " + (page_+1) + "/" + 2,
					8, 21, 21, flag);
				
				x = box[WNDRET_BOX_LEFT]+10;
				y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				
				// Page 0 is the summary. It has a profit line, a 12-month sales graph, a shipments
				// row and three count rows, and `select_` values 0 to 4 pick one of the five
				// touchable rows.
				if (page_ == 0)
				{
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LF("10,,+1"), apdat_.bibleData_[apdat_.save_.ints[28]].name_, box[WNDRET_BOX_LEFT], y, 1);
					// Frame 9 of sprite 125 is always drawn. When `ints[28]` is positive, frame
					// `ints[28]-1` is drawn over it at the same spot, so a stored 0 leaves only
					// the base frame.
					apdat_.resCom_.seb[125].DrawFrame(g, box[WNDRET_BOX_LEFT]+85, y-4, apdat_.resCom_.img, 9);
					
					if (apdat_.save_.ints[28] > 0)
					{
						apdat_.resCom_.seb[125].DrawFrame(g, box[WNDRET_BOX_LEFT]+85, y-4, apdat_.resCom_.img,
						                                  apdat_.save_.ints[28]-1);
					}
					
					// The stored year is zero-based, so `ints[0]` of 0 is shown as year 1.
					g.DrawString(LF("10,,+1"),
					             StringUtil.Replace(LT("<0>年目"),
					                                JString.ValueOf(apdat_.save_.ints[0]+1)), box[WNDRET_BOX_RIGHT], y, 4);

					long inc = 0;
					long spe = 0;
					long [][] rep;
					// `value3_` switches the whole page between two periods. With 0 it uses
					// `recordReports_[0]`, the monthly labels and the current sales series; any
					// other value uses `recordReports_[1]` and the old yearly series.
					if (value3_ == 0)
					{
						rep = apdat_.recordReports_[0];
					}
					else
					{
						rep = apdat_.recordReports_[1];
					}
					// Sums categories 0 to 4 inclusive, the same five categories that the report
					// table adds into its totals row.
					for(int i = 0; i <= 4; ++i)
					{
						inc += rep[0][i];	// 収入
						spe += rep[1][i];	// 支出
					}
					
					int w1 = box[WNDRET_BOX_LEFT]+92;
					int w2 = box[WNDRET_BOX_LEFT]+106;
					int w3 = 84;
					int wp = 95;
					
					int w4 = box[WNDRET_BOX_LEFT]+RACE_W;
					int w5 = box[WNDRET_BOX_LEFT]+202;
					
					int w6 = box[WNDRET_BOX_LEFT]+4;
					int w7 = box[WNDRET_BOX_LEFT]+105;
					
					y = box[WNDRET_BOX_TOP]+4;
					
					int x1 = box[WNDRET_BOX_LEFT]+8;
					int x2 = box[WNDRET_BOX_RIGHT]-20;
					
					g.SetColor(AppData.COLOR_BLUE);

					// The label defaults to the yearly text and switches to the monthly one when
					// `value3_` is 0; in non-Japanese text it moves 15 pixels left.
					string profitLabel = LT("利益/年");
					if (value3_ == 0)
					{
						profitLabel = LT("利益/月");
					}
					g.DrawString(LF("10,,+1"), profitLabel, box[WNDRET_BOX_LEFT]+34+(Jp() ? 0 : -15), y);
					
					// 利益/年
					long ans = inc-spe;
					
					if (select_ == 0)
					{
						AppData.FillRect(g, w1, y-1, w3, 14, AppData.COLOR_SELECT);
					}
					
					// Profit is drawn black when zero or positive and red when negative.
					g.SetColor(ans >= 0 ? AppData.COLOR_BLACK : AppData.COLOR_RED);
					g.DrawString(YEN(ans), box[WNDRET_BOX_LEFT]+171, y, 4);
					
					if (select_ == 0)
					{
						apdat_.resCom_.seb[0].Draw(g, w4, y+8, apdat_.resCom_.img);
					}
					
					// Touch id 3 carries `0x020000` here, and the later summary rows use
					// `0x020001` to `0x020004`, so the low bits tell which summary row was tapped;
					// `Arg` repeats the same rectangle.
					GameView.AddTouch(g, 3,
					                  w1, y-1, w3, 14, 0x020000,
					                  TouchOption.Create(0x100).Arg(
						w1, y-1, w3 ,14).Margin(30, 20, 10, 5));
					
					y += 14;
					
					// The four fills below are each inset one more pixel (0, 1, 2, 3). They leave
					// a grey, light grey and blue border around a yellow graph background.
					int outerFrameColor = Graphics.GetColorOfRGB(212, 212, 212);
					int lightFrameColor = Graphics.GetColorOfRGB(233, 233, 233);
					int blueFrameColor = Graphics.GetColorOfRGB(119, 152, 255);
					int separatorColor = Graphics.GetColorOfRGB(142, 204, 206);
					int cellBorderColor = Graphics.GetColorOfRGB(208, 234, 235);
					int highlightOuterColor = Graphics.GetColorOfRGB(255, 179, 197);
					int highlightInnerColor = Graphics.GetColorOfRGB(255, 212, 222);
					int graphBackgroundColor = Graphics.GetColorOfRGB(255, 250, 198);
					int darkCellColor = Graphics.GetColorOfRGB(234, 232, 230);
					
					int ca = Graphics.GetColorOfRGB(247, 249, 251);
					
					// Month cells alternate between these two backgrounds by column parity.
					int [] colors = new int[] {darkCellColor, ca};

					// The graph box is 182 by 66 pixels and its baseline sits 54 pixels below its
					// top. With 13-pixel cells, the 12 months span 156 pixels starting 21 pixels
					// in.
					int boxTop = y;
					int boxLeft = box[WNDRET_BOX_LEFT]+12;
					int boxWidth = 182;	// 幅
					int boxHeight = 66;
					
					// グラフ
					int graphLeft = boxLeft+21;
					
					int graphBaseY = boxTop+54;
					int cellWidth = 13;
					int cellHeight = 9;
					
					g.SetColor(outerFrameColor);
					g.FillRect(boxLeft, boxTop, boxWidth, boxHeight);
					
					g.SetColor(lightFrameColor);
					g.FillRect(boxLeft+1, boxTop+1, boxWidth-2, boxHeight-2);
					
					g.SetColor(blueFrameColor);
					g.FillRect(boxLeft+2, boxTop+2, boxWidth-4, boxHeight-4);
					
					g.SetColor(graphBackgroundColor);
					g.FillRect(boxLeft+3, boxTop+3, boxWidth-6, boxHeight-6);
					
					g.SetColor(separatorColor);
					g.FillRect(boxLeft+2, graphBaseY-1, boxWidth-4, 1);
					
					// `maxSales` never goes below 10000. With small sales, for example 2000 in the
					// best month, bars then reach only a fifth of full height instead of filling
					// it.
					long maxSales = 10000;

					long [] monthlyIncome = new long[12];
					
					// 各農作物の売上金をまとめて計算
					long [] monthlyQuantity = new long[12];

					long allQuantity = 0;
					long yearQuantity = 0;
					
					// Totals over all crop slots, skipping null ones. Each crop's monthly
					// quantities and sales are added into the 12-month arrays using the index
					// range of its `monthlyQuantity_` array; `allQuantity` accumulates
					// `yearSalesMoney_` and `yearQuantity` accumulates `yearQuantity_`.
					for(int i = 0; i < apdat_.cropData_.Length; ++i)
					{
						if (apdat_.cropData_[i] == null)
						{
							continue;
						}
						for(int j = 0; j < apdat_.cropData_[i].monthlyQuantity_.Length; ++j)
						{
							monthlyQuantity[j] += apdat_.cropData_[i].monthlyQuantity_[j];
							monthlyIncome[j] += apdat_.cropData_[i].monthlySales_[j];
						}

						allQuantity += apdat_.cropData_[i].yearSalesMoney_;
						yearQuantity += apdat_.cropData_[i].yearQuantity_;
					}

					// `sellData` only sets the graph scale: this period's income in monthly mode,
					// or `oldSalesMoeny_` in yearly mode.
					long [] sellData = monthlyIncome;
					
					if (value3_ != 0)
					{
						sellData = apdat_.oldSalesMoeny_;
					}

					// 最大の値参照/
					for (int i = 0; i < sellData.Length; ++i)
					{
						// Absolute values are used, so a large negative month also sets the scale;
						// for example `{5000, -25000}` gives `maxSales` of 25000.
						long sales = sellData[i];
						if (sales < 0)
						{
							sales *= -1;
						}
						if (maxSales < sales)
						{
							maxSales = sales;
						}
					}
					
					x = graphLeft;
					y = graphBaseY;
					
					// For a non-negative `ints[1]` this equals `ints[1] % 12`. Monthly mode
					// advances it before each column, so column 0 shows the following month and
					// column 11 wraps back to `ints[1] % 12`. The loop leaves that value in
					// `ggnow`, and the shipments row below uses it.
					int ggnow = (apdat_.save_.ints[1] - 12 + 12) % 12;
					for(int i = 0; i < 12; ++i)
					{
						g.SetColor(cellBorderColor);
						g.FillRect(x, y, cellWidth, cellHeight);
						// Column `i` uses background `(i+1)%2`, so the first month column gets the
						// light colour and the extra cell drawn after the loop gets the dark one.
						g.SetColor(colors[(i+1)%2]);
						g.FillRect(x+1, y, cellWidth-2, cellHeight);
						
						long monthSales = 0;
						if (value3_ == 0)
						{
							ggnow = (ggnow+1)%12;
							apdat_.resNum_.seb[11].DrawFrame(g, x, y+1, apdat_.resNum_.img, ggnow);
							monthSales = monthlyIncome[ggnow];
						}
						else
						{
							// Yearly mode labels the columns with frames 11 down to 0 from left to
							// right, and reads `oldSalesMoeny_` in plain index order.
							apdat_.resNum_.seb[11].DrawFrame(g, x, y+1, apdat_.resNum_.img, 11-i);
							monthSales = apdat_.oldSalesMoeny_[i];
						}
						
						// Bar height is scaled to 48 pixels in thousandths. For example, 5000
						// against a `maxSales` of 20000 gives 250 thousandths and a 12-pixel bar.
						// A positive month that rounds to 0 is raised to 1 pixel so it stays
						// visible.
						int vv = (int)(monthSales * 1000 / maxSales * 48 / 1000);
						if (vv == 0 && monthSales > 0)
						{
							vv = 1;
						}
						
						int barX = graphLeft+i*cellWidth;
						
						// The bar sprite's top is placed `vv` pixels above the baseline, and the
						// same thousandths value (250 in the example above) is passed on to
						// `DrawSeb2`.
						apdat_.DrawSeb2(g, barX+2, graphBaseY-1-vv, apdat_.resCom_.seb[117], apdat_.resCom_.img,
						                0, POINT_DIV_MONEY,
						                (int)(monthSales * 1000 / maxSales));
						
						int ggn, ggx;
						
						// Decides which column gets the highlight frame. In monthly mode it is the
						// column whose month equals `ints[1]`, which by the trace above is column
						// 11; in yearly mode `ggx` is fixed at 11, so it is also the rightmost
						// column.
						if (value3_ == 0)
						{
							ggn = ggnow;
							ggx = apdat_.save_.ints[1];
							monthSales = monthlyIncome[i];
						}
						else
						{
							ggn = i;
							ggx = 11;
							monthSales = monthlyIncome[i];
						}
						
						if (ggn == ggx)
						{
							if (monthSales < 0)
							{
								monthSales *= -1;
							}

							g.SetColor(highlightOuterColor);
							// The two highlight rectangles rise from 52 pixels above the label row
							// and are 61 and 59 pixels tall, framing the bar area of that column.
							g.DrawRect(x-1, y-28-24, cellWidth, 61);
							
							g.SetColor(highlightInnerColor);
							g.DrawRect(x, y-27-24, cellWidth-2, 59);
						}

						x += cellWidth;
					}
					
					// Monthly mode adds one extra label cell to the left of the first column,
					// showing frame 12 of the same number sprite.
					if (value3_ == 0)
					{
						x = graphLeft - cellWidth;
						
						g.SetColor(cellBorderColor);
						g.FillRect(x, y, cellWidth, cellHeight);
						g.SetColor(colors[0]);
						g.FillRect(x+1, y, cellWidth-2, cellHeight);
						apdat_.resNum_.seb[11].DrawFrame(g, x, y+1, apdat_.resNum_.img, 12);
					}
					
					y = box[WNDRET_BOX_TOP]+73;
					g.SetColor(AppData.COLOR_BLACK);
					
					int labelWidth = 48;
					int salesWidth = 91;
					int quantityWidth = 56;
					int rowHeight = 13;
					
					int labelLeft = box[WNDRET_BOX_LEFT]+4;
					int salesLeft = labelLeft + labelWidth+1;
					int quantityLeft = salesLeft + salesWidth+1;
					// Shipments row at box top + 85. Its columns are a 48-pixel label, 91-pixel
					// sales and 56-pixel quantity, each followed by a 1-pixel gap.
					int shipmentRowY = box[WNDRET_BOX_TOP]+85;
					
					g.SetColor(Graphics.GetColorOfRGB(44, 215, 159));
					g.FillRect(labelLeft, shipmentRowY, labelWidth, rowHeight);
					
					g.SetColor(Graphics.GetColorOfRGB(211, 242, 179));
					// When `select_` is 1, the selection colour replaces the green fill on both
					// value cells.
					if (select_ == 1)
					{
						g.SetColor(AppData.COLOR_SELECT);
					}
					g.FillRect(salesLeft, shipmentRowY, salesWidth, rowHeight);
					
					g.SetColor(Graphics.GetColorOfRGB(211, 242, 179));
					if (select_ == 1)
					{
						g.SetColor(AppData.COLOR_SELECT);
					}
					g.FillRect(quantityLeft, shipmentRowY, quantityWidth, rowHeight);

					g.SetColor(AppData.COLOR_BLUE);

					if (value3_ == 0)
					{
						g.DrawString(LF("10,-1,+1"), LT("出荷/月"), x1, shipmentRowY+1, 1, AppData.COLOR_BLUE);
						// `ggnow` still holds the month left by the graph loop (`ints[1] % 12`),
						// so this row shows that month's income and quantity from the crop totals.
						apdat_.DrawNumConnmaImage(g, 21, string.Empty, monthlyIncome[ggnow], AppData.NUM_YEN, salesLeft+salesWidth-1, shipmentRowY+1, 0, 4);
						apdat_.DrawNumConnmaImage(g, 21, string.Empty, monthlyQuantity[ggnow], AppData.NUM_KO, quantityLeft+quantityWidth-1, shipmentRowY+1, 0, 4);
					}
					else
					{
						g.DrawString(LF("10,-1,+1"), LT("出荷/年"), x1, shipmentRowY+1, 1, AppData.COLOR_BLUE);
						// Yearly mode shows the per-crop yearly totals gathered above rather than
						// a single month.
						apdat_.DrawNumConnmaImage(g, 21, string.Empty, allQuantity, AppData.NUM_YEN, salesLeft+salesWidth-1, shipmentRowY+1, 0, 4);
						apdat_.DrawNumConnmaImage(g, 21, string.Empty, yearQuantity, AppData.NUM_KO, quantityLeft+quantityWidth-1, shipmentRowY+1, 0, 4);
					}

					if (select_ == 1)
					{
						apdat_.resCom_.seb[0].Draw(g, w5, shipmentRowY+8, apdat_.resCom_.img);
					}
					
					// One touch area covers the sales and quantity cells together, 147 pixels
					// wide.
					GameView.AddTouch(g, 3,
					                  salesLeft, shipmentRowY, salesWidth+quantityWidth, rowHeight, 0x020001,
					                  TouchOption.Create(0x100).Arg(
						salesLeft, shipmentRowY, salesWidth+quantityWidth ,rowHeight).Margin(30, 20, 10, 5));
					
					y = shipmentRowY+16;
					
					int frameLeft = box[WNDRET_BOX_LEFT]+4;
					int frameWidth = 101;
					
					// Each of the three count rows gets two 14-pixel outline boxes, a 101-pixel
					// one under the label and a 95-pixel one under the value; the rows step 14
					// pixels.
					AppData.DrawRect(g, frameLeft, y-2, frameWidth, 14, Graphics.GetColorOfRGB(0xda, 0xe5, 0xe9));
					AppData.DrawRect(g, w7, y-2, 95, 14, Graphics.GetColorOfRGB(0xda, 0xe5, 0xe9));
					
					if (select_ == 2)
					{
						AppData.FillRect(g, w2, y-1, wp, 13, AppData.COLOR_SELECT);
					}
					
					g.DrawString(LF("10,-1,+1"), LT("農園の作物"), x1, y, 1, AppData.COLOR_BLUE);
					// The count is the size of the list returned by `GetCropFindList`, fetched
					// again on every draw.
					apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetCropFindList().Size(), AppData.NUM_KO, x2, y, 0, 4);
					
					if (select_ == 2)
					{
						apdat_.resCom_.seb[0].Draw(g, w5, y+8, apdat_.resCom_.img);
					}
					
					GameView.AddTouch(g, 3,
					                  w2, y-1, wp, 13, 0x020002,
					                  TouchOption.Create(0x100).Arg(
						w2, y-1, wp,13).Margin(30, 20, 10, 5));
					
					y += 14;
					
					AppData.DrawRect(g, frameLeft, y-2, frameWidth, 14, Graphics.GetColorOfRGB(0xda, 0xe5, 0xe9));
					AppData.DrawRect(g, w7, y-2, 95, 14, Graphics.GetColorOfRGB(0xda, 0xe5, 0xe9));
					
					if (select_ == 3)
					{
						AppData.FillRect(g, w2, y-1, wp, 13, AppData.COLOR_SELECT);
					}
					
					g.DrawString(LF("10,-1,+1"), LT("来園する観光客"), x1, y, 1, AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetFindCustomerList().Size(), AppData.NUM_NIN, x2, y, 0, 4);
					
					if (select_ == 3)
					{
						apdat_.resCom_.seb[0].Draw(g, w5, y+8, apdat_.resCom_.img);
					}
					
					GameView.AddTouch(g, 3,
					                  w2, y-1, wp, 13, 0x020003,
					                  TouchOption.Create(0x100).Arg(
						w2, y-1, wp,13).Margin(30, 20, 10, 5));
					
					y += 14;
					
					AppData.DrawRect(g, frameLeft, y-2, frameWidth, 14, Graphics.GetColorOfRGB(0xda, 0xe5, 0xe9));
					AppData.DrawRect(g, w7, y-2, 95, 14, Graphics.GetColorOfRGB(0xda, 0xe5, 0xe9));
					
					if (select_ == 4)
					{
						AppData.FillRect(g, w2, y-1, wp, 13, AppData.COLOR_SELECT);
					}
					
					g.DrawString(LF("10,-1,+1"), LT("農園の歩み"), x1, y, 1, AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, 20, string.Empty, apdat_.GetEventLogList().Size(), AppData.NUM_KO, x2, y, 0, 4);
					
					if (select_ == 4)
					{
						apdat_.resCom_.seb[0].Draw(g, w5, y+8, apdat_.resCom_.img);
					}
					
					GameView.AddTouch(g, 3,
					                  w2, y-1, wp, 13, 0x020004,
					                  TouchOption.Create(0x100).Arg(
						w2, y-1, wp,13).Margin(30, 20, 10, 5));
					
					// The footer follows `select_`; any value outside 0 to 4 keeps the generic
					// message.
					string footerMessage = LT("タッチで詳細を見ます");
					if (select_ == 0)
					{
						footerMessage = LT("タッチで利益の内訳を見ます");
					}
					else if (select_ == 1)
					{
						footerMessage = LT("タッチで出荷情報を見ます");
					}
					else if (select_ == 2)
					{
						footerMessage = LT("タッチで作物の一覧を見ます");					
					}
					else if (select_ == 3)
					{
						footerMessage = LT("タッチで観光客の一覧を見ます");					
					}
					else if (select_ == 4)
					{
						footerMessage = LT("タッチで農園の歩みを見ます");					
					}

					bottom = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);

					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LF("10,,+1"), footerMessage, 120, bottom, 2);
				}
				else
				{
					// Page 1 is the crop ranking. `ary1_` holds `RankingCropData` entries drawn in
					// seven 20-pixel rows, and `lineMax` of 7 matches that count.
					int up = 0;
					int lineMax = 7;
					
					int count = ary1_.Size();
					int h = box[WNDRET_BOX_HEIGHT] - 3;
					
					GameView.AddTouch(g, 12,
					                  box[WNDRET_RIGHT]-6, box[WNDRET_BOX_TOP]+1, 3, h+up, 0x040000,
					                  TouchOption.Create(count, lineMax, 0x020000));
					
					y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
					
					string rankingTitle = LT("作物ﾗﾝｷﾝｸﾞ");
					int w1 = 199;
					int w2 = 20;

					int x1 = box[WNDRET_BOX_LEFT]+4;
					int x3 = box[WNDRET_BOX_LEFT]+4;
					int x4 = box[WNDRET_BOX_LEFT]+24;
					
					int x5 = 132;
					int x6 = box[WNDRET_BOX_RIGHT]-6;
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(rankingTitle,
						box[WNDRET_BOX_LEFT], y);
					
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LT("順位"), x5, y, 2);

					g.DrawString(LT("収穫量"), x6, y, 4);

					y = box[WNDRET_BOX_TOP]+6;
					
					for(int i = 0; i < 7; ++i)
					{
						// Rows use absolute indexes from `scrollValue_` and stop at the end of the
						// list, leaving the remaining slots empty.
						int fi = scrollValue_+i;
						if (fi >= ary1_.Size())
						{
							break;
						}
						
						RankingCropData ar = (RankingCropData)ary1_.ElementAt(fi);
						
						// `select_` is compared with the absolute index, so the highlight moves
						// with scrolling and is simply not drawn when the selection is off-screen.
						if (select_ == fi)
						{
							AppData.FillRect(g, x1, y-4, w1, w2, AppData.COLOR_SELECT);
						}
						
						// 作物アイコン
						apdat_.DrawCropIcon2(g, x3, y-3, apdat_.cropData_[ar.id_]);
						
						string cropName = ar.GetName();
						
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,+1"), cropName, x4, y);
						g.DrawString(StringUtil.Replace(LT("<0>位"), JString.ValueOf(ar.GetRanking())), x5, y, 2);
						g.DrawString(StringUtil.Replace(LT("<0>個"), JString.ValueOf(ar.GetValue())), x6, y, 4);

						if (select_ == fi)
						{
							apdat_.resCom_.seb[0].Draw(g, x1+w1+4, y+8, apdat_.resCom_.img);
						}
						
						// The tap value ORs the absolute entry index into `0x020000`, which lets
						// the handler find the entry directly.
						GameView.AddTouch(g, 11,
						                  box[WNDRET_BOX_LEFT], y-4, box[WNDRET_BOX_WIDTH]+1, w2, 0x020000 | fi);
						
						y += w2;
					}
					
					y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
					
					g.SetColor(AppData.COLOR_BLACK);
					
					string tp = LT("作物毎のﾗﾝｷﾝｸﾞﾃﾞｰﾀです");
					g.DrawString(tp, 120, y, 2);
				}
			}
			else if (type_ == TYPE_ITEM_LIST1)
			{
				// 使用する
				
				int flag = WNDFLAG_BOX;
				
				// A non-null `crop_` gives this window two pages with arrows, and the title gets a
				// "n/2" suffix.
				if (crop_ != null)
				{
					flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
				}
				
				string ss = LT("アイテムを使う");
				// `text_` and `text2_` replace the default title and name header whenever they are
				// non-null.
				if (text_ != null)
				{
					ss = text_;
				}
				if (crop_ != null)
				{
					ss += " " + (page_+1) + "/" + 2;
				}
				
				int [] box = DrawWindow(g, 224, 174, ss,
					9, 21, 21,
					flag);
				
				x = box[WNDRET_LEFT]+16;
				y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				
				string nameHeader = LT("ｱｲﾃﾑ名");
				if (text2_ != null)
				{
					nameHeader = text2_;
				}

				g.DrawString(LF("10,,+1"),
				             nameHeader,
				             x, y, 1, AppData.COLOR_AQUA);
				
				int up = 0;
				int lineMax = 6;
				
				// `list1_` holds indexes into `itemData_`; its length drives the scrollbar.
				int count = list1_.Length;
				int h = box[WNDRET_BOX_HEIGHT] - 3;
				
				// スクロールバー
				GameView.AddTouch(g, 12,
				                  box[WNDRET_RIGHT]-7, box[WNDRET_BOX_TOP], 3, h+up, 0x040000,
				                  TouchOption.Create(count, lineMax, 0x020000));
				
				x = box[WNDRET_BOX_LEFT]+6;
				int iconX = box[WNDRET_BOX_LEFT]+2;

				int gx2 = box[WNDRET_BOX_LEFT]+18;
				int nameX = box[WNDRET_BOX_LEFT]+20;

				// `texts` gets one x per value column, computed right to left from an edge at box
				// left + 202 using the widths in `list3_`. For example, with widths {30, 30} and
				// box left 8: the edge is 210, so `texts[1]` = 210-30+15-4 = 191 and `texts[0]` =
				// 180-30+15-4 = 161, and the edge ends at 150.
				int [] texts = null;
				int columnEdgeX = box[WNDRET_BOX_LEFT]+202;
				
				if (crop_ == null && human_ == null)
				{
					texts = new int[list3_.Length];
					for(int i = texts.Length - 1; i >= 0; --i)
					{
						texts[i] = columnEdgeX - list3_[i] + list3_[i] / 2 - 4;
						columnEdgeX -= list3_[i];
					}
				}
				else if (crop_ == null)
				{
					texts = new int[list3_.Length];
					for(int i = texts.Length - 1; i >= 0; --i)
					{
						texts[i] = columnEdgeX - list3_[i] + list3_[i] / 2 - 4;
						columnEdgeX -= list3_[i];
					}
				}
				else if (crop_ != null)
				{
					if (page_ == 0)
					{
						texts = new int[2];
						for(int i = texts.Length - 1; i >= 0; --i)
						{
							texts[i] = columnEdgeX - list3_[i] + list3_[i] / 2 - 4;
							columnEdgeX -= list3_[i];
						}
					}
					else
					{
						texts = new int[4];
						for(int i = texts.Length - 1; i >= 0; --i)
						{
							texts[i] = columnEdgeX - list3_[i+2] + list3_[i+2] / 2 - 4;
							columnEdgeX -= list3_[i+2];
						}
					}
				}

				// The stock number is right of nothing but anchored 12 pixels left of the leftmost
				// column edge.
				int stockX = columnEdgeX-12;
				
				y = box[WNDRET_BOX_TOP]+9;
				
				// Draws at most six rows from `scrollValue_`, stopping at the end of `list1_`.
				for(int i = scrollValue_; i < scrollValue_+6; ++i)
				{
					if (i >= list1_.Length)
					{
						break;
					}

					int ii = list1_[i];
					ItemData item = apdat_.itemData_[ii];
					
					// 作物アイコン
					apdat_.resCom_.seb[43].DrawFrame(g, iconX, y, apdat_.resCom_.img, item.icon_);
					
					if (select_ == i)
					{
						g.SetColor(AppData.COLOR_SELECT);
						g.FillRect(x+12, y, box[WNDRET_BOX_RIGHT]-5-(x+12)+1, 16);
					}

					if (page_ == 0)
					{
						g.SetColor(AppData.COLOR_BLACK);
						g.DrawString(LF("10,,+1"), item.name_, nameX, y+2, 1);
					}

					// Stock is looked up by the item's `id_`, not by its position in `list1_`.
					apdat_.DrawNumImage(g, 4, string.Empty, apdat_.stock_[item.id_], string.Empty, stockX, y+2, 0, 2);
					
					if (human_ == null && crop_ == null)
					{
						for(int j = 0; j < texts.Length; ++j)
						{
							// `qlist1_` is indexed by the same absolute row as `list1_`. A
							// positive entry draws frame 12 of sprite 21, a negative one frame 13
							// of sprite 22, and zero draws nothing.
							if (qlist1_[i][j] != 0)
							{
								int qid = 21;
								int qf = 12;
								
								if (qlist1_[i][j] < 0)
								{
									qid = 22;
									qf = 13;
								}
								
								apdat_.resNum_.seb[qid].DrawFrame(g, texts[j], y+2,
								                                  apdat_.resNum_.img, qf);
							}
							
							g.SetColor(AppData.COLOR_BLUE);
							if (StringEx.Length(item.explainShort_) > 0)
							{
								g.DrawString(LF("10,-5,+1"), item.explainShort_, texts[0], y+2, 1);
							}
						}
					}
					else if (crop_ == null)
					{
						for(int j = 0; j < texts.Length; ++j)
						{
							if (qlist1_[i][j] != 0)
							{
								int qid = 21;
								int qf = 12;
								
								if (qlist1_[i][j] < 0)
								{
									qid = 22;
									qf = 13;
								}
								
								apdat_.resNum_.seb[qid].DrawFrame(g, texts[j], y+2,
								                                  apdat_.resNum_.img, qf);
							}
						}
					}
					else if (page_ == 0)
					{
						for(int j = 0; j < texts.Length; ++j)
						{
							if (qlist1_[i][j] != 0)
							{
								int qid = 21;
								int qf = 12;
								
								if (qlist1_[i][j] < 0)
								{
									qid = 22;
									qf = 13;
								}
								
								apdat_.resNum_.seb[qid].DrawFrame(g, texts[j], y+2,
								                                  apdat_.resNum_.img, qf);
							}
						}
					}
					else
					{
						for(int j = 0; j < texts.Length; ++j)
						{
							// Page 1 with a crop reads entries 2 onward, matching the column
							// widths taken from `list3_[2]` onward.
							if (qlist1_[i][j+2] != 0)
							{
								int qid = 21;
								int qf = 12;
								
								if (qlist1_[i][j+2] < 0)
								{
									qid = 22;
									qf = 13;
								}
								
								apdat_.resNum_.seb[qid].DrawFrame(g, texts[j], y+2,
								                                  apdat_.resNum_.img, qf);
							}
						}
					}
					
					// Each 16-pixel row registers touch id 11 with the absolute index ORed into
					// its value.
					GameView.AddTouch(g, 11,
					                  box[WNDRET_BOX_LEFT], y,
					                  box[WNDRET_BOX_WIDTH]+1, 16, 0x020000 | i,
					                  TouchOption.Create(16));
					
					y += 16;
				}
				
				// ヘッダー
				
				y = GetBoxHeaderY(box[WNDRET_BOX_TOP]);
				
				// The header pass recomputes the column edges from the same base and draws the
				// vertical separators over the full box height.
				columnEdgeX = box[WNDRET_BOX_LEFT]+202;
				
				g.SetColor(Graphics.GetColorOfRGB(223, 231, 239));
				g.FillRect(columnEdgeX, box[WNDRET_BOX_TOP]+1, 1, box[WNDRET_BOX_HEIGHT]-3);
				
				if (page_ == 0)
				{
					for(int i = texts.Length - 1; i >= 0; --i)
					{
						columnEdgeX -= list3_[i];
						g.SetColor(Graphics.GetColorOfRGB(223, 231, 239));
						// Without `human_` or `crop_`, only the leftmost value column gets a
						// separator line; its text header is still drawn for every column.
						if (human_ != null || crop_ != null || i == 0)
						{
							g.FillRect(columnEdgeX, box[WNDRET_BOX_TOP]+1, 1, box[WNDRET_BOX_HEIGHT]-3);
						}
						g.SetColor(AppData.COLOR_AQUA);
						
						int cc = 0;
						if (!Jp())
						{
							cc = 3;
						}
						g.DrawString(LF("10,,+1"), textAry_[i], columnEdgeX+cc, y, 1);
					}
				}
				else
				{
					// Page 1 headers are parameter icons 8 to 11 instead of text, with one
					// separator per column.
					for(int i = texts.Length - 1; i >= 0; --i)
					{
						int j = (list3_.Length-1)-i;

						columnEdgeX -= list3_[j];
						g.SetColor(Graphics.GetColorOfRGB(223, 231, 239));
						g.FillRect(columnEdgeX, box[WNDRET_BOX_TOP]+1, 1, box[WNDRET_BOX_HEIGHT]-3);
						g.SetColor(AppData.COLOR_AQUA);
						
						apdat_.DrawParamIconCrop(g, columnEdgeX+2, y-2, 8+i);
					}
				}
				
				// The stock column header sits 25 pixels left of the last column edge, shifted 7
				// more pixels in non-Japanese text.
				columnEdgeX -= 25;
				
				g.SetColor(Graphics.GetColorOfRGB(223, 231, 239));
				g.FillRect(columnEdgeX, box[WNDRET_BOX_TOP]+1, 1, box[WNDRET_BOX_HEIGHT]-3);

				int iii = 0;
				if (!Jp())
				{
					iii = 7;
				}
				g.SetColor(AppData.COLOR_AQUA);
				g.DrawString(LF("10,-3,+1"), LT("所持"), columnEdgeX+iii, y, 1);

				// The cursor arrow is placed on the visible row `select_ - scrollValue_`, using
				// the same 9-pixel start and 16-pixel step as the rows.
				y = box[WNDRET_BOX_TOP]+9+16*(select_-scrollValue_);
				
				apdat_.resCom_.seb[0].Draw(g,
				                           box[WNDRET_BOX_RIGHT]-4, y+10, apdat_.resCom_.img);
				
				// The footer text is the full explanation of the item at `select_`, so `select_`
				// has to be a valid index into `list1_`.
				int selectedIndex = list1_[select_];
				ItemData selectedItem = apdat_.itemData_[selectedIndex];
				
				x = box[WNDRET_LEFT]+9;
				bottom = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);

				bririlin.unity.ui.TextLayout.Draw(LF("10,,+1"), g,
				                               selectedItem.explain_,
				                               120, bottom,
				                               AppData.COLOR_BLACK, 2);

				// A three-colour bar below the window carries the "touch to use" label.
				AppData.FillRect3(g,
				                  box[WNDRET_LEFT]+39, box[WNDRET_BOTTOM]+2, 153, 18,
				                  Graphics.GetColorOfRGB(235, 113, 73),
				                  Graphics.GetColorOfRGB(255, 178, 134),
				                  Graphics.GetColorOfRGB(255, 226, 206));
				
				g.DrawString(LF("11,,-1"), LT("タッチで使用"),
				             120,
				             box[WNDRET_BOTTOM]+6, 2, AppData.COLOR_BLACK);
			}
			else if (type_ == TYPE_FACILITY_GROUP_LIST)
			{
				string ss = LT("施設一覧");
				
				int flag = WNDFLAG_BOX;
				
				int [] box = DrawWindow(g, 224, 174, ss,
					9, 21, 21, flag);
				
				// スクロールバー
				int up = 0;
				int lineMax = 6;
				
				int count = ary1_.Size();
				// Unlike the other scrollbars in this method, the height here is the full inner
				// box height, bottom minus top.
				int h = box[WNDRET_BOX_BOTTOM] - box[WNDRET_BOX_TOP];
				
				GameView.AddTouch(g, 12,
				                  box[WNDRET_RIGHT]-6, box[WNDRET_BOX_TOP], 3, h+up, 0x040000,
				                  TouchOption.Create(count, lineMax, 0x020000));
				
				// ヘッダー
				
				y = box[WNDRET_TOP]+6;
				
				g.SetColor(AppData.COLOR_BLUE);

				g.DrawString(LF("10,,+1"), LT("建築数"),
				             box[WNDRET_BOX_LEFT]+97,
				             y);
				g.DrawString(LF("10,,+1"), LT("維持"),
				             box[WNDRET_BOX_RIGHT]-14,
				             y, 4);
				
				x = box[WNDRET_BOX_LEFT]+6;
				y = box[WNDRET_BOX_TOP]+4;
				
				for(int i = 0; i < ary1_.Size() && i < 6; ++i)
				{
					if (select_ == i+scrollValue_)
					{
						AppData.FillRect(g, x-3, y-2, 195, 18, AppData.COLOR_SELECT);
					}

					// `ary1_` holds `ChipModel` entries in this window, and row `i` shows entry `i
					// + scrollValue_`.
					ChipModel b = (ChipModel)ary1_.ElementAt(i+scrollValue_);
					
					g.SetColor(AppData.COLOR_BLACK);
					// A `crop_` of -1 means no crop icon; otherwise the icon is drawn and the name
					// moves 18 pixels right.
					if (b.crop_ == -1)
					{
						g.DrawString(LF("11,,"), b.name_, x, y);
					}
					else
					{
						apdat_.DrawCropIcon2(g, x, y-3, apdat_.cropData_[b.crop_]);
						g.DrawString(LF("11,,"), b.name_, x+16+2, y);
					}

					// `modelTable_` indexed by model id gives how many of that model are built.
					int builtCount = apdat_.map_.modelTable_[b.id_];

					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(JString.ValueOf(builtCount), x+111, y, 4);
						
					g.SetColor(AppData.COLOR_BLACK);

					// Upkeep shown is the per-unit upkeep times the built count; for example, 500
					// with 3 built shows 1500. Type 19 multiplies by the size of the research
					// building list instead.
					string mmn = YEN(b.upkeep_ * apdat_.map_.modelTable_[b.id_]);
					
					if (b.type_ == 19)
					{
						mmn = YEN(b.upkeep_ * apdat_.GetResearchBuildingList().Size());
					}

					g.DrawString(mmn, x+188, y, 4);
					
					if (select_ == i+scrollValue_)
					{
						apdat_.resCom_.seb[0].Draw(g,
						                           box[WNDRET_RIGHT]-10, y+6, apdat_.resCom_.img);
					}
					
					// In C# `+` binds tighter than `|`, so the value is `0x020000 | (i +
					// scrollValue_)`.
					GameView.AddTouch(g, 11,
					                  box[WNDRET_BOX_LEFT], y-2, box[WNDRET_BOX_WIDTH]+1, 18, 0x020000 | i+scrollValue_,
					                  TouchOption.Create().Margin(50, 0, 0, 0));
					
					y += 18;
				}
				
				y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString(LF("10,,+1"), LT("タッチで詳細情報"),
				             120, y, 2);
			}
			else if (type_ == TYPE_FACILITY_LIST)
			{
				// 建築物の施設　名前| スタッフ
				
				string ss = LT("施設一覧");
				
				int flag = WNDFLAG_BOX;
				
				int [] box = DrawWindow(g, 224, 174, ss,
					9, 21, 21, flag);
				
				// スクロールバー
				int up = 0;
				int lineMax = 6;
				
				int count = ary1_.Size();
				int h = box[WNDRET_BOX_BOTTOM] - box[WNDRET_BOX_TOP];
				
				GameView.AddTouch(g, 12,
				                  box[WNDRET_RIGHT]-6, box[WNDRET_BOX_TOP], 3, h+up, 0x040000,
				                  TouchOption.Create(count, lineMax, 0x020000));
				
				// ヘッダー
				
				x = box[WNDRET_LEFT]+46;
				
				y = box[WNDRET_TOP]+6;
				
				g.SetColor(AppData.COLOR_BLACK);
				
				g.DrawString(LT("名前"),
				             box[WNDRET_BOX_LEFT],
				             y);

				// Column headers depend on the selected model: if `Check(0x8000)` passes, two
				// icons are shown; otherwise type 16 shows a staff header.
				if (chipModel_.Check(0x8000))	// 人気,魅力度
				{
					apdat_.resCom_.seb[94].DrawFrame(g,
					                                 box[WNDRET_BOX_LEFT]+165,
					                                 y, apdat_.resCom_.img, 8);
					apdat_.resCom_.seb[94].DrawFrame(g,
					                                 box[WNDRET_BOX_LEFT]+199,
					                                 y, apdat_.resCom_.img, 7);
				}
				else if (chipModel_.type_ == 16)	// スタッフ
				{
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LT("ｽﾀｯﾌ"),
					             box[WNDRET_BOX_LEFT]+110-16,
					             y);
				}

				y = box[WNDRET_BOX_TOP]+4;
				
				for(int i = 0; i < ary1_.Size() && i < 6; ++i)
				{
					if (select_ == i+scrollValue_)
					{
						AppData.FillRect(g, box[WNDRET_BOX_LEFT]+6-3, y-2, 195, 18, AppData.COLOR_SELECT);
					}
					
					// `ary1_` holds `Building` objects in this window.
					game.Building b = (game.Building)ary1_.ElementAt(i+scrollValue_);
					
					g.SetColor(AppData.COLOR_BLACK);
					
					g.DrawString(b.GetName(), box[WNDRET_BOX_LEFT]+6, y);

					if (select_ == i+scrollValue_)
					{
						apdat_.resCom_.seb[0].Draw(g,
						                           box[WNDRET_RIGHT]-10, y+6, apdat_.resCom_.img);
					}

					if (chipModel_.type_ == 16)
					{
						// A building with no resident shows the available-to-hire label in red
						// instead of a name and head.
						if (b.resident_ != null)
						{
							g.SetColor(AppData.COLOR_BLACK);
							g.DrawString(b.resident_.GetName(), box[WNDRET_BOX_LEFT]+110+8, y);
							
							b.resident_.DrawHumanHead(g, box[WNDRET_BOX_LEFT]+110-8, y+16-4, 1);
						}
						else
						{
							g.SetColor(AppData.COLOR_RED);
							g.DrawString(LT("雇用可能"), box[WNDRET_BOX_LEFT]+110+8, y);
						}
					}

					// Models passing `Check(0x8000)` show popularity and appeal numbers; type 19
					// shows the extraction state instead.
					if (chipModel_.Check(0x8000))
					{
						apdat_.DrawNumImage(g, 6,
						                    b.GetPopular(),
						                    box[WNDRET_BOX_LEFT]+153, y, 0, 2);
						apdat_.DrawNumImage(g, 6,
						                    b.GetAppeal(),
						                    box[WNDRET_BOX_LEFT]+188, y, 0, 2);
					}
					else if (chipModel_.type_ == 19)
					{
						g.SetColor(AppData.COLOR_BLACK);
						
						string extractionLabel = LT("成分抽出ON");
						// When `BitUtil.Check` of the building's `flag_` against 4 passes, the
						// label switches to the OFF text in red.
						if (BitUtil.Check(b.flag_, 4))
						{
							g.SetColor(AppData.COLOR_RED);
							extractionLabel = LT("成分抽出OFF");
						}
						
						g.DrawString(extractionLabel,
						             box[WNDRET_BOX_LEFT]+130, y);
					}
					
					GameView.AddTouch(g, 11,
					                  box[WNDRET_BOX_LEFT], y-2, box[WNDRET_BOX_WIDTH]+1, 18, 0x020000 | i+scrollValue_,
					                  TouchOption.Create().Margin(50, 0, 0, 0));
					
					y += 18;
				}
				
				y = GetBoxFooterY(box[WNDRET_BOX_BOTTOM]);
				
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString(LT("タッチで移動する"),
				             120, y, 2);
			}
			else if (type_ == TYPE_USE_ITEM_RESIDENT)
			{
				// Item-use animation on `human_`. `list1_[0..2]` are the stat increases,
				// `list2_[0..2]` are the frames at which each stat starts changing, and `value1_`
				// is the frame where the result phase begins.
				int flag = WNDFLAG_BOX;
				
				int [] box = DrawWindow(g, 224, 174, LT("アイテムを使う"),
					9, 21, 5,
					flag);
				
				bririlin.unity.ui.TextLayout.Draw(g, human_.GetName(),
				                               120, box[WNDRET_TOP]+5,
				                               AppData.COLOR_BLACK, 2);
				
				int totalPlus = 0;
				
				data.Character chara = human_.GetCharacter();
				
				// 上がる値
				int increase, now;
				
				int eventId = eventIds_[0];
				// `totalPlus` is the sum of the three increases and decides later between the gain
				// and no-change presentations.
				for(int i = 0; i < 3; ++i)
				{
					totalPlus += list1_[i];
				}
				
				resEvents_[eventId].seb[15].DrawFrame(g, 120, box[WNDRET_BOX_TOP]+4, resEvents_[eventId].img, 1);
				// `GetBoundingRect(1)` gives the frame's size at indexes 2 and 3. The outline is
				// centred on x = 120 with a 1-pixel border; for example, a width of 100 gives left
				// 69 and width 101.
				short [] rect = resEvents_[eventId].seb[15].GetBoundingRect(1);
				
				int frameLeft = 120-rect[2]/2-1;
				int frameTop = box[WNDRET_BOX_TOP]+4-1;
				int frameWidth = rect[2]+1;
				int frameHeight = rect[3]+1;

				g.SetColor(Graphics.GetColorOfRGB(61, 0xae, 0xf6));
				g.DrawRect(frameLeft, frameTop, frameWidth, frameHeight);
				
				apdat_.resCom_.seb[31].DrawFrame(g, 88, box[WNDRET_BOX_TOP]+5, apdat_.resCom_.img, 0);
				
				if (page_ == 0)
				{
					// 能力の横幅
					int tx1 = box[WNDRET_BOX_LEFT]+41;
					int lineY = box[WNDRET_BOX_TOP]+75;
					int rowHeight = 18;
					
					int labelX = box[WNDRET_BOX_LEFT]+54;
					int valueX = box[WNDRET_BOX_LEFT]+133;
					int increaseX = box[WNDRET_BOX_LEFT]+146;
					
					// ｲﾝﾃﾞｯｸｽ
					int tx = box[WNDRET_BOX_LEFT]+36;
					
					// Non-Japanese text moves the value and increase columns 15 pixels right, and
					// the draw calls add another 10.
					if (!Jp())
					{
						increaseX += 15;
						valueX += 15;
					}
					
					apdat_.DrawParamIconChara(g, tx, lineY-2, 0);
					
					g.SetColor(AppData.COLOR_BLACK);					
					g.DrawString(LF("10,,+1"), LT("体力"), labelX, lineY);
					
					now = chara.GetStamina();
					increase = list1_[0];
					
					// Before the stat's start frame, the current value is drawn static. From then
					// on `DrawNumAnimation` runs from `now` to `now + increase`, using the frames
					// elapsed since the start frame and 10 as its last argument.
					if (frame_ >= list2_[0])
					{
						apdat_.DrawNumAnimation(g, 6, string.Empty, now, now+increase, string.Empty,
						                        valueX+(Jp() ? 0 : 10), lineY,
						                        0, 4, frame_-list2_[0], 10);
					}
					else
					{
						apdat_.DrawNumImage(g, 6, now, valueX+(Jp() ? 0 : 10), lineY, 0, 4);
					}
					
					// 数字の消える座標
					int increaseOffsetY = frame_ >= list2_[0]+4 && frame_ < list2_[0]+10 ? -1 : 0;
					
					// A zero increase shows no plus label. For frames from start + 4 to start + 9
					// the label is raised by one pixel.
					if (frame_ >= list2_[0] && increase != 0)
					{
						apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, list1_[0], string.Empty, increaseX+(Jp() ? 0 : 10), lineY+1+increaseOffsetY, 0, 1);
					}

					lineY += rowHeight;
					
					apdat_.DrawParamIconChara(g, tx, lineY-2, 1);
					
					g.SetColor(AppData.COLOR_BLACK);					
					g.DrawString(LF("10,,+1"), LT("労働"), labelX, lineY);
					
					now = chara.GetPower();
					increase = list1_[1];
					
					if (frame_ >= list2_[1])
					{
						apdat_.DrawNumAnimation(g, 6, string.Empty, now, now+increase, string.Empty,
						                        valueX+(Jp() ? 0 : 10), lineY,
						                        0, 4, frame_-list2_[1], 10);
					}
					else
					{
						apdat_.DrawNumImage(g, 6, now, valueX+(Jp() ? 0 : 10), lineY, 0, 4);
					}
					
					// 数字の消える座標
					increaseOffsetY = frame_ >= list2_[1]+4 && frame_ < list2_[1]+10 ? -1 : 0;
					
					if (frame_ >= list2_[1] && increase != 0)
					{
						apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, list1_[1], string.Empty, increaseX+(Jp() ? 0 : 10), lineY+1+increaseOffsetY, 0, 1);
					}

					lineY += rowHeight;
					
					apdat_.DrawParamIconChara(g, tx, lineY-2, 2);
					
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LF("10,,+1"), LT("知識"), labelX, lineY);
					
					now = chara.GetBrain();
					increase = list1_[2];
					
					if (frame_ >= list2_[2])
					{
						apdat_.DrawNumAnimation(g, 6, string.Empty, now, now+increase, string.Empty,
						                        valueX+(Jp() ? 0 : 10), lineY,
						                        0, 4, frame_-list2_[2], 10);
					}
					else
					{
						apdat_.DrawNumImage(g, 6, now, valueX+(Jp() ? 0 : 10), lineY, 0, 4);
					}
					
					// 数字の消える座標
					increaseOffsetY = frame_ >= list2_[2]+4 && frame_ < list2_[2]+10 ? -1 : 0;
					
					if (frame_ >= list2_[2] && increase != 0)
					{
						apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, list1_[2], string.Empty, increaseX+(Jp() ? 0 : 10), lineY+1+increaseOffsetY, 0, 1);
					}
				}
				
				y = box[WNDRET_BOX_TOP]+63;
				x = 120;
				
				// Before `value1_` the character stands in pose 21 (53 for type 2). After it, a
				// gain shows animation 68 with bubble 91, and no gain shows the standing pose with
				// a different argument.
				if (frame_ < value1_)
				{
					int ct = 21;
					
					if (chara.type_ == 2)
					{
						ct = 53;
					}
					
					apdat_.DrawCharacter(g, x, y, ct, 0, chara.height_,
					                     human_.body_, human_.face_,
					                     -1, -1);
				}
				else if (totalPlus > 0)
				{
					// The gain animation frame is `(frame_ - value1_)` modulo sprite 68's frame
					// count; type 2 characters use pose 53 frame 0 instead.
					int num = (frame_-value1_) % apdat_.resBody_.seb[68].GetMaxFrame();

					int tt = 68;
					if (chara.type_ == 2)
					{
						tt = 53;
						num = 0;
					}

					apdat_.DrawCharacter(g, x, y, tt, num, chara.height_,
					                     human_.body_, human_.face_,
					                     2, -1);
					
					apdat_.DrawFukidashi(g, x, y-30+loopCounter_/8%2, 91);
				}
				else
				{
					int ct = 21;
					
					if (chara.type_ == 2)
					{
						ct = 53;
					}
					
					apdat_.DrawCharacter(g, x, y, ct, 0, chara.height_,
					                     human_.body_, human_.face_,
					                     0, -1);
				}
				
				x = box[WNDRET_BOX_LEFT]+103;
				
				// アイテム使用演出
				y = box[WNDRET_BOX_TOP]+11+12;
				
				// The item icon starts `(36 - frame_) / 2` pixels above its rest point, 18 at
				// frame 0, and reaches it at frame 36. After that, frames where `frame_ / 4` is
				// even set `y` to -1, which the `y > 0` check hides, so the icon blinks.
				if (frame_ < 36)
				{
					// 上に
					y -= (36-frame_) / 2;
				}
				else if (frame_ / 4 % 2 == 0)
				{
					y = -1;
				}

				// The icon disappears for good once `frame_` reaches `value1_`.
				if (y > 0 && frame_ < value1_)
				{
					apdat_.resCom_.seb[43].DrawFrame(g, x-8, y, apdat_.resCom_.img, item_.icon_);
				}
				
				// Frames 36 to 47 play sprite 60 frames 0 to 11 at the item's rest point.
				if (frame_ >= 36 && frame_ < 48)
				{
					int xx = frame_-36;
					apdat_.resCom_.seb[60].DrawFrame(g, x, box[WNDRET_BOX_TOP]+11+12, apdat_.resCom_.img, xx);
				}
				
				if (frame_ >= value1_ && totalPlus == 0)
				{
					apdat_.DrawFukidashi(g, x, box[WNDRET_BOX_TOP]+18+loopCounter_/10%2, 93);
				}
				
				// Sprite 65 stays on frame 0 until `value1_`. Then it loops if there was a gain,
				// and sprite 66 loops if there was none.
				if (frame_ < value1_)
				{
					// キラ
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]-9, apdat_.resCom_.img, 0);
				}
				else if (totalPlus > 0)
				{
					// 上昇
					int lcf = apdat_.resCom_.seb[65].GetMaxFrame();
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]-9, apdat_.resCom_.img, (frame_-value1_)%lcf);
				}
				else
				{
					// 変化なし
					int mf = apdat_.resCom_.seb[66].GetMaxFrame();
					apdat_.resCom_.seb[66].DrawFrame(g, 30, box[WNDRET_BOX_TOP]-9, apdat_.resCom_.img, (frame_-value1_)%mf);
				}

				// The sprite 8 marker appears only once the result phase has started.
				if (frame_ >= value1_)
				{
					apdat_.resCom_.seb[8].Draw(g,
					                           box[WNDRET_RIGHT]-4,
					                           box[WNDRET_BOTTOM]-5, apdat_.resCom_.img);
				}
				
				// Tap handling for this window registers id 2 without a rectangle.
				GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_NEW_BUILDING)
			{
				string ss = LT("新しい施設");
				
				int flag = WNDFLAG_BOX;
				
				int [] box = DrawWindow(g, 224, 174, ss,
					4, 1, 6,
					flag);
				
				int eventId = eventIds_[0];
				
				resEvents_[eventId].seb[10].DrawFrame(g, 120, box[WNDRET_BOX_TOP]+3, resEvents_[eventId].img, 1);
				g.SetColor(AppData.COLOR_EVENT_RECT);
				g.DrawRect(box[WNDRET_BOX_LEFT]+17, box[WNDRET_BOX_TOP]+2, 181, 81);
				
				// 新機種
				apdat_.resCom_.seb[31].DrawFrame(g, 120, box[WNDRET_BOX_TOP]+11, apdat_.resCom_.img, 1);
				
				// A 60-by-60 clip limits the model preview to the frame area; `ClearClip` must
				// follow before anything else is drawn.
				g.SetClip(box[WNDRET_BOX_LEFT]+78, box[WNDRET_BOX_TOP]+13, 60, 60);
				
				apdat_.DrawChipModel(g, chipModel_, 90, box[WNDRET_BOX_TOP]+44, false, chipModel_.frame_);

				g.ClearClip();

				// 30 frames is the point where the sparkle starts looping, the 12-frame burst
				// plays, and the bobbing marker starts 8 frames later.
				int num = 30;
				
				y = box[WNDRET_BOX_TOP]+75;
				
				if (frame_ < num)
				{
					// キラ
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]+3, apdat_.resCom_.img, 0);
				}
				else
				{
					int mf = apdat_.resCom_.seb[65].GetMaxFrame();
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]+3, apdat_.resCom_.img, (frame_-num)%mf);
				}

				if (frame_ >= num && frame_ < num+12)
				{
					// 解放
					int fc = frame_-num;
					apdat_.resCom_.seb[60].DrawFrame(g, box[WNDRET_BOX_LEFT]+box[WNDRET_BOX_WIDTH]/2, box[WNDRET_BOX_TOP]+24, apdat_.resCom_.img, fc);
				}
				
				if (frame_ >= num+8)
				{
					// The marker bobs one pixel, switching every 4 frames.
					apdat_.resCom_.seb[17].DrawFrame(g, box[WNDRET_BOX_LEFT]+92, box[WNDRET_BOX_TOP]+19+frame_/4%2, apdat_.resCom_.img, 0);
				}
				
				y = box[WNDRET_BOX_TOP]+93;
				
				// The clip height equals `frame_`, so the message is revealed one pixel line per
				// frame from `y`.
				int h1 = frame_;
				
				if (h1 > y + 240)
				{
					h1 = 240-y;
				}
				
				g.SetClip(0, y, 240, h1);
				
				string text;
				
				// When `value1_` is 1 and the model passes `Check(64)`, the message says more can
				// be placed; otherwise it says the model has become placeable.
				if (value1_ == 1 && chipModel_.Check(64))
				{
					text = StringUtil.Replace(LT("<co=003CFF>『<0>』</co>の\n設置できる数が\n増えました!!"),
					                           chipModel_.name_);
					
				}
				else
				{
					text = StringUtil.Replace(LT("<co=003CFF>『<0>』</co>が\n設置可能になりました!!"),
					                           chipModel_.name_);
					
				}
				
				bririlin.unity.ui.TextLayout.Draw(g, text,
				                               30, y,180, 44,
				                               AppData.COLOR_BLACK, 4, 34);
				
				g.ClearClip();

				// After 60 frames the sprite 8 marker is drawn.
				if (frame_ >= 60)
				{
					apdat_.resCom_.seb[8].Draw(g,
					                           box[WNDRET_RIGHT]-4,
					                           box[WNDRET_BOTTOM]-5, apdat_.resCom_.img);
				}
				
				GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_NEW_CUSTOMER)
			{
				string ss = LT("新しいお客さん");
				
				int flag = WNDFLAG_BOX;
				
				int [] box = DrawWindow(g, 224, 174, ss,
					4, 1, 6,
					flag);
				
				int eventId = eventIds_[0];
				
				resEvents_[eventId].seb[10].DrawFrame(g, 120, box[WNDRET_BOX_TOP]+3, resEvents_[eventId].img, 1);
				g.SetColor(AppData.COLOR_EVENT_RECT);
				g.DrawRect(box[WNDRET_BOX_LEFT]+17, box[WNDRET_BOX_TOP]+2, 181, 81);
				
				int num = 30;
				
				y = box[WNDRET_BOX_TOP]+75;
				
				if (frame_ < num)
				{
					// キラ
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]+0, apdat_.resCom_.img, 0);
				}
				else
				{
					int mf = apdat_.resCom_.seb[65].GetMaxFrame();
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]+0, apdat_.resCom_.img, (frame_-num)%mf);
				}
				
				int ddx = 1;
				
				// The customer walks in with body sprite 1 at 3 pixels per frame from box left +
				// 20. On reaching x = 120 it snaps there and switches to sprite 21; for example,
				// with box left 8 it starts at 28 and arrives at frame 31.
				int startX = box[WNDRET_BOX_LEFT]+20;
				int stopX = 120;
				int characterX = startX+3*frame_;
				
				if (characterX >= stopX)
				{
					characterX = 120;
					ddx = 21;
				}
				
				// The body frame is `frame_` modulo the frame count of whichever sprite is in use.
				int sm = apdat_.resBody_.seb[ddx].GetMaxFrame();
				
				y = box[WNDRET_BOX_TOP]+79;
				chara_.Draw(g, characterX, y, ddx, frame_ % sm);
				
				if (characterX >= stopX)
				{
					apdat_.DrawFukidashi(g, characterX, y-30-frame_/8%2, 0);
				}

				y = box[WNDRET_BOX_TOP]+93;
				
				int h1 = frame_;
				
				if (h1 > y + 240)
				{
					h1 = 240-y;
				}
				
				g.SetClip(0, y, 240, h1);
				
				string text;
				
				// A `value1_` of -1 uses the plain arrival message. Otherwise `value1_` indexes
				// `investData_`, and the two names are passed joined by a tab to fill the
				// template's two slots.
				if (value1_ == -1)
				{
					string messageTemplate = LT("新しく\n<co=003CFF><0></co>が\n訪れるようになりました!!");
					text = StringUtil.Replace(messageTemplate,
					                          chara_.name_);
				}
				else
				{
					string messageTemplate = LT("<0>の結果\n<co=003CFF><1></co>が\n訪れるようになりました!!");
					text = StringUtil.Replace(messageTemplate,
					                          apdat_.investData_[value1_].name_ + "\t" + chara_.name_);
				}
				
				bririlin.unity.ui.TextLayout.Draw(g, text,
				                               30, y,180, 44,
				                               AppData.COLOR_BLACK, 4, 34);
				
				g.ClearClip();

				if (frame_ >= 60)
				{
					apdat_.resCom_.seb[8].Draw(g,
					                           box[WNDRET_BOX_RIGHT]-4,
					                           box[WNDRET_BOX_BOTTOM]-5, apdat_.resCom_.img);
				}
				
				GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_NEW_RESIDENT)
			{
				string ss = LT("ｽﾀｯﾌ希望者が増えました");
				
				int flag = WNDFLAG_BOX;
				
				int [] box = DrawWindow(g, 224, 174, ss,
					4, 1, 6,
					flag);
				
				int eventId = eventIds_[0];
				
				resEvents_[eventId].seb[15].DrawFrame(g, 120, box[WNDRET_BOX_TOP]+16, resEvents_[eventId].img, 1);
				g.SetColor(AppData.COLOR_EVENT_RECT);
				g.DrawRect(box[WNDRET_BOX_LEFT]+17, box[WNDRET_BOX_TOP]+15, 181, 67);
				
				// The resident window uses 44 frames as the threshold for both the looping sparkle
				// and the speech bubble.
				int num = 44;
				
				y = box[WNDRET_BOX_TOP]+75;
				
				if (frame_ < num)
				{
					// キラ
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]+0, apdat_.resCom_.img, 0);
				}
				else
				{
					int mf = apdat_.resCom_.seb[65].GetMaxFrame();
					apdat_.resCom_.seb[65].DrawFrame(g, 30, box[WNDRET_BOX_TOP]+0, apdat_.resCom_.img, (frame_-num)%mf);
				}
				
				int ddx = 1;
				
				int centerX = 120;
				int characterX = centerX;
				
				y = box[WNDRET_BOX_TOP]+79;
				// The character stays still at the centre, always drawing frame 0 of body sprite
				// 1.
				chara_.Draw(g, characterX, y, ddx, 0);
				
				if (frame_ >= 44)
				{
					apdat_.DrawFukidashi(g, characterX, y-30-frame_/8%2, 0);
				}
				
				// The text starts at box top + 83, higher than the other two announcement windows,
				// and is revealed by the same growing clip.
				y = box[WNDRET_BOX_TOP]+83;
				
				int h1 = frame_;
				
				if (h1 > y + 240)
				{
					h1 = 240-y;
				}
				
				g.SetClip(0, y, 240, h1);
				
				string text;
				
				string messageTemplate = LT("\n<co=003CFF><0>さん</co>を\n雇用できるようになりました!!");

				text = StringUtil.Replace(messageTemplate,
				                          chara_.name_);
				
				bririlin.unity.ui.TextLayout.Draw(g, text,
				                               30, y,180, 44,
				                               AppData.COLOR_BLACK, 4, 34);
				
				g.ClearClip();
				
				// The marker and the bubble share the 44-frame threshold here, unlike the 60 used
				// by the other announcements.
				if (frame_ >= 44)
				{
					apdat_.resCom_.seb[8].Draw(g,
					                           box[WNDRET_BOX_RIGHT]-4,
					                           box[WNDRET_BOX_BOTTOM]-5, apdat_.resCom_.img);
				}
				
				GameView.AddTouch(2, TouchOption.Create(2));
			}
			else
			{
				// Any other window kind is drawn by `_draw3`.
				_draw3(g);
			}
		}
	}
}
