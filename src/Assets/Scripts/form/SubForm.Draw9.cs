/*
 * Draws one frame of the sub form for the dialog selected by type_, handling nine dialog types and
 * passing every other type to _draw10. Each branch lays out a window with DrawWindow and places
 * its content from offsets into the returned rect array. Most branches re-register their touch
 * regions with GameView.AddTouch on every call, so what the player can tap follows what this frame
 * drew. Timed animations count from frame_ and blinking follows loopCounter_. List dialogs page
 * through ary1_ with scrollValue_ and mark the row at select_, and shared game state (save values,
 * map, factory, crop and company data) is read from apdat_.
 */
using System;
using java.lang;
using java.util;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using bririlin.unity.graph;
using data;
using game;

namespace form
{
	using main;
	using surface;

	/// <summary>
	/// サブフォーム.
	/// </summary>
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// 描画9.
		/// </summary>
		/// <param name="g">グラフィックス.</param>
		private void _draw9(Graphics g)
		{
			// A nonzero save_.ints[10] turns on the whitened overlay in the pull-power branch; no
			// other branch reads this flag.
			bool debugInfo = apdat_.save_.ints[10] != 0;
            // New-lunch announcement: a fixed picture, an animated icon group, then a message that
            // is revealed one pixel row per frame.
            if(type_ == TYPE_NEW_LUNCH)
            {
                string title = LT("新しい弁当");
                int flag = MyFormBase.WNDFLAG_BOX;
                // The returned array is indexed with the WNDRET_* constants, and every coordinate
                // below is taken relative to it.
                int[] rect = DrawWindow(g, 224, 174, title, 4, 1, 6, flag);

                // lunch
                int eventId = eventIds_[0];
                // Frame 1 of sheet 10 from the first entry in eventIds_ fills the top of the box,
                // and the rectangle drawn next frames it.
                resEvents_[eventId].seb[10].DrawFrame(g, 120, rect[WNDRET_BOX_TOP] + 3, resEvents_[eventId].img, 1, -1);
                g.SetColor(AppData.COLOR_EVENT_RECT);
				g.DrawRect(rect[WNDRET_BOX_LEFT] + 17, rect[WNDRET_BOX_TOP] + 2, 181, 81);

                // icon
                int h = rect[WNDRET_BOX_TOP] + 11;
                // w is the shared left x of the icon group; the pieces below are offset from it
                // and from h.
                int w = 89;
                apdat_.resCom_.seb[31].DrawFrame(g, w, h, apdat_.resCom_.img, 0);
                // The frame index loopCounter_ / 10 % 2 switches between 0 and 1 every 10 loop
                // counts, which makes this piece blink.
                apdat_.resCom_.seb[95].DrawFrame(g, w + 20, h + 50, apdat_.resCom_.img, loopCounter_ / 10 % 2, -1);
                // The lunch icon is picked by frame index lunch_.icon_ from the same icon sheet
                // (seb[51]) that later branches use for crop and event-log icons.
                apdat_.resCom_.seb[51].DrawFrame(g, w + 34, h + 35 - 3, apdat_.resCom_.img, lunch_.icon_, -1);

                // anim
                int animationStartFrame = 30;
                // This value of h is not read before the text section resets it.
                h = rect[WNDRET_BOX_TOP] + 75;
                // Until frame 30 the sheet holds its first frame; after that it loops, so at frame
                // 30 + n it is back at frame 0.
                if(frame_ < animationStartFrame)
                {
                    apdat_.resCom_.seb[65].DrawFrame(g, 30, rect[WNDRET_BOX_TOP] + 3, apdat_.resCom_.img, 0);
                }
                else
                {
                    // n is the frame count of sheet 65, used as the modulus that makes the
                    // animation wrap.
                    int n = apdat_.resCom_.seb[65].GetMaxFrame();
                    apdat_.resCom_.seb[65].DrawFrame(g, 30, rect[WNDRET_BOX_TOP] + 3, apdat_.resCom_.img, (frame_ - animationStartFrame) % n);
                }

                // This burst plays once, covering frames 30 to 41 with animation frames 0 to 11,
                // centred on the box.
                if(frame_ >= animationStartFrame && frame_ < animationStartFrame + 12)
                {
                    // anim is the number of frames since the start, so it is 0 at frame 30 and 11
                    // at frame 41.
                    int anim = frame_- animationStartFrame;
                    apdat_.resCom_.seb[60].DrawFrame(g, rect[WNDRET_BOX_LEFT] + rect[WNDRET_BOX_WIDTH] / 2, rect[WNDRET_BOX_TOP] + 24, apdat_.resCom_.img, anim);
                }
                // From frame 38 on, this sprite shows and bobs by one pixel: frame_ / 4 % 2 flips
                // every 4 frames.
                if(frame_ >= animationStartFrame + 8)
                {
                    // Called without a frame index, unlike the calls around it.
                    apdat_.resCom_.seb[17].DrawFrame(g, rect[WNDRET_BOX_LEFT] + 92, rect[WNDRET_BOX_TOP] + 19 + (frame_ / 4 % 2), apdat_.resCom_.img);
                }

                // text
                h = rect[WNDRET_BOX_TOP] + 93;
                // The clip height grows with frame_, so the text is uncovered one pixel row per
                // frame from its top edge at h.
                int clip = frame_;
                if(clip > h + 240) clip = 240 - h;
                g.SetClip(0, h, 240, clip);
                // The lunch name replaces the <0> placeholder inside the colour tag, so it appears
                // in that colour.
                string msg = StringUtil.Replace(LT("宿舎の近くの畑の作物から…\n<co=003CFF>『<0>』</co>\nのレシピを発見しました!!"), lunch_.name_);
                // The text is laid out in a 180 by 44 box starting at x 30, matching the clip set
                // just above.
                TextLayout.Draw(g, msg, 30, h, 180, 44, AppData.COLOR_BLACK, 4, 34);
                // The clip is cleared at once so that the next-arrow and later drawing are not cut
                // off.
                g.ClearClip();

                // next
                if(frame_ >= 60)
                {
                    // The next-page arrow appears only from frame 60, when the reveal animation
                    // has had time to finish; the full-screen touch under it is registered on
                    // every frame.
                    apdat_.resCom_.seb[8].Draw(g, rect[WNDRET_RIGHT] - 4, rect[WNDRET_BOTTOM] - 5, apdat_.resCom_.img);
                }
                // タッチ
                GameView.AddTouch(2, TouchOption.Create(2));

			}
            else if(type_ == TYPE_PULL_POWER_UP)
            {
                // Optional whitening of the whole view: additive white from y 25 down, drawn in
                // screen space.
                if(debugInfo)
                {
                    // 白抜き
                    int value = 140;
                    // The additive mode is set up with 140 and 255 - 140 = 115 as its two weights.
                    g.SetRenderMode(Graphics.ADD, value, 255 - value);
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    // The current origin is saved and set to 0,0 so the fill covers the view in
                    // screen coordinates, then restored so later drawing keeps its offset.
                    int ox = g.GetOriginX();
                    int oy = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.FillRect(0, 25, GameForm.VIEW_W, GameForm.VIEW_H);
                    g.SetOrigin(ox, oy);
                    // Back to normal alpha drawing before the effect itself.
                    g.SetRenderMode(Graphics.ALPHA, 255, 0);
                }

                int cx = 120;
                // cy is the vertical middle of the remaining space below the origin: with an
                // origin y of 40 it is (240 - 40) / 2 = 100.
                int cy = (240 - g.GetOriginY()) / 2;
                int n = 4;

                int effectStartFrame = 16;
                int easeDuration = 8;

                int maxHeight = 66;

                int w = 60, h = 12;
                // The growing box: width rises by RACE_W / 4 per frame up to 240, and height rises
                // by (66 - 12) / 4 = 13 per frame up to 66, so the height hits its cap at frame 6
                // (78 would exceed it).
                w = frame_ * (RACE_W / n);
                if(w > 240) w = 240;
                h = frame_ * ((maxHeight - 12) / n);
                if(h > maxHeight) h = maxHeight;

                // x and y centre the growing box on cx, cy; both are assigned again later in this
                // branch.
                int x = cx - w / 2, y = cy - h / 2;

                // Nothing of the effect is drawn before frame 16; every later stage counts its own
                // start from effectStartFrame.
                if(frame_ >= effectStartFrame)
                {
                    int x1 = 120;
                    int y1 = 120;
                    // bx is the half-width of the blue band and comes from Graph.Easing with 0 and
                    // 120 over easeDuration frames, counted from frame 16; the band spans 2 * bx
                    // by 40 around 120,120.
                    int bx = Graph.Easing(0, 120, easeDuration, frame_ - effectStartFrame, 80);
                    int by = 20;
                    int x2 = x1 - bx;
                    int y2 = y1 - by;
                    int bw = bx * 2;
                    int bh = by * 2;
                    g.SetColor(Graphics.GetColorOfRGB(22, 120, 255));
                    int a = 153;
                    // The band is drawn additively with weights 153 and 102, then the mode is set
                    // back to alpha.
                    g.SetRenderMode(Graphics.ADD, a, 255 - a);
                    g.FillRect(x2, y2, bw, bh);
                    g.SetRenderMode(Graphics.ALPHA, 255, 0);
                    // From frame 26 the result window shows: a 126 by 92 panel centred on 120,120,
                    // so its top-left is 57,74.
                    if(frame_ >= effectStartFrame + 10)
                    {
                        // ウィンドウ
                        int x3 = x1 - 63;
                        int w3 = 126, h3 = 92;
                        int y3 = y1 - 46;
                        // The panel gets a two-colour border first, and then a gradation 2 pixels
                        // inside it.
                        AppData.FillRect2(g, x3, y3, w3, h3, Graphics.GetColorOfRGB(65, 98, 169), Graphics.GetColorOfRGB(187, 197, 252));
                        AppData.DrawGradation(g, x3 + 2, y3 + 2, w3 - 4, h3 - 4, 3, 120, 255, 233, 254, 249);
                        // バー
                        apdat_.resCom_.seb[78].DrawFrame(g, 120, 83, apdat_.resCom_.img);
                        // 値
                        int eventId = eventIds_[page_];
                        // The same sheet frame is drawn at x 94 and x 146, with 0 and 1 as the
                        // last argument.
                        resEvents_[eventId].seb[1].DrawFrame(g, 94, 173, resEvents_[eventId].img, 0, 0);
                        resEvents_[eventId].seb[1].DrawFrame(g, 146, 173, resEvents_[eventId].img, 0, 1);
                        // キャラクター
                        ChipModel chipModel = null;
                        // Picks the first non-null entry in apdat_.chipModels_ whose crop_ is not
                        // -1; that model's sheet and crop icon are used for the rest of the
                        // effect.
                        for(int i = 0; i < apdat_.chipModels_.Length; i++)
                        {
                            if(apdat_.chipModels_[i] == null) continue;
                            if(apdat_.chipModels_[i].crop_ == -1) continue;
                            chipModel = apdat_.chipModels_[i];
                            break;
                        }
                        // Draws that chip model's sheet at 90,129.
                        apdat_.resChip_.DrawSeb(g, 90, 129, chipModel.seb_, 3);

                        int characterY = 148;
                        // The character is clipped to the area above y 144, four pixels above its
                        // baseline at 148, and the clip is removed again with PopClip.
                        g.ClipRect(0, 0, 240, characterY - 4, true);
                        int anim = 22;
                        // Inside this block frame_ is at least 26, so the character uses animation
                        // 8 for frames 26 to 35 and animation 42 from frame 36.
                        if(frame_ >= effectStartFrame + 10)
                        {
                            if(frame_ < effectStartFrame + 20) anim = 8;
                            else anim = 42;
                        }
                        // Height, body and face come from human_, the worker this power-up belongs
                        // to.
                        apdat_.DrawCharacter(g, 120, characterY, anim, 0, human_.GetCharacter().height_, human_.body_, human_.face_);
                        g.PopClip();
                        // 文字
                        g.SetColor(AppData.COLOR_WHITE);
                        // The bold label ends at x 114, on the left side of the value slot in the
                        // bottom row of the panel.
                        g.DrawStringBold(LF("10,,+1"), LT("収穫"), 114, y3 + h3 - 14, AppData.COLOR_BLACK, Graphics.RIGHT);
                        // 値
                        int newPullPower = value3_;
                        int oldPullPower = value4_;

                        // vy2 is always 14 pixels below vy1. As the eased offset, counted from
                        // frame 46, rises from 0 to 14, the old number leaves the 12-pixel clip
                        // upward and the new one moves into its place.
                        int vy1 = y3 + h3 - 14 + 1 - Graph.Easing(0, 14, 20, frame_ - (effectStartFrame + 30), 80);
                        int vy2 = y3 + h3 + 1 - Graph.Easing(0, 14, 20, frame_ - (effectStartFrame + 30), 80);
                        // The clip keeps each number visible only inside the one-line slot at the
                        // bottom of the panel.
                        g.ClipRect(x3 + 1, y3 + h3 - 14, w3 - 2, 12, true);
                        apdat_.DrawNumImage(g, 21, string.Empty, oldPullPower, AppData.NUM_KO, 126, vy1, 0, 1);
                        apdat_.DrawNumImage(g, 21, string.Empty, newPullPower, AppData.NUM_KO, 126, vy2, 0, 1);
                        g.PopClip();

                        // Rising crop icons start at frame 36, one for each point of the
                        // character's pull power.
                        if(frame_ >= effectStartFrame + 20)
                        {
                            int frame = frame_ - (effectStartFrame + 20);
                            // With pull power P the sequence lasts 3 * P + 6 frames: icon k starts
                            // at local frame 3k and rises 3 pixels per frame for 6 frames, ending
                            // 18 pixels up at y 97.
                            if(frame < human_.GetCharacter().GetPullPower() * 3 + 6)
                            {
                                for(int k = 0; k < human_.GetCharacter().GetPullPower(); k++)
                                {
                                    if(k * 3 > frame) continue;
                                    // An icon is hidden once the next icon has risen for 6 frames,
                                    // so only the newest icons overlap. For P = 2, icon 0 shows
                                    // from frame 0 to 8, icon 1 from frame 3, and the sequence
                                    // ends at frame 12.
                                    if(k + 1 < human_.GetCharacter().GetPullPower() && frame - (k + 1) * 3 >= 6) continue;
                                    // riseFrame is capped at 6 so an icon that has reached the top
                                    // stays there until it is hidden.
                                    int riseFrame = frame - k * 3;
                                    if(riseFrame > 6)
                                        riseFrame = 6;

                                    // The icon frame is the crop icon of the chip model found
                                    // above.
                                    apdat_.resCom_.seb[51].DrawFrame(g, 107, 115 - riseFrame * 3, apdat_.resCom_.img, apdat_.cropData_[chipModel.crop_].icon_, -1);
                                }
                            }
                        }

                        // Caption band and sparkle bursts, from frame 26 like the window.
                        if(frame_ >= effectStartFrame + 10)
                        {
                            w = 172;
                            h = 24;
                            // x is taken from Graph.Easing here, but the band below is placed at
                            // x1 - w / 2 = 34.
                            x = Graph.Easing(-w, 18, easeDuration, frame_ - effectStartFrame, 80);
                            y = 170;

                            g.SetColor(Graphics.GetColorOfRGB(7, 56, 158));
                            // A 172 by 24 band at y 170, with a sheet frame drawn one pixel inside
                            // its left edge and a centred message on top.
                            g.FillRect(x1 - w / 2, 170, w, h);
                            apdat_.resCom_.seb[76].DrawFrame(g, x1 - w / 2 + 1, 171, apdat_.resCom_.img, 1, -1);
                            g.SetColor(AppData.COLOR_BLACK);
                            g.DrawString(LF("10,,+1"), LT("一度に収穫できる量がアップ"), 120, 176, Graphics.HCENTER);
                            // effectFrame counts from frame 46, the same moment the number roll
                            // starts.
                            int effectFrame = frame_ - (effectStartFrame + 30);
                            // Each entry gives a start delay and a position for one 12-frame burst
                            // of sheet 60. With delays 0, 4, 6, 10 and 16, the last burst ends at
                            // effectFrame 28, which is frame 74.
                            int[] effectDelays = new int[]{
                                0,
                                4,
                                6,
                                10,
                                16,
                            };
                            int[][] effectPositions = new int[][]{
                                    new int[]{176, 93},
                                    new int[]{72, 109},
                                    new int[]{150, 158},
                                    new int[]{119, 84},
                                    new int[]{99, 160},
                            };
                            for(int i = 0; i < effectDelays.Length; i++)
                            {
                                int delay = effectDelays[i];
                                // A burst shows only while effectFrame is within [delay, delay +
                                // 12), so bursts overlap but each plays exactly once.
                                if(effectFrame >= delay && effectFrame < 12 + delay)
                                {
                                    int effectAnimFrame = effectFrame - delay;
                                    apdat_.resCom_.seb[60].DrawFrame(g, effectPositions[i][0], effectPositions[i][1], apdat_.resCom_.img, effectAnimFrame);
                                }
                            }
                        }
                    }
                }


                // タッチ
                GameView.AddTouch(2, TouchOption.Create(2));

            }
            else if(type_ == TYPE_EVENT_LOG)
            {
                // Event-log list: 6 rows of 16 pixels with a scroll bar, plus a footer that shows
                // the clear points of the selected entry.
                string title = LT("農園の歩み");
                int flag = MyFormBase.WNDFLAG_BOX;
                int[] rect = DrawWindow(g, 224, 174, title, 9, 21, 21, flag);

                // スクロールバー
                int x1 = rect[WNDRET_RIGHT] - 6;
                int y1 = rect[WNDRET_BOX_TOP];
                int w1 = 3;
                int h1 = rect[WNDRET_BOX_BOTTOM] - rect[WNDRET_BOX_TOP];
                int scrollMargin = 0;
                // touchIdBase, 131072, has the same value as the 0x20000 that the row touches
                // below combine with their index.
                int touchIdBase = 131072;

                int b = 6;
                // c, the total entry count, and b, the 6 visible rows, go to TouchOption.Create
                // together with the id base for the scroll touch.
                int c = ary1_.Size();
                GameView.AddTouch(g, 12, x1, y1, w1, h1 + scrollMargin, 0x40000, TouchOption.Create(c, b, touchIdBase));



                // ヘッダー
                int x = rect[WNDRET_LEFT] + 46;
                int y = rect[WNDRET_TOP] + 6;
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString(LT("名前"), x, y, Graphics.LEFT);
                g.DrawString(LT("年月"), rect[WNDRET_BOX_RIGHT] - 10, y, Graphics.RIGHT);

                // 背景

                x = rect[WNDRET_BOX_LEFT] + 6;
                // The first row's text sits 11 pixels below the box top, and each row moves down
                // 16.
                y = rect[WNDRET_BOX_TOP] + 11;
                int x2 = rect[WNDRET_BOX_LEFT] + 4;
                int x3 = rect[WNDRET_BOX_LEFT] + 24;
                int x4 = rect[WNDRET_BOX_RIGHT] - 10;

                // Draws up to 6 rows starting at scrollValue_; the row index i is the visible slot
                // and i + scrollValue_ is the list index.
                for(int i = 0; i < ary1_.Size() && i < 6; i++)
                {
                    EventLog el = (EventLog)ary1_.ElementAt(i + scrollValue_);
                    string ym = "-";
                    // eventYM_ packs the year in the high 16 bits and the month in the low 16
                    // bits, both zero-based. For example 0x00020003 displays as year 3, month 4.
                    int year = (apdat_.eventYM_[el.event_] >> 16) + 1;
                    int mon = (apdat_.eventYM_[el.event_] & 0xffff) + 1;
                    // A packed value of 0 means no date is recorded, and the row shows "-"
                    // instead.
                    if(apdat_.eventYM_[el.event_] != 0)
                    {
                        // Year and month are joined with a tab, which is how StringUtil.Replace
                        // receives several values for <0> and <1> here and elsewhere in this
                        // method.
                        ym = StringUtil.Replace(LT("<0>年<1>月"), year + "\t" + mon);
                    }



                    // Entries with type_ 1 take their icon from sheet 51 and all others from sheet
                    // 140, in both cases using el.icon_ as the frame.
                    if(el.type_ == 1)
                    {
                        apdat_.resCom_.seb[51].DrawFrame(g, x2, y - 2, apdat_.resCom_.img, el.icon_, -1);
                    }
                    else
                    {
                        apdat_.resCom_.seb[140].DrawFrame(g, x2, y - 2, apdat_.resCom_.img, el.icon_, -1);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(LF("10,,+1"), el.name_, x3, y, Graphics.LEFT);
                    g.DrawString(LF("10,,+1"), ym, x4, y, Graphics.RIGHT);
                    // The cursor marks the row whose list index equals select_.
                    if(select_ == i + scrollValue_)
                    {
                        apdat_.resCom_.seb[0].Draw(g, rect[WNDRET_RIGHT] - 10, y + 6, apdat_.resCom_.img);
                    }

                    // The row touch id is 0x20000 | (i + scrollValue_): + binds tighter than |, so
                    // the list index sits in the low bits.
                    GameView.AddTouch(g, 11, rect[WNDRET_BOX_LEFT], y - 2, rect[WNDRET_BOX_WIDTH] + 1, 16, 0x20000 | i + scrollValue_);

                    y += 16;
                }

                // フッター
                y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                g.SetColor(AppData.COLOR_BLUE);
                if(ary1_.Size() > 0)
                {
                    // ElementAt(select_) is reached only when the list is not empty, so an empty
                    // log draws no footer.
                    EventLog el = (EventLog)ary1_.ElementAt(select_);
                    string point = LT("--pt");
                    if(apdat_.eventYM_[el.event_] != 0)
                    {
                        point = StringUtil.Replace(LT("＋<0>pt"), JString.ValueOf(el.clearPoint_));
                    }
                    g.DrawString(point, rect[WNDRET_BOX_RIGHT] - 10, y, Graphics.RIGHT);
                    // When Jp() is false, this label moves 20 pixels left.
                    g.DrawString(LT("ｸﾘｱﾎﾟｲﾝﾄ"), rect[WNDRET_BOX_LEFT] + 90 + (Jp() ? 0 : -20), y);
                }

            }
            else if(type_ == TYPE_REQUEST_LIST)
            {
                // Request list: 6 rows of 18 pixels, each with the company character, the request
                // name, and either progress or the required crops.
                string title = LT("依頼一覧");
                int flag = MyFormBase.WNDFLAG_BOX;
                int[] rect = DrawWindow(g, 224, 174, title, 9, 21, 21, flag);

                // スクロールバー
                int x1 = rect[WNDRET_RIGHT] - 7;
                int y1 = rect[WNDRET_BOX_TOP] + 1;
                int w1 = 3;

                int a = 0;
                int b = 6;
                int c = ary1_.Size();
                // d is the scroll strip height: the box height less 3, with a added to it (0
                // here).
                int d = rect[WNDRET_BOX_HEIGHT] - 3;

                // Same scroll-touch layout as the event log, with 6 visible rows and base 0x20000
                // for row ids.
                GameView.AddTouch(g, 12, x1, y1, w1, d + a, 0x40000, TouchOption.Create(c, b, 0x20000));

                // ヘッダー
                int y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
                g.SetColor(AppData.COLOR_BLACK);
                int x = rect[WNDRET_BOX_LEFT] + 153;
                g.DrawString(LT("作物"), x, y);

                int x2 = rect[WNDRET_BOX_LEFT] + 4;
                int x3 = rect[WNDRET_BOX_LEFT] + 28;
                int x4 = rect[WNDRET_LEFT] + 159;
                int x5 = rect[WNDRET_BOX_LEFT] + 15;

                y = rect[WNDRET_BOX_TOP] + 4;
                int w2 = 199;
                int h2 = 18;
                // Loops over the 6 visible slots and stops at the end of ary1_, so short lists
                // leave the lower slots empty.
                for(int i = 0; i < 6; i++)
                {
                    int index = i + scrollValue_;
                    if(index >= ary1_.Size()) break;

                    RequestData request = (RequestData)ary1_.ElementAt(index);
                    // company_ indexes apdat_.companyData_, and the company's chara_ selects the
                    // bust-up drawn at the start of the row.
                    CompanyData company = apdat_.companyData_[request.company_];

                    // 選択状態
                    if(select_ == index)
                    {
                        AppData.FillRect(g, x2, y - 2, w2, h2, AppData.COLOR_SELECT);
                    }

                    // 会社のキャラクター
                    apdat_.characters_[company.chara_].DrawBustup(g, x5 - (Jp() ? 0 : 2), y + 14);

                    // 依頼の名前
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(LF("10,,+1"), request.name_, x3 - (Jp() ? 0 : 6), y);



                    // Entered requests show the months left and a progress gauge instead of crop
                    // icons, but only when page_ is 0.
                    if(request.enter_ == true)
                    {
                        // The months left are computed from save_.ints[0] and save_.ints[1].
                        int restMonth = request.GetRestMonthCount(apdat_.save_.ints[0], apdat_.save_.ints[1]);
                        if(page_ == 0)
                        {
                            bool hoge = true;
                            // hoge is false only for the language code "en-US", which moves the
                            // month image from x + 112 to x + 96.
                            if(Language.GetLanguageCode() == "en-US")
                            {
                                hoge = false;
                            }
                            // The months-left image blinks, showing for 10 loop counts and hiding
                            // for the next 10.
                            if(loopCounter_ / 10 % 2 == 0)
                            {
                                apdat_.DrawRestMonthImage(g, restMonth, rect[WNDRET_LEFT] + (hoge ? 112 : 96), y);
                            }
                            int totalProgress = request.GetTotalProgress();
                            int x6 = rect[WNDRET_BOX_LEFT] + 160 + 8;
                            int x7 = x6 + 18;
                            // The gauge takes totalProgress and POINT_DIV_QUANTITY, and the same
                            // totalProgress is printed as a number 18 pixels to its right.
                            apdat_.DrawGauge01(g, x6, y + 2, totalProgress, POINT_DIV_QUANTITY, 0);
                            apdat_.DrawNumImage(g, 8, totalProgress, x7, y + 3, 0, 1);
                        }
                    }
                    else
                    {
                        // Requests not yet taken list their required crops as icons spaced 18
                        // pixels apart, starting at x4.
                        int[] needsCrop = request.GetCrops();
                        for(int j = 0; j < needsCrop.Length; j++)
                        {
                            apdat_.DrawCropIcon2(g, x4 + 18 * j, y - 2, needsCrop[j]);
                        }
                    }

                    // New requests get a blinking mark 8 pixels left of the bust-up, on the same
                    // 10-count rhythm.
                    if(request.new_ == true)
                    {
                        if(loopCounter_ / 10 % 2 == 0)
                        {
                            apdat_.resCom_.seb[45].DrawFrame(g, x5 - 8, y, apdat_.resCom_.img);
                        }
                    }

                    if(select_ == index)
                    {
                        apdat_.resCom_.seb[0].Draw(g, x2 + w2 + 4, y + 8, apdat_.resCom_.img);
                    }

                    // The row touch id is 0x20000 | index, with the list index in the low bits,
                    // matching the event-log rows.
                    GameView.AddTouch(g, 11, rect[WNDRET_BOX_LEFT], y - 2, rect[WNDRET_BOX_WIDTH] + 1, h2, 0x20000 | index);

                    y += h2;
                }

                // フッター
                y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                g.DrawString(LT("タッチで詳細を見ます"), 120, y, Graphics.HCENTER);
			}
            else if(type_ == TYPE_REQUEST_INFO)
            {
                // Request detail for ary1_[select_]: a speech balloon, the level, the time left, a
                // table of required crops, and an accept or cancel command.
                RequestData request = (RequestData)ary1_.ElementAt(select_);
                CompanyData company = apdat_.companyData_[request.company_];

                string title = StringUtil.Replace(LT("<0>の依頼"), request.name_);
                // With more than one request the title gains "position/count" (for example 2/5
                // when select_ is 1) and both arrow flags are set on the window.
                if(ary1_.Size() > 1)
                {
                    title = StringUtil.Replace(LT("<0>の依頼 <1>/<2>"), request.name_ + "\t" + (select_ + 1) + "\t" + ary1_.Size());
                }

                int flag = MyFormBase.WNDFLAG_BOX;
                if(ary1_.Size() > 1)
                {
                    flag = flag | MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                }
                int[] rect = DrawWindow(g, 224, 189, title, 3, 3, 21, flag);

                // ヘッダー
                int h = 12;
                int y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);

                // 吹き出し

                int balloonLeft = 22;
                int balloonTop = 3;
                int balloonWidth = 193;
                int balloonHeight = 42;

                // The balloon is 193 by 42 and starts 22 pixels into the box, and
                // request.GetComment() is laid out in exactly that area.
                apdat_.DrawFukidashiEvent(g, rect[WNDRET_BOX_LEFT] + balloonLeft, rect[WNDRET_BOX_TOP] + balloonTop, balloonWidth, balloonHeight);
                apdat_.characters_[company.chara_].Draw(g, rect[WNDRET_BOX_LEFT] + 12, rect[WNDRET_BOX_TOP] + 45, 21, 0);
                TextLayout.Draw(g, request.GetComment(), rect[WNDRET_BOX_LEFT] + balloonLeft, rect[WNDRET_BOX_TOP] + balloonTop, balloonWidth, balloonHeight, AppData.COLOR_DARK_GRAY, 4, 34);

                // クエストの説明

                int x = rect[WNDRET_BOX_LEFT] + 24 + h / 2;
                int x2 = rect[WNDRET_BOX_LEFT] + 44 + h / 2;
                int x3 = rect[WNDRET_BOX_LEFT] + 74 + h / 2;
                int x4 = rect[WNDRET_BOX_LEFT] + 174;
                int x5 = x3;
                int x6 = rect[WNDRET_BOX_LEFT] + 174;
                int x7 = rect[WNDRET_BOX_LEFT] + 23;
                int w2 = 103;
                int w3 = 67;
                int h2 = 19;

                y = rect[WNDRET_BOX_TOP] + 50;

                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(StringUtil.Replace(LT("依頼Lv.<0>"), JString.ValueOf(request.lv_)), x7, y);

                // 依頼Lv

                int levelFrame = -1;

                // The level badge frame is 0 for level 8 and up, 1 for levels 5 to 7, and 2 for
                // levels 3 and 4; below level 3 no badge is drawn.
                if(request.lv_ >= 8)
                {
                    levelFrame = 0;
                }
                else if(request.lv_ >= 5)
                {
                    levelFrame = 1;
                }
                else if(request.lv_ >= 3)
                {
                    levelFrame = 2;
                }


                if(levelFrame != -1)
                {
                    // When Jp() is false the badge moves 15 pixels left and 2 pixels down.
                    apdat_.resCom_.seb[103].DrawFrame(g, x7 + 55 - (Jp() ? 0 : 15), y - 1 + (Jp() ? 0 : 2), apdat_.resCom_.img, levelFrame);
                }

                // An entered request shows the months-left image, moved 10 pixels left for
                // "en-US". Otherwise a text message from GetRestMonthMsg is right-aligned at the
                // table's right edge, x7 + 170.
                if(request.enter_ == true)
                {
                    int restMonth = request.GetRestMonthCount(apdat_.save_.ints[0], apdat_.save_.ints[1]);
                    bool hoge = true;
                    if(Language.GetLanguageCode() == "en-US")
                    {
                        hoge = false;
                    }
                    apdat_.DrawRestMonthImage(g, restMonth, rect[WNDRET_BOX_LEFT] + (hoge ? 142 : 132), y + 1);
                }
                else
                {
                    g.SetColor(AppData.COLOR_BLUE);
                    string restMonthStr = request.GetRestMonthMsg(apdat_.save_.ints[0], apdat_.save_.ints[1]);
                    g.DrawString(restMonthStr, x7 + w2 + w3, y, Graphics.RIGHT);
                }

                // リスト
                y = rect[WNDRET_BOX_TOP] + 69;

                // Four table rows of 19 pixels: row 0 is the header, with deeper colours. Each row
                // has a 103-wide name cell and a 67-wide count cell, so the table is 170 wide.
                for(int i = 0; i < 4; i++)
                {
                    // Despite its name, x8 is the row's top y: the header row starts 4 pixels
                    // above y and each later row is 19 pixels lower.
                    int x8 = y - 4 + h2 * i;

                    if(i == 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(247, 164, 160));
                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(255, 220, 218));
                    }

                    g.FillRect(x7, x8 + 1, w2 - 1, h2 - 1);

                    if(i == 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(247, 181, 156));
                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(255, 228, 217));
                    }

                    g.FillRect(x7 + w2, x8 + 1, w3, h2 - 1);
                }
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(LF("10,,+1"), LT("必要な材料"), x2 + (Jp() ? 0 : 5), y, Graphics.LEFT);
                g.DrawString(LF("10,,+1"), LT("個数"), x4 - (Jp() ? 0 : 3), y, Graphics.RIGHT);

                y += 19;

                // nearbyCrops collects the distinct crops in the request that are planted near any
                // of the company's positions, and nearbyBlocks collects the matching blocks.
                Vector nearbyCrops = new Vector();
                Vector nearbyBlocks = new Vector();

                // 対象となるマップ上にある作物
                for(int k = 0; k < apdat_.map_.blocks_.Size(); k++)
                {
                    Block block = (Block)apdat_.map_.blocks_.ElementAt(k);
                    // Each block is checked against every company position. A block is near a
                    // position when both its x and y differ by at most 3 cells, so a 7 by 7 square
                    // around the position counts.
                    for(int j = 0; j < company.pos_.Size(); j++)
                    {
                        int[] pos = (int[])company.pos_.ElementAt(j);
                        MapChip mapchip = block.mapchip_;

                        bool isFind = false;
                        for(int l = 0; l < request.crops_.Length; l++)
                        {
                            // Only blocks whose crop id appears in request.crops_ are considered;
                            // all others are skipped before the distance test.
                            if(request.crops_[l] == block.crop_.id_)
                            {
                                isFind = true;
                                break;
                            }
                        }
                        if(isFind == false) continue;

                        int dx = JMath.Abs(mapchip.xi_ - pos[0]);
                        int dy = JMath.Abs(mapchip.yi_ - pos[1]);
                        if(dx <= 3 && dy <= 3)
                        {
                            // The IndexOf check keeps each crop object in nearbyCrops only once.
                            // nearbyBlocks has no such check and gets the block again for every
                            // position it is near.
                            if(nearbyCrops.IndexOf(block.crop_) == -1)
                            {
                                nearbyCrops.AddElement(block.crop_);
                            }
                            nearbyBlocks.AddElement(block);
                        }
                    }
                }

                // needsCrop[i] and needsCount[i] are used as parallel arrays, index for index.
                int[] needsCrop = request.GetCrops();
                int[] needsCount = request.GetNormas();

                // Always three crop rows; rows beyond the request's crop count show dashes in both
                // columns.
                for(int i = 0; i < 3; i++)
                {
                    if(i < needsCrop.Length)
                    {
                        CropData crop = apdat_.cropData_[needsCrop[i]];
                        apdat_.DrawCropIcon2(g, x, y - 3, crop);
                        g.SetColor(AppData.COLOR_BLACK);
                        bool isMatch = false;
                        // isMatch is true when the required crop id is among nearbyCrops;
                        // otherwise the crop name is drawn in red and a blinking warning mark
                        // appears past the count column.
                        for(int k = 0; k < nearbyCrops.Size(); k++)
                        {
                            CropData nearbyCrop = (CropData)nearbyCrops.ElementAt(k);
                            if(nearbyCrop.id_ == needsCrop[i])
                            {
                                isMatch = true;
                                break;
                            }
                        }

                        if(isMatch == false)
                        {
                            g.SetColor(AppData.COLOR_RED);
                        }
                        g.DrawString(LF("10,,+1"), crop.GetName(), x2, y);
                        string str = StringUtil.Replace(LT("<0>個"), JString.ValueOf(needsCount[i]));
                        if(request.enter_ == true)
                        {
                            // For an entered request the count reads delivered/required, where
                            // delivered is required minus GetRestNorma. For example 10 required
                            // with 4 left shows 6/10.
                            int q = request.GetRestNorma(crop);
                            str = StringUtil.Replace(LT("<0>/<1>個"), (needsCount[i] - q) + "\t" + needsCount[i]);
                        }
                        g.DrawString(LF("10,,"), str, x6 + 10, y, Graphics.RIGHT);

                        if(isMatch == false && loopCounter_ / 10 % 2 == 0)
                        {
                            apdat_.resCom_.seb[104].DrawFrame(g, x7 + w2 + w3 + 2, y - 2, apdat_.resCom_.img);
                        }
                    }
                    else
                    {
                        g.SetColor(AppData.COLOR_BLACK);
                        g.DrawString(LT("―"), x5, y, Graphics.HCENTER);
                        g.DrawString(LT("―"), x6 - 6, y, Graphics.RIGHT);
                    }
                    y += h2;
                }
                // フッター
                y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                // The footer command and its touch depend on enter_: red text for an entered
                // request, black text for one not yet taken. Both register touch id 2 with a
                // 40-pixel margin on every side.
                if(request.enter_ == true)
                {
                    g.SetColor(AppData.COLOR_RED);
					int[] ret = DrawCommand(g, LT("依頼を解除する"), 120, y, Graphics.HCENTER, true, 10, true);
                    GameView.AddTouch(
                        g,
                        2,
                        ret[CMND_RECT_X],
                        ret[CMND_RECT_Y],
                        ret[CMND_RECT_W],
                        ret[CMND_RECT_H],
                        0,
                        TouchOption.Create(2).Margin(40, 40, 40, 40)
                    );
                }
                else
                {
                    g.SetColor(AppData.COLOR_BLACK);
					int[] ret = DrawCommand(g, LT("依頼を引き受ける"), 120, y, Graphics.HCENTER, true, 10, true);
                    GameView.AddTouch(
                        g,
                        2,
                        ret[CMND_RECT_X],
                        ret[CMND_RECT_Y],
                        ret[CMND_RECT_W],
                        ret[CMND_RECT_H],
                        0,
                        TouchOption.Create(2).Margin(40, 40, 40, 40)
                    );
                }

            }
            else if(type_ == TYPE_REQUEST_ENTRY)
            {
                // Request start: the same framed event picture as the new-lunch dialog, with the
                // company speaker, the assigned workers, and a revealed message.
                string title = LT("依頼ｽﾀｰﾄ");
                int flag = MyFormBase.WNDFLAG_BOX;
                int[] rect = DrawWindow(g, 224, 174, title, 4, 1, 6, flag);
                // 以来開始
                int eventId = eventIds_[0];
                resEvents_[eventId].seb[10].DrawFrame(g, 120, rect[WNDRET_BOX_TOP] + 3, resEvents_[eventId].img, 1, -1);
                g.SetColor(AppData.COLOR_EVENT_RECT);
				g.DrawRect(rect[WNDRET_BOX_LEFT] + 17, rect[WNDRET_BOX_TOP] + 2, 181, 81);

                // キャラクター
                short[] charaRect = resEvents_[eventId].seb[10].GetBoundingRect(1);
                int charaLeft = 120 - charaRect[2] / 2 - 1;
                int charaTop = rect[WNDRET_TOP] + 1;
                int charaWidth = charaRect[2] + 1;
                int charaHeight = charaRect[3] + 1;
                int h = rect[WNDRET_BOX_TOP] + 79;

                CompanyData company = apdat_.companyData_[request_.company_];
                // The speaker sprite's frame is the talk_ value of the company's character, and
                // its balloon bobs one pixel every 10 loop counts.
                apdat_.resCom_.seb[57].DrawFrame(g, rect[WNDRET_BOX_LEFT] + 50, h, apdat_.resCom_.img, apdat_.characters_[company.chara_].talk_);
                apdat_.DrawFukidashi(g, rect[WNDRET_BOX_LEFT] + 50, h - 30 + loopCounter_ / 10 % 2, 0);

                g.SetClip(charaLeft, charaTop, charaWidth, charaHeight);
                // Workers in ary1_ stand 20 pixels apart from box x + 112, and from frame 60 only
                // the first worker gets a balloon, raised by its character height.
                for(int i = 0; i < ary1_.Size(); i++)
                {
                    Human worker = (Human)ary1_.ElementAt(i);

                    apdat_.DrawCharacter(g, rect[WNDRET_BOX_LEFT] + 112 + i * 20, h, 2, 0, worker.GetCharacter().height_, worker.body_, worker.face_);
                    if(frame_ >= 60 && i == 0)
                        apdat_.DrawFukidashi(g, rect[WNDRET_BOX_LEFT] + 112 + i * 20, h - 30 + worker.GetCharacter().height_ + loopCounter_ / 10 % 2, 1);
                }
                g.ClearClip();

                h = rect[WNDRET_BOX_TOP] + 93;
                // This reveal works the same way as the new-lunch text: the clip grows one pixel
                // per frame.
                int clip = frame_;
                if(clip > h + 240) clip = 240 - h;
                g.SetClip(0, h, 240, clip);
                string msg = LT("<co=003CFF>『<0>』</co>の\n依頼が始まります!!");
                string startMessage = StringUtil.Replace(msg, company.name_);
                TextLayout.Draw(g, startMessage, 30, h, 180, 44, AppData.COLOR_BLACK, 4, 34);
                g.ClearClip();

                // next
                if(frame_ >= 60)
                {
                    apdat_.resCom_.seb[8].Draw(g, rect[WNDRET_RIGHT] - 4, rect[WNDRET_BOTTOM] - 5, apdat_.resCom_.img);
                }
                // タッチ
                GameView.AddTouch(2, TouchOption.Create(2));

            }
            else if(type_ == TYPE_FACTORY_INFO)
            {
                // Factory stock: eight striped rows listing each element's icon, name and held
                // amount, with a close command below.
                string title = LT("所持している成分");
                int flag = MyFormBase.WNDFLAG_BOX;
                int[] rect = DrawWindow(g, 174, 186, title, 4, 4, 21, flag);

                // リスト背景

                int x = 120;
                int y = rect[WNDRET_BOX_TOP] + 4;
                int w = 150;
                int h = 16;

                // Rows are 16 pixels tall with a 1-pixel gap and alternate two blues. The darker
                // 16 by 16 square at each row's left is the backing for the element icon drawn in
                // the next loop.
                for(int i = 0; i < 8; i++)
                {
                    if(i % 2 == 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(208, 243, 255));
                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(208, 220, 255));
                    }
                    g.FillRect(x - w / 2, y, w, h);

                    if(i % 2 == 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(141, 212, 232));
                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(141, 168, 232));
                    }

                    g.FillRect(x - w / 2, y, 16, 16);
                    y += h + 1;
                }

                x = 120 - w / 2;
                y = rect[WNDRET_BOX_TOP] + 4;
                // Element i uses icon frame i, the name Factory.ELEMENT_NAME[i], and the amount
                // from Factory.ValueToString, right-aligned 2 pixels inside the row.
                for(int i = 0; i < 8; i++)
                {
                    int n = i;
                    int x1 = x;
                    int x2 = x1 + 16 + 2;
                    int x3 = x + w - 2;
                    apdat_.resCom_.seb[58].DrawFrame(g, x1, y, apdat_.resCom_.img, n, -1);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(Factory.ELEMENT_NAME[n], x2, y + 2);
                    g.DrawString(Factory.ValueToString(apdat_.factory_.elements_[n]), x3, y + 2, Graphics.RIGHT);

                    y += (h + 1);
                }

                // フッター
                y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                g.SetColor(AppData.COLOR_BLACK);
				// The close command is drawn highlighted only when select_ is 0, but its touch is
				// registered whatever the selection.
				int[] ret = DrawCommand(g, LT("閉じる"), 120, y, Graphics.HCENTER, select_ == 0, 10, select_ == 0);
                GameView.AddTouch(
                    g,
                    2,
                    ret[CMND_RECT_X],
                    ret[CMND_RECT_Y],
                    ret[CMND_RECT_W],
                    ret[CMND_RECT_H],
                    0,
                    TouchOption.Create(2).Margin(40, 40, 40, 40)
                );
			}
            else if(type_ == TYPE_CREATE_ITEM_LIST)
            {
                // Item creation: 5 scrollable rows with each item's icon, name, stock and element
                // costs, plus a footer grid of the elements held.
                string title = LT("ｱｲﾃﾑ作成");
                int flag = MyFormBase.WNDFLAG_BOX;
                int[] rect = DrawWindow(g, 224, 192, title, 9, 21, 63, flag);


                // リスト

                int x = rect[WNDRET_LEFT] + 16;

                int y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
                int a = 0;
                int b = 5;
                int c = ary1_.Size();
                int d = rect[WNDRET_BOX_BOTTOM] - rect[WNDRET_BOX_TOP] + a;
                // Scroll touch for 5 visible rows, with the same id scheme as the other lists.
                GameView.AddTouch(g, 12, rect[WNDRET_RIGHT] - 7, rect[WNDRET_BOX_TOP], 3, d, 0x40000, TouchOption.Create(c, b, 0x20000));


                int x1 = rect[WNDRET_BOX_LEFT] + 3;
                int x2 = rect[WNDRET_BOX_LEFT] + 21;
                int x3 = rect[WNDRET_BOX_LEFT] + 107;
                int x4 = rect[WNDRET_BOX_RIGHT] - 9;

                // ダミー背景
                int w2 = 39;
                AppData.FillRect(g, x4 - w2, rect[WNDRET_BOX_TOP] + 1, w2, rect[WNDRET_BOX_BOTTOM] - rect[WNDRET_BOX_TOP] - 2, Graphics.GetColorOfRGB(221, 224, 228));
                AppData.FillRect(g, x4 - w2 * 2, rect[WNDRET_BOX_TOP] + 1, w2, rect[WNDRET_BOX_BOTTOM] - rect[WNDRET_BOX_TOP] - 2, Graphics.GetColorOfRGB(223, 255, 191));

                y = rect[WNDRET_BOX_TOP] + 6;
                for(int i = 0; i < 5; i++)
                {
                    int index = i + scrollValue_;
                    if(index >= ary1_.Size()) break;

                    ItemData item = (ItemData)ary1_.ElementAt(index);
                    // Each GetNeedsElement entry is a pair of {element type, amount}.
                    int[][] needsElement = item.GetNeedsElement();

                    if(select_ == index)
                    {
                        g.SetColor(AppData.COLOR_SELECT);
                        g.FillRect(x1, y, rect[WNDRET_BOX_RIGHT] - 10 - x1 + 1, 16);
                    }



                    bool isEnableCreate = true;

                    int x5 = x4;
                    // Costs are drawn right to left from x4, one column per entry.
                    for(int j = 0; j < needsElement.Length; j++)
                    {
                        int type = needsElement[j][0];
                        int value = needsElement[j][1];


                        g.SetColor(AppData.COLOR_BLACK);
                        // A cost above the factory's held amount turns red and marks the item as
                        // not creatable, which greys its name below.
                        if(apdat_.factory_.elements_[type] < value)
                        {
                            g.SetColor(AppData.COLOR_RED);
                            isEnableCreate = false;
                        }
                        // Amounts are shown divided by 10 with integer division, so 125 is shown
                        // as 12.
                        g.DrawString(value / 10, x5 - 2, y + 2, Graphics.RIGHT);

                        apdat_.resCom_.seb[58].DrawFrame(g, x5 - w2 + 1, y, apdat_.resCom_.img, type, -1);
                        x5 -= w2;
                    }

                    apdat_.resCom_.seb[43].DrawFrame(g, x1, y, apdat_.resCom_.img, item.icon_, -1);

                    g.SetColor(AppData.COLOR_BLACK);
                    if(isEnableCreate == false)
                    {
                        g.SetColor(AppData.COLOR_GRAY);
                    }
                    g.DrawString(LF("10,,+1"), item.name_, x2, y + 2, Graphics.LEFT);

                    int stockValue = apdat_.stock_[item.id_];
                    // While value1_ is not -1, the selected row shows value1_ in place of the
                    // stored stock and plays sheet 60 at frame frame2_.
                    if(value1_ != -1 && index == select_) stockValue = value1_;
                    g.DrawString(stockValue, x3, y + 2, Graphics.HCENTER);

                    if(value1_ != -1 && index == select_)
                    {
                        apdat_.resCom_.seb[60].DrawFrame(g, x3, y + 2 + 6, apdat_.resCom_.img, frame2_);
                    }


                    // Row touches are registered only while value1_ is -1, so no row can be tapped
                    // while that display runs.
                    if(value1_ == -1)
                    {
                        GameView.AddTouch(g, 11, rect[WNDRET_BOX_LEFT], y, rect[WNDRET_BOX_WIDTH] + 1, 16, 0x20000 | (index), TouchOption.Create(16));
                    }

                    y += 16;
                }

                g.SetColor(Graphics.GetColorOfRGB(223, 231, 239));
                g.FillRect(x4 - w2 * 2 - 1, rect[WNDRET_BOX_TOP] + 1, 1, rect[WNDRET_BOX_HEIGHT] - 3);
                g.FillRect(x4 - w2 * 2 - 26, rect[WNDRET_BOX_TOP] + 1, 1, rect[WNDRET_BOX_HEIGHT] - 3);

                y = GetBoxHeaderY(rect[WNDRET_BOX_TOP]);
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(LF("10,+15,+1"), LT("必要な成分"), rect[WNDRET_BOX_RIGHT] - 14, y, Graphics.RIGHT);
                g.DrawString(LF("10,-2,+1"), LT("所持"), x3, y, Graphics.HCENTER);

                // ElementAt(select_) is called whatever the list size; the selected item sets the
                // highlights in the footer grid.
                ItemData selectedItem = (ItemData)ary1_.ElementAt(select_);

                // The cursor's y follows the visible slot, select_ - scrollValue_, 16 pixels per
                // row and 9 pixels below the box top.
                y = rect[WNDRET_BOX_TOP] + 9 + 16 * (select_ - scrollValue_);
                if(value1_ == -1)
                {
                    apdat_.resCom_.seb[0].Draw(g, rect[WNDRET_BOX_RIGHT] - 4, y + 6, apdat_.resCom_.img);
                }


                // 商品の効果

                x = rect[WNDRET_LEFT] + 9;
                y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString(LT("所持している成分"), 120, y, Graphics.HCENTER);

                x = rect[WNDRET_LEFT] + 4;

                // The footer grid has 4 columns 54 pixels apart and 2 rows 18 pixels apart; the
                // cell in column i, row j shows element i * 2 + j.
                for(int i = 0; i < 4; i++)
                {
                    y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]) + 18;

                    for(int j = 0; j < 2; j++)
                    {
                        int index = i * 2 + j;

                        // A cell is highlighted when the selected item's elements_ value at that
                        // index is above 0.
                        for(int k = 0; k < selectedItem.elements_.Length; k++)
                        {
                            if(selectedItem.elements_[k] > 0 && k == index)
                            {
                                g.SetColor(AppData.COLOR_SELECT);
                                g.FillRect(x + 3, y - 2, 52, 18);
                            }
                        }

                        int icon = index;
                        apdat_.resCom_.seb[58].DrawFrame(g, x + 3, y - 2, apdat_.resCom_.img, icon, -1);
                        g.SetColor(AppData.COLOR_BLACK);
                        // Held amounts are shown divided by 10, the same scale as the costs in the
                        // rows.
                        g.DrawString(apdat_.factory_.elements_[index] / 10, x + 52 - 2, y, Graphics.RIGHT);

                        y += 18;
                    }
                    x += 54;
                }




			}

            else if(type_ == TYPE_USE_ELEMENT_CHIPMODEL_INFO)
            {
                // Chip model development: a preview of the model and either its next development
                // with cost, or a message that nothing is left to develop.
                int flag = MyFormBase.WNDFLAG_BOX;
                string title = LT("特産品の開発");
                // A null or single-entry ary1_ leaves the title plain; otherwise " n/count" is
                // appended and both arrows are enabled.
                if(ary1_ != null && ary1_.Size() > 1)
                {
                    flag = flag | MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
                    title += " " + (select_ + 1) + "/" + ary1_.Size();
                }

                int[] rect = DrawWindow(g, 224, 174, title, 9, 3, 21, flag);

                int y = rect[WNDRET_BOX_TOP] + 3;

                int b = 82;
                // DrawBuildBack returns x, y, width and height. The preview is clipped 2 pixels
                // inside it, and the 60-wide model is centred horizontally and placed 32 pixels
                // above the bottom.
                int[] backRect = DrawBuildBack(g, b, y, 76, 53, false);
                g.ClipRect(backRect[0] + 2, backRect[1] + 2, backRect[2] - 4, backRect[3] - 4, true);
                int x = backRect[0] + (backRect[2] - 60) / 2;
                int y1 = backRect[1] + backRect[3] - 29 - 3;
                // The preview frame is chipModel_.frame_ raised to at least 0, but when mapchip_
                // is set its GetFrame() is used instead.
                int frame = chipModel_.frame_;
                if(frame < 0)
                    frame = 0;
                if(mapchip_ != null)
                {
                    frame = mapchip_.GetFrame();
                }
                apdat_.DrawChipModel(g, chipModel_, x, y1, false, frame);
                g.PopClip();

                // chipItemIndex_ points at the next development in chipItems_; once it reaches the
                // array length, the else branch shows the nothing-left message.
                if(chipModel_.chipItemIndex_ < chipModel_.chipItems_.Length)
                {

                    ChipItemData chipItemData = apdat_.chipItemData_[chipModel_.chipItems_[chipModel_.chipItemIndex_]];
                    int[] needs = chipItemData.GetNeedsElement();

                    y = rect[WNDRET_BOX_TOP] + 68;
                    string msg = LT("<co=0,0,255><0></co>の開発をすると\n<co=0,0,255><1>がｱｯﾌﾟ!!</co>");
                    string bonusNames = "";
                    // The bonus label is built in the order popularity, appeal, price, joined with
                    // と. Popularity and price alone give 人気と価格, and all three give 人気と魅力と価格.
                    if(chipItemData.bonusPopular_ > 0)
                    {
                        bonusNames = LT("人気");
                    }
                    if(chipItemData.bonusAppeal_ > 0)
                    {
                        if(StringEx.Length(bonusNames) > 0)
                        {
                            bonusNames = StringUtil.Replace(LT("<0>と魅力"), bonusNames);
                        }
                        else
                        {
                            bonusNames = LT("魅力");
                        }
                    }
                    if(chipItemData.bonusPrice_ > 0)
                    {
                        if(StringEx.Length(bonusNames) > 0)
                        {
                            bonusNames = StringUtil.Replace(LT("<0>と価格"), bonusNames);
                        }
                        else
                        {
                            bonusNames = LT("価格");
                        }
                    }
                    // The development name and bonus label are tab-joined for placeholders <0> and
                    // <1>.
                    msg = StringUtil.Replace(msg, chipItemData.name_ + "\t" + bonusNames);
                    TextLayout.Draw(g, msg, rect[WNDRET_BOX_LEFT] + 2, y, rect[WNDRET_BOX_WIDTH] - 4, 28, AppData.COLOR_BLACK, 4, 34);
                    y += 40;

                    g.SetColor(AppData.COLOR_BLACK);
                    x = rect[WNDRET_BOX_LEFT] + 6;
                    g.DrawString(LF("10,,+1"), LT("費用"), x, y);

                    x = rect[WNDRET_BOX_LEFT] + 34;
                    // needs[0] is the element type, used for the icon and name, and needs[1] is
                    // its cost, shown divided by 10.
                    apdat_.resCom_.seb[58].DrawFrame(g, x - (Jp() ? 0 : 3), y - 2, apdat_.resCom_.img, needs[0]);
                    g.DrawString(LF("10,-1,+1"), Factory.ELEMENT_NAME[needs[0]], x + 18, y);
                    g.DrawString(LF("10,-3,+1"), needs[1] / 10, x + 76, y);

                    g.SetColor(AppData.COLOR_BLUE);
                    // The held amount is blue when it covers the cost and red when it does not.
                    if(apdat_.factory_.elements_[needs[0]] < needs[1])
                    {
                        g.SetColor(AppData.COLOR_RED);
                    }
                    g.DrawString(LF("10,,+1"), LT("所持"), rect[WNDRET_BOX_RIGHT] - 8 - 30, y, Graphics.RIGHT);
                    g.DrawString(LF("10,,+1"), apdat_.factory_.elements_[needs[0]] / 10, rect[WNDRET_BOX_RIGHT] - 8, y, Graphics.RIGHT);

                    y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                    // When the cost is not covered, the footer shows the shortage message and no
                    // touch is added, so the develop command cannot be chosen.
                    if(apdat_.factory_.elements_[needs[0]] < needs[1])
                    {
                        g.SetColor(AppData.COLOR_RED);
                        g.DrawString(LT("成分が足りません…"), 120, y, Graphics.HCENTER);
                    }
                    else
                    {
                        g.SetColor(AppData.COLOR_BLACK);
						int[] ret = DrawCommand(g, LT("特産品を開発する"), 120, y, Graphics.HCENTER, true, 10, true);
                        GameView.AddTouch(
                            g,
                            2,
                            ret[CMND_RECT_X],
                            ret[CMND_RECT_Y],
                            ret[CMND_RECT_W],
                            ret[CMND_RECT_H],
                            0,
                            TouchOption.Create(2).Margin(40, 40, 40, 40)
                        );
                    }

                }
                else
                {
                    // With nothing left to develop, the message is moved 16 pixels lower and a
                    // close command is offered instead.
                    y = rect[WNDRET_BOX_TOP] + 68 + 16;
                    string msg = LT("開発できる特産品が\nありません");
                    TextLayout.Draw(g, msg, rect[WNDRET_BOX_LEFT] + 2, y, rect[WNDRET_BOX_WIDTH] - 4, 28, AppData.COLOR_BLACK, 4, 34);
                    y = GetBoxFooterY(rect[WNDRET_BOX_BOTTOM]);
                    g.SetColor(AppData.COLOR_BLACK);
					int[] ret = DrawCommand(g, LT("閉じる"), 120, y, Graphics.HCENTER, true, 10, true);
                    GameView.AddTouch(
                        g,
                        2,
                        ret[CMND_RECT_X],
                        ret[CMND_RECT_Y],
                        ret[CMND_RECT_W],
                        ret[CMND_RECT_H],
                        0,
                        TouchOption.Create(2).Margin(40, 40, 40, 40)
                    );
                }
            }
            else
            {

				// Types not handled above are drawn by _draw10 with the same Graphics.
				_draw10(g);
            }

        }
	}
}
