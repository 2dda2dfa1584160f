/*
 * Runs one update step of a multi-purpose sub-screen whose behaviour is chosen by type_. Each
 * branch reads key input, advances frame counters for timed effects, and either returns true to
 * stay open or closes the screen through Pop(). Confirmations take two passes. A branch pushes a
 * dialog and keeps it in dialog_, and a later update that finds dialog_ set reads its result_ or
 * select_ and clears it. Some branches push a new SubForm of another type before popping, which
 * chains screens: request info to request entry, chip model info to chip item opening, and crop
 * power-up to rank-up. The scroll helpers keep scrollValue_ positioned so that select_ stays
 * inside the visible rows, and AddMenu appends entries to menus_.
 */
using System;
using System.Linq;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using data;
using main;
using java.util;
using java.lang;
using bririlin.common.cfg;
namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// 実行
        /// </summary>
        private bool Update10()
        {
            // Request list: left and right browse the requests in ary1_, and fire starts a yes/no
            // dialog that either accepts the selected request or cancels it.
            if (type_ == TYPE_REQUEST_INFO)
            {
                // A stored dialog means a confirmation was pushed earlier. Its result is read once
                // and dialog_ is cleared so the same answer is not handled again. The request is
                // looked up again at select_.
                if (dialog_ != null)
                {
                    RequestData data = (RequestData)ary1_.ElementAt(select_);
                    int ret = dialog_.result_;
                    dialog_ = null;
                    // An already accepted request (enter_ true) means the dialog asked about
                    // cancelling. Only ret 0 acts. Any other result falls through to normal input
                    // handling with dialog_ already cleared.
                    if (data.enter_)
                    {
                        if (ret == 0)
                        {
                            // The list is popped before the notice is pushed, so the cancel notice
                            // is shown in place of this list.
                            Pop();
                            data.Cancel();
                            return Push(MakeDialog(LT("依頼を解除しました。")));
                        }
                    }
                    else
                    {
                        if (ret == 0)
                        {
                            // Enter receives the first two values of save_.ints. The events below
                            // are each run only once, guarded by CheckAlreadyEvent: 60 on every
                            // accept, then 135, 136 or 137 for subConditionType_ 2, 3 or 1. Any
                            // other sub-condition type adds no event.
                            data.Enter(apdat_.save_.ints[0], apdat_.save_.ints[1]);

                            if (!apdat_.CheckAlreadyEvent(60)) apdat_.ExecEvent(60);
                            if (data.subConditionType_ == 2)
                            {
                                if (!apdat_.CheckAlreadyEvent(135)) apdat_.ExecEvent(135);
                            }
                            if (data.subConditionType_ == 3)
                            {
                                if (!apdat_.CheckAlreadyEvent(136)) apdat_.ExecEvent(136);
                            }
                            if (data.subConditionType_ == 1)
                            {
                                if (!apdat_.CheckAlreadyEvent(137)) apdat_.ExecEvent(137);
                            }
                            

                            // The entry screen is pushed first and this list is popped afterwards.
                            // The result of Pop is returned as this update's result.
                            SubForm form = new SubForm(TYPE_REQUEST_ENTRY);
                            form.request_ = data;
                            Push(form);
                            return Pop();
                        }
                    }
                }
                // The index wraps in both directions. With 4 requests and select_ 0, left gives (0
                // - 1 + 4) % 4 = 3.
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                }
                else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    // Adding Size again keeps the same formula shape. From 3 with 4 requests,
                    // right gives (3 + 1 + 4) % 4 = 0.
                    select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                }
                RequestData data2 = (RequestData)ary1_.ElementAt(select_);
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // Fire on a request that is already accepted only asks whether to cancel it.
                    // None of the acceptance checks below are run.
                    if (data2.enter_)
                    {
                        dialog_ = MakeDialog(LT("依頼を解除しますか?"), BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }

                    // Acceptance first needs at least one of the company's positions to hold a
                    // building that is not under construction. flag records whether such a
                    // building was found.
                    CompanyData company = apdat_.companyData_[data2.company_];
                    bool flag = false;
                    for (int i = 0; i < company.pos_.Size(); i++)
                    {
                        int[] pos = (int[])company.pos_.ElementAt(i);
                        // Each position is stored as [x, y], while mapchips_ is indexed row first
                        // as [y][x].
                        MapChip mapchip = apdat_.map_.mapchips_[pos[1]][pos[0]];
                        Building building = mapchip.GetBuilding();
                        if (!building.IsConstructing())
                        {
                            flag = true;
                            break;
                        }
                    }
                    // The chip model found here is the first non-null entry whose company_ matches
                    // the company. Its name_ is used only in the "no finished building" message.
                    ChipModel chipModel = null;
                    
                    for (int i = 0; i < apdat_.chipModels_.Length; i++)
                    {
                        if (apdat_.chipModels_[i] == null) continue;
                        if (apdat_.chipModels_[i].company_ == company.id_)
                        {
                            chipModel = apdat_.chipModels_[i];
                            break;
                        }
                    }
                    if (!flag)
                    {
                        return Push(MakeDialog(StringUtil.Replace(LT("建築済の<co=0,0,255><0></co>\nがありません"), chipModel.name_)));
                    }

                    // Collects the blocks that grow one of the requested crops and lie within 3
                    // chips of any company position on both axes, which is a 7x7 square. For a
                    // position (10,10), a block at (13,7) qualifies and one at (14,10) does not.
                    // crops holds each CropData once, but a block is added once for every company
                    // position it is near.
                    Vector crops = new Vector();
                    Vector blocks = new Vector();
                    for (int i = 0; i < apdat_.map_.blocks_.Size(); i++)
                    {
                        Block block = (Block)apdat_.map_.blocks_.ElementAt(i);
                        for (int j = 0; j < company.pos_.Size(); j++)
                        {
                            int[] pos = (int[])company.pos_.ElementAt(j);
                            MapChip mapchip = block.mapchip_;
                            bool isNeedCrop = false;
                            for (int k = 0; k < data2.crops_.Length; k++)
                            {
                                if (data2.crops_[k] == block.crop_.id_)
                                {
                                    isNeedCrop = true;
                                    break;
                                }
                            }
                            if (!isNeedCrop) continue;
                            
                            int diffX = JMath.Abs(mapchip.xi_ - pos[0]);
                            int diffY = JMath.Abs(mapchip.yi_ - pos[1]);
                            if (diffX <= 3 && diffY <= 3)
                            {
                                if (crops.IndexOf(block.crop_) == -1)
                                {
                                    crops.AddElement(block.crop_);
                                }
                                blocks.AddElement(block);
                            }
                        }
                    }

                    // 納品状況チェック
                    flag = true;
                    // Every requested crop id must appear among the nearby crops. The first id
                    // with no match clears flag and is stored in check.
                    int check = -1;
                    for (int i = 0; i < data2.crops_.Length; i++)
                    {
                        bool isInclude = false;
                        for (int j = 0; j < crops.Size(); j++)
                        {
                            CropData d = (CropData)crops.ElementAt(j);
                            if (d.id_ == data2.crops_[i])
                            {
                                isInclude = true;
                                break;
                            }
                        }
                        if (!isInclude)
                        {
                            flag = false;
                            check = data2.crops_[i];
                            break;
                        }
                    }
                    // A missing crop runs event 115 the first time and event 116 on later
                    // attempts. In both cases the update returns without showing the accept
                    // dialog.
                    if (!flag)
                    {
                        if (!apdat_.CheckAlreadyEvent(115))
                        {
                            apdat_.ExecEvent(115);
                            return true;
                        }
                        apdat_.ExecEvent(116);
                        return true;
                    }

                    // 収穫時期チェック
                    bool isSeasonCheck = true;
                    // 該当する栽培地を調べてその時期にあっているか
                    for (int i = 0; i < blocks.Size(); i++)
                    {
                        Block block = (Block)blocks.ElementAt(i);
                        // Every collected block must be in season for the current
                        // apdat_.GetSeason().
                        if (!block.OnSeason(apdat_.GetSeason()))
                        {
                            isSeasonCheck = false;
                            break;
                        }
                    }
                    // Unlike a missing crop, an out-of-season block only triggers one-time event
                    // 117. The accept dialog is still shown afterwards.
                    if (!isSeasonCheck)
                    {
                        if (!apdat_.CheckAlreadyEvent(117))
                        {
                            apdat_.ExecEvent(117);
                        }
                    }

                    // <0> in the text is replaced by the company name. The dialog is kept in
                    // dialog_ so that the next update reads the answer in the branch above.
                    string message = StringUtil.Replace(LT("<0>の依頼を\n引き受けますか?"), company.name_);
                    dialog_ = MakeDialog(message, BUTTONSTR_HAI_IIE, 0);
                    return Push(dialog_);

                }
                // SOFT3 closes the request list without further action.
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_REQUEST_ENTRY)
            {
                // Entry screen: frame_ counts updates and wraps to 0 at int.MaxValue instead of
                // overflowing. From frame 60 on, seb[8] is advanced every update and SOFT3 or fire
                // closes the screen. Before frame 60, fire only jumps ahead to 60, so closing
                // early takes a second press.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 60)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    frame_ = 60;
                }
            }
            else if (type_ == TYPE_FACTORY_INFO)
            {
                // Factory info only waits for SOFT3 or fire to close.
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_CREATE_ITEM_LIST)
            {
                // Item creation list: a dialog result of 0 ends this update early. Any other
                // result continues with normal handling.
                if (dialog_ != null)
                {
                    int ret = dialog_.result_;
                    dialog_ = null;
                    if (ret == 0)
                    {
                        return true;
                    }
                }

                // value1_ other than -1 marks a running make effect. After an item is made,
                // frame2_ counts 1 to 11 while input is ignored. At 12 the effect resets, and
                // input is accepted again in that same update.
                if (value1_ != -1)
                {
                    frame2_ = (frame2_ + 1) % 20;
                }

                if (frame2_ >= 12)
                {
                    value1_ = -1;
                    frame2_ = 0;
                }
                // frame_ keeps cycling through 0 to 19 whether or not an effect is running.
                frame_ = (frame_ + 1) % 20;

                if (value1_ == -1)
                {
                    // The list shows 5 rows.
                    ScrollControl(ary1_.Size(), 5);

                    if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                    {
                        ItemData data = (ItemData)ary1_.ElementAt(select_);
                        // An item whose stock has reached 99 cannot be made again.
                        if (apdat_.stock_[data.id_] >= 99)
                        {
                            return Push(MakeDialog(LT("最大数に達しています")));
                        }
                        // Each needs row is [element id, amount]. All rows are checked before any
                        // amount is subtracted, so a shortfall leaves the factory elements
                        // unchanged.
                        int[][] needs = data.GetNeedsElement();
                        bool isNeedsCheck = true;
                        for (int i = 0; i < needs.Length; i++)
                        {
                            int id = needs[i][0];
                            int value = needs[i][1];
                            if (apdat_.factory_.elements_[id] < value)
                            {
                                isNeedsCheck = false;
                                break;
                            }
                        }
                        if (!isNeedsCheck)
                        {
                            return Push(MakeDialog(LT("必要な成分が足りません")));
                        }

                        for (int i = 0; i < needs.Length; i++)
                        {
                            int id = needs[i][0];
                            int value = needs[i][1];
                            apdat_.factory_.SubElement(id, value);
                        }
                        
                        // value1_ stores stock_ for the item as read before AddHaveNum runs, and
                        // this also starts the make effect timed above.
                        value1_ = apdat_.stock_[data.id_];
                        frame2_ = 0;

                        data.buyNum_ ++;
                        data.AddHaveNum(1);
                        // makeCount_ is kept within 0 to 100. buyNum_ has no cap.
                        data.makeCount_ = AppData.Clamp(data.makeCount_ + 1, 0, 100);
                        apdat_.PlaySe(29);
                    }
                    else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_USE_ELEMENT_CHIPMODEL_INFO)
            {
                // Chip model info: ary1_ and select_ are copied in from the specialty product
                // list. With more than one model, left and right move select_ and chipModel_
                // together.
                if (ary1_ != null && ary1_.Size() > 1)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                    {
                        select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                        chipModel_ = (ChipModel)ary1_.ElementAt(select_);
                    }
                    else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                    {
                        select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                        chipModel_ = (ChipModel)ary1_.ElementAt(select_);
                    }
                }

                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // chipItemIndex_ points at the next chip item to develop. When it is past the
                    // end, fire simply closes this screen.
                    if (chipModel_.chipItemIndex_ < chipModel_.chipItems_.Length)
                    {
                        // need holds [element id, amount] for that chip item.
                        ChipItemData chipItem = apdat_.chipItemData_[chipModel_.chipItems_[chipModel_.chipItemIndex_]];
                        int[] need = chipItem.GetNeedsElement();
                        if (apdat_.factory_.elements_[need[0]] < need[1])
                        {
                            // 成分不足で調合できません
                            return true;
                        }

                        // The element cost is paid here. chipItemIndex_ only advances when the
                        // opening screen closes, so the same item is the one that screen shows.
                        apdat_.factory_.SubElement(need[0], need[1]);
                        SubForm form = new SubForm(TYPE_OPEN_CHIPITEM);
                        form.chipModel_ = chipModel_;
                        Push(form);
                    }
                    
                    // Reached on fire both after a successful development, with the opening screen
                    // already pushed, and when no items remain.
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_OPEN_CHIPITEM)
            {
                // Chip item opening: sound 29 plays on frame 4. Page 0 waits until frame_ passes
                // value1_ * 3 + 29; with value1_ 5 that threshold is 44. Pressing earlier sets
                // frame_ to the threshold, so the wait ends on the next update and a further press
                // moves to page 1.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ == 4)
                {
                    apdat_.PlaySe(29);
                }
                if (page_ == 0)
                {
                    if (frame_ > value1_ * 3 + (10 - 1) + 20)
                    {
                        apdat_.resCom_.seb[8].Frame();
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            page_ = 1;
                        }
                    }
                    else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        frame_ = value1_ * 3 + (10 - 1) + 20;
                    }
                }
                else if (page_ == 1)
                {
                    // Page 1 uses frame2_ and waits for value2_ + 10 frames. On confirm, the chip
                    // item's script runs if it has one. The index then advances so that the next
                    // development picks the following item.
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                    if (frame2_ >= value2_ + 10)
                    {
			            apdat_.resCom_.seb[8].Frame();
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            ChipItemData chipItem = apdat_.chipItemData_[chipModel_.chipItems_[chipModel_.chipItemIndex_]];
                            if (chipItem.execsScript_.Length != 0)
                            {
                                apdat_.ExecuteScript(chipItem.execsScript_);
                            }
                            chipModel_.chipItemIndex_ ++;
                            return Pop();
                        }
                    }
                    else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        frame2_ = value2_ + 10;
                    }
                }
            }
            else if (type_ == TYPE_CROP_POWER_UP)
            {
                // Crop power-up: the crop's own sound plays on frame 1. The debug key resets
                // frame_ only when Config.PTW is false and Config.DEBUG_CMD_DEV is true.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ == 1)
                {
                    apdat_.PlaySe(crop_.se_);
                }
                if (!Config.PTW && Config.DEBUG_CMD_DEV && canvas_.CheckKeyPulse(Canvas.KEY_0))
                {
                    frame_ = 0;
                }

                // Page 0 lasts value1_ frames. Confirming then adds qlist1_[0][0] to quantity and
                // qlist1_[0][1] to price, skipping zeros, and moves to page 1.
                if (page_ == 0)
                {
                    if (frame_ >= value1_)
                    {
                        apdat_.resCom_.seb[8].Frame();
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            if (qlist1_[0][0] != 0)
                            {
                                crop_.AddQuantity(qlist1_[0][0]);
                            }
                            if (qlist1_[0][1] != 0)
                            {
                                crop_.AddPrice(qlist1_[0][1]);
                            }
                            page_ = 1;
                        }
                    }
                    else if (frame_ < value1_ - 5 && apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        frame_ = value1_;
                    }
                }
                else
                {
                    // Page 1 lasts value2_ frames. Confirming adds the four entries of qlist2_[0]
                    // to tastes 0 to 3, skipping zeros, and counts one more power-up.
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                    if (frame2_ >= value2_)
                    {
                        apdat_.resCom_.seb[8].Frame();
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            if (qlist2_[0][0] != 0)
                            {
                                crop_.AddTaste0(qlist2_[0][0]);
                            }
                            if (qlist2_[0][1] != 0)
                            {
                                crop_.AddTaste1(qlist2_[0][1]);
                            }
                            if (qlist2_[0][2] != 0)
                            {
                                crop_.AddTaste2(qlist2_[0][2]);
                            }
                            if (qlist2_[0][3] != 0)
                            {
                                crop_.AddTaste3(qlist2_[0][3]);
                            }
                            crop_.powerupNum_ ++;
                        
                            // The rank is recomputed from the changed taste and compared with
                            // value3_. When they differ, the rank-up screen is pushed before this
                            // screen pops.
                            int rank = apdat_.GetCropRank(crop_, crop_.GetTaste());
                            if (rank != value3_)
                            {
                                // クラスアップ演出
                                SubForm form = new SubForm(TYPE_CROP_RANK_UP);
                                form.crop_ = crop_;
                                Push(form);
                            }
                            
                            return Pop();
                        }
                    }
                    else if (frame2_ < value2_ - 5 && apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        frame2_ = value2_;
                    }
                }
            }
            else if (type_ == TYPE_BIBLE)
            {
                // Bible screen closes on SOFT3 or fire.
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_USE_TEMPORARY_ITEM_RESIDENT)
            {
                // Temporary resident item: sound 29 plays on frame 1. After 80 frames, confirming
                // applies the first itemScript_ row to human_. The slot id is 1 when the row's
                // first value is 44 and 0 otherwise, and the row's next two values and the item id
                // are passed along.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ == 1)
                {
                    apdat_.PlaySe(29);
                } 
                if (frame_ >= 80)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        if (item_.itemScript_.Length > 0)
                        {
                            int id = 0;
                            if (item_.itemScript_[0][0] == 44) id = 1;

                            human_.SetItem(id, item_.itemScript_[0][1], item_.itemScript_[0][2], item_.id_);
                        }
                        return Pop();
                    }
                }
                else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    frame_ = 80;
                }
            }
            else if (type_ == TYPE_PRESENT)
            {
                // Present screen: input is ignored for effect only until frame 50. An earlier
                // press jumps there, and a press after that closes the screen.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 50)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        return Pop();
                    }
                }
                else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    frame_ = 50;
                }
            }
            else if (type_ == TYPE_INVEST_LIST)
            {
                // Investment list: 6 rows per view and 6 pages that wrap. Page 0 uses the
                // no-argument GetInvestList, and pages 1 to 5 call GetInvestList with 0 to 4.
                // Changing page resets the cursor and the scroll position.
                ScrollControl(ary1_.Size(), 6);

                bool isBack = false;
                int PAGE_NUM = 6;
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    select_ = 0;
                    scrollValue_ = 0;
                    page_ = (page_ - 1 + PAGE_NUM) % PAGE_NUM;
                    if (page_ != 0)
                    {
                        ary1_ = apdat_.GetInvestList(page_ - 1);
                    }
                    else
                    {
                        ary1_ = apdat_.GetInvestList();
                    }
                }
                else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    select_ = 0;
                    scrollValue_ = 0;
                    page_ = (page_ + 1 + PAGE_NUM) % PAGE_NUM;
                    if (page_ != 0)
                    {
                        ary1_ = apdat_.GetInvestList(page_ - 1);
                    }
                    else
                    {
                        ary1_ = apdat_.GetInvestList();
                    }
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // An empty page ignores fire.
                    if (ary1_.Size() == 0)
                    {
                        return true;
                    }
                    // num counts running investments in the page currently shown. The limit of 3
                    // checked below applies to this count.
                    int num = 0;
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        InvestData data = (InvestData)ary1_.ElementAt(i);
                        if (data.state_ == InvestData.STATE_RUNNING)
                        {
                            num ++;
                        }
                    }
                    InvestData idata = (InvestData)ary1_.ElementAt(select_);
                    if (idata.state_ == InvestData.STATE_RUNNING)
                    {
                        return Push(MakeDialog(LT("すでに実行中です")));
                    }

                    // The checks run in order: already running, affordability, the limit of 3, a
                    // single tour at a time, and tour reachability. All of them come before the
                    // state change and the payment, so a failed check charges nothing. Taste
                    // investments cost GetBlockSpace() * POINT_DIV_SALES.
                    if (idata.type_ == InvestData.TYPE_TASTE)
                    {
                        long payment = apdat_.GetBlockSpace() * POINT_DIV_SALES;
                        if (apdat_.save_.lngs[0] < payment)
                        {
                            return Push(MakeDialog(LT("お金が足りません")));
                        }
                    }
                    else
                    { // 研究ポイント製
                        if (idata.costType_ == InvestData.COST_TYPE_MONEY)
                        {
                            if (apdat_.save_.lngs[0] < idata.GetCost())
                            {
                                return Push(MakeDialog(LT("お金が足りません")));
                            }
                        }
                        else
                        {
                            // A shortage of research points, kept in save_.ints[17], runs event 28
                            // instead of showing a message dialog.
                            if (apdat_.save_.ints[17] < idata.GetCost())
                            {
                                apdat_.ExecEvent(28);
                                return true;
                            }
                        }
                    }

                    if (num >= 3)
                    {
                        return Push(MakeDialog(LT("最大３件までです")));
                    }
                    // ツアーは同時に１つだけ
                    if (idata.type_ == InvestData.TYPE_TOUR &&
                        apdat_.tourOperation_ != null)
                    {
                        return Push(MakeDialog(LT("ツアーは1つしか\n実行できません")));
                    }

                    // Looks for a tour target. The search starts at a random appear point and
                    // wraps through all of them; with 4 points and tmp 2 it visits 2, 3, 0, 1.
                    // Points whose chip has hidden_ other than -1 are skipped. For each remaining
                    // point, buildings are tried from a random start until GetNearNeighborNode
                    // finds one on the route map.
                    Building target = null;
                    if (idata.type_ == InvestData.TYPE_TOUR)
                    {
                        Vector buildings = apdat_.GetVisitBuildingList();

                        int tmp = AppData.Random(apdat_.map_.appearPoints_.Length);
                        for (int j = 0; j < apdat_.map_.appearPoints_.Length; j++)
                        {
                            int cnt = (j + tmp + apdat_.map_.appearPoints_.Length) % apdat_.map_.appearPoints_.Length;
                            int sx = apdat_.map_.appearPoints_[cnt][0];
                            int sy = apdat_.map_.appearPoints_[cnt][1];
                            if (apdat_.map_.mapchips_[sy][sx].hidden_ != -1)
                            {
                                continue;
                            }

                            int[][][] maps = apdat_.map_.GetRouteMapDFS(sx, sy, true);

                            int rnd = AppData.Random(buildings.Size());
                            for (int i = 0; i < buildings.Size(); i++)
                            {
                                int index = (rnd + i + buildings.Size()) % buildings.Size();
                                Building b = (Building)buildings.ElementAt(index);

                                int[] xy = apdat_.GetNearNeighborNode(maps, b.xi_, b.yi_);
                                if (xy == null) continue;

                                target = b;
                                break;
                            }
                            if (target != null)
                            {
                                break;
                            }
                        }
                        if (target == null)
                        {
                            return Push(MakeDialog(LT("入口とつながっている施設がありません")));
                        }
                    }

                    // All checks have passed. The investment is committed here: marked running,
                    // paid for, then followed by the event for its type.
                    idata.ChangeState(InvestData.STATE_RUNNING);

                    // 支払い
                    if (idata.type_ == InvestData.TYPE_TASTE)
                    {
                        // The taste cost is computed again with the same formula used in the check
                        // above.
                        long payment = apdat_.GetBlockSpace() * POINT_DIV_SALES;
                        apdat_.SubMoney(payment, AppData.CLASS_S_EVENT);
                    }
                    else
                    {
                        if (idata.costType_ == InvestData.COST_TYPE_MONEY)
                        {
                            apdat_.SubMoney(idata.GetCost(), AppData.CLASS_S_EVENT);
                        }
                        else
                        {
                            apdat_.SubResearchPoint(idata.GetCost());
                        }
                    }
                    
                    if (idata.type_ == InvestData.TYPE_TASTE)
                    {
                        apdat_.ExecEvent(132);
                    }
                    else if (idata.type_ == InvestData.TYPE_SALES)
                    {
                        apdat_.ExecEvent(71);
                    }
                    // ツアーは入り口から到達できる施設をひとつ選択する
                    // ツアー開始前に入り口が作られそのあと建物を作った場合は
                    // その施設がツアー先に選ばれることがあるので注意
                    else if (idata.type_ == InvestData.TYPE_TOUR)
                    {
                        // ツアーホール
                        TourData tdata = apdat_.tourData_[idata.tour_];

                        // Setting tourOperation_ is what makes the one-tour check above refuse a
                        // second tour.
                        apdat_.tourOperation_ = new TourOperation(tdata);
                        if (tdata.Check(TourData.STATE_COMMENTARY))
                        {
                            // 解説
                            apdat_.ExecEvent(AppData.EVENTID_TOUR_COMMENTARY);
                        }
                        else
                        {   
                            // ツアー組をランダムに生成しツアーを開始させる
                            apdat_.ExecEvent(16);
                        }

                    }
                    
                    // value1_ counts the investments started while this screen is open.
                    value1_ ++;
                }
                else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                {
                    isBack = true;
                }

                // Leaving clears the new_ mark on entries of the current page only. A popup is
                // shown when at least one investment was started.
                if (isBack)
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        InvestData id = (InvestData)ary1_.ElementAt(i);
                        id.new_ = false;
                    }
                    if (value1_ > 0)
                    {
                        apdat_.AddPopupMessage(0, LT("投資を実行しました"));
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_WEATHER)
            {
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_CROP_RANK_UP)
            {
                // Crop rank-up: all forms are drawn from within this update. After 60 frames,
                // confirming resets cachePopular_ and cacheAppeal_ to -1. Reaching rank 5 runs
                // one-time event 89.
                formMan_.DrawAllForms();

                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 60)
                {
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        apdat_.cachePopular_ = -1;
                        apdat_.cacheAppeal_ = -1;

                        int rank = apdat_.GetCropRank(crop_, crop_.GetTaste());
                        if (rank == 5)
                        {
                            if (!apdat_.CheckAlreadyEvent(89)) apdat_.ExecEvent(89);
                        }
                        return Pop();
                    }
                }
                else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    frame_ = 60;
                }
            }
            else if (type_ == TYPE_TO_CONTEST)
            {
                // To-contest screen: SE_CHECK plays only when frame_ is exactly 60.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ == 60)
                {
                    apdat_.PlaySe(AppData.SE_CHECK);
                }
                if (frame_ >= 60)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        return Pop();
                    }
                }
                else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    // Skipping jumps to 200. The next update moves frame_ to 201, so frame 60 is
                    // never reached and the sound is not played.
                    frame_ = 200;
                }
            }
            else if (type_ == TYPE_TOKUSANHIN_LIST)
            {
                // On return from the chip model info screen, which can move its own select_, the
                // list takes over that index and scrolls to keep it visible.
                if (dialog_ != null)
                {
                    select_ = dialog_.select_;
                    ScrollUpdate(ary1_.Size(), 6);
                    dialog_ = null;
                }
                
                ScrollControl(ary1_.Size(), 6);

                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    ChipModel model = (ChipModel)ary1_.ElementAt(select_);
                    // A model whose chip items are all developed cannot be opened and only shows a
                    // message.
                    if (model.chipItemIndex_ >= model.chipItems_.Length) 
                    {
                        return Push(MakeDialog(LT("開発できる特産品が\nありません。")));
                    }

                    // The info screen receives the whole list and the current index so that it can
                    // browse the models itself.
                    dialog_ = new SubForm(TYPE_USE_ELEMENT_CHIPMODEL_INFO);
                    dialog_.chipModel_ = model;
                    dialog_.ary1_ = ary1_;
                    dialog_.select_ = select_;
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                {
                    return Pop();
                }
            } else if (type_ == TYPE_CONTEST_PREPARE)
            {
                // Contest preparation closes on fire only.
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_DESTOY_ROBOT)
            {
                // Robot removal: after 50 frames, confirming unlinks human_ from its visited
                // building, its block and its home, and nulls each of those links. The human is
                // then removed from apdat_. Unlike the other timed screens, pressing before frame
                // 50 does nothing.
                frame_ = (frame_ + 1) % int.MaxValue;
                if (frame_ >= 50)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        //delete
                        if (human_.visit_ != null)
                        {
                            human_.visit_.humans_.RemoveElement(human_);    
                        }
                        human_.visit_ = null;
                        //detach
                        if (human_.block_ != null)
                        {
                            human_.block_.DetachHuman(human_);
                        }
                        human_.block_ = null;
                        //home
                        if (human_.home_ != null)
                        {
                            human_.home_.SetResident(null);
                        }
                        human_.home_ = null;
                        apdat_.RemoveHuman(human_);

                        // ロボットを壊した
                        if (!apdat_.CheckAlreadyEvent(47)) apdat_.ExecEvent(47);

                        return Pop();
                    }
                }
            }
            // Every other case keeps the form open.
            return true;
        }

        /// <summary>
        /// Up and down move select_ with wraparound. An empty list returns at once, which also
        /// avoids a modulo by zero.
        /// </summary>
        private void ScrollControl(int num, int showMax)
        {
            if (num <= 0) return;
		    if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
		    {
			    select_ = (select_ - 1 + num) % num;
		    }
		    else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
		    {
			    select_ = (select_ + 1) % num;
            }
            ScrollUpdate(num, showMax);
        }

        /// <summary>
        /// Recomputes the scroll position from the current select_.
        /// </summary>
        public void ScrollUpdate(int num, int showMax)
        {
            ScrollUpdate(num, showMax, select_);
        }

        /// <summary>
        /// スクロールの座標を計算し直す
        /// </summary>
        /// <param name="num">項目の数</param>
        /// <param name="value">スクロールの先頭位置となる項目の位置</param>
        public void ScrollUpdate(int num, int showMax, int value)
        {
		    // Adjusts scrollValue_ so that value stays inside the showMax rows. With num 10,
		    // showMax 6 and scrollValue_ 0, value 7 sets scrollValue_ to 2, showing rows 2 to 7.
		    // The loop then pulls the window back from past the end: with num 10 and scrollValue_
		    // 7 it stops at 4, and with fewer items than rows it reaches 0.
		    if (num <= 0) return;
		    if (value >= scrollValue_ + showMax)
		    {
			    scrollValue_ = value - (showMax - 1);
		    }
		    if (value < scrollValue_)
		    {
                scrollValue_ = value;
            }
            while (scrollValue_ > 0 && num < scrollValue_ + showMax)
            {
                scrollValue_ --;
            }
        }

        /// <summary>
        /// Draws a vertical bar 3 wide, 2 pixels right of the window box. Its height is the box
        /// height minus 2 plus expand. It passes scrollValue_ as the position, num - 1 as the last
        /// index and showMax as the visible count.
        /// </summary>
        private void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand)
        {
            apdat_.DrawVerticalScroll(g, wnd[WNDRET_BOX_RIGHT] + 2, wnd[WNDRET_BOX_TOP] + 1, 3, wnd[WNDRET_BOX_BOTTOM] - wnd[WNDRET_BOX_TOP] - 2 + expand, scrollValue_, num - 1, showMax);
        }

        /// <summary>
        /// Same as the overload above, but the bar position comes from value instead of
        /// scrollValue_.
        /// </summary>
        private void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand, int value)
        {
            apdat_.DrawVerticalScroll(g, wnd[WNDRET_BOX_RIGHT] + 2, wnd[WNDRET_BOX_TOP] + 1, 3, wnd[WNDRET_BOX_BOTTOM] - wnd[WNDRET_BOX_TOP] - 2 + expand, value, num - 1, showMax);
        }

        /// <summary>
        /// Passes the same rectangle, scrollValue_, last index and visible count as the vertical
        /// bar above, but to the horizontal drawing call.
        /// </summary>
        private void DrawHorizontalScroll(Graphics g, int[] wnd, int y, int num, int showMax)
        {
            apdat_.DrawHorizontallScroll(g, wnd[WNDRET_BOX_RIGHT] + 2, wnd[WNDRET_BOX_TOP] + 1, 3, wnd[WNDRET_BOX_BOTTOM] - wnd[WNDRET_BOX_TOP] - 2, scrollValue_, num - 1, showMax);
        }

        /// <summary>
        /// Appends {menuId, state} by copying menus_ into a new array one element longer. A null
        /// menus_ is first replaced by an empty array.
        /// </summary>
        private void AddMenu(int menuId, int state)
        {
            if (menus_ == null)
            {
                menus_ = new int[][]{};
            }
            int[][] temp = new int[menus_.Length + 1][];
            if (menus_.Length > 0)
            {
                JSystem.Arraycopy(menus_, 0, temp, 0, menus_.Length);
            }
            temp[temp.Length - 1] = new int[]{menuId, state};
            menus_ = temp;
        }
    }
}
