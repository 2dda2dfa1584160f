/*
 * Draws one frame of a sub-form dialog, with the layout chosen by type_. The six layouts are the
 * chip-item development result, crop power-up, the BibleData rank screen, using a temporary item
 * on a resident, a received present, and the paged investment list. Any other type is passed to
 * _draw11. Each branch calls DrawWindow first and places everything relative to the returned
 * wnd_ret edges. Animation timing comes from frame_, frame2_ and loopCounter_, compared against
 * thresholds in value1_..value4_, list1_/list2_ and qlist1_/qlist2_, which must be set before
 * drawing. page_ picks a sub-view, and every branch registers its touch input through
 * GameView.AddTouch.
 */
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.util;
using bririlin.unity.graph;
using java.lang;
using java.util;
using game;
using data;
using surface;
using main;
namespace form {
    public partial class SubForm : MyFormBase {
        private void _draw10(Graphics g) {
            // Read once per frame from the save data; only the crop power-up branch uses it, to
            // switch render mode around the crop image.
            bool sakuyoMode = ((apdat_.save_.ints[10] != 0));
            int xx;
            int yy;
            if (type_ == TYPE_OPEN_CHIPITEM) {
                int flag = WNDFLAG_BOX;
                // DrawWindow returns an int array indexed by the WNDRET_* constants, holding the
                // outer window and inner box edges. All later positions are offsets from these
                // values, so changing the window size moves the content with it.
                int[] wnd_ret = DrawWindow(g, 224, 174, LT("特産品の開発"), 9, 21, 5, flag);
                TextLayout.Draw(g, chipModel_.name_, 120, wnd_ret[WNDRET_TOP] + 5, AppData.COLOR_BLACK, 2);
                // The seb[31] frame drawn here at x 88 is the backdrop that the clipped chip model
                // below sits in.
                apdat_.resCom_.seb[31].DrawFrame(g, 88, (wnd_ret[WNDRET_BOX_TOP] + 4), apdat_.resCom_.img, 0,
                                                                -1);
                int x = 90;
                int y = wnd_ret[WNDRET_BOX_TOP] + 5;
                int cx = x;
                int cy = wnd_ret[WNDRET_BOX_TOP] + 36;
                // Clipping to a 60x60 area starting at (90, boxTop+5) keeps the model, drawn at
                // (90, boxTop+36), inside that backdrop. ClearClip must follow, or every later
                // draw in this frame would be clipped too.
                g.SetClip(x, y, 60, 60);
                apdat_.DrawChipModel(g, chipModel_, cx, cy, false, 0, 0);
                g.ClearClip();
                // Two-step lookup: chipItemIndex_ picks an entry in the model's chipItems_ list,
                // and that entry is the index into apdat_.chipItemData_.
                ChipItemData ci = apdat_.chipItemData_[chipModel_.chipItems_[chipModel_.chipItemIndex_]];
                // element[0] is used below as the frame number of the falling sprites, so their
                // look follows the item being developed.
                int[] element = ci.GetNeedsElement();
                if (page_ == 0) {
                    // value1_ sprites fall one after another. Sprite k appears at frame 2k and
                    // drops 3 px per frame from boxTop-11. For example, with k=2 and frame_=10, yy
                    // = boxTop-11 + (10-4)*3 = boxTop+7. The loop runs from the last sprite to the
                    // first, so earlier sprites are drawn on top.
                    for (int k = value1_ - 1; k >= 0; k--) {
                        if (frame_ < (k * 2))
                            continue;
                        yy = ((wnd_ret[WNDRET_BOX_TOP] - 11) + (frame_ - (k * 2)) * 3);
                        // A sprite is dropped once it reaches boxTop+34, which takes 15 frames:
                        // boxTop-11 + 3*15 = boxTop+34.
                        if (yy >= (wnd_ret[WNDRET_BOX_TOP] + 4 + 30))
                            continue;
                        apdat_.resCom_.seb[58].DrawFrame(g, 112, yy, apdat_.resCom_.img, element[0], -1);
                    }
                    // A 10-frame burst plays from frame value1_*3 to value1_*3+9, using seb[60]
                    // frames 0 to 9. For example, with value1_=4 it runs on frames 12 to 21, with
                    // k = frame_ - 12.
                    if ((frame_ <= (value1_ * 3 + 9)) && (frame_ >= (value1_ * 3)) && (frame_ < (value1_ * 3 + 12))) {
                        int k = frame_ - value1_ * 3;
                        apdat_.resCom_.seb[60].DrawFrame(g, 120, (wnd_ret[WNDRET_BOX_TOP] + 11), apdat_.resCom_.img, k,
                                                         -1);
                    }
                }
                if (page_ == 0) {
                    ChipItemData developedItem = apdat_.chipItemData_[chipModel_.chipItems_[chipModel_.chipItemIndex_]];
                    // The developed item's name replaces the <0> placeholder of the localized
                    // template, and the <co> tag colours it.
                    string s = StringUtil.Replace(MyFormBase.LT("<co=0,0,255><0></co>を\n開発しました!"), developedItem.name_);
                    g.SetColor(AppData.COLOR_BLACK);
                    int ty = wnd_ret[WNDRET_BOX_TOP] + 78;
                    // After the burst ends, the clip height grows by 1 px per frame starting at
                    // ty, so the two-line message is revealed from the top down.
                    if (frame_ > (value1_ * 3 + 9)) {
                        int h = (frame_ - (value1_ * 3 + 9));
                        if (h > (ty + 240))
                            h = 240 - ty;
                        g.SetClip(0, ty, 240, h);
                        TextLayout.Draw(g, s, wnd_ret[WNDRET_BOX_LEFT], wnd_ret[WNDRET_BOX_TOP] + 78, wnd_ret[WNDRET_BOX_WIDTH], 44,
                                        AppData.COLOR_BLACK, 4, 34);
                        g.ClearClip();
                    }
                    // Twenty frames after the reveal starts, a speech bubble appears. It moves
                    // between two heights, switching every 8 loopCounter_ ticks. The seb[8] corner
                    // marker is drawn at the same point.
                    if (frame_ > ((value1_ * 3 + 9) + 20)) {
                        apdat_.DrawFukidashi(g, 120, y + 15 + (loopCounter_ / 8 % 2), 91);
                        apdat_.resCom_.seb[8].Draw(g, wnd_ret[WNDRET_RIGHT] - 4, wnd_ret[WNDRET_BOTTOM] - 5, apdat_.resCom_.img,
                                                   -1);
                    }
                }
                else if (page_ == 1) {
                    // Page 1 draws three stat rows with the same pattern: a framed bar, an icon
                    // (seb[94] frames 5, 4 and 3), the current value from chipModel_, and an
                    // increase list1_[i] whose animation starts when frame2_ reaches list2_[i].
                    xx = wnd_ret[WNDRET_BOX_LEFT] + 41;
                    yy = wnd_ret[WNDRET_BOX_TOP] + 74;
                    int w = 150;
                    int h = 17;
                    // The 150 px rows are centred in the box. For example, a box width of 200
                    // gives x1 = boxLeft+25. The label, the grey value cell and the "+N" text sit
                    // at fixed offsets from x1.
                    int x1 = wnd_ret[WNDRET_BOX_LEFT] + (wnd_ret[WNDRET_BOX_WIDTH] - w) / 2;
                    int lw = x1 + 24;
                    int vx = x1 + 91;
                    int rx = x1 + 103;
                    int cx1 = x1 + 44;
                    AppData.FillRect2(g, x1, yy, w, h, Graphics.GetColorOfRGB(163, 163, 163), Graphics.GetColorOfRGB(246, 246, 246));
                    AppData.FillRect(g, cx1, yy + 1, 56, h - 2, Graphics.GetColorOfRGB(217, 217, 217));
                    apdat_.resCom_.seb[94].DrawFrame(g, lw, yy + 3, apdat_.resCom_.img, 5, -1);
                    int n = chipModel_.GetPopular();
                    int ch = list1_[0];
                    // Before its start frame a row shows the plain value. From then on,
                    // DrawNumAnimation counts from n towards n+ch, driven by the elapsed frames
                    // frame2_ - list2_[0] and the final argument 10.
                    if (frame2_ >= list2_[0]) {
                        apdat_.DrawNumAnimation(g, 6, string.Empty, n, n + ch, string.Empty, vx, yy + 3, 0, 4,
                                                frame2_ - list2_[0], 10);
                    }
                    else {
                        apdat_.DrawNumImage(g, 6, n, vx, yy + 3, 0, 4);
                    }
                    // The "+N" label is raised by 1 px for the six frames from start+4 to start+9,
                    // then drops back, giving a small hop.
                    int increaseOffsetY = ((frame2_ >= (list2_[0] + 4)) && (frame2_ < (list2_[0] + 10)) ? -1 : 0);
                    if (frame2_ >= list2_[0]) {
                        // A zero change draws no "+N" label; only the counting value is shown.
                        if (ch != 0)
                            apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, list1_[0], string.Empty, rx, yy + 4 + increaseOffsetY, 0, 1);
                    }
                    // Each row starts h-1 px below the previous one, so the 1 px borders of
                    // neighbouring bars overlap.
                    yy += h - 1;
                    AppData.FillRect2(g, x1, yy, w, h, Graphics.GetColorOfRGB(163, 163, 163), Graphics.GetColorOfRGB(246, 246, 246));
                    AppData.FillRect(g, cx1, yy + 1, 56, h - 2, Graphics.GetColorOfRGB(217, 217, 217));
                    apdat_.resCom_.seb[94].DrawFrame(g, lw, yy + 3, apdat_.resCom_.img, 4, -1);
                    // Second row: same steps as the first, using the appeal value with list1_[1]
                    // and list2_[1].
                    n = chipModel_.GetAppeal();
                    ch = list1_[1];
                    if (frame2_ >= list2_[1]) {
                        apdat_.DrawNumAnimation(g, 6, string.Empty, n, n + ch, string.Empty, vx, yy + 3, 0, 4,
                                                frame2_ - list2_[1], 10);
                    }
                    else {
                        apdat_.DrawNumImage(g, 6, n, vx, yy + 3, 0, 4);
                    }
                    increaseOffsetY = ((frame2_ >= (list2_[1] + 4)) && (frame2_ < (list2_[1] + 10)) ? -1 : 0);
                    if (frame2_ >= list2_[1]) {
                        if (ch != 0)
                            apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, list1_[1], string.Empty, rx, yy + 4 + increaseOffsetY, 0, 1);
                    }
                    yy += h - 1;
                    AppData.FillRect2(g, x1, yy, w, h, Graphics.GetColorOfRGB(163, 163, 163), Graphics.GetColorOfRGB(246, 246, 246));
                    AppData.FillRect(g, cx1, yy + 1, 56, h - 2, Graphics.GetColorOfRGB(217, 217, 217));
                    apdat_.resCom_.seb[94].DrawFrame(g, lw, yy + 3, apdat_.resCom_.img, 3, -1);
                    // The third row uses number style 21 with a yen suffix and is shifted 8 px
                    // right to make room for the unit.
                    n = chipModel_.GetEarnings();
                    ch = list1_[2];
                    if (frame2_ >= list2_[2]) {
                        apdat_.DrawNumAnimation(g, 21, string.Empty, n, n + ch, AppData.NUM_YEN, vx + 8, yy + 4, 0, 4,
                                                frame2_ - list2_[2], 10);
                    }
                    else {
                        apdat_.DrawNumImage(g, 21, string.Empty, n, AppData.NUM_YEN, vx + 8, yy + 4, 0, 4);
                    }
                    increaseOffsetY = ((frame2_ >= (list2_[2] + 4)) && (frame2_ < (list2_[2] + 10)) ? -1 : 0);
                    if (frame2_ >= list2_[2]) {
                        if (ch != 0)
                            apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, list1_[2], AppData.NUM_YEN, rx, yy + 4 + increaseOffsetY, 0, 1);
                    }
                    // Unlike the rows, the corner marker is timed on frame_ against value2_.
                    if (frame_ > value2_) {
                        apdat_.resCom_.seb[8].Draw(g, wnd_ret[WNDRET_RIGHT] - 4, wnd_ret[WNDRET_BOTTOM] - 5,
                                                   apdat_.resCom_.img, -1);
                    }
                }
                // Touch registration is repeated on every frame this dialog is drawn.
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_CROP_POWER_UP) {
                int flag = WNDFLAG_BOX;
                int[] wnd_ret = DrawWindow(g, 224, 174, LT("作物の強化"), 9, 21, 3, flag);
                yy = wnd_ret[WNDRET_TOP] + 5;
                TextLayout.Draw(g, crop_.GetName(), 120, yy, AppData.COLOR_BLACK, 2);
                int eventId = eventIds_[0];
                resEvents_[eventId].seb[40].DrawFrame(g, 120, wnd_ret[WNDRET_BOX_TOP] + 5, resEvents_[eventId].img, 0, -1);
                // With sakuyoMode on, the crop image is drawn under render mode 1 with arguments
                // 255-153 = 102 and 153. Mode 0 with 255 and 0 is set again right after the image.
                int py = 153;
                if(sakuyoMode) {
                    g.SetRenderMode(1, 255 - py, py);
                }
                xx = 35;
                yy = wnd_ret[WNDRET_BOX_TOP] + 4;
                // Crops with an animalType_ show their character (when there is one) plus a small
                // crop icon. Other crops show the bigIcon_ frame from resCrop_.
                if (crop_.animalType_ != -1) {
                    Character c = crop_.GetCharacter();
                    if (c != null) {
                        c.Draw(g, xx + 20, yy + 50, 53, 0);
                    }
                    apdat_.DrawCropIcon(g, xx + 40, yy + 35, crop_);
                }
                else {
                    apdat_.resCrop_.seb[0].DrawFrame(g, xx + 2, yy + 2, apdat_.resCrop_.img, crop_.bigIcon_, -1);
                }
                if (sakuyoMode) {
                    g.SetRenderMode(0, 255, 0);
                }
                int s_y;
                int v;
                int ch;
                // qn adds element 0 of each qlist1_ row, and on page 1 also of each qlist2_ row.
                // It is only tested against zero, to choose between the finished animation state
                // and the speech bubble.
                int qn = 0;
                for (int k1 = 0; k1 < qlist1_.Length; k1++) {
                    qn += qlist1_[k1][0];
                }
                if (page_ == 1) {
                    for (int k1 = 0; k1 < qlist2_.Length; k1++) {
                        qn += qlist2_[k1][0];
                    }
                }
                // The event frame's bounding rect gives the clip area, inset by 1 px on every
                // side. For example, a width of 100 gives px = 120-50+1 = 71 and pw = 98.
                short[] eventRect = resEvents_[eventId].seb[40].GetBoundingRect(0);
                int px = 120 - eventRect[2] / 2 + 1;
                int py2 = wnd_ret[WNDRET_BOX_TOP] + 5 + 1;
                int pw = eventRect[2] - 2;
                int ph = eventRect[3] - 2;
                // Both animated layers drawn below are kept inside the event frame's inset area
                // until ClearClip.
                g.ClipRect(px, py2, pw, ph, true);
                int maxframe = resEvents_[eventId].seb[42].GetMaxFrame();
                // Layer seb[42] loops over all of its frames, using frame_ modulo its frame count.
                resEvents_[eventId].seb[42].DrawFrame(g, 120, wnd_ret[WNDRET_BOX_TOP] + 5, resEvents_[eventId].img,
                                                      frame_ % maxframe, -1);
                maxframe = resEvents_[eventId].seb[41].GetMaxFrame() - 1;
                // On page 1, once frame2_ reaches value2_ and qn is not zero, layer seb[41] holds
                // on its last frame. Otherwise it loops over every frame except the last, because
                // maxframe is one less than the frame count.
                if ((page_ == 1) && (frame2_ >= value2_) && (qn != 0)) {
                    maxframe = resEvents_[eventId].seb[41].GetMaxFrame() - 1;
                    resEvents_[eventId].seb[41].DrawFrame(g, 120, wnd_ret[WNDRET_BOX_TOP] + 5, resEvents_[eventId].img,
                                                          maxframe, -1);
                }
                else {
                    resEvents_[eventId].seb[41].DrawFrame(g, 120, wnd_ret[WNDRET_BOX_TOP] + 5, resEvents_[eventId].img,
                                                          frame_ % maxframe, -1);
                }
                g.ClearClip();
                // Page 0 has two rows, quantity and price, taken from crop_. Their changes are
                // qlist1_[0][0..1] and their start frames are qlist1_[1][0..1], and both are timed
                // on frame_, not frame2_.
                if (page_ == 0) {
                    xx = wnd_ret[WNDRET_BOX_LEFT] + 15;
                    s_y = wnd_ret[WNDRET_BOX_TOP] + 74;
                    int uu = wnd_ret[WNDRET_BOX_LEFT] + 118;
                    int increaseX = wnd_ret[WNDRET_BOX_LEFT] + 130;
                    apdat_.DrawParamIconCrop(g, xx, s_y + 10, 5);
                    apdat_.resCom_.seb[93].DrawFrame(g, wnd_ret[WNDRET_BOX_LEFT] + (Jp() ? 35 : 38), s_y + 10, apdat_.resCom_.img, 2, -1);
                    v = crop_.GetQuantity();
                    ch = qlist1_[0][0];
                    if (frame_ >= qlist1_[1][0]) {
                        apdat_.DrawNumAnimation(g, 6, string.Empty, v, v + ch, string.Empty, uu, s_y + 10 + 3, 0, 4, frame_ - qlist1_[1][0],
                                                10);
                    }
                    else {
                        apdat_.DrawNumImage(g, 6, v, uu, s_y + 10 + 3, 0, 4);
                    }
                    // v is reused here as the 1 px hop offset for the "+N" label, raised during
                    // frames start+4 to start+9.
                    v = ((frame_ >= (qlist1_[1][0] + 4)) && (frame_ < (qlist1_[1][0] + 10)) ? -1 : 0);
                    if (frame_ >= qlist1_[1][0]) {
                        if (ch != 0)
                            apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, qlist1_[0][0], string.Empty, increaseX, s_y + 10 + 4 + v, 0,
                                                1);
                    }

                    // Second row: the price, drawn with number style 21 and a yen suffix, 8 px to
                    // the right of the quantity value.
                    apdat_.DrawParamIconCrop(g, xx, s_y + 10 * 3, 0);
                    apdat_.resCom_.seb[93].DrawFrame(g, wnd_ret[WNDRET_BOX_LEFT] + 38, s_y + 10 * 3, apdat_.resCom_.img, 3,
                                                     -1);
                    v = crop_.GetPrice();
                    ch = qlist1_[0][1];
                    if (frame_ >= qlist1_[1][1]) {
                        apdat_.DrawNumAnimation(g, 21, string.Empty, v, v + ch, AppData.NUM_YEN, uu + 8, s_y + 10 * 3 + 4, 0, 4,
                                                frame_ - qlist1_[1][1], 10);
                    }
                    else {
                        apdat_.DrawNumImage(g, 21, string.Empty, v, AppData.NUM_YEN, uu + 8, s_y + 10 * 3 + 4, 0, 4);
                    }
                    v = ((frame_ >= (qlist1_[1][1] + 4)) && (frame_ < (qlist1_[1][1] + 10)) ? -1 : 0);
                    if (frame_ >= qlist1_[1][1]) {
                        if (ch != 0)
                            apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, qlist1_[0][1], AppData.NUM_YEN, increaseX, s_y + 10 * 3 + 4 + v,
                                                0, 1);
                    }
                }
                else {
                    // Page 1 draws a 2x2 grid of taste values. tasteIndex = i2 + j1*2, so indices
                    // 0 and 1 form the top row and 2 and 3 the bottom row. Columns are
                    // POINT_DIV_QUANTITY px apart and rows 20 px apart.
                    int by = wnd_ret[WNDRET_BOX_TOP] + 84;
                    int xam = POINT_DIV_QUANTITY;
                    int yam = 20;
                    int xx2 = wnd_ret[WNDRET_BOX_LEFT] + 4;
                    for (int j1 = 0; j1 < 2; j1++) {
                        xx = xx2;
                        for (int i2 = 0; i2 < 2; i2++) {
                            int tasteIndex = i2 + j1 * 2;
                            int n = crop_.GetTaste(tasteIndex);
                            apdat_.resCom_.seb[64].DrawFrame(g, xx, by, apdat_.resCom_.img, 8 + tasteIndex, -1);
                            apdat_.resCom_.seb[86].DrawFrame(g, xx + 18, by + 3, apdat_.resCom_.img, tasteIndex, -1);
                            // qlist2_[0] holds each taste's change and qlist2_[1] its start frame,
                            // compared against frame2_.
                            v = qlist2_[0][tasteIndex];
                            if (frame2_ >= qlist2_[1][tasteIndex]) {
                                apdat_.DrawNumAnimation(g, 6, string.Empty, n, n + v, string.Empty, xx + 72, by + 3, 0, 4,
                                                        frame2_ - qlist2_[1][tasteIndex], 10);
                            }
                            else {
                                apdat_.DrawNumImage(g, 6, n, xx + 72, by + 3, 0, 4);
                            }
                            // ch is reused as the hop offset for the "+N" label, following the
                            // same six-frame rule as the other rows.
                            ch = ((frame2_ >= (qlist2_[1][tasteIndex] + 4)) && (frame2_ < (qlist2_[1][tasteIndex] + 10)) ? -1 : 0);
                            if (frame2_ >= qlist2_[1][tasteIndex]) {
                                if (v != 0)
                                    apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, qlist2_[0][tasteIndex], string.Empty, xx + 74,
                                                        by + 4 + ch, 0, 1);
                            }
                            xx += xam;
                        }
                        by += yam;
                    }
                }
                xx = wnd_ret[WNDRET_BOX_LEFT] + 103;
                // The speech bubble appears only when qn is zero, once frame_ reaches value1_. It
                // bobs every 11 loopCounter_ ticks.
                if ((frame_ >= value1_) && (qn == 0)) {
                    apdat_.DrawFukidashi(g, xx, wnd_ret[WNDRET_BOX_TOP] + 18 + (loopCounter_ / 11 % 2), 93);
                }
                // The corner marker follows the counter that drives the active page: frame_ on
                // page 0 and frame2_ on page 1.
                if ((page_ == 0 && (frame_ >= value1_)) ||
                        ((page_ == 1) && (frame2_ >= value2_))) {
                    apdat_.resCom_.seb[8].Draw(g, wnd_ret[WNDRET_RIGHT] - 4, wnd_ret[WNDRET_BOTTOM] - 5,
                                               apdat_.resCom_.img, -1);
                }
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_BIBLE) {
                int bid = apdat_.save_.ints[28] + 1; //番号は１からとしている
                BibleData bd = apdat_.bibleData_[bid];
                int flag = 0;
                // Flag 0 draws the window without the WNDFLAG_BOX inner box. The title places
                // bd.name_ into the localized template.
                int[] wnd_ret = DrawWindow(g, 224, 197, StringUtil.Replace(MyFormBase.LT("<0>へのバイブル"), bd.name_), 9, 21, 73, flag);
                yy = wnd_ret[WNDRET_TOP] + 5;
                xx = wnd_ret[WNDRET_BOX_LEFT] + 140;
                apdat_.resCom_.seb[125].DrawFrame(g, xx, yy - 4, apdat_.resCom_.img, 9, -1);
                // Five rank slots are drawn with the slot number as the last DrawFrame argument.
                // The slot at rank_-1 blinks, shown for 10 loopCounter_ ticks and hidden for 10.
                // For example, rank_ 3 makes slot 2 blink while the others stay visible.
                for (int i1 = 0; i1 < 5; i1++) {
                    bool visible = false;
                    if (i1 != (bd.rank_ - 1)) {
                        visible = true;
                    }
                    if (i1 == (bd.rank_ - 1)) {
                        if (((loopCounter_ / 10) % 2) == 0) {
                            visible = true;
                        }
                    }
                    if (visible) {
                        apdat_.resCom_.seb[125].DrawFrame(g, xx, yy - 4, apdat_.resCom_.img, bd.rank_ - 1, i1);
                    }
                }
                // From here on, the condition table, the character and the residents use the
                // BibleData entry at save_.ints[28] itself, not bid.
                bd = apdat_.bibleData_[apdat_.save_.ints[28]];
                int x = wnd_ret[WNDRET_LEFT] + 6;
                int y = wnd_ret[WNDRET_TOP] + 21;
                int w = 212;
                int h = 120 + 12;
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString(MyFormBase.LT("ランクアップ条件"), x + 15, yy);
                // The condition box is 212 x 132 px. Its five rows are 26 px apart, starting 18 px
                // below its top.
                AppData.FillRect4(g, x, y, w, h, Graphics.GetColorOfRGB(99, 93, 88), Graphics.GetColorOfRGB(222, 126, 0),
                                  Graphics.GetColorOfRGB(169, 87, 0), Graphics.GetColorOfRGB(26, 90, 2));
                apdat_.resNum_.seb[1].DrawFrame(g, x + 18, y + 5, apdat_.resNum_.img, 14, -1);
                apdat_.resCom_.seb[107].DrawFrame(g, x + 159, y + 5, apdat_.resCom_.img, 0, -1);
                yy = y + 18;
                // Five dotted separators sit at the same 26 px spacing as the condition rows.
                for (int i1 = 0; i1 < 5; i1++) {
                    AppData.DrawDotLine(g, x + 8, yy, x + 199, yy, Graphics.GetColorOfRGB(24, 139, 237));
                    yy += 26;
                }
                yy = y + 18;
                // Each termsScript_ row holds a condition code at index 1 and a target at index 2.
                // Codes 52, 53, 33, 32 and 61 get a green label background. Code 63 draws a text
                // label instead.
                for (int i1 = 0; i1 < bd.termsScript_.Length; i1++) {
                    bool f = false;
                    if (bd.termsScript_[i1][1] == 52)
                        f = true;
                    if (bd.termsScript_[i1][1] == 53)
                        f = true;
                    if (bd.termsScript_[i1][1] == 33)
                        f = true;
                    if (bd.termsScript_[i1][1] == 32)
                        f = true;
                    if (bd.termsScript_[i1][1] == 61)
                        f = true;
                    if (f) {
                        g.SetColor(Graphics.GetColorOfRGB(48, 134, 18));
                        g.FillRect(x + 5, yy + 4, 52, 19);
                    }
                    long user_score = 0;
                    long max_score = 0;
                    // Code 52 draws the target with a yen suffix and measures the player against
                    // recordReports_[1][0][0].
                    if (bd.termsScript_[i1][1] == 52) {
                        apdat_.resCom_.seb[41].DrawFrame(g, x + (Jp() ? 7 : 12), yy + 6, apdat_.resCom_.img, 0, -1);
                        apdat_.DrawNumConnmaImage(g, 21, string.Empty, bd.termsScript_[i1][2], AppData.NUM_YEN, x + 104,
                                                  yy + 11, 0, 2);
                        max_score = bd.termsScript_[i1][2];
                        user_score = apdat_.recordReports_[1][0][0];
                    }
                    // Code 53 uses the NUM_KO suffix and measures against recordReports_[1][0][6].
                    if (bd.termsScript_[i1][1] == 53) {
                        apdat_.resCom_.seb[41].DrawFrame(g, x + 13, yy + 6, apdat_.resCom_.img, 1, -1);
                        apdat_.DrawNumConnmaImage(g, 21, string.Empty, bd.termsScript_[i1][2], AppData.NUM_KO, x + 104, yy + 11, 0,
                                                  2);
                        max_score = bd.termsScript_[i1][2];
                        user_score = apdat_.recordReports_[1][0][6];
                    }
                    // Codes 33 and 32 measure against apdat_.GetPopular() and apdat_.GetAppeal()
                    // respectively.
                    if (bd.termsScript_[i1][1] == 33) {
                        apdat_.resCom_.seb[94].DrawFrame(g, x + 19, yy + 8, apdat_.resCom_.img, 2, -1);
                        apdat_.DrawNumConnmaImage(g, 21, string.Empty, bd.termsScript_[i1][2], string.Empty, x + 104, yy + 11, 0,
                                                  2);
                        max_score = bd.termsScript_[i1][2];
                        user_score = apdat_.GetPopular();
                    }
                    if (bd.termsScript_[i1][1] == 32) {
                        apdat_.resCom_.seb[94].DrawFrame(g, x + (Jp() ? 19 : 16), yy + 8, apdat_.resCom_.img, 1, -1);
                        apdat_.DrawNumConnmaImage(g, 21, string.Empty, bd.termsScript_[i1][2], string.Empty, x + 104, yy + 11, 0,
                                                  2);
                        max_score = bd.termsScript_[i1][2];
                        user_score = apdat_.GetAppeal();
                    }
                    // Code 61 measures against apdat_.GetZentaiSpace() and right-aligns its target
                    // with alignment 4 instead of 2.
                    if (bd.termsScript_[i1][1] == 61) {
                        apdat_.resCom_.seb[93].DrawFrame(g, x + 18, yy + 8, apdat_.resCom_.img, 7, -1);
                        apdat_.DrawNumConnmaImage(g, 21, string.Empty, bd.termsScript_[i1][2], string.Empty, x + 104, yy + 11, 0,
                                                  4);
                        g.SetColor(Graphics.GetColorOfRGB(217, 217, 217));
                        max_score = bd.termsScript_[i1][2];
                        user_score = apdat_.GetZentaiSpace();
                    }
                    // Code 63 counts the entries in combinations_ that are non-null, pass
                    // Check(16) and have state_ 1.
                    if (bd.termsScript_[i1][1] == 63) {
                        g.SetColor(AppData.COLOR_WHITE);
                        g.DrawString(MyFormBase.LT("発見ｽﾎﾟｯﾄ数"), x + 6, yy + 8);
                        apdat_.DrawNumConnmaImage(g, 21, string.Empty, bd.termsScript_[i1][2], string.Empty, x + 104, yy + 11, 0,
                                                  4);
                        g.SetColor(Graphics.GetColorOfRGB(217, 217, 217));
                        max_score = bd.termsScript_[i1][2];
                        int c = 0;
                        for (int i2 = 0; i2 < apdat_.combinations_.Length; i2++) {
                            if (apdat_.combinations_[i2] == null)
                                continue;
                            if (!apdat_.combinations_[i2].Check(16))
                                continue;
                            if (apdat_.combinations_[i2].state_ == 1)
                                c++;
                        }
                        user_score = c;
                    }
                    // Rows whose code matched nothing, or whose target is zero, keep max_score at
                    // 0 and get no gauge, so the division below never divides by zero. The
                    // percentage is computed in long and truncated. For example, 750 of 1000 gives
                    // 75.
                    if (max_score > 0) {
                        int parsent = 0;
                        parsent = (int)((user_score * 100) / max_score);
                        // A score above the target is clamped to POINT_DIV_QUANTITY, the same
                        // value passed as the gauge maximum. When parsent equals it, the seb[82]
                        // mark replaces the number.
                        if (user_score > max_score)
                            parsent = POINT_DIV_QUANTITY;
                        apdat_.DrawGauge01(g, x + 177, yy + 12, parsent, POINT_DIV_QUANTITY, 2);
                        if (parsent == POINT_DIV_QUANTITY) {
                            apdat_.resCom_.seb[82].DrawFrame(g, x + 177 - 12, yy - 1, apdat_.resCom_.img, 0, -1);
                        }
                        else {
                            apdat_.DrawNumImage(g, 20, string.Empty, parsent, AppData.NUM_PERCENT, x + 177, yy + 2, 0, 2);
                        }
                    }
                    yy += 26;
                }
                // Below the box, the entry's character is drawn at x+RACE_W, followed by up to
                // three residents from GetResidentList(false), 20 px apart.
                yy = y + h + 21;
                apdat_.resCom_.seb[106].DrawFrame(g, x + RACE_W, yy, apdat_.resCom_.img, 0, -1);
                Character ch = apdat_.characters_[bd.chara_];
                ch.Draw(g, x + RACE_W + 24, yy, 54, 0);
                Vector a = apdat_.GetResidentList(false);
                xx = x + 17;
                // The loop stops at three residents or at the end of the list, whichever comes
                // first, so a short list is handled.
                for (int j1 = 0; ((j1 < 3) && (j1 < a.Size())); j1++) {
                    Human hu = (Human)a.ElementAt(j1);
                    apdat_.DrawCharacter(g, xx, yy - 1, 21, 0, 0, hu.body_, hu.face_);
                    xx += 20;
                }
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_USE_TEMPORARY_ITEM_RESIDENT) {
                int flag = WNDFLAG_BOX;
                int[] wnd_ret = DrawWindow(g, 224, 174, LT("アイテムを使う"), 9, 21, 5, flag);
                TextLayout.Draw(g, item_.name_, 120, wnd_ret[WNDRET_TOP] + 5, AppData.COLOR_BLACK, 2);
                Character ch = human_.GetCharacter();
                apdat_.resCom_.seb[31].DrawFrame(g, 88, (wnd_ret[WNDRET_BOX_TOP] + 4), apdat_.resCom_.img, 0,
                                                                -1);
                yy = wnd_ret[WNDRET_BOX_TOP] + 63;
                xx = 120;
                // Pose 21 is used by default, and pose 53 for characters whose type_ is 2.
                int t = 21;
                if (ch.type_ == 2) {
                    t = 53;
                }
                // j and k record which effect kinds the resident already has: an item_ entry with
                // point[0] 1 sets j, and one with 0 sets k. From frame 36 the item being used adds
                // its own flag. Flag 2097152 sets j and flag 2048 sets k.
                bool j = false;
                bool k = false;
                for (int j1 = 0; j1 < human_.item_.Size(); j1++) {
                    int[] point = (int[])human_.item_.ElementAt(j1);
                    if (point[0] == 1) {
                        j = true;
                    }
                    else if (point[0] == 0) {
                        k = true;
                    }
                }
                if (frame_ >= 36) {
                    if (item_.Check(2097152)) {
                        j = true;
                    }
                    if (item_.Check(2048)) {
                        k = true;
                    }
                }
                // The aura frame base is 6 for both effects, 2 for j only and 0 for k only. Each
                // switches between two frames every 10 frames, and with neither effect no aura is
                // drawn.
                if (j && k) {
                    apdat_.resCom_.seb[12].DrawFrame(g, xx, yy, apdat_.resCom_.img, frame_ / 10 % 2 + 6, -1);
                }
                else if (j) {
                    apdat_.resCom_.seb[12].DrawFrame(g, xx, yy, apdat_.resCom_.img, frame_ / 10 % 2 + 2, -1);
                }
                else if (k) {
                    apdat_.resCom_.seb[12].DrawFrame(g, xx, yy, apdat_.resCom_.img, frame_ / 10 % 2, -1);
                }
                apdat_.DrawCharacter(g, xx, yy, t, 0, ch.height_, human_.body_, human_.face_, -1, -1);
                // Frame 36 is the point where the item lands. The speech bubble, the message
                // reveal and the burst all start there.
                if (frame_ >= 36) {
                    apdat_.DrawFukidashi(g, xx, yy - 30 + (loopCounter_ / 8 % 2), 1);
                }
                if (frame_ >= 36) {
                    yy = wnd_ret[WNDRET_BOX_TOP] + 75;
                    // The message clip grows by 1 px per frame after frame 36, revealing the text
                    // from the top.
                    int e = frame_ - 36;
                    if (e > (yy + 240)) {
                        e = 240 - yy;
                    }
                    g.SetClip(0, yy, 240, e);
                    string str = string.Empty;
                    // The message depends on the item's flag and names the resident. An item with
                    // neither flag leaves the string empty.
                    if (item_.Check(2097152)) {
                        str = LT("<0>さん\nしばらく収穫量がUP!!");
                        str = StringUtil.Replace(str, ch.name_);
                    }
                    else if (item_.Check(2048)) {
                        str = LT("<0>さん\nしばらく歩く速度がUP!!");
                        str = StringUtil.Replace(str, ch.name_);
                    }
                    TextLayout.Draw(g, str, 30, yy, 180, 44, AppData.COLOR_BLACK, 4, 34);
                    g.ClearClip();
                }
                xx = wnd_ret[WNDRET_BOX_LEFT] + 103;
                // Before frame 36 the item icon descends, half a pixel per frame. For example,
                // frame 0 gives ya = boxTop+11-18 = boxTop-7, and frame 30 gives boxTop+8. The ya
                // > 0 test skips drawing while the position is not below the top edge.
                int ya = wnd_ret[WNDRET_BOX_TOP] + 11;
                if (frame_ < 36) {
                    ya -= (36 - frame_) / 2;
                } else if (frame_ / 4 % 2 == 0) {
                    ya = -1;
                }
                if (ya > 0 && frame_ < 36) {
                    apdat_.resCom_.seb[43].DrawFrame(g, xx - 8, ya, apdat_.resCom_.img, item_.icon_, -1);
                }
                // A 12-frame burst using seb[60] frames 0 to 11 plays from frame 36 to frame 47.
                if ((frame_ >= 36) && (frame_ < 48)) {
                    int wy = (frame_ - 36);
                    apdat_.resCom_.seb[60].DrawFrame(g, xx, wnd_ret[WNDRET_BOX_TOP] + 11, apdat_.resCom_.img, wy,
                                                     -1);
                }
                // The corner marker appears from frame 80 on.
                if (frame_ >= 80) {
                    apdat_.resCom_.seb[8].Draw(g, wnd_ret[WNDRET_RIGHT] - 4, wnd_ret[WNDRET_BOTTOM] - 5, apdat_.resCom_.img,
                                               -1);
                }
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_PRESENT) {
                string s = MyFormBase.LT("プレゼント");
                int flag = WNDFLAG_BOX;
                int[] wnd_ret = DrawWindow(g, 224, 174, s, 4, 1, 6, flag);
                int eventId = eventIds_[0];
                resEvents_[eventId].seb[10].DrawFrame(g, 120, wnd_ret[WNDRET_BOX_TOP] + 3, resEvents_[eventId].img, 1, -1);
                g.SetColor(AppData.COLOR_EVENT_RECT);
                g.DrawRect(wnd_ret[WNDRET_BOX_LEFT] + 17, wnd_ret[WNDRET_BOX_TOP] + 2, 181, 81);
                // The character is skipped only when talk_ is not -1 and id_ is 0. In every other
                // case it is drawn with pose 21 at the same spot.
                if (chara_.talk_ != -1) {
                    if (chara_.id_ != 0) {
                        chara_.Draw(g, wnd_ret[WNDRET_BOX_LEFT] + 50, wnd_ret[WNDRET_BOX_TOP] + 78, 21, 0);
                    }
                }
                else {
                    int pos = 21;
                    chara_.Draw(g, wnd_ret[WNDRET_BOX_LEFT] + 50, wnd_ret[WNDRET_BOX_TOP] + 78, pos, 0);
                }
                apdat_.resCom_.seb[96].DrawFrame(g, wnd_ret[WNDRET_BOX_RIGHT] - 50, wnd_ret[WNDRET_BOX_TOP] + 78,
                                                 apdat_.resCom_.img, 0, -1);
                // For the first 20 frames, the prize slides down from 60 px above using
                // Graph.Easing over 20 steps. From frame 20, ey stays 0.
                int ey = 0;
                if (frame_ < 20) {
                    ey = -60 + Graph.Easing(0, 60, 20, frame_, POINT_DIV_QUANTITY);
                }
                // The clip matches the inside of the event rectangle, so the sliding prize stays
                // hidden until it moves into the box.
                g.SetClip(wnd_ret[WNDRET_BOX_LEFT] + 18, wnd_ret[WNDRET_BOX_TOP] + 3, 180, 80);
                apdat_.resCom_.seb[31]
.DrawFrame
(g, 88, wnd_ret[WNDRET_BOX_TOP] + 4 + ey, apdat_.resCom_.img, 0, -1);
                yy = wnd_ret[WNDRET_BOX_TOP] + 33;
                // value1_ selects the prize kind. Kind 0 shows DrawIcon00 with value2_. Kind 1
                // shows a yen amount. Kind 2 shows item value2_ and kind 3 shows license value2_,
                // each with count value3_. Kind 4 or more shows element value1_-4 with amount
                // value2_/10. For example, value1_ 6 and value2_ 30 show element frame 2 and the
                // number 3.
                if (value1_ == 0) {
                    apdat_.DrawIcon00(g, 97, yy - 4 + ey, 0);
                    apdat_.DrawNumImage(g, 20, value2_, 120, yy + ey);
                }
                else if (value1_ == 1) {
                    apdat_.DrawNumConnmaImage(g, 20, string.Empty, value2_, AppData.NUM_YEN, 120, yy + ey, 0, 2);
                }
                else if (value1_ == 2) {
                    apdat_.DrawItemIcon(g, 112, yy + ey, value2_);
                    // The count is drawn only when more than one was received.
                    if (value3_ > 1) {
                        apdat_.DrawNumImage(g, 21, string.Empty, value3_, AppData.NUM_KO, Jp() ? 120 : 123, yy + 20 + ey, 0, 2);
                    }
                }
                else if (value1_ == 3) {
                    // The license icon moves further left (18 px instead of 8) when a count is
                    // shown beside it.
                    int xxaa = 8;
                    if (value3_ > 1) {
                        xxaa = 18;
                    }
                    apdat_.resCom_.seb[49].DrawFrame(g, 120 - xxaa, yy - 4 + ey, apdat_.resCom_.img,
                                                               apdat_.licenseData_[value2_].icon_, -1);
                    if (value3_ > 1) {
                        apdat_.DrawNumImage(g, 21, string.Empty, value3_, AppData.NUM_KO, 120, yy + 20 + ey, 0, 2);
                    }
                }
                else {
                    int zi = value1_ - 4;
                    apdat_.resCom_.seb[58]
.DrawFrame
(g, 120 - 18, yy - 4 + ey, apdat_.resCom_.img, zi, -1);
                    apdat_.DrawNumImage(g, 20, value2_ / 10, 120, yy + ey);
                }
                // The seb[17] marker sits 19 px above the prize. After the slide it moves 1 px up
                // and down every 4 frames.
                int aax = yy - 19 + ey;
                if (frame_ >= 20) {
                    aax += frame_ / 4 % 2;
                }
                apdat_.resCom_.seb[17].DrawFrame(g, 120, aax, apdat_.resCom_.img, 1, -1);
                g.ClearClip();
                // After the slide, the message clip grows by 2 px per frame.
                if (frame_ >= 20) {
                    yy = wnd_ret[WNDRET_BOX_TOP] + 93;
                    int vv = (frame_ - 20) * 2;
                    if (vv > (yy + 240)) {
                        vv = 240 - yy;
                    }
                    g.SetClip(0, yy, 240, vv);
                    // This default template is used by kinds 2 and 3 with a count of one. A
                    // value4_ of 1 switches to the alternative wording. Each Replace receives the
                    // character name first, followed by the prize text, joined with tabs.
                    string m = LT("<0>さんから\n<co=0,0,255><1></co>\nをもらいました!!");
                    if (value4_ == 1) {
                        m = LT("<0>が農園に満足し\n<co=0,0,255><1></co>\nもらいました!!");
                    }
                    // Kind 0 sets its own templates and places the value2_ number inside a nested
                    // template as the second argument.
                    if (value1_ == 0) {
                        m = LT("<0>さんから\n<co=0,0,255><1></co>\nもらいました!!");
                        if (value4_ == 1) {
                            m = LT("<0>が農園に満足し\n<co=0,0,255><1></co>\nもらいました!!");
                        }
                        m = StringUtil.Replace(m,
                                               chara_.name_ + "\t" + StringUtil.Replace(LT("研究ﾎﾟｲﾝﾄを<0>"), JString.ValueOf(value2_)));
                    }
                    else if (value1_ == 1) {
                        // For yen prizes, a value4_ of 2 selects a separate template. Otherwise
                        // the template chosen above is kept, including the value4_ 1 wording.
                        if (value4_ == 2) {
                            m = LT("<0>さんから\n依頼報酬<co=0,0,255><1></co>\nをもらいました!!");
                        }
                        m = StringUtil.Replace(m, chara_.name_ + "\t" + YEN(value2_));
                    }
                    else if (value1_ == 2) {
                        // Counts above one use templates with a third placeholder for value3_.
                        // These templates are set fresh here, replacing the default chosen above.
                        if (value3_ > 1) {
                            m = StringUtil.Replace(LT("<0>さんから\n<co=0,0,255><1></co>\nを<2>個もらいました!!"),
                                                   chara_.name_ + "\t" + apdat_.itemData_[value2_].name_ + "\t" + value3_);
                            if (value4_ == 1) {
                                m = StringUtil.Replace(LT("<0>さんが農園に満足し\n<co=0,0,255><1></co>\nを<2>個もらいました!!"),
                                                       chara_.name_ + "\t" + apdat_.itemData_[value2_].name_ + "\t" + value3_);
                            }
                        }
                        else {
                            m = StringUtil.Replace(m, chara_.name_ + "\t" + apdat_.itemData_[value2_].name_);
                        }
                    }
                    else if (value1_ == 3) {
                        // License prizes follow the item rules, taking the name from licenseData_
                        // instead of itemData_.
                        if (value3_ > 1) {
                            m = StringUtil.Replace(LT("<0>さんから\n<co=0,0,255><1></co>\nを<2>個もらいました!!"),
                                                   chara_.name_ + "\t" + apdat_.licenseData_[value2_].name_ + "\t" + value3_);
                            if (value4_ == 1) {
                                m = StringUtil.Replace(LT("<0>が農園に満足し\n<co=0,0,255><1></co>を<2>個もらいました!!"),
                                                       chara_.name_ + "\t" + apdat_.licenseData_[value2_].name_ + "\t" + value3_);
                            }
                        }
                        else {
                            m = StringUtil.Replace(m, chara_.name_ + "\t" + apdat_.licenseData_[value2_].name_);
                        }
                    }
                    else if (value1_ >= 4) {
                        m = LT("<0>さんから\n<co=0,0,255><1></co>\nもらいました!!");
                        if (value4_ == 1) {
                            m = LT("<0>が農園に満足し\n<co=0,0,255><1></co>\nもらいました!!");
                        }
                        int zi = value1_ - 4;
                        m = StringUtil.Replace(m, chara_.name_ + "\t" + StringUtil.Replace(LT("成分:<0>を<1>個"),
                                                                                       Factory.ELEMENT_NAME[zi] + "\t" + (value2_ / 10)));
                    }
                    TextLayout.Draw(g, m, 12, yy, 216, 44, AppData.COLOR_BLACK, 4, 34);
                    g.ClearClip();
                }
                g.ClearClip();
                // The corner marker appears from frame 50. Unlike the other dialogs, this one
                // positions it from the inner box's right and bottom edges.
                if (frame_ >= 50) {
                    apdat_.resCom_.seb[8].Draw(g, wnd_ret[WNDRET_BOX_RIGHT] - 4, wnd_ret[WNDRET_BOX_BOTTOM] - 5, apdat_.resCom_.img, -1);
                }
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_INVEST_LIST) {
                string title = LT("投資一覧");
                int flag = WNDFLAG_BOX;
                // Both arrow flags are always set. Page 0 lists all entries, and pages 1 to 5 use
                // InvestData.CATEGORY_NAME[page_-1]. For example, page_ 2 shows category index 1
                // with " 3/6" after it.
                flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
                int pageMax = 6;
                if (page_ == 0) {
                    title += " " + LT("全て");
                }
                else {
                    title += " " + InvestData.CATEGORY_NAME[page_ - 1];
                }
                title += " " + (page_ + 1) + "/" + pageMax;
                int[] wnd_ret = DrawWindow(g, 224, 195, title, 9, 21, 43, flag);
                int py = 0;
                int pageRen = 6;
                int itemCount = ary1_.Size();
                int phei = wnd_ret[WNDRET_BOX_HEIGHT] - 3;
                // A touch strip along the right edge acts as the scroll bar. It is given the total
                // item count and the six visible rows. The row areas registered below carry
                // 0x20000 plus the row index.
                GameView.AddTouch(g, 12, wnd_ret[WNDRET_RIGHT] - 7, wnd_ret[WNDRET_BOX_TOP] + 1, 3,
                                  phei + py, 0x40000, TouchOption.Create(
                                      itemCount, pageRen, 0x20000));
                yy = GetBoxHeaderY(wnd_ret[WNDRET_BOX_TOP]);
                int x = wnd_ret[WNDRET_BOX_LEFT] + 4;
                xx = wnd_ret[WNDRET_BOX_LEFT] + 4 + 18;
                int cost_x = wnd_ret[WNDRET_BOX_LEFT] + 153;
                int type_x = wnd_ret[WNDRET_BOX_LEFT] + 196;
                int cx = wnd_ret[WNDRET_BOX_LEFT] + 4;
                g.SetColor(AppData.COLOR_BLACK);
                g.DrawString(LT("費用"), (cost_x + (Jp() ? 0 : 20)), yy);
                yy = (wnd_ret[WNDRET_BOX_TOP] + 6);
                int w = 197;
                int h = 17;
                // Up to six rows are drawn starting at scrollValue_, and the loop stops at the end
                // of ary1_. For example, ten items with scrollValue_ 6 draw rows 6 to 9.
                for (int j = 0; j < pageRen; j++) {
                    int v = j + scrollValue_;
                    if (v >= ary1_.Size()) {
                        break;
                    }
                    InvestData id = (InvestData)ary1_.ElementAt(v);
                    if (select_ == v) {
                        AppData.FillRect(g, cx, yy - 2, w, h, AppData.COLOR_SELECT);
                    }
                    apdat_.resCom_.seb[88].DrawFrame(g, x, yy - 2, apdat_.resCom_.img, id.icon_, -1);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(LF("10,,+2"), id.name_, xx, yy);
                    // The right column depends on the entry. State 2 shows a restWeek_/week_
                    // progress gauge. Type 2 shows GetBlockSpace()*POINT_DIV_SALES in yen. Cost
                    // type 0 shows the yen cost. Any other entry shows its cost as a number.
                    if (id.state_ == 2) {
                        apdat_.DrawGauge02s(g, type_x - 8, yy + 1, id.restWeek_, id.week_, 1);
                        apdat_.resCom_.seb[54]
        .DrawFrame
        (g, xx + (Jp() ? 122: 111), yy, apdat_.resCom_.img, 6, -1);
                    } else if (id.type_ == 2) {
                        long annual_cost = apdat_.GetBlockSpace() * POINT_DIV_SALES;
                        g.SetColor(AppData.COLOR_BLACK);
                        // The text turns red when save_.lngs[0] is below the cost. The fixed-cost
                        // row below uses the same comparison.
                        if (apdat_.save_.lngs[0] < annual_cost) {
                            g.SetColor(AppData.COLOR_RED);
                        }
                        g.DrawString(LF("10,,+1"), YEN(annual_cost), type_x, yy, 4);
                    } else if (id.costType_ == 0) {
                        g.SetColor(AppData.COLOR_BLACK);
                        if (apdat_.save_.lngs[0] < id.GetCost()) {
                            g.SetColor(AppData.COLOR_RED);
                        }
                        g.DrawString(LF("10,,+1"), YEN(id.GetCost()), type_x + (Jp() ? 0 : 5), yy, 4);
                    }
                    else {
                        // Number style 22 replaces 21 when save_.ints[17] is below the cost, and
                        // DrawIcon00 marks the unit.
                        int color = 21;
                        if (apdat_.save_.ints[17] < id.GetCost()) {
                            color = 22;
                        }
                        apdat_.DrawNumImage(g, color, string.Empty, id.GetCost(), string.Empty, type_x,
                                            yy + 1, 0, 4);
                        apdat_.DrawIcon00(g, type_x - 24 - 20, yy - 3, 0);
                    }
                    // Entries flagged new_ show a badge that blinks every 10 loopCounter_ ticks.
                    if ((id.new_) && ((loopCounter_ / 10) % 2 == 0)) {
                        apdat_.resCom_.seb[45].DrawFrame(g, x, yy, apdat_.resCom_.img, 0, -1);
                    }
                    if (select_ == v) {
                        apdat_.resCom_.seb[0].Draw(g, cx + w + 4, yy + 8, apdat_.resCom_.img, -1);
                    }
                    // The row's index in ary1_ is stored in the low bits of the 0x20000 touch ID,
                    // so a touch handler can tell which row was touched.
                    GameView.AddTouch(g, 11, wnd_ret[WNDRET_BOX_LEFT],
                                      yy - 2, wnd_ret[WNDRET_BOX_WIDTH] + 1, h, 0x20000 | v, TouchOption.Create(16));
                    yy += h;
                }
                if (ary1_.Size() == 0) {
                    g.SetColor(AppData.COLOR_GRAY);
                    g.DrawString(LT("ありません"), 120, yy, 2);
                }
                else {
                    // The footer describes the entry at select_: its explanation text, then its
                    // characters placed right to left 12 px apart. A character whose talk_ is not
                    // -1 is drawn as the seb[50] frame instead of the character.
                    InvestData id = (InvestData)ary1_.ElementAt(select_);
                    xx = wnd_ret[WNDRET_BOX_LEFT];
                    yy = GetBoxFooterY(wnd_ret[WNDRET_BOX_BOTTOM]);
                    g.SetColor(AppData.COLOR_BLACK);
                    TextLayout.Draw(LF("10,,"), g, id.explain_, wnd_ret[WNDRET_LEFT] + 4, yy, wnd_ret[WNDRET_BOX_WIDTH] - 6 + (Jp() ? 0 : -6), 28,
                                    AppData.COLOR_BLACK, 4, 2);
                    xx = wnd_ret[WNDRET_BOX_RIGHT] - 4;
                    for (int i = id.charas_.Length - 1; i >= 0; i--) {
                        Character ch = apdat_.characters_[id.charas_[i]];
                        if (ch.talk_ != -1) {
                            apdat_.resCom_.seb[50]
            .DrawFrame
            (g, xx, yy + 30, apdat_.resCom_.img, 0, -1);
                        }
                        else {
                            ch.Draw(g, xx, yy + 30, 22, 0);
                        }
                        xx -= 12;
                    }
                    yy += 16;
                    // Entries with flag 16 and a chip model show how many are owned
                    // (haveChipModels_) and placed (map_.modelTable_). Entries with flag 32 and an
                    // item show the stock_ count. The Jp() checks shift these labels for
                    // non-Japanese text.
                    if (id.Check(16) && id.GetChipModelId() != -1) {
                        ChipModel model = apdat_.chipModels_[id.GetChipModelId()];
                        int ownedCount = apdat_.haveChipModels_[model.id_];
                        int placedCount = apdat_.map_.modelTable_[model.id_];
                        g.DrawString(LF("10,,"), LT("所持数"), wnd_ret[WNDRET_BOX_LEFT] + 20 + (Jp() ? 0 : 7), yy + (Jp() ? 0 : 10));
                        apdat_.DrawNumImage(g, 4, ":" + ownedCount, wnd_ret[WNDRET_BOX_LEFT] + 63 - (Jp() ? 0 : 7), yy + 1 + (Jp() ? 0 : 9), 0, 1);
                        g.DrawString(LF("10,,"), LT("設置数"), wnd_ret[WNDRET_BOX_LEFT] + 105 + (Jp() ? 0 : 7), yy + (Jp() ? 0 : 10));
                        apdat_.DrawNumImage(g, 20, string.Empty, placedCount, AppData.NUM_KO, wnd_ret[WNDRET_BOX_LEFT] + 147 - (Jp() ? 0 : 7), yy + 1 + (Jp() ? 0 : 9), 0, 1);
                    }
                    else if (id.Check(32) && id.GetItemId() != -1) {
                        g.DrawString(LF("10,,"), LT("所持数"), wnd_ret[WNDRET_BOX_LEFT] + 60 + (Jp() ? 0 : 7), yy + (Jp() ? 0 : 10), 1);
                        apdat_.DrawNumImage(g, 4, ":" + apdat_.stock_[id.GetItemId()], wnd_ret[WNDRET_BOX_LEFT] + 102 - (Jp() ? 0 : 7), yy + 1 + (Jp() ? 0 : 9), 0, 1);
                    }
                }
            }
            else {
                // Types not handled here go on to the next drawing method in the chain.
                _draw11(g);
            }
        }
    }
}
