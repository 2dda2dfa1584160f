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
        private void _draw7(Graphics g)
        {
            bool flag = this.apdat_.save_.ints[10] != 0;
            int num2;
            if (this.type_ == TYPE_CROP_INFO)
            {
                int num = MyFormBase.WNDFLAG_BOX;
                if (this.ary1_.Size() > 1)
                {
                    num |= MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                string text = MyFormBase.LT("作物情報 <0>/<1>");
                text = StringUtil.Replace(text, this.select_ + 1 + "\t" + this.ary1_.Size());
                int[] array = base.DrawWindow(g, 224, 174, text, 9, 21, 21, num);
                int touchOffset = 0;
                int touchStep = 1;
                int touchWidth = 3;
                int touchHeight = array[MyFormBase.WNDRET_BOX_HEIGHT] - 2;
                GameView.AddTouch(g, 12, array[MyFormBase.WNDRET_BOX_RIGHT] + 2, array[MyFormBase.WNDRET_BOX_TOP] + 1, touchWidth, touchHeight + touchOffset, 262144, TouchOption.Create(new int[]
                {
                    touchWidth,
                    touchStep
                }));
                num2 = base.GetBoxHeaderY(array[MyFormBase.WNDRET_BOX_TOP]);
                int num3 = array[MyFormBase.WNDRET_BOX_LEFT];
                int num4 = array[MyFormBase.WNDRET_BOX_LEFT] + 16 + 4;
                int x = array[MyFormBase.WNDRET_BOX_LEFT] + 130;
                int num5 = array[MyFormBase.WNDRET_BOX_RIGHT] - 50;
                this.apdat_.DrawCropIcon2(g, num3, num2 - 3, this.crop_);
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LF("10,,+1"), this.crop_.GetName(), (float)num4, (float)num2);
                g.DrawString(MyFormBase.LF("10,+5,+1"), MyFormBase.LT("品質"), (float)(x - 2), (float)num2, 4);
                int quality = this.crop_.GetTaste0() + this.crop_.GetTaste1() + this.crop_.GetTaste2() + this.crop_.GetTaste3();
                this.apdat_.resCom_.seb[32].DrawFrame(g, x + (MyFormBase.Jp() ? 0 : 5), num2, this.apdat_.resCom_.img, this.apdat_.GetCropRank(this.crop_, quality), -1);
                this.apdat_.DrawSeasons(g, num5, num2, this.crop_.GetSeasonFlag());

                // ビッグアイコン
                if (this.scrollValue_ == 0)
                {
                    num2 = array[MyFormBase.WNDRET_BOX_TOP] + 4;
                    num3 = array[MyFormBase.WNDRET_BOX_LEFT] + 6;
                    this.DrawCropBigIconBack(g, num3, num2);
                    if (this.crop_.animalType_ != -1)
                    {
                        Character character = this.crop_.GetCharacter();
                        if (character != null)
                        {
                            character.Draw(g, num3 + 20, num2 + 50, 53, 0);
                        }
                        this.apdat_.DrawCropIcon(g, num3 + 40, num2 + 35, this.crop_);
                    }
                    else
                    {
                        this.apdat_.resCrop_.seb[0].DrawFrame(g, num3 + 2, num2 + 2, this.apdat_.resCrop_.img, this.crop_.bigIcon_, -1);
                    }
                }

                // ステータス情報
                if (this.scrollValue_ == 0)
                {
                    int num6 = array[MyFormBase.WNDRET_BOX_LEFT] + 74 - 4;
                    int num7 = num6 + 16 + 2;
                    int num8 = array[MyFormBase.WNDRET_BOX_LEFT] + 122 + 12 - 4;
                    int num9 = array[MyFormBase.WNDRET_BOX_LEFT] + 162 + 12;
                    num2 = array[MyFormBase.WNDRET_BOX_TOP] + 4;
                    this.apdat_.DrawParamIconCrop(g, num6, num2 - 2, 5);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[93].DrawFrame(g, num7, num2 - 1, this.apdat_.resCom_.img, 2, -1);
                    this.DrawCropParaBar(g, num9, num2 - 1, 28, 12, this.crop_.GetQuantity(), this.crop_.maxQuantity_, true);
                    g.SetColor(AppData.COLOR_BLUE);
                    string str = MyFormBase.LT("<0>個");
                    str = StringUtil.Replace(str, JString.ValueOf(this.crop_.GetQuantity()));
                    g.DrawString(MyFormBase.LF("10,-5,+3"), str, (float)num8, (float)num2);
                    num2 += 17;
                    this.apdat_.DrawParamIconCrop(g, num6, num2 - 2, 0);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[93].DrawFrame(g, num7, num2 - 1, this.apdat_.resCom_.img, 3, -1);
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(MyFormBase.LF("10,-5,+3"), MyFormBase.YEN((long)this.crop_.GetPrice()), (float)num8, (float)num2, 1);
                    num2 += 17;
                    this.apdat_.DrawParamIconCrop(g, num6, num2 - 2, 7);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[93].DrawFrame(g, num7, num2 - 1, this.apdat_.resCom_.img, 1, -1);
                    g.SetColor(AppData.COLOR_BLUE);
                    int num10 = this.crop_.waterRangeMin_;
                    int num11 = this.crop_.waterRangeMax_;
                    if (num11 > POINT_DIV_QUANTITY)
                    {
                        num11 = POINT_DIV_QUANTITY;
                    }
                    str = MyFormBase.LT("<0>～<1>%最適");
                    str = StringUtil.Replace(str, num10 + "\t" + num11);
                    g.DrawString(MyFormBase.LF("10,-5,+3"), str, (float)num8, (float)num2);
                    num2 += 17;
                    g.SetColor(AppData.COLOR_BLACK);
                    str = string.Empty;
                    g.SetColor(AppData.COLOR_BLACK);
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
                    g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("実るまでの期間"), (float)num6, (float)num2);
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(MyFormBase.LF("10,-7,+1"), str, (float)(num6 + 106), (float)num2, 2);
                    num2 += 20;
                    int num12;
                    for (int j = 0; j < 2; j++)
                    {
                        num3 = array[MyFormBase.WNDRET_BOX_LEFT] + 6 + j * 104;
                        int num13 = num3 + 50;
                        num2 = array[MyFormBase.WNDRET_BOX_TOP] + 72;
                        for (int k = 0; k < 2; k++)
                        {
                            int num14 = k + j * 2;
                            int taste = this.crop_.GetTaste(num14);
                            this.apdat_.DrawParamIconCrop(g, num3, num2, 8 + num14);
                            g.SetColor(AppData.COLOR_BLACK);
                            this.apdat_.resCom_.seb[86].DrawFrame(g, num3 + 16 + 2, num2 + 2, this.apdat_.resCom_.img, num14, -1);
                            this.DrawCropParaBar(g, num13, num2 + 2, 40, 12, taste, this.crop_.GetMaxTaste(num14), false);
                            num12 = num13 + 20;
                            this.apdat_.DrawNumImage(g, 21, string.Empty, (long)taste, string.Empty, num12, num2 + 3, 0, 2);
                            num2 += 17;
                        }
                    }
                }
                else if (this.scrollValue_ == 1)
                {
                    num2 = array[MyFormBase.WNDRET_BOX_TOP] + 6;
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(MyFormBase.LT("成分表"), 120f, (float)num2, 2);
                    int num15 = 98;
                    int num16 = 16;
                    num3 = array[MyFormBase.WNDRET_BOX_LEFT] + 4;
                    for (int j = 0; j < 2; j++)
                    {
                        num2 = array[MyFormBase.WNDRET_BOX_TOP] + 21;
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
                            g.FillRect((float)num3, (float)num2, (float)num15, (float)num16);
                            if (k % 2 == 0)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(141, 212, 232));
                            }
                            else
                            {
                                g.SetColor(Graphics.GetColorOfRGB(141, 168, 232));
                            }
                            g.FillRect((float)num3, (float)num2, 16f, 16f);
                            num2 += num16 + 1;
                        }
                        num3 += num15 + 2;
                    }
                    num3 = array[MyFormBase.WNDRET_BOX_LEFT] + 4;
                    for (int j = 0; j < 2; j++)
                    {
                        num2 = array[MyFormBase.WNDRET_BOX_TOP] + 21;
                        for (int k = 0; k < 4; k++)
                        {
                            int num17 = j * 4 + k;
                            int left = num3;
                            int num18 = left + 16 + 2;
                            int num19 = num3 + num15 - 2;
                            this.apdat_.resCom_.seb[58].DrawFrame(g, left, num2, this.apdat_.resCom_.img, num17, -1);
                            g.SetColor(AppData.COLOR_BLACK);
                            g.DrawString(Factory.ELEMENT_NAME[num17], (float)num18, (float)(num2 + 2));
                            g.DrawString(Factory.ValueToString(this.crop_.elements_[num17]), (float)num19, (float)(num2 + 2), 4);
                            num2 += num16 + 1;
                        }
                        num3 += num15 + 2;
                    }
                    num2 += 6;
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("研究所に運ぶと成分が抽出されます"), 120f, (float)num2, 2);
                }
                else if (this.scrollValue_ == 2)
                {
                    int left = array[MyFormBase.WNDRET_BOX_LEFT] + 6;
                    int num20 = array[MyFormBase.WNDRET_BOX_LEFT] + 90;
                    int num21 = array[MyFormBase.WNDRET_BOX_LEFT] + 130;
                    int num22 = array[MyFormBase.WNDRET_BOX_LEFT] + 168;
                    Vector vector = new Vector();
                    for (int i = 0; i < this.crop_.contestWin_.Length; i++)
                    {
                        if (this.crop_.contestWin_[i] != 0)
                        {
                            vector.AddElement(this.apdat_.contestData_[i]);
                        }
                    }
                    if (vector.Size() == 0)
                    {
                        g.SetColor(AppData.COLOR_BLACK);
                        num2 = array[MyFormBase.WNDRET_BOX_TOP] + 48;
                        g.DrawString(MyFormBase.LT("優勝したｺﾝﾃｽﾄはありません"), 120f, (float)num2, 2);
                    }
                    else
                    {
                        num2 = array[MyFormBase.WNDRET_BOX_TOP] + 6;
                        g.SetColor(AppData.COLOR_BLACK);
                        g.DrawString(MyFormBase.LT("優勝したｺﾝﾃｽﾄ"), (float)left, (float)num2);
                        this.apdat_.resCom_.seb[94].DrawFrame(g, num21, num2, this.apdat_.resCom_.img, 2, -1);
                        this.apdat_.resCom_.seb[93].DrawFrame(g, num22, num2 - 2, this.apdat_.resCom_.img, 3, -1);
                        num2 += 18;
                        for (int i = 0; i < vector.Size(); i++)
                        {
                            ContestData contestData = (ContestData)vector.ElementAt(i);
                            g.SetColor(AppData.COLOR_BLUE);
                            g.DrawString(contestData.name_, (float)left, (float)num2);
                            this.apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, (long)contestData.popularBonus_, string.Empty, num21, num2 + 1, 0, 1);
                            this.apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, (long)contestData.priceBonus_, AppData.NUM_PERCENT, num22, num2 + 1, 0, 1);
                            num2 += 15;
                        }
                    }
                }
                g.SetColor(AppData.COLOR_BLACK);
                num2 = base.GetBoxFooterY(array[MyFormBase.WNDRET_BOX_BOTTOM]);
                string str2 = MyFormBase.LT("閉じる");
                if (this.value1_ == 1)
                {
                    str2 = MyFormBase.LT("品種改良");
                }
                int[] array2 = base.DrawCommand(g, str2, 120, num2, 2, true, 10, true);
                GameView.AddTouch(g, 2, array2[0], array2[1], array2[2], array2[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
            }
            else if (this.type_ == TYPE_CUSTOMER_LIST)
            {
                string text2 = MyFormBase.LT("お客一覧");
                int num23 = MyFormBase.WNDFLAG_BOX;
                int[] array3 = base.DrawWindow(g, 224, 174, text2, 9, 21, 21, num23);
                int i = 0;
                int j = 6;
                int num24 = this.ary1_.Size();
                int l = array3[MyFormBase.WNDRET_BOX_HEIGHT] - 3;
                GameView.AddTouch(g, 12, array3[MyFormBase.WNDRET_RIGHT] - 7, array3[MyFormBase.WNDRET_BOX_TOP] + 1, 3, l + i, 262144, TouchOption.Create(new int[]
                {
                    num24,
                    j,
                    131072
                }));
                num2 = base.GetBoxHeaderY(array3[MyFormBase.WNDRET_BOX_TOP]);
                int num25 = array3[MyFormBase.WNDRET_BOX_LEFT] + 4;
                int num26 = array3[MyFormBase.WNDRET_BOX_LEFT] + 28;
                int num27 = array3[MyFormBase.WNDRET_BOX_LEFT] + 16;
                int x2 = array3[MyFormBase.WNDRET_BOX_RIGHT] - 54;
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LT("満足Lv"), (float)x2, (float)num2);
                num2 = array3[MyFormBase.WNDRET_BOX_TOP] + 6;
                int num28 = 197;
                int num29 = 17;
                for (i = 0; i < 6; i++)
                {
                    int num30 = i + this.scrollValue_;
                    if (num30 >= this.ary1_.Size())
                    {
                        break;
                    }
                    Character character2 = (Character)this.ary1_.ElementAt(num30);
                    if (this.select_ == num30)
                    {
                        AppData.FillRect(g, num25, num2 - 2, num28, num29, AppData.COLOR_SELECT);
                    }
                    character2.DrawBustup(g, num27, num2 + 14);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(MyFormBase.LF("10,,+1"), character2.GetName(), (float)num26, (float)num2);
                    this.apdat_.DrawNumImage(g, 6, (long)(character2.satisfactionNum_ + 1), x2, num2, 0, 4);
                    this.apdat_.DrawGaugeSatisfaction(g, x2 + 25 + 4, num2 - 1, character2.satisfaction_, POINT_DIV_QUANTITY);
                    if (this.select_ == num30)
                    {
                        this.apdat_.resCom_.seb[0].Draw(g, (float)(num25 + num28 + 4), (float)(num2 + 8), this.apdat_.resCom_.img, -1);
                    }
                    GameView.AddTouch(g, 11, array3[MyFormBase.WNDRET_BOX_LEFT], num2 - 2, array3[MyFormBase.WNDRET_BOX_WIDTH] + 1, num29, 131072 | num30, TouchOption.Create().Margin(50, 0, 0, 0));
                    num2 += num29;
                }
                num2 = base.GetBoxFooterY(array3[MyFormBase.WNDRET_BOX_BOTTOM]);
                g.DrawString(MyFormBase.LT("タッチで詳細を見ます"), 120f, (float)num2, 2);
            }
            else if (this.type_ == TYPE_CUSTOMER_INFO)
            {
                string text2;
                if (this.ary1_.Size() > 1)
                {
                    text2 = MyFormBase.LT("<0>の情報 <1>/<2>");
                    text2 = StringUtil.Replace(text2, this.chara_.GetName() + "\t" + (this.select_ + 1) + "\t" + this.ary1_.Size());
                }
                else
                {
                    text2 = this.chara_.GetName();
                }
                if (this.human_ != null && BitUtil.Check(this.human_.flag_, 128) && this.apdat_.tourOperation_ != null)
                {
                    text2 = MyFormBase.LT("ツアー客");
                }
                int num23 = MyFormBase.WNDFLAG_BOX;
                if (this.ary1_.Size() > 1)
                {
                    num23 |= MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                int[] array4 = base.DrawWindow(g, 224, 174, text2, 9, 3, 21, num23);
                num2 = base.GetBoxHeaderY(array4[MyFormBase.WNDRET_BOX_TOP]);
                bool flag2 = false;
                if (this.human_ != null && BitUtil.Check(this.human_.flag_, 128) && this.apdat_.tourOperation_ != null)
                {
                    flag2 = true;
                }
                int left = array4[MyFormBase.WNDRET_BOX_LEFT];
                int num27 = array4[MyFormBase.WNDRET_BOX_RIGHT] - 40;
                int num31 = array4[MyFormBase.WNDRET_BOX_RIGHT] - 10;
                if (!flag2)
                {
                    num2 = array4[MyFormBase.WNDRET_BOX_TOP] + 2;
                    num2 += 72;
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(MyFormBase.LT("好きな作物"), (float)(120 - (MyFormBase.Jp() ? 0 : 10)), (float)num2, 4);
                    if (this.chara_.crop_ != -1)
                    {
                        CropData cropData = this.apdat_.cropData_[this.chara_.crop_];
                        this.apdat_.DrawCropIcon(g, 126 - (MyFormBase.Jp() ? 0 : 10), num2 - 2, cropData);
                        g.DrawString(cropData.name_, (float)(144 - (MyFormBase.Jp() ? 0 : 10)), (float)num2);
                    }
                    num2 += 20;
                    g.SetColor(AppData.COLOR_BLACK);
                    string text3 = MyFormBase.LT("満足Lv <0>");
                    text3 = StringUtil.Replace(text3, JString.ValueOf(this.chara_.satisfactionNum_ + 1));
                    g.DrawString(text3, (float)(120 - (MyFormBase.Jp() ? 0 : 10)), (float)num2, 4);
                    this.apdat_.DrawGaugeSatisfaction(g, 151 - (MyFormBase.Jp() ? 0 : 10), num2 - 1, this.chara_.satisfaction_, POINT_DIV_QUANTITY);
                    num2 += 20;
                    g.DrawString(MyFormBase.LT("利用料金ﾎﾞｰﾅｽ"), (float)(120 - (MyFormBase.Jp() ? 0 : 10)), (float)num2, 4);
                    int rate = this.chara_.satisfactionNum_ * 2;
                    if (this.chara_.satisfactionNum_ > POINT_DIV_QUANTITY)
                    {
                        rate = POINT_DIV_QUANTITY;
                    }
                    this.apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, rate, AppData.NUM_PERCENT, 126 - (MyFormBase.Jp() ? 0 : 10), num2 + 1, 0, 1);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.resCom_.seb[23].DrawFrame(g, array4[MyFormBase.WNDRET_BOX_LEFT] + array4[MyFormBase.WNDRET_BOX_WIDTH] / 2 - 20, array4[MyFormBase.WNDRET_BOX_TOP] + 4, this.apdat_.resCom_.img, 0, -1);
                    int face = this.chara_.face_;
                    this.apdat_.DrawCharacter(g, array4[MyFormBase.WNDRET_BOX_LEFT] + array4[MyFormBase.WNDRET_BOX_WIDTH] / 2, array4[MyFormBase.WNDRET_BOX_TOP] + 62, 21, 0, this.chara_.height_, this.chara_.body_, face);
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(81, 41, 34));
                    num2 = array4[MyFormBase.WNDRET_BOX_TOP] + 20;
                    g.DrawString(MyFormBase.LF("11,,"), this.chara_.name_, (float)(array4[MyFormBase.WNDRET_BOX_LEFT] + 162), (float)num2, 2);
                    num2 += 22;
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(Character.GENERATION_TEXT[this.chara_.generation_], (float)(array4[MyFormBase.WNDRET_BOX_LEFT] + 162), (float)num2, 4);
                    this.apdat_.resCom_.seb[27].DrawFrame(g, array4[MyFormBase.WNDRET_BOX_LEFT] + 168, num2 - 1, this.apdat_.resCom_.img, this.chara_.gender_, -1);
                    this.apdat_.resCom_.seb[23].DrawFrame(g, array4[MyFormBase.WNDRET_BOX_LEFT] + array4[MyFormBase.WNDRET_BOX_WIDTH] / 2 - 20, array4[MyFormBase.WNDRET_BOX_TOP] + 4, this.apdat_.resCom_.img, 0, -1);
                    int face = this.chara_.face_;
                    this.apdat_.DrawCharacter(g, array4[MyFormBase.WNDRET_BOX_LEFT] + array4[MyFormBase.WNDRET_BOX_WIDTH] / 2, array4[MyFormBase.WNDRET_BOX_TOP] + 62, 21, 0, this.chara_.height_, this.chara_.body_, face);
                    this.apdat_.DrawBox(g, array4[MyFormBase.WNDRET_BOX_LEFT] + 6, array4[MyFormBase.WNDRET_BOX_TOP] + 73, array4[MyFormBase.WNDRET_BOX_LEFT] + 200, array4[MyFormBase.WNDRET_BOX_TOP] + 128);
                    string[] array5 = new string[]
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
                    string str3 = array5[this.human_.id_ % array5.Length];
                    TextLayout.Draw(g, str3, (float)array4[MyFormBase.WNDRET_BOX_LEFT], (float)(array4[MyFormBase.WNDRET_BOX_TOP] + 79), (float)array4[MyFormBase.WNDRET_BOX_WIDTH], 44f, AppData.COLOR_BLACK, 4, 34);
                }
                g.SetColor(AppData.COLOR_BLACK);
                num2 = base.GetBoxFooterY(array4[MyFormBase.WNDRET_BOX_BOTTOM]);
                int[] array6 = base.DrawCommand(g, MyFormBase.LT("閉じる"), 120, num2, 2, true, 10, true);
                GameView.AddTouch(g, 2, array6[0], array6[1], array6[2], array6[3], 0, TouchOption.Create(2).Margin(40, 40, 40, 40));
            }
            else if (this.type_ == TYPE_SALES_REPORT)
            {
                int num32 = 230;
                int num33 = 174;
                int top = 120 - num33 / 2;
                int left = 120 - num32 / 2;
                AppData.FillRect2(g, left, top, num32, num33, Graphics.GetColorOfRGB(80, 82, 77), Graphics.GetColorOfRGB(250, 251, 249));
                g.SetColor(Graphics.GetColorOfRGB(32, 139, 128));
                string text4 = MyFormBase.LT("当月");
                if (this.page_ == 1)
                {
                    text4 = MyFormBase.LT("年間");
                }
                g.DrawString(text4, 120f, (float)(top + 10), 2);
                g.FillRect((float)(left + (MyFormBase.Jp() ? 86 : 80)), (float)(top + 22), (float)((MyFormBase.Jp() ? 142 : 148) - (MyFormBase.Jp() ? 86 : 80)), 1f);
                GameView.AddTouch(g, 1, left + 14 - this.loopCounter_ % 20 / 5, top + 16, this.apdat_.resCom_.seb[9], 3, 16);
                GameView.AddTouch(g, 1, left + num32 - 14 + this.loopCounter_ % 20 / 5, top + 16, this.apdat_.resCom_.seb[9], 1, 18);
                int num34 = 18;
                int num35 = 215;
                int num36 = 130;
                num2 = top + 28;
                int num37 = 120 - num35 / 2 - 5;
                AppData.FillRect4(g, num37, num2, num35, num36, Graphics.GetColorOfRGB(60, 165, 154), Graphics.GetColorOfRGB(250, 251, 249), Graphics.GetColorOfRGB(60, 165, 154), Graphics.GetColorOfRGB(33, 142, 129));
                this.apdat_.resCom_.seb[POINT_DIV_QUANTITY].DrawFrame(g, num37 + num35 - 48, top + 10, this.apdat_.resCom_.img, 0, -1);
                int val = 0;
                int num38 = 6;
                int num39 = this.ary1_.Size();
                if (num39 < 1)
                {
                    num39 = 1;
                }
                int num40 = num36 - 2;
                GameView.AddTouch(g, 12, num37 + num35 + 3, num2 + 1, 3, num40 + val, 262144, TouchOption.Create(new int[]
                {
                    num39,
                    num38,
                    131072
                }));
                int right = num37 + 3;
                int num41 = num37 + 24;
                int num42 = left + 144;
                int num43 = num37 + num35 - 4;
                int height = num35 - 6;
                int i;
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
                    AppData.FillRect(g, num37 + 3, num2 + 19, height, num34, color);
                    num2 += num34;
                }
                num2 = top + 28 + 19;
                for (i = 0; i < 6; i++)
                {
                    int num44 = i + this.scrollValue_;
                    if (num44 >= this.ary1_.Size())
                    {
                        break;
                    }
                    CropData cropData2 = (CropData)this.ary1_.ElementAt(num44);
                    g.SetColor(AppData.COLOR_BLACK);
                    this.apdat_.DrawCropIcon2(g, right, num2, cropData2);
                    g.DrawString(MyFormBase.LF("10,,+1"), cropData2.GetName(), (float)num41, (float)(num2 + 2));
                    int num45 = 0;
                    long num46 = 0L;
                    if (this.page_ == 0)
                    {
                        num45 = cropData2.monthSalesQuantity_;
                        num46 = cropData2.monthSalesMoney_;
                    }
                    else
                    {
                        num45 = cropData2.yearSalesQuantity_;
                        num46 = cropData2.yearSalesMoney_;
                    }
                    g.DrawString(StringUtil.Replace(MyFormBase.LT("<0>個"), JString.ValueOf(num45)), (float)num42, (float)(num2 + 2), 4);
                    g.DrawString(MyFormBase.YEN(num46), (float)num43, (float)(num2 + 2), 4);
                    GameView.AddTouch(g, 11, num37, num2, num35, num34, 131072 | num44);
                    num2 += num34;
                }
                num2 = top + 28 + 5;
                g.SetColor(Graphics.GetColorOfRGB(224, 244, 238));
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("商品名"), (float)(num37 + 24), (float)num2);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("数量"), (float)(num37 + 109), (float)num2);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("金額"), (float)(num37 + 177), (float)num2, 2);
                g.SetColor(Graphics.GetColorOfRGB(60, 165, 154));
                g.FillRect((float)(num37 + 99), (float)(num2 - 2), 1f, (float)(num36 - 5));
                g.FillRect((float)(num37 + 142), (float)(num2 - 2), 1f, (float)(num36 - 5));
                g.FillRect((float)(num37 + 3), (float)(num2 + 13), 209f, 1f);
                g.SetColor(Graphics.GetColorOfRGB(32, 139, 128));
                g.FillRect((float)num37, (float)(top + 170), 89f, 1f);
            }
            else if (this.type_ == TYPE_IMPROVEMENT_CATEGORY)
            {
                int num47 = RACE_W;
                int num48 = 116;
                int num49 = 24;
                int num50 = 26;
                int top2 = 120 - num48 / 2;
                int left = 120 - num47 / 2;
                int num51 = left + num47;
                int num52 = top2 + num48;
                int colorOfRGB = Graphics.GetColorOfRGB(235, 113, 73);
                int colorOfRGB2 = Graphics.GetColorOfRGB(255, 178, 134);
                int colorOfRGB3 = Graphics.GetColorOfRGB(255, 226, 206);
                AppData.FillRect3(g, left, top2, num47, num48, colorOfRGB, colorOfRGB2, colorOfRGB3);
                this.apdat_.DrawBox(g, left + 10, top2 + 20, num51 - 10, num52 - 10);
                string[] array7 = new string[]
                {
                    MyFormBase.LT("ｱｲﾃﾑを使って作物を強化します"),
                    MyFormBase.LT("建築できる畑の数を増やします"),
                    MyFormBase.LT("作物をﾊﾟﾜｰｱｯﾌﾟさせます")
                };
                int num53 = left + 12;
                int width = num51 - left - 24;
                g.DrawString(MyFormBase.LF("10,,+1"), array7[this.select_], 120f, (float)(top2 + 5), 2, AppData.COLOR_BLACK);
                AppData.FillRect(g, num53, top2 + 25 + num50 * this.select_ - 2, width, num49, AppData.COLOR_SELECT);
                string[] array8 = new string[]
                {
                    MyFormBase.LT("ｱｲﾃﾑを使う"),
                    MyFormBase.LT("畑を増やす"),
                    MyFormBase.LT("作物の強化")
                };
                for (int i = 0; i < array8.Length; i++)
                {
                    num2 = top2 + 25 + num50 * i;
                    int num54 = 0;
                    if (i == 0)
                    {
                        num54 = 0;
                    }
                    else if (i == 1)
                    {
                        num54 = this.apdat_.GetImprovementCostBuildNum(this.crop_);
                    }
                    else if (i == 2)
                    {
                        num54 = this.apdat_.GetImprovementCostSeed(this.crop_);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    if (num54 < 0)
                    {
                        g.SetColor(AppData.COLOR_GRAY);
                    }
                    g.DrawString(MyFormBase.LF("10,,+1"), array8[i], (float)(left + (MyFormBase.Jp() ? 34 : 20)), (float)(num2 + 4));
                    if (num54 > 0)
                    {
                        if (i == 1 || i == 2)
                        {
                            this.apdat_.DrawIcon00(g, left + (MyFormBase.Jp() ? 105 : 110) + 52 - 40, num2 + 2, 0);
                            int list = 21;
                            if (this.apdat_.save_.ints[17] < num54)
                            {
                                list = 22;
                            }
                            this.apdat_.DrawNumImage(g, list, (long)num54, left + 105 + 78 - 40, num2 + 5);
                        }
                    }
                    GameView.AddTouch(g, 11, num53, top2 + 25 + num50 * i - 2, width, num49, 131072 | i, TouchOption.Create(16).Margin(40, 40, 5, 5));
                }
                g.SetClip(left, top2, num47, num48 - 2);
                this.apdat_.resCom_.seb[95].DrawFrame(g, left + 18, num52 + 7, this.apdat_.resCom_.img, 0, -1);
                if (this.apdat_.GetFirstResident() != null)
                {
                    Character character3 = this.apdat_.GetFirstResident().GetCharacter();
                    character3.Draw(g, num51 - 18, num52 + 7, 22, 0);
                }
                g.ClearClip();
            }
            else if (this.type_ == TYPE_IMPROVEMENT_CONFIG)
            {
                int num23 = MyFormBase.WNDFLAG_BOX;
                string text2;
                if (this.value1_ == 1)
                {
                    text2 = MyFormBase.LT("畑の数を増やす");
                    if (this.ary1_.Size() > 0)
                    {
                        string str4 = text2;
                        text2 = str4 + " " + (this.select2_ + 1) + "/" + this.ary1_.Size();
                    }
                }
                else
                {
                    text2 = MyFormBase.LT("作物のﾊﾟﾜｰｱｯﾌﾟに挑戦");
                    if (this.ary1_.Size() > 0)
                    {
                        string str5 = text2;
                        text2 = str5 + " " + (this.select2_ + 1) + "/" + this.ary1_.Size();
                    }
                }
                if (this.ary1_.Size() > 0)
                {
                    num23 |= MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                int[] array9 = base.DrawWindow(g, 224, 174, text2, 9, 4, 21, num23);
                int num55 = array9[MyFormBase.WNDRET_BOX_LEFT] + 7;
                int num56 = array9[MyFormBase.WNDRET_BOX_TOP] + 4;
                this.apdat_.resCom_.seb[31].DrawFrame(g, num55, num56, this.apdat_.resCom_.img, 0, -1);
                int num57 = array9[MyFormBase.WNDRET_BOX_LEFT] + 40;
                int num58 = array9[MyFormBase.WNDRET_BOX_TOP] + 55;
                Human human = (Human)this.ary1_.ElementAt(this.select2_);
                Character character4 = human.GetCharacter();
                character4.Draw(g, num57, num58, 21, 0);
                ChipModel cropChipModel = this.apdat_.GetCropChipModel(this.crop_);
                int num59;
                int num60;
                if (this.value1_ == 1)
                {
                    num59 = this.apdat_.haveChipModels_[cropChipModel.id_] + this.apdat_.map_.modelTable_[cropChipModel.id_];
                    num60 = this.apdat_.GetImprovementSuccessRatio(num59, human.GetBrain(), this.select_);
                }
                else
                {
                    num59 = this.crop_.powerupNum_;
                    num60 = this.apdat_.GetPowerUpSuccessRatio(num59, human.GetBrain(), this.select_);
                }
                int index = 94;
                if (num60 < 30)
                {
                    index = 95;
                }
                else if (num60 < 50)
                {
                    index = 96;
                }
                else if (num60 < 80)
                {
                    index = 97;
                }
                else
                {
                    index = 98;
                }
                if (human.id_ == this.apdat_.save_.ints[32])
                {
                    index = POINT_DIV_QUANTITY;
                }
                this.apdat_.DrawFukidashi(g, num57, num58 - 30, index);
                num2 = array9[MyFormBase.WNDRET_BOX_TOP] + 9;
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LF("10,,+1"), StringUtil.Replace(MyFormBase.LT("<0>さん"), human.GetName()), (float)(array9[MyFormBase.WNDRET_BOX_LEFT] + 136), (float)num2, 2);
                this.apdat_.DrawParamIconChara(g, array9[MyFormBase.WNDRET_BOX_LEFT] + 106 - 18, num2 + 20 - 2, 2);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("知識"), (float)(array9[MyFormBase.WNDRET_BOX_LEFT] + 106), (float)(num2 + 20));
                this.apdat_.DrawNumImage(g, 6, string.Empty, human.GetBrain(), string.Empty, array9[MyFormBase.WNDRET_BOX_LEFT] + 152 + (MyFormBase.Jp() ? 0 : 20), num2 + 20, 0, 2);
                if (num60 < 50)
                {
                    g.SetColor(AppData.COLOR_RED);
                }
                else
                {
                    g.SetColor(AppData.COLOR_BLUE);
                }
                string text3 = MyFormBase.LT("成功率\u3000 <0>%");
                text3 = StringUtil.Replace(text3, JString.ValueOf(num60));
                g.DrawString(text3, (float)(array9[MyFormBase.WNDRET_BOX_LEFT] + 136), (float)(num2 + 40), 2);
                num2 = array9[MyFormBase.WNDRET_BOX_TOP] + 6;
                num55 = array9[MyFormBase.WNDRET_BOX_LEFT] + 7;
                num2 = array9[MyFormBase.WNDRET_BOX_TOP] + 69;
                int num61 = 190;
                int num62 = 18;
                for (int l = 0; l < 3; l++)
                {
                    AppData.FillRect2(g, num55, num2, num61, num62, Graphics.GetColorOfRGB(POINT_DIV_QUANTITY, 130, 255), Graphics.GetColorOfRGB(109, 156, 255));
                    AppData.FillRect(g, num55 + 16, num2 + 1, 129, num62 - 2, Graphics.GetColorOfRGB(57, 74, 164));
                    AppData.FillRect(g, num55 + 16 + 96 + 33 + 1, num2 + 1, 43, num62 - 2, Graphics.GetColorOfRGB(39, 50, 113));
                    if (l == this.select_)
                    {
                        AppData.FillRect(g, num55 + 16, num2 + 1, num61 - 17, num62 - 2, AppData.COLOR_SELECT);
                    }
                    if (l == 0)
                    {
                        this.apdat_.characters_[0].DrawBustup(g, num55 + 8, num2 + 1 + 16);
                    }
                    else if (l == 1)
                    {
                        this.apdat_.characters_[3].DrawBustup(g, num55 + 8, num2 + 1 + 16);
                    }
                    else if (l == 2)
                    {
                        this.apdat_.characters_[19].DrawBustup(g, num55 + 8, num2 + 1 + 16);
                    }
                    int textColor = AppData.COLOR_WHITE;
                    if (l == this.select_)
                    {
                        textColor = AppData.COLOR_BLACK;
                    }
                    g.DrawString(MyFormBase.LF("10,,+1"), AppData.IMPR_SENTAKUSHI[l], (float)(num55 + 18), (float)(num2 + 3), 1, textColor);
                    this.apdat_.DrawIcon00(g, num55 + 145, num2 + 1, 0);
                    int num63 = AppData.IMPR_SENTAKUSHI_COST[l];
                    int list = 4;
                    if (this.apdat_.save_.ints[17] < num63)
                    {
                        list = 9;
                    }
                    this.apdat_.DrawNumImage(g, list, string.Empty, (long)num63, string.Empty, num55 + RACE_W, num2 + 4, 0, 4);
                    if (l == this.select_)
                    {
                        this.apdat_.resCom_.seb[0].Draw(g, (float)(num55 + num61 + 4), (float)(num2 + 8), this.apdat_.resCom_.img, -1);
                    }
                    GameView.AddTouch(g, 11, num55, num2 + 1, num61, num62 - 2, 131072 | l, TouchOption.Create(16).Margin(20, 20, 10, 10));
                    num2 += num62 + 1;
                }
                num2 = base.GetBoxFooterY(array9[MyFormBase.WNDRET_BOX_BOTTOM]);
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(MyFormBase.LF("10,,+1"), MyFormBase.LT("挑戦する人と方針を選択します"), 120f, (float)num2, 2);
            }
            else
            {
                this._draw8(g);
            }
        }
    }
}
