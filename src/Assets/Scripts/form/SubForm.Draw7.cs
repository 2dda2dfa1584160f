/*
 * Draws one of six sub-form screens inside the partial SubForm class, choosing it by type_: crop
 * details, customer list, customer details, crop sales report, improvement category menu and
 * improvement setup; any other type_ is passed on to _draw8. Each branch reads state that the rest
 * of SubForm keeps on the instance, chiefly ary1_ (the list being browsed), select_ and select2_
 * (current choices), scrollValue_ (page or first visible row), page_, value1_, crop_, chara_ and
 * human_. The drawing pass also registers touch regions through GameView.AddTouch, so the input
 * areas for a frame are exactly the rows, buttons and scroll bars drawn in that frame. Row and
 * button touches carry 131072 ORed with the item index.
 */
using data;
using game;
using main;
using System;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.util;
using surface;
using java.util;
using java.lang;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Draws the screen selected by type_ with g, laying out every element relative to the
        /// rectangle that DrawWindow returns or to a fixed 120-pixel horizontal centre.
        /// </summary>
        private void _draw7(Graphics g)
        {
            bool flag = this.apdat_.save_.ints[10] != 0;
            int y;
            // Crop details: scrollValue_ picks one of three pages (0 stats, 1 element table, 2
            // contest wins). Left and right arrows are shown only when ary1_ holds more than one
            // crop, and select_ is the current crop's position in that list.
            if (this.type_ == TYPE_CROP_INFO)
            {
                int num = MyFormBase.WNDFLAG_BOX;
                if (this.ary1_.Size() > 1)
                {
                    num |= MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                string text = MyFormBase.LT("作物情報 <0>/<1>");
                // The two numbers are joined with a tab to fill <0> and <1> in order, so select_ 0
                // in a list of 3 gives "1" and "3".
                text = StringUtil.Replace(text, this.select_ + 1 + "\t" + this.ary1_.Size());
                int[] array = base.DrawWindow(g, 224, 174, text, 9, 21, 21, num);
                int touchOffset = 0;
                int touchStep = 1;
                int touchWidth = 3;
                int touchHeight = array[MyFormBase.WNDRET_BOX_HEIGHT] - 2;
                // A vertical scroll touch strip just right of the box. Its option array holds the
                // width value 3 and the step 1; 3 matches the three pages that scrollValue_ 0, 1
                // and 2 select, in the same slots where the customer list passes its item count
                // and visible-row count.
                GameView.AddTouch(g, 12, array[MyFormBase.WNDRET_BOX_RIGHT] + 2, array[MyFormBase.WNDRET_BOX_TOP] + 1, touchWidth, touchHeight + touchOffset, 262144, TouchOption.Create(new int[]
                {
                    touchWidth,
                    touchStep
                }));
                // The header row with icon, name, quality rank and seasons is drawn on every page,
                // before the page-specific content.
                y = base.GetBoxHeaderY(array[MyFormBase.WNDRET_BOX_TOP]);
                int columnX = array[MyFormBase.WNDRET_BOX_LEFT];
                int nameX = array[MyFormBase.WNDRET_BOX_LEFT] + 16 + 4;
                int x = array[MyFormBase.WNDRET_BOX_LEFT] + 130;
                int seasonsX = array[MyFormBase.WNDRET_BOX_RIGHT] - 50;
                this.apdat_.DrawCropIcon2(g, columnX, y - 3, this.crop_);
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LF("10,,+1"), this.crop_.GetName(), (float)nameX, (float)y);
                g.DrawString(MyFormBase.LF("10,+5,+1"), MyFormBase.LT("品質"), (float)(x - 2), (float)y, 4);
                // Quality is the sum of the four taste values and is turned into a rank frame by
                // GetCropRank; for example, tastes 3, 5, 2 and 4 give quality 14.
                int quality = this.crop_.GetTaste0() + this.crop_.GetTaste1() + this.crop_.GetTaste2() + this.crop_.GetTaste3();
                // Outside Japanese layout the rank frame moves 5 pixels right to clear the longer
                // label.
                this.apdat_.resCom_.seb[32].DrawFrame(g, x + (MyFormBase.Jp() ? 0 : 5), y, this.apdat_.resCom_.img, this.apdat_.GetCropRank(this.crop_, quality), -1);
                this.apdat_.DrawSeasons(g, seasonsX, y, this.crop_.GetSeasonFlag());

                // ビッグアイコン
                if (this.scrollValue_ == 0)
                {
                    y = array[MyFormBase.WNDRET_BOX_TOP] + 4;
                    columnX = array[MyFormBase.WNDRET_BOX_LEFT] + 6;
                    this.DrawCropBigIconBack(g, columnX, y);
                    if (this.crop_.animalType_ != -1)
                    {
                        Character character = this.crop_.GetCharacter();
                        // GetCharacter can return null, and then only the small crop icon is
                        // drawn.
                        if (character != null)
                        {
                            character.Draw(g, columnX + 20, y + 50, 53, 0);
                        }
                        this.apdat_.DrawCropIcon(g, columnX + 40, y + 35, this.crop_);
                    }
                    else
                    {
                        this.apdat_.resCrop_.seb[0].DrawFrame(g, columnX + 2, y + 2, this.apdat_.resCrop_.img, this.crop_.bigIcon_, -1);
                    }
                }

                // ステータス情報
                if (this.scrollValue_ == 0)
                {
                    int iconX = array[MyFormBase.WNDRET_BOX_LEFT] + 74 - 4;
                    int labelX = iconX + 16 + 2;
                    int valueX = array[MyFormBase.WNDRET_BOX_LEFT] + 122 + 12 - 4;
                    int barX = array[MyFormBase.WNDRET_BOX_LEFT] + 162 + 12;
                    y = array[MyFormBase.WNDRET_BOX_TOP] + 4;
                    this.apdat_.DrawParamIconCrop(g, iconX, y - 2, 5);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[93].DrawFrame(g, labelX, y - 1, this.apdat_.resCom_.img, 2, -1);
                    this.DrawCropParaBar(g, barX, y - 1, 28, 12, this.crop_.GetQuantity(), this.crop_.maxQuantity_, true);
                    g.SetColor(AppData.COLOR_BLUE);
                    string str = MyFormBase.LT("<0>個");
                    str = StringUtil.Replace(str, JString.ValueOf(this.crop_.GetQuantity()));
                    g.DrawString(MyFormBase.LF("10,-5,+3"), str, (float)valueX, (float)y);
                    y += 17;
                    this.apdat_.DrawParamIconCrop(g, iconX, y - 2, 0);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[93].DrawFrame(g, labelX, y - 1, this.apdat_.resCom_.img, 3, -1);
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(MyFormBase.LF("10,-5,+3"), MyFormBase.YEN((long)this.crop_.GetPrice()), (float)valueX, (float)y, 1);
                    y += 17;
                    this.apdat_.DrawParamIconCrop(g, iconX, y - 2, 7);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[93].DrawFrame(g, labelX, y - 1, this.apdat_.resCom_.img, 1, -1);
                    g.SetColor(AppData.COLOR_BLUE);
                    int waterMin = this.crop_.waterRangeMin_;
                    int waterMax = this.crop_.waterRangeMax_;
                    // Only the displayed upper bound is capped at POINT_DIV_QUANTITY, and waterMin
                    // is shown as stored.
                    if (waterMax > POINT_DIV_QUANTITY)
                    {
                        waterMax = POINT_DIV_QUANTITY;
                    }
                    str = MyFormBase.LT("<0>～<1>%最適");
                    str = StringUtil.Replace(str, waterMin + "\t" + waterMax);
                    g.DrawString(MyFormBase.LF("10,-5,+3"), str, (float)valueX, (float)y);
                    y += 17;
                    g.SetColor(AppData.COLOR_BLACK);
                    str = string.Empty;
                    g.SetColor(AppData.COLOR_BLACK);
                    // Growth speed is bucketed from the grow frame count: below 1500 is fast, 1500
                    // to 2000 inclusive is normal, and above 2000 is slow. For example, 2000 shows
                    // normal and 2001 shows slow.
                    int growFrame = this.crop_.GetGrowFrame();
                    if (growFrame < 1500)
                    {
                        str = MyFormBase.LT("早い");
                    }
                    else if (growFrame <= 2000)
                    {
                        str = MyFormBase.LT("普通");
                    }
                    else
                    {
                        str = MyFormBase.LT("遅い");
                    }
                    g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("実るまでの期間"), (float)iconX, (float)y);
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(MyFormBase.LF("10,-7,+1"), str, (float)(iconX + 106), (float)y, 2);
                    y += 20;
                    int tasteNumberX;
                    // Taste grid of 2 columns by 2 rows, 104 pixels apart horizontally. tasteIndex
                    // = k + j * 2, so the left column holds tastes 0 and 1 and the right column
                    // holds 2 and 3. y restarts at box top + 72 for each column.
                    for (int j = 0; j < 2; j++)
                    {
                        columnX = array[MyFormBase.WNDRET_BOX_LEFT] + 6 + j * 104;
                        int tasteBarX = columnX + 50;
                        y = array[MyFormBase.WNDRET_BOX_TOP] + 72;
                        for (int k = 0; k < 2; k++)
                        {
                            int tasteIndex = k + j * 2;
                            int taste = this.crop_.GetTaste(tasteIndex);
                            this.apdat_.DrawParamIconCrop(g, columnX, y, 8 + tasteIndex);
                            g.SetColor(AppData.COLOR_BLACK);
                            this.apdat_.resCom_.seb[86].DrawFrame(g, columnX + 16 + 2, y + 2, this.apdat_.resCom_.img, tasteIndex, -1);
                            // The bar is scaled against the crop's per-taste maximum, and the
                            // numeric value is drawn over the middle of the 40-pixel bar.
                            this.DrawCropParaBar(g, tasteBarX, y + 2, 40, 12, taste, this.crop_.GetMaxTaste(tasteIndex), false);
                            tasteNumberX = tasteBarX + 20;
                            this.apdat_.DrawNumImage(g, 21, string.Empty, (long)taste, string.Empty, tasteNumberX, y + 3, 0, 2);
                            y += 17;
                        }
                    }
                }
                else if (this.scrollValue_ == 1)
                {
                    y = array[MyFormBase.WNDRET_BOX_TOP] + 6;
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(MyFormBase.LT("成分表"), 120f, (float)y, 2);
                    int cellWidth = 98;
                    int cellHeight = 16;
                    columnX = array[MyFormBase.WNDRET_BOX_LEFT] + 4;
                    // The first pass fills only the cell backgrounds, alternating two blue shades
                    // by row parity with a darker 16x16 square for the icon. It uses the same
                    // column step (cellWidth + 2) and row step (cellHeight + 1) as the second
                    // pass, so both passes must change together to stay aligned.
                    for (int j = 0; j < 2; j++)
                    {
                        y = array[MyFormBase.WNDRET_BOX_TOP] + 21;
                        for (int k = 0; k < 4; k++)
                        {
                            if (k % 2 == 0)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(208, 243, 255));
                            }
                            else
                            {
                                g.SetColor(Graphics.GetColorOfRGB(208, 220, 255));
                            }
                            g.FillRect((float)columnX, (float)y, (float)cellWidth, (float)cellHeight);
                            if (k % 2 == 0)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(141, 212, 232));
                            }
                            else
                            {
                                g.SetColor(Graphics.GetColorOfRGB(141, 168, 232));
                            }
                            g.FillRect((float)columnX, (float)y, 16f, 16f);
                            y += cellHeight + 1;
                        }
                        columnX += cellWidth + 2;
                    }
                    columnX = array[MyFormBase.WNDRET_BOX_LEFT] + 4;
                    // The second pass draws icon, name and value into each cell. elementIndex = j
                    // * 4 + k puts elements 0 to 3 in the left column and 4 to 7 in the right, so
                    // ELEMENT_NAME and elements_ need at least eight entries.
                    for (int j = 0; j < 2; j++)
                    {
                        y = array[MyFormBase.WNDRET_BOX_TOP] + 21;
                        for (int k = 0; k < 4; k++)
                        {
                            int elementIndex = j * 4 + k;
                            int left = columnX;
                            int elementNameX = left + 16 + 2;
                            int elementValueX = columnX + cellWidth - 2;
                            this.apdat_.resCom_.seb[58].DrawFrame(g, left, y, this.apdat_.resCom_.img, elementIndex, -1);
                            g.SetColor(AppData.COLOR_BLACK);
                            g.DrawString(Factory.ELEMENT_NAME[elementIndex], (float)elementNameX, (float)(y + 2));
                            g.DrawString(Factory.ValueToString(this.crop_.elements_[elementIndex]), (float)elementValueX, (float)(y + 2), 4);
                            y += cellHeight + 1;
                        }
                        columnX += cellWidth + 2;
                    }
                    // After the loops y is just below the last row of the right column, and the
                    // note is placed 6 pixels lower.
                    y += 6;
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("研究所に運ぶと成分が抽出されます"), 120f, (float)y, 2);
                }
                else if (this.scrollValue_ == 2)
                {
                    int left = array[MyFormBase.WNDRET_BOX_LEFT] + 6;
                    int num20 = array[MyFormBase.WNDRET_BOX_LEFT] + 90;
                    int popularBonusX = array[MyFormBase.WNDRET_BOX_LEFT] + 130;
                    int priceBonusX = array[MyFormBase.WNDRET_BOX_LEFT] + 168;
                    Vector vector = new Vector();
                    // contestWin_[i] is read as a flag for contestData_[i], so the two arrays
                    // share indexes and contestData_ must be at least as long as contestWin_.
                    for (int i = 0; i < this.crop_.contestWin_.Length; i++)
                    {
                        if (this.crop_.contestWin_[i] != 0)
                        {
                            vector.AddElement(this.apdat_.contestData_[i]);
                        }
                    }
                    // With no wins a single centred message replaces the header and list.
                    if (vector.Size() == 0)
                    {
                        g.SetColor(AppData.COLOR_BLACK);
                        y = array[MyFormBase.WNDRET_BOX_TOP] + 48;
                        g.DrawString(MyFormBase.LT("優勝したｺﾝﾃｽﾄはありません"), 120f, (float)y, 2);
                    }
                    else
                    {
                        y = array[MyFormBase.WNDRET_BOX_TOP] + 6;
                        g.SetColor(AppData.COLOR_BLACK);
                        g.DrawString(MyFormBase.LT("優勝したｺﾝﾃｽﾄ"), (float)left, (float)y);
                        this.apdat_.resCom_.seb[94].DrawFrame(g, popularBonusX, y, this.apdat_.resCom_.img, 2, -1);
                        this.apdat_.resCom_.seb[93].DrawFrame(g, priceBonusX, y - 2, this.apdat_.resCom_.img, 3, -1);
                        y += 18;
                        // Each won contest takes a 15-pixel row with its name, a "+" popularity
                        // bonus and a "+...%" price bonus, aligned under the two header icons.
                        for (int i = 0; i < vector.Size(); i++)
                        {
                            ContestData contestData = (ContestData)vector.ElementAt(i);
                            g.SetColor(AppData.COLOR_BLUE);
                            g.DrawString(contestData.name_, (float)left, (float)y);
                            this.apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, (long)contestData.popularBonus_, string.Empty, popularBonusX, y + 1, 0, 1);
                            this.apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, (long)contestData.priceBonus_, AppData.NUM_PERCENT, priceBonusX, y + 1, 0, 1);
                            y += 15;
                        }
                    }
                }
                g.SetColor(AppData.COLOR_BLACK);
                y = base.GetBoxFooterY(array[MyFormBase.WNDRET_BOX_BOTTOM]);
                string commandLabel = MyFormBase.LT("閉じる");
                // When value1_ is 1 the command button shows the breed-improvement label instead
                // of close. The touch registered for it is the same either way.
                if (this.value1_ == 1)
                {
                    commandLabel = MyFormBase.LT("品種改良");
                }
                int[] commandRect = base.DrawCommand(g, commandLabel, 120, y, 2, true, 10, true);
                // The command touch gets a 40-pixel margin on every side, so taps near the button
                // still count.
                GameView.AddTouch(g, 2, commandRect[0], commandRect[1], commandRect[2], commandRect[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
            }
            else if (this.type_ == TYPE_CUSTOMER_LIST)
            {
                string title = MyFormBase.LT("お客一覧");
                int windowFlags = MyFormBase.WNDFLAG_BOX;
                int[] windowRect = base.DrawWindow(g, 224, 174, title, 9, 21, 21, windowFlags);
                int i = 0;
                int j = 6;
                int customerCount = this.ary1_.Size();
                int l = windowRect[MyFormBase.WNDRET_BOX_HEIGHT] - 3;
                // Scroll bar touch strip near the window's right edge. The options pass the
                // customer count, the six visible rows and the 131072 flag used by the row
                // touches.
                GameView.AddTouch(g, 12, windowRect[MyFormBase.WNDRET_RIGHT] - 7, windowRect[MyFormBase.WNDRET_BOX_TOP] + 1, 3, l + i, 262144, TouchOption.Create(new int[]
                {
                    customerCount,
                    j,
                    131072
                }));
                y = base.GetBoxHeaderY(windowRect[MyFormBase.WNDRET_BOX_TOP]);
                int highlightX = windowRect[MyFormBase.WNDRET_BOX_LEFT] + 4;
                int nameX = windowRect[MyFormBase.WNDRET_BOX_LEFT] + 28;
                int bustupX = windowRect[MyFormBase.WNDRET_BOX_LEFT] + 16;
                int x2 = windowRect[MyFormBase.WNDRET_BOX_RIGHT] - 54;
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LT("満足Lv"), (float)x2, (float)y);
                y = windowRect[MyFormBase.WNDRET_BOX_TOP] + 6;
                int rowWidth = 197;
                int rowHeight = 17;
                // Row i shows customer i + scrollValue_. The loop stops early once that index
                // passes the end, so a short list or the last page draws fewer rows.
                for (i = 0; i < 6; i++)
                {
                    int customerIndex = i + this.scrollValue_;
                    if (customerIndex >= this.ary1_.Size())
                    {
                        break;
                    }
                    Character customer = (Character)this.ary1_.ElementAt(customerIndex);
                    // The selected customer gets a highlight band behind the row and, after the
                    // content, a marker just past the band's right edge.
                    if (this.select_ == customerIndex)
                    {
                        AppData.FillRect(g, highlightX, y - 2, rowWidth, rowHeight, AppData.COLOR_SELECT);
                    }
                    customer.DrawBustup(g, bustupX, y + 14);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(MyFormBase.LF("10,,+1"), customer.GetName(), (float)nameX, (float)y);
                    // satisfactionNum_ is stored from zero, so 1 is added for display; a stored 2
                    // shows as level 3.
                    this.apdat_.DrawNumImage(g, 6, (long)(customer.satisfactionNum_ + 1), x2, y, 0, 4);
                    this.apdat_.DrawGaugeSatisfaction(g, x2 + 25 + 4, y - 1, customer.satisfaction_, POINT_DIV_QUANTITY);
                    if (this.select_ == customerIndex)
                    {
                        this.apdat_.resCom_.seb[0].Draw(g, (float)(highlightX + rowWidth + 4), (float)(y + 8), this.apdat_.resCom_.img, -1);
                    }
                    // The row touch spans the whole box width and carries 131072 | customerIndex,
                    // which uses the absolute list index and not the visible row, so it stays
                    // correct while scrolled.
                    GameView.AddTouch(g, 11, windowRect[MyFormBase.WNDRET_BOX_LEFT], y - 2, windowRect[MyFormBase.WNDRET_BOX_WIDTH] + 1, rowHeight, 131072 | customerIndex, TouchOption.Create().Margin(50, 0, 0, 0));
                    y += rowHeight;
                }
                y = base.GetBoxFooterY(windowRect[MyFormBase.WNDRET_BOX_BOTTOM]);
                g.DrawString(MyFormBase.LT("タッチで詳細を見ます"), 120f, (float)y, 2);
            }
            else if (this.type_ == TYPE_CUSTOMER_INFO)
            {
                string title;
                // With several customers the title holds the name and the position "n/total".
                // Otherwise it is just the name.
                if (this.ary1_.Size() > 1)
                {
                    title = MyFormBase.LT("<0>の情報 <1>/<2>");
                    title = StringUtil.Replace(title, this.chara_.GetName() + "\t" + (this.select_ + 1) + "\t" + this.ary1_.Size());
                }
                else
                {
                    title = this.chara_.GetName();
                }
                // A human with bit 128 set in flag_ while tourOperation_ exists is treated as a
                // tour guest. The same test is repeated below to set isTourGuest, so the two
                // conditions must stay identical for the title and body to match.
                if (this.human_ != null && BitUtil.Check(this.human_.flag_, 128) && this.apdat_.tourOperation_ != null)
                {
                    title = MyFormBase.LT("ツアー客");
                }
                int windowFlags = MyFormBase.WNDFLAG_BOX;
                if (this.ary1_.Size() > 1)
                {
                    windowFlags |= MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                int[] windowRect = base.DrawWindow(g, 224, 174, title, 9, 3, 21, windowFlags);
                y = base.GetBoxHeaderY(windowRect[MyFormBase.WNDRET_BOX_TOP]);
                bool isTourGuest = false;
                if (this.human_ != null && BitUtil.Check(this.human_.flag_, 128) && this.apdat_.tourOperation_ != null)
                {
                    isTourGuest = true;
                }
                int left = windowRect[MyFormBase.WNDRET_BOX_LEFT];
                int num27 = windowRect[MyFormBase.WNDRET_BOX_RIGHT] - 40;
                int num31 = windowRect[MyFormBase.WNDRET_BOX_RIGHT] - 10;
                // Regular customers get their favourite crop, satisfaction level and gauge, fee
                // bonus and full portrait. Labels are right-aligned at x 120, and outside Japanese
                // layout every element moves 10 pixels left.
                if (!isTourGuest)
                {
                    y = windowRect[MyFormBase.WNDRET_BOX_TOP] + 2;
                    y += 72;
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(MyFormBase.LT("好きな作物"), (float)(120 - (MyFormBase.Jp() ? 0 : 10)), (float)y, 4);
                    // crop_ of -1 means no favourite crop, and then only the label is drawn.
                    if (this.chara_.crop_ != -1)
                    {
                        CropData cropData = this.apdat_.cropData_[this.chara_.crop_];
                        this.apdat_.DrawCropIcon(g, 126 - (MyFormBase.Jp() ? 0 : 10), y - 2, cropData);
                        g.DrawString(cropData.name_, (float)(144 - (MyFormBase.Jp() ? 0 : 10)), (float)y);
                    }
                    y += 20;
                    g.SetColor(AppData.COLOR_BLACK);
                    string satisfactionText = MyFormBase.LT("満足Lv <0>");
                    satisfactionText = StringUtil.Replace(satisfactionText, JString.ValueOf(this.chara_.satisfactionNum_ + 1));
                    g.DrawString(satisfactionText, (float)(120 - (MyFormBase.Jp() ? 0 : 10)), (float)y, 4);
                    this.apdat_.DrawGaugeSatisfaction(g, 151 - (MyFormBase.Jp() ? 0 : 10), y - 1, this.chara_.satisfaction_, POINT_DIV_QUANTITY);
                    y += 20;
                    g.DrawString(MyFormBase.LT("利用料金ﾎﾞｰﾅｽ"), (float)(120 - (MyFormBase.Jp() ? 0 : 10)), (float)y, 4);
                    // The fee bonus is twice the zero-based satisfaction index; for example,
                    // satisfactionNum_ 3 shows +6%.
                    int rate = this.chara_.satisfactionNum_ * 2;
                    if (this.chara_.satisfactionNum_ > POINT_DIV_QUANTITY)
                    {
                        rate = POINT_DIV_QUANTITY;
                    }
                    this.apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, rate, AppData.NUM_PERCENT, 126 - (MyFormBase.Jp() ? 0 : 10), y + 1, 0, 1);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[23].DrawFrame(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + windowRect[MyFormBase.WNDRET_BOX_WIDTH] / 2 - 20, windowRect[MyFormBase.WNDRET_BOX_TOP] + 4, this.apdat_.resCom_.img, 0, -1);
                    int face = this.chara_.face_;
                    this.apdat_.DrawCharacter(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + windowRect[MyFormBase.WNDRET_BOX_WIDTH] / 2, windowRect[MyFormBase.WNDRET_BOX_TOP] + 62, 21, 0, this.chara_.height_, this.chara_.body_, face);
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(81, 41, 34));
                    y = windowRect[MyFormBase.WNDRET_BOX_TOP] + 20;
                    g.DrawString(MyFormBase.LF("11,,"), this.chara_.name_, (float)(windowRect[MyFormBase.WNDRET_BOX_LEFT] + 162), (float)y, 2);
                    y += 22;
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(Character.GENERATION_TEXT[this.chara_.generation_], (float)(windowRect[MyFormBase.WNDRET_BOX_LEFT] + 162), (float)y, 4);
                    this.apdat_.resCom_.seb[27].DrawFrame(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + 168, y - 1, this.apdat_.resCom_.img, this.chara_.gender_, -1);
                    this.apdat_.resCom_.seb[23].DrawFrame(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + windowRect[MyFormBase.WNDRET_BOX_WIDTH] / 2 - 20, windowRect[MyFormBase.WNDRET_BOX_TOP] + 4, this.apdat_.resCom_.img, 0, -1);
                    int face = this.chara_.face_;
                    this.apdat_.DrawCharacter(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + windowRect[MyFormBase.WNDRET_BOX_WIDTH] / 2, windowRect[MyFormBase.WNDRET_BOX_TOP] + 62, 21, 0, this.chara_.height_, this.chara_.body_, face);
                    this.apdat_.DrawBox(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + 6, windowRect[MyFormBase.WNDRET_BOX_TOP] + 73, windowRect[MyFormBase.WNDRET_BOX_LEFT] + 200, windowRect[MyFormBase.WNDRET_BOX_TOP] + 128);
                    string[] tourComments = new string[]
                    {
                        MyFormBase.LT("今日の出来事を\n実家の両親への\n土産話にしたいです"),
                        MyFormBase.LT("そんなに楽しみになんか\nしてないんだからね\nわくわく"),
                        MyFormBase.LT("おいしい空気で\n持ち帰りたいので\n深呼吸して溜めておきます"),
                        MyFormBase.LT("農園に緑が多くて\n帰る頃には\n視力が回復してそうです"),
                        MyFormBase.LT("好きな作物があったら\nこっそりもぎって\n食べたいと思います"),
                        MyFormBase.LT("友達に聞いてきましたが\nおススメの施設を\n聞き忘れて残念です"),
                        MyFormBase.LT("農作業を見ていたら\n私もやりたくなりました\n素振りから始めようかな"),
                        MyFormBase.LT("久しぶりに\nこんなに歩きました\n歩くって気持ちいいですね"),
                        MyFormBase.LT("クマよけの鈴を\n持ってきましたが\n必要なさそうですね…"),
                        MyFormBase.LT("写真をたくさん撮って\nホームページに\n載せたいです"),
                    };
                    // The comment is picked by human_.id_ modulo the ten entries, so id 23 shows
                    // entry 3 and the same guest always shows the same line.
                    string comment = tourComments[this.human_.id_ % tourComments.Length];
                    TextLayout.Draw(g, comment, (float)windowRect[MyFormBase.WNDRET_BOX_LEFT], (float)(windowRect[MyFormBase.WNDRET_BOX_TOP] + 79), (float)windowRect[MyFormBase.WNDRET_BOX_WIDTH], 44f, AppData.COLOR_BLACK, 4, 34);
                }
                g.SetColor(AppData.COLOR_BLACK);
                y = base.GetBoxFooterY(windowRect[MyFormBase.WNDRET_BOX_BOTTOM]);
                int[] commandRect = base.DrawCommand(g, MyFormBase.LT("閉じる"), 120, y, 2, true, 10, true);
                GameView.AddTouch(g, 2, commandRect[0], commandRect[1], commandRect[2], commandRect[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
            }
            else if (this.type_ == TYPE_SALES_REPORT)
            {
                int panelWidth = 230;
                int panelHeight = 174;
                int top = 120 - panelHeight / 2;
                int left = 120 - panelWidth / 2;
                AppData.FillRect2(g, left, top, panelWidth, panelHeight, Graphics.GetColorOfRGB(80, 82, 77), Graphics.GetColorOfRGB(250, 251, 249));
                g.SetColor(Graphics.GetColorOfRGB(32, 139, 128));
                string periodLabel = MyFormBase.LT("当月");
                if (this.page_ == 1)
                {
                    periodLabel = MyFormBase.LT("年間");
                }
                g.DrawString(periodLabel, 120f, (float)(top + 10), 2);
                g.FillRect((float)(left + (MyFormBase.Jp() ? 86 : 80)), (float)(top + 22), (float)((MyFormBase.Jp() ? 142 : 148) - (MyFormBase.Jp() ? 86 : 80)), 1f);
                // Left and right page arrows are registered as touches. loopCounter_ % 20 / 5
                // gives an offset of 0 to 3 that changes every five frames, and it is subtracted
                // on the left and added on the right, so both arrows bob outward together.
                GameView.AddTouch(g, 1, left + 14 - this.loopCounter_ % 20 / 5, top + 16, this.apdat_.resCom_.seb[9], 3, 16);
                GameView.AddTouch(g, 1, left + panelWidth - 14 + this.loopCounter_ % 20 / 5, top + 16, this.apdat_.resCom_.seb[9], 1, 18);
                int rowHeight = 18;
                int listWidth = 215;
                int listHeight = 130;
                y = top + 28;
                // The list is 215 wide and centred, then moved 5 pixels left, giving listX = 120 -
                // 107 - 5 = 8 and leaving room for the scroll bar at its right.
                int listX = 120 - listWidth / 2 - 5;
                AppData.FillRect4(g, listX, y, listWidth, listHeight, Graphics.GetColorOfRGB(60, 165, 154), Graphics.GetColorOfRGB(250, 251, 249), Graphics.GetColorOfRGB(60, 165, 154), Graphics.GetColorOfRGB(33, 142, 129));
                this.apdat_.resCom_.seb[POINT_DIV_QUANTITY].DrawFrame(g, listX + listWidth - 48, top + 10, this.apdat_.resCom_.img, 0, -1);
                int val = 0;
                int visibleRows = 6;
                // The scroll bar is given a count of at least one even when the list is empty.
                int cropCount = this.ary1_.Size();
                if (cropCount < 1)
                {
                    cropCount = 1;
                }
                int scrollBarHeight = listHeight - 2;
                GameView.AddTouch(g, 12, listX + listWidth + 3, y + 1, 3, scrollBarHeight + val, 262144, TouchOption.Create(new int[]
                {
                    cropCount,
                    visibleRows,
                    131072
                }));
                int right = listX + 3;
                int nameX = listX + 24;
                int quantityX = left + 144;
                int amountX = listX + listWidth - 4;
                int height = listWidth - 6;
                int i;
                // Six striped row backgrounds start 19 pixels below the list top, below the column
                // header. height here holds the stripe width, listWidth - 6 = 209.
                for (i = 0; i < 6; i++)
                {
                    int color;
                    if (i % 2 == 0)
                    {
                        color = Graphics.GetColorOfRGB(250, 251, 249);
                    }
                    else
                    {
                        color = Graphics.GetColorOfRGB(157, 245, 244);
                    }
                    AppData.FillRect(g, listX + 3, y + 19, height, rowHeight, color);
                    y += rowHeight;
                }
                y = top + 28 + 19;
                // Same windowing as the customer list: row i shows crop i + scrollValue_, and the
                // loop stops past the end of ary1_.
                for (i = 0; i < 6; i++)
                {
                    int cropIndex = i + this.scrollValue_;
                    if (cropIndex >= this.ary1_.Size())
                    {
                        break;
                    }
                    CropData crop = (CropData)this.ary1_.ElementAt(cropIndex);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.DrawCropIcon2(g, right, y, crop);
                    g.DrawString(MyFormBase.LF("10,,+1"), crop.GetName(), (float)nameX, (float)(y + 2));
                    int salesQuantity = 0;
                    long salesMoney = 0L;
                    // page_ 0 reads the month counters and any other value reads the year
                    // counters.
                    if (this.page_ == 0)
                    {
                        salesQuantity = crop.monthSalesQuantity_;
                        salesMoney = crop.monthSalesMoney_;
                    }
                    else
                    {
                        salesQuantity = crop.yearSalesQuantity_;
                        salesMoney = crop.yearSalesMoney_;
                    }
                    g.DrawString(StringUtil.Replace(MyFormBase.LT("<0>個"), JString.ValueOf(salesQuantity)), (float)quantityX, (float)(y + 2), 4);
                    g.DrawString(MyFormBase.YEN(salesMoney), (float)amountX, (float)(y + 2), 4);
                    // Each row touch carries 131072 | cropIndex, using the absolute index into
                    // ary1_.
                    GameView.AddTouch(g, 11, listX, y, listWidth, rowHeight, 131072 | cropIndex);
                    y += rowHeight;
                }
                // The header labels and column divider lines are drawn after the rows, at listX +
                // 99 and + 142, so they sit on top of the stripe backgrounds.
                y = top + 28 + 5;
                g.SetColor(Graphics.GetColorOfRGB(224, 244, 238));
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("商品名"), (float)(listX + 24), (float)y);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("数量"), (float)(listX + 109), (float)y);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("金額"), (float)(listX + 177), (float)y, 2);
                g.SetColor(Graphics.GetColorOfRGB(60, 165, 154));
                g.FillRect((float)(listX + 99), (float)(y - 2), 1f, (float)(listHeight - 5));
                g.FillRect((float)(listX + 142), (float)(y - 2), 1f, (float)(listHeight - 5));
                g.FillRect((float)(listX + 3), (float)(y + 13), 209f, 1f);
                g.SetColor(Graphics.GetColorOfRGB(32, 139, 128));
                g.FillRect((float)listX, (float)(top + 170), 89f, 1f);
            }
            else if (this.type_ == TYPE_IMPROVEMENT_CATEGORY)
            {
                int panelWidth = RACE_W;
                int panelHeight = 116;
                int buttonHeight = 24;
                int buttonSpacing = 26;
                // With a panel height of 116 the top is 120 - 58 = 62, so button i starts at y 87
                // + 26 * i.
                int top2 = 120 - panelHeight / 2;
                int left = 120 - panelWidth / 2;
                int panelRight = left + panelWidth;
                int panelBottom = top2 + panelHeight;
                int colorOfRGB = Graphics.GetColorOfRGB(235, 113, 73);
                int edgeColor = Graphics.GetColorOfRGB(255, 178, 134);
                int innerColor = Graphics.GetColorOfRGB(255, 226, 206);
                AppData.FillRect3(g, left, top2, panelWidth, panelHeight, colorOfRGB, edgeColor, innerColor);
                this.apdat_.DrawBox(g, left + 10, top2 + 20, panelRight - 10, panelBottom - 10);
                string[] categoryDescriptions = new string[]
                {
                    MyFormBase.LT("ｱｲﾃﾑを使って作物を強化します"),
                    MyFormBase.LT("建築できる畑の数を増やします"),
                    MyFormBase.LT("作物をﾊﾟﾜｰｱｯﾌﾟさせます")
                };
                int buttonX = left + 12;
                int width = panelRight - left - 24;
                g.DrawString(MyFormBase.LF("10,,+1"), categoryDescriptions[this.select_], 120f, (float)(top2 + 5), 2, AppData.COLOR_BLACK);
                AppData.FillRect(g, buttonX, top2 + 25 + buttonSpacing * this.select_ - 2, width, buttonHeight, AppData.COLOR_SELECT);
                string[] categoryLabels = new string[]
                {
                    MyFormBase.LT("ｱｲﾃﾑを使う"),
                    MyFormBase.LT("畑を増やす"),
                    MyFormBase.LT("作物の強化")
                };
                for (int i = 0; i < categoryLabels.Length; i++)
                {
                    y = top2 + 25 + buttonSpacing * i;
                    // The item option always has cost 0. The other two ask AppData for their cost
                    // for crop_.
                    int cost = 0;
                    if (i == 0)
                    {
                        cost = 0;
                    }
                    else if (i == 1)
                    {
                        cost = this.apdat_.GetImprovementCostBuildNum(this.crop_);
                    }
                    else if (i == 2)
                    {
                        cost = this.apdat_.GetImprovementCostSeed(this.crop_);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    // A negative cost greys the label. The touch is still registered, and no price
                    // is drawn because only positive costs show one.
                    if (cost < 0)
                    {
                        g.SetColor(AppData.COLOR_GRAY);
                    }
                    g.DrawString(MyFormBase.LF("10,,+1"), categoryLabels[i], (float)(left + (MyFormBase.Jp() ? 34 : 20)), (float)(y + 4));
                    if (cost > 0)
                    {
                        if (i == 1 || i == 2)
                        {
                            this.apdat_.DrawIcon00(g, left + (MyFormBase.Jp() ? 105 : 110) + 52 - 40, y + 2, 0);
                            int list = 21;
                            // The cost number uses style 21, or style 22 when save_.ints[17] is
                            // below the cost.
                            if (this.apdat_.save_.ints[17] < cost)
                            {
                                list = 22;
                            }
                            this.apdat_.DrawNumImage(g, list, (long)cost, left + 105 + 78 - 40, y + 5);
                        }
                    }
                    // The touch carries 131072 | i with a wide horizontal margin and a small
                    // vertical one, so taps do not spill into the neighbouring buttons 2 pixels
                    // away.
                    GameView.AddTouch(g, 11, buttonX, top2 + 25 + buttonSpacing * i - 2, width, buttonHeight, 131072 | i, TouchOption.Create(16).Margin(40, 40, 5, 5));
                }
                // The clip limits the two sprites anchored 7 pixels below the panel bottom to the
                // panel area, and it is cleared straight after so later drawing is not cut off.
                g.SetClip(left, top2, panelWidth, panelHeight - 2);
                this.apdat_.resCom_.seb[95].DrawFrame(g, left + 18, panelBottom + 7, this.apdat_.resCom_.img, 0, -1);
                // The resident character is drawn only when GetFirstResident returns a Human. It
                // is called twice, once for the test and once for the character.
                if (this.apdat_.GetFirstResident() != null)
                {
                    Character residentCharacter = this.apdat_.GetFirstResident().GetCharacter();
                    residentCharacter.Draw(g, panelRight - 18, panelBottom + 7, 22, 0);
                }
                g.ClearClip();
            }
            else if (this.type_ == TYPE_IMPROVEMENT_CONFIG)
            {
                int windowFlags = MyFormBase.WNDFLAG_BOX;
                string title;
                if (this.value1_ == 1)
                {
                    title = MyFormBase.LT("畑の数を増やす");
                    // When ary1_ is not empty the title gains "n/total" for the challenger and the
                    // page arrows are enabled.
                    if (this.ary1_.Size() > 0)
                    {
                        string titlePrefix = title;
                        title = titlePrefix + " " + (this.select2_ + 1) + "/" + this.ary1_.Size();
                    }
                }
                else
                {
                    title = MyFormBase.LT("作物のﾊﾟﾜｰｱｯﾌﾟに挑戦");
                    if (this.ary1_.Size() > 0)
                    {
                        string titlePrefix = title;
                        title = titlePrefix + " " + (this.select2_ + 1) + "/" + this.ary1_.Size();
                    }
                }
                if (this.ary1_.Size() > 0)
                {
                    windowFlags |= MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                int[] windowRect = base.DrawWindow(g, 224, 174, title, 9, 4, 21, windowFlags);
                int contentX = windowRect[MyFormBase.WNDRET_BOX_LEFT] + 7;
                int contentY = windowRect[MyFormBase.WNDRET_BOX_TOP] + 4;
                this.apdat_.resCom_.seb[31].DrawFrame(g, contentX, contentY, this.apdat_.resCom_.img, 0, -1);
                int characterX = windowRect[MyFormBase.WNDRET_BOX_LEFT] + 40;
                int characterY = windowRect[MyFormBase.WNDRET_BOX_TOP] + 55;
                // ElementAt is called without a size check, so ary1_ must hold at least one Human
                // and select2_ must be in range before this screen is drawn.
                Human human = (Human)this.ary1_.ElementAt(this.select2_);
                Character challengerCharacter = human.GetCharacter();
                challengerCharacter.Draw(g, characterX, characterY, 21, 0);
                ChipModel cropChipModel = this.apdat_.GetCropChipModel(this.crop_);
                int improvementLevel;
                int successRatio;
                // For the field-count option the level is the owned count of the crop's chip model
                // plus its count in the map's model table. For power-up it is powerupNum_. Both
                // ratios also depend on the challenger's brain value and the chosen strategy
                // select_.
                if (this.value1_ == 1)
                {
                    improvementLevel = this.apdat_.haveChipModels_[cropChipModel.id_] + this.apdat_.map_.modelTable_[cropChipModel.id_];
                    successRatio = this.apdat_.GetImprovementSuccessRatio(improvementLevel, human.GetBrain(), this.select_);
                }
                else
                {
                    improvementLevel = this.crop_.powerupNum_;
                    successRatio = this.apdat_.GetPowerUpSuccessRatio(improvementLevel, human.GetBrain(), this.select_);
                }
                // The success ratio chooses the speech balloon: below 30 gives 95, 30 to 49 gives
                // 96, 50 to 79 gives 97, and 80 or more gives 98, so a ratio of 65 shows 97. The
                // starting 94 is always overwritten.
                int index = 94;
                if (successRatio < 30)
                {
                    index = 95;
                }
                else if (successRatio < 50)
                {
                    index = 96;
                }
                else if (successRatio < 80)
                {
                    index = 97;
                }
                else
                {
                    index = 98;
                }
                // A challenger whose id_ equals save_.ints[32] overrides the ratio-based balloon.
                if (human.id_ == this.apdat_.save_.ints[32])
                {
                    index = POINT_DIV_QUANTITY;
                }
                this.apdat_.DrawFukidashi(g, characterX, characterY - 30, index);
                y = windowRect[MyFormBase.WNDRET_BOX_TOP] + 9;
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LF("10,,+1"), StringUtil.Replace(MyFormBase.LT("<0>さん"), human.GetName()), (float)(windowRect[MyFormBase.WNDRET_BOX_LEFT] + 136), (float)y, 2);
                this.apdat_.DrawParamIconChara(g, windowRect[MyFormBase.WNDRET_BOX_LEFT] + 106 - 18, y + 20 - 2, 2);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("知識"), (float)(windowRect[MyFormBase.WNDRET_BOX_LEFT] + 106), (float)(y + 20));
                this.apdat_.DrawNumImage(g, 6, string.Empty, human.GetBrain(), string.Empty, windowRect[MyFormBase.WNDRET_BOX_LEFT] + 152 + (MyFormBase.Jp() ? 0 : 20), y + 20, 0, 2);
                // Ratios below 50 are drawn in red and others in blue.
                if (successRatio < 50)
                {
                    g.SetColor(AppData.COLOR_RED);
                }
                else
                {
                    g.SetColor(AppData.COLOR_BLUE);
                }
                string successRateText = MyFormBase.LT("成功率\u3000 <0>%");
                successRateText = StringUtil.Replace(successRateText, JString.ValueOf(successRatio));
                g.DrawString(successRateText, (float)(windowRect[MyFormBase.WNDRET_BOX_LEFT] + 136), (float)(y + 40), 2);
                y = windowRect[MyFormBase.WNDRET_BOX_TOP] + 6;
                contentX = windowRect[MyFormBase.WNDRET_BOX_LEFT] + 7;
                y = windowRect[MyFormBase.WNDRET_BOX_TOP] + 69;
                int rowWidth = 190;
                int rowHeight = 18;
                // Three strategy rows 19 pixels apart. Each has a fixed bust-up from characters_
                // 0, 3 and 19, a label from IMPR_SENTAKUSHI and a cost from IMPR_SENTAKUSHI_COST,
                // so both arrays need at least three entries.
                for (int l = 0; l < 3; l++)
                {
                    AppData.FillRect2(g, contentX, y, rowWidth, rowHeight, Graphics.GetColorOfRGB(POINT_DIV_QUANTITY, 130, 255), Graphics.GetColorOfRGB(109, 156, 255));
                    AppData.FillRect(g, contentX + 16, y + 1, 129, rowHeight - 2, Graphics.GetColorOfRGB(57, 74, 164));
                    AppData.FillRect(g, contentX + 16 + 96 + 33 + 1, y + 1, 43, rowHeight - 2, Graphics.GetColorOfRGB(39, 50, 113));
                    // The selected row gets a highlight over its text area with black text, plus
                    // the marker past its right end. Other rows use white text on the dark fill.
                    if (l == this.select_)
                    {
                        AppData.FillRect(g, contentX + 16, y + 1, rowWidth - 17, rowHeight - 2, AppData.COLOR_SELECT);
                    }
                    if (l == 0)
                    {
                        this.apdat_.characters_[0].DrawBustup(g, contentX + 8, y + 1 + 16);
                    }
                    else if (l == 1)
                    {
                        this.apdat_.characters_[3].DrawBustup(g, contentX + 8, y + 1 + 16);
                    }
                    else if (l == 2)
                    {
                        this.apdat_.characters_[19].DrawBustup(g, contentX + 8, y + 1 + 16);
                    }
                    int textColor = AppData.COLOR_WHITE;
                    if (l == this.select_)
                    {
                        textColor = AppData.COLOR_BLACK;
                    }
                    g.DrawString(MyFormBase.LF("10,,+1"), AppData.IMPR_SENTAKUSHI[l], (float)(contentX + 18), (float)(y + 3), 1, textColor);
                    this.apdat_.DrawIcon00(g, contentX + 145, y + 1, 0);
                    int cost = AppData.IMPR_SENTAKUSHI_COST[l];
                    int list = 4;
                    // As with the category costs, the number switches from style 4 to style 9 when
                    // save_.ints[17] is below the cost.
                    if (this.apdat_.save_.ints[17] < cost)
                    {
                        list = 9;
                    }
                    this.apdat_.DrawNumImage(g, list, string.Empty, (long)cost, string.Empty, contentX + RACE_W, y + 4, 0, 4);
                    if (l == this.select_)
                    {
                        this.apdat_.resCom_.seb[0].Draw(g, (float)(contentX + rowWidth + 4), (float)(y + 8), this.apdat_.resCom_.img, -1);
                    }
                    // Each row touch carries 131072 | l, so the touch handler receives the
                    // strategy index 0 to 2.
                    GameView.AddTouch(g, 11, contentX, y + 1, rowWidth, rowHeight - 2, 131072 | l, TouchOption.Create(16).Margin(20, 20, 10, 10));
                    y += rowHeight + 1;
                }
                y = base.GetBoxFooterY(windowRect[MyFormBase.WNDRET_BOX_BOTTOM]);
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("挑戦する人と方針を選択します"), 120f, (float)y, 2);
            }
            else
            {
                // Every type_ not handled above is drawn by the next method in the chain.
                this._draw8(g);
            }
        }
    }
}
