/*
 * Runs one update step of a SubForm, picking behaviour by type_ from a chain of branches. Each
 * branch reads keys from canvas_ and soft labels from apdat_, changes the form's own counters
 * (frame_, frame2_, page_, select_, select2_, scrollValue_, value1_), then returns the result of
 * Push or Pop, or true to stay open. A child form opened with Push is often kept in dialog_, so
 * that a later call can read its result_, act on it, and clear dialog_ before handling input
 * again. Parent and child share data only through fields the parent fills in before Push, such as
 * ary1_, human_, crop_, list1_ and value1_. Types not handled here fall through to Update9.
 */
using System;
using java.lang;
using Random = System.Random;
using java.util;
using game;
using data;
using main;
using bririlin.unity.util;
using bririlin.common.cfg;
using Event = UnityEngine.Event;
using Canvas = bririlin.unity.ui.Canvas;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Each branch returns as soon as it pushes or pops a form. Otherwise control reaches the
        /// final return true, so the form stays open for the next frame.
        /// </summary>
        private bool Update3()
        {
            // The three "new" notice types share one pattern: a short wait, then a prompt that
            // confirm or soft key 3 can close. TYPE_NEW_RESIDENT waits 44 frames instead of 60.
            if (type_ == TYPE_NEW_BUILDING)
            {
                // Taking the modulo with int.MaxValue keeps the counter from overflowing: at
                // int.MaxValue - 1 the next value is 0. The same wrap is used on the other frame
                // counters in this method.
                frame_ = (frame_ + 1) % int.MaxValue;
                //１秒経つか、ボタンを押した場合(…)
                if (frame_ >= 60)
                {
                    // seb[8].Frame() is called only after the wait has ended. Closing is checked
                    // on the same frame.
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // Confirm during the wait only skips ahead to frame 60. Because this is the
                    // else branch, the same press cannot also close the form. A close needs a
                    // later press.
                    frame_ = 60;
                }
            }
            else if (type_ == TYPE_NEW_CUSTOMER)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                //１秒経つか、ボタンを押した場合(…)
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
            else if (type_ == TYPE_NEW_RESIDENT)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // Uses the same flow as the two branches above, but with a 44-frame wait.
                if (frame_ >= 44)
                {
                    apdat_.resCom_.seb[8].Frame();
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        return Pop();
                    }
                }
                else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // Jumps frame_ to the end of the 44-frame wait. As above, closing needs a
                    // later press.
                    frame_ = 44;
                }
            }
            else if (type_ == TYPE_PUBLISH)
            {
                // frame_ is 0 only before its first increment, so sound effect 34 plays once when
                // the form opens.
                if (frame_ == 0)
                {
                    apdat_.PlaySe(34);
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                // When Config.DEBUG_CMD is set, key state 64 closes the form as well. Without it,
                // only soft key 3 or confirm close it.
                if ((apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE)) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_USE_ITEM_RESIDENT_LIST)
            {
                // Picks one resident from ary1_ to apply item_ to. Row select_ of ary1_ matches
                // row select_ of qlist1_, which is passed on to the result form.
                ItemData itemData = item_;
                // dialog_ holds a form returned by an item script. While its result_ stays 0, this
                // form does nothing more this frame. Any other value clears dialog_, and input is
                // handled again.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return true;
                    }
                    dialog_ = null;
                }
                // This frame_ cycles through 0..19 only.
                frame_ = (frame_ + 1) % 20;
                // ScrollControl moves select_ and scrollValue_ over ary1_, with 6 rows shown at a
                // time.
                ScrollControl(ary1_.Size(), 6);
                int num = 3;
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    // Adding num before the modulo keeps the page in range when it wraps: with num
                    // 3, page 0 minus 1 gives (0 - 1 + 3) % 3 = 2. Right gives (2 + 1 + 3) % 3 =
                    // 0.
                    page_ = (page_ - 1 + num) % num;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    page_ = (page_ + 1 + num) % num;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // stock_ is indexed by item id. Without a stock the item is refused, and
                    // nothing is used up.
                    if (apdat_.stock_[itemData.id_] <= 0)
                    {
                        return Push(MakeDialog(LT("そのｱｲﾃﾑは持っていません")));
                    }
                    Human human = (Human)(ary1_.ElementAt(select_));
                    // An item with an empty script is applied at once. Stock goes down by one and
                    // is clamped at 0, useNum_ goes up, and a TYPE_USE_ITEM_RESIDENT form gets the
                    // item, the resident and that resident's qlist1_ row.
                    if (itemData.itemScript_.Length == 0)
                    {
                        apdat_.stock_[itemData.id_] = AppData.ClampMin(apdat_.stock_[itemData.id_] - 1, 0);
                        itemData.useNum_++;
                        SubForm subForm = new SubForm(TYPE_USE_ITEM_RESIDENT);
                        subForm.item_ = itemData;
                        subForm.human_ = human;
                        subForm.list1_ = qlist1_[select_];
                        // When the last unit is used up, this list is popped before the result
                        // form is pushed. The list then cannot be used again with an empty stock.
                        if (apdat_.stock_[itemData.id_] == 0)
                        {
                            Pop();
                        }
                        UpdateUseItemResidentKouka();
                        return Push(subForm);
                    }
                    // The script receives the resident id and the item id as arguments. If the
                    // selected resident is null, it receives null instead.
                    int[] array = null;
                    if (human != null)
                    {
                        array = new int[]
                        {
                            human.id_,
                            itemData.id_
                        };
                    }
                    SubForm subForm2 = apdat_.ExecuteScript(itemData.itemScript_, true, null, array, 0);
                    // Stock and useNum_ change only when ExecuteScript returns a form. A null
                    // result uses nothing up and leaves dialog_ null, so the list keeps taking
                    // input.
                    if (subForm2 != null)
                    {
                        apdat_.stock_[itemData.id_] = AppData.ClampMin(apdat_.stock_[itemData.id_] - 1, 0);
                        itemData.useNum_++;
                    }
                    dialog_ = subForm2;
                    return true;
                }
                else
                {
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        return Pop();
                    }
                    // Soft label 23 moves to the next page, the same as pressing right.
                    if (apdat_.IsPushSoftLabel(23))
                    {
                        page_ = (page_ + 1 + num) % num;
                    }
                }
            }
            else
            if (type_ == TYPE_CROP_LIST || type_ == TYPE_IMPROVEMENT_CROP_LIST)
            {
                // dialog_ is the TYPE_CROP_INFO form opened below. Any result_ other than -1
                // closes this list too, so a choice made in the info form ends the list. A result
                // of -1 returns to browsing.
                if (dialog_ != null)
                {
                    if (dialog_.result_ != -1)
                    {
                        return Pop();
                    }
                    dialog_ = null;
                }
                // ScrollControl moves select_ and scrollValue_ over ary1_, with 6 rows shown at a
                // time.
                ScrollControl(ary1_.Size(), 6);
                int num = 3;
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    page_ = (page_ - 1 + num) % num;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    page_ = (page_ + 1 + num) % num;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // The info form gets the whole ary1_ list and the current index as well as the
                    // crop. value1_ 1 is a mode flag set only from this list.
                    dialog_ = new SubForm(TYPE_CROP_INFO);
                    dialog_.ary1_ = ary1_;
                    dialog_.crop_ = (CropData)(ary1_.ElementAt(select_));
                    dialog_.value1_ = 1;
                    dialog_.select_ = select_;
                    return Push(dialog_);
                }
                // Soft label 23 moves to the next page, the same as pressing right. It is checked
                // before soft key 3, so soft key 3 is not handled on a frame where label 23 is
                // pressed.
                if (apdat_.IsPushSoftLabel(23))
                {
                    page_ = (page_ + 1 + num) % num;
                }
                else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                {
                    return Pop();
                }
            }
            else
            if (type_ == TYPE_BLOCK_INFO)
            {
                // result_ is read before dialog_ is cleared. Any value other than -1 from the
                // child form closes this info form as well.
                if (dialog_ != null)
                {
                    int result = dialog_.result_;
                    dialog_ = null;
                    if (result != -1)
                    {
                        return Pop();
                    }
                }
                // scrollValue_ is used here as a cursor over 4 rows, not as a list offset. Up from
                // 0 wraps to 3.
                int num = 4;
                if (canvas_.CheckKeyPulse(Canvas.KEY_UP))
                {
                    scrollValue_ = (scrollValue_ - 1 + num) % num;
                }
                else
                    if (canvas_.CheckKeyPulse(Canvas.KEY_DOWN))
                {
                    scrollValue_ = (scrollValue_ + 1 + num) % num;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    Block block = mapchip_.block_;
                    // Because || short-circuits, GetBuilding() is called only when state_ is
                    // neither 0 nor 1.
                    if (block.state_ == 0 || block.state_ == 1 || block.GetBuilding().IsConstructing())
                    {
                        return Push(MakeDialog(LT("現在建築中です。")));
                    }
                    // In mode value1_ == 1 the selected field is checked, in order, for three
                    // conditions: a staff member in range, the current season, and whether its
                    // crop is in ary2_. Each failure shows its own message. Passing all three sets
                    // result_ to 1 and pops, which the parent form reads as success.
                    if (value1_ == 1)
                    {
                        bool flag = false;
                        for (int i = 0; i < apdat_.humans_.Size(); i++)
                        {
                            Human human = (Human)(apdat_.humans_.ElementAt(i));
                            // Only humans of type_ 0 count. Humans with bit 512 set in flag_ are
                            // skipped, and so are those with no home_.
                            if (human.type_ != 0)
                            {
                                continue;
                            }
                            if (BitUtil.Check(human.flag_, 512))
                            {
                                continue;
                            }
                            if (human.home_ == null)
                            {
                                continue;
                            }
                            // The walk range is measured from the human's home chip to this
                            // field's chip. Finding the first human in range is enough.
                            if (apdat_.InRangeChip(human.home_.xi_, human.home_.yi_, human.GetWalkRange(), mapchip_.xi_, mapchip_.yi_))
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            return Push(MakeDialog(LT("選択した畑の近くに\nｽﾀｯﾌがいません")));
                        }
                        if (!block.OnSeason(apdat_.GetSeason()))
                        {
                            return Push(MakeDialog(LT("季節が合わないため\n栽培できません")));
                        }
                        flag = false;
                        // ary2_ is searched by reference for the crop already planted in the
                        // block.
                        for (int i = 0; i < ary2_.Size(); i++)
                        {
                            CropData cropData = (CropData)(ary2_.ElementAt(i));
                            if (cropData == block.crop_)
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            return Push(MakeDialog(LT("選択した作物は\nｺﾝﾃｽﾄに出品できません")));
                        }
                        result_ = 1;
                        return Pop();
                    }
                    else
                    {
                        // In any other mode, confirm opens TYPE_IMPROVEMENT_CATEGORY for this
                        // field's chip and crop. This form keeps the child in dialog_, so its
                        // result_ is read on the next call.
                        dialog_ = new SubForm(TYPE_IMPROVEMENT_CATEGORY);
                        dialog_.mapchip_ = mapchip_;
                        dialog_.crop_ = block.crop_;
                        return Push(dialog_);
                    }
                }
                else
                {
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        return Pop();
                    }
                    // Soft label 12 opens crop info for this block's crop only. It gets a
                    // one-element list, so stepping left or right stays on the same crop.
                    if (apdat_.IsPushSoftLabel(12))
                    {
                        SubForm subForm2 = new SubForm(TYPE_CROP_INFO);
                        subForm2.crop_ = mapchip_.block_.crop_;
                        Vector vector = new Vector();
                        vector.AddElement(mapchip_.block_.crop_);
                        subForm2.ary1_ = vector;
                        return Push(subForm2);
                    }
                }
            }
            else
            if (type_ == TYPE_RESIDENT_LIST || type_ == TYPE_EQUIP_RESIDENT_LIST)
            {
                // Same dialog_ pattern as the crop lists. A child result_ other than -1 closes
                // this list, and -1 returns to browsing.
                if (dialog_ != null)
                {
                    if (dialog_.result_ != -1)
                    {
                        return Pop();
                    }
                    dialog_ = null;
                }
                ScrollControl(ary1_.Size(), 6);
                // Only 2 pages here. Left, right, confirm and cancel are handled in an else chain,
                // so only one of them acts per frame.
                int num = 2;
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    page_ = (page_ - 1 + num) % num;
                }
                else
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    page_ = (page_ + 1 + num) % num;
                }
                else
                {
                    if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                    {
                        // In the plain resident list, a resident whose state_ is 3 opens
                        // TYPE_RESIDENT_INFO. Event 93 runs the first time this happens. Any other
                        // state starts a catch on the game form, sets result_ to 1 and closes the
                        // list.
                        if (type_ == TYPE_RESIDENT_LIST)
                        {
                            Human human = (Human)(ary1_.ElementAt(select_));
                            if (human.state_ == 3)
                            {
                                dialog_ = new SubForm(TYPE_RESIDENT_INFO);
                                dialog_.human_ = (Human)(ary1_.ElementAt(select_));
                                if (apdat_.CheckAlreadyEvent(93) == false)
                                {
                                    apdat_.ExecEvent(93, null, null);
                                }
                                return Push(dialog_);
                            }
                            apdat_.frmGame_.StartCatch(human);
                            result_ = 1;
                            return Pop();
                        }
                        Human humannew = (Human)(ary1_.ElementAt(select_));
                        SubForm ins = new SubForm(TYPE_RESIDENT_INFO);
                        ins.human_ = humannew;
                        // select2_ sets the starting menu row of the info form. In
                        // TYPE_RESIDENT_INFO, rows 2 and 3 open the equipment list with value1_ 0
                        // and 1.
                        if (page_ <= 1)
                        {
                            ins.select2_ = 2;
                        }
                        else
                        {
                            ins.select2_ = 3;
                        }
                        return Push(ins);
                    }
                    else
                            if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        return Pop();
                    }
                }
            }
            else
            if (type_ == TYPE_RESIDENT_INFO)
            {
                if (dialog_ != null)
                {
                    // Only a returning TYPE_LUNCH_LIST is acted on. Its result_ is a lunch id,
                    // used to index lunchData_, and -1 means the lunch was cancelled. Any other
                    // child form is simply cleared.
                    if (dialog_.type_ == TYPE_LUNCH_LIST)
                    {
                        if (dialog_.result_ != -1)
                        {
                            human_.lunch_ = apdat_.lunchData_[dialog_.result_];
                        }
                    }
                    dialog_ = null;
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                // The 5-row menu (select2_ 0..4) can only be moved for humans of type_ 0.
                int num = 5;
                if (human_.type_ == 0)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                    {
                        select2_ = (select2_ - 1 + num) % num;
                    }
                    else
                                if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                    {
                        select2_ = (select2_ + 1 + num) % num;
                    }
                }
                // Left and right step through ary1_ and refresh human_ and chara_ to match. The
                // modulo with ary1_.Size() means ary1_ must not be empty. Example: with 4 entries,
                // select_ 0 minus 1 gives 3.
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                    human_ = (Human)ary1_.ElementAt(select_);
                    chara_ = human_.GetCharacter();
                }
                else
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                    human_ = (Human)ary1_.ElementAt(select_);
                    chara_ = human_.GetCharacter();
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    if (human_.type_ == 0)
                    {
                        // Row 0 opens the character item list. If there are no items, event 29
                        // runs instead and the form stays open.
                        if (select2_ == 0)
                        {
                            Vector vector = apdat_.GetCharacterItemList();
                            if (vector.Size() == 0)
                            {
                                apdat_.ExecEvent(29, null, null);
                                return true;
                            }
                            // The item ids arrive as a Vector. They are converted to int[] for the
                            // list1_ field of the item list.
                            int[] array = apdat_.IntegerVectorToIntAry(vector);
                            SubForm ins = new SubForm(TYPE_ITEM_LIST1);
                            ins.list1_ = array;
                            ins.human_ = human_;
                            ins.chara_ = chara_;
                            return Push(ins);
                        }
                        else
                            if (select2_ == 1)
                        {
                            // Row 1 opens the lunch list. If this human has no lunches, event 24
                            // runs the first time and event 23 every time after that.
                            Vector vector = human_.GetLunchList();
                            if (vector.Size() == 0)
                            {
                                if (apdat_.CheckAlreadyEvent(24) == false)
                                {
                                    apdat_.ExecEvent(24, null, null);
                                    return true;
                                }
                                apdat_.ExecEvent(23, null, null);
                                return true;
                            }
                            // The lunch list is kept in dialog_ so that its result_ can be read by
                            // the code at the top of this branch.
                            dialog_ = new SubForm(TYPE_LUNCH_LIST);
                            dialog_.lunch_ = human_.lunch_;
                            dialog_.ary1_ = vector;
                            dialog_.human_ = human_;
                            return Push(dialog_);
                        }
                        else
                                if (select2_ == 2 || select2_ == 3)
                        {
                            // Rows 2 and 3 open the equipment list, with value1_ set to 0 for row
                            // 2 and to 1 for row 3.
                            int type = select2_ == 2 ? 0 : 1;
                            dialog_ = new SubForm(TYPE_EQUIPMENT_LIST);
                            dialog_.human_ = human_;
                            dialog_.value1_ = type;
                            return Push(dialog_);
                        }
                        else
                        {
                            // Row 4 moves the human's home by switching the game form to chip mode
                            // on it. This is refused while an improvement runs in that same
                            // building.
                            if (apdat_.improvement_ != null)
                            {
                                if (human_.home_ == apdat_.improvement_.building_)
                                {
                                    return Push(MakeDialog(LT("品種改良中のため\n移動できません")));
                                }
                            }
                            apdat_.frmGame_.ChangeChipMode(human_.home_.GetMapChip(), human_.home_.GetModelId());
                            return Pop();
                        }
                    }
                    else
                    if (human_.type_ == 3)
                    {
                        // Humans of type_ 3 always use the first entry of the insect item list.
                        // Stock and useNum_ change only when the item script returns a form.
                        Vector vector = apdat_.GetInsectItemList();
                        if (vector.Size() == 0)
                        {
                            return Push(MakeDialog(LT("虫に使えるｱｲﾃﾑ\nが有りません")));
                        }
                        JInteger jInteger = (JInteger)(vector.ElementAt(0));
                        ItemData itemData = apdat_.itemData_[jInteger.IntValue()];
                        SubForm subForm2 = apdat_.ExecuteScript(itemData.itemScript_, true, null, null, 0);
                        if (subForm2 != null)
                        {
                            apdat_.stock_[itemData.id_] = AppData.ClampMin(apdat_.stock_[itemData.id_] - 1, 0);
                            itemData.useNum_++;
                        }
                        dialog_ = subForm2;
                        return Pop();
                    }
                    else
                    if (human_.type_ == 2 && human_.home_ != null)
                    {
                        // For type_ 2 with a home, the home block is checked in the same order as
                        // in TYPE_BLOCK_INFO: under construction first, then whether another
                        // improvement is already running. Only then is TYPE_IMPROVEMENT_CATEGORY
                        // opened.
                        Block block = human_.home_.GetBlock();
                        if (block == null)
                        {
                            return Pop();
                        }
                        if (block.state_ == 0 || block.state_ == 1 || block.GetBuilding().IsConstructing())
                        {
                            return Push(MakeDialog(LT("現在建築中です。")));
                        }
                        if (apdat_.improvement_ != null)
                        {
                            return Push(MakeDialog(LT("他の品種改良を\n実行中です")));
                        }
                        dialog_ = new SubForm(TYPE_IMPROVEMENT_CATEGORY);
                        dialog_.mapchip_ = block.mapchip_;
                        dialog_.crop_ = block.crop_;
                        return Push(dialog_);
                    }
                    else
                    if (human_.type_ == 5 && human_.home_ != null)
                    {
                        // Humans of type_ 5 with a home go straight to chip mode on that home. Any
                        // other type, or a type 2 or 5 with no home, just closes the form.
                        apdat_.frmGame_.ChangeChipMode(human_.home_.GetMapChip(), human_.home_.GetModelId());
                        return Pop();
                    }
                    return Pop();
                }
                else
                {
                    if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        return Pop();
                    }
                    // Soft label 26 starts a catch on the shown human and closes the form.
                    if (apdat_.IsPushSoftLabel(26))
                    {
                        apdat_.frmGame_.StartCatch(human_);
                        return Pop();
                    }
                }
            }
            else
            if (type_ == TYPE_PURCHASE_LICENSE_LIST)
            {
                // Each of the three pages shows its own list: page 0 uses ary1_, page 1 uses ary2_
                // and page 2 uses ary3_.
                Vector vector = ary1_;
                if (page_ == 1)
                {
                    vector = ary2_;
                }
                else
                        if (page_ == 2)
                {
                    vector = ary3_;
                }
                // ScrollControl moves select_ and scrollValue_ over the current page's list, with
                // 5 rows shown at a time.
                ScrollControl(vector.Size(), 5);
                // After a purchase, value1_ is set to 0. frame2_ then counts up, and at 12 value1_
                // returns to -1 and frame2_ to 0. Input is taken only while value1_ is -1, so a
                // purchase blocks input for about 12 frames.
                if (value1_ != -1)
                {
                    frame2_ = (frame2_ + 1) % 20;
                }
                if (frame2_ >= 12)
                {
                    value1_ = -1;
                    frame2_ = 0;
                }
                // While the guide explanation is pending, input is skipped. After 10 frames a talk
                // form is pushed, the flag is cleared and bit 524288 is set in save_.ints[6].
                if (guideBookExplain_)
                {
                    guideBookExplainFrame_++;
                    if (guideBookExplainFrame_ >= 10)
                    {
                        Push(MakeTalkForm(0, LT("色々な装備がありますね!!<br>スクロールバーを下に移動して確認しましょう。"), string.Empty));
                        guideBookExplain_ = false;
                        apdat_.save_.ints[6] |= 524288;
                    }
                    return true;
                }

                frame_ = (frame_ + 1) % 20;
                if (value1_ == -1)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                    {
                        // Changing the page resets the scroll and the selection, because the new
                        // list may be shorter.
                        page_ = (page_ - 1 + 3) % 3;
                        scrollValue_ = 0;
                        select_ = 0;
                    }
                    else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                    {
                        page_ = (page_ + 1 + 3) % 3;
                        scrollValue_ = 0;
                        select_ = 0;
                    }
                    else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                    {
                        LicenseData licenseData = (LicenseData)(vector.ElementAt(select_));
                        // The cost is checked against save_.ints[17], the same amount
                        // SubResearchPoint takes off below. If the player cannot afford it, event
                        // 28 runs and nothing is bought.
                        if (licenseData.GetCost() > apdat_.save_.ints[17])
                        {
                            apdat_.ExecEvent(28, null, null);
                            return true;
                        }
                        // Each license stock stops at 99.
                        if (apdat_.licenseStock_[licenseData.id_] >= 99)
                        {
                            return Push(MakeDialog(LT("最大所持数に達しています。")));
                        }
                        apdat_.SubResearchPoint(licenseData.GetCost());
                        apdat_.licenseStock_[licenseData.id_]++;
                        // value1_ 0 starts the input lock described above. All forms are redrawn
                        // before sound effect 29 plays.
                        value1_ = 0;
                        formMan_.DrawAllForms();
                        apdat_.PlaySe(29);
                    }
                    else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        return Pop();
                    }
                }
            }
            else
            if (type_ == TYPE_COMBINATION_DETAIL)
            {
                frame2_ = (frame2_ + 1) % int.MaxValue;
                // tmp keeps the index from before this frame's input. The facility lists are
                // rebuilt when the selection changes, or when frame_ is 0, as on the first update.
                int tmp = select_;
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                    // frame2_ restarts from 0 whenever the shown combination changes.
                    frame2_ = 0;
                }
                else
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                    frame2_ = 0;
                }
                if (tmp != select_ || frame_ == 0)
                {
                    // The three slot lists are cleared and filled again for the newly selected
                    // combination.
                    ary2_.RemoveAllElements();
                    ary3_.RemoveAllElements();
                    ary4_.RemoveAllElements();

                    CombinationData combinationData = (CombinationData)(ary1_.ElementAt(select_));
                    // One slot is created for each entry of facilities_, with up to three of them
                    // using ary2_, ary3_ and ary4_.
                    Vector[] array = new Vector[combinationData.facilities_.Length];
                    array[0] = ary2_;
                    if (array.Length > 1)
                    {
                        array[1] = ary3_;
                    }
                    if (array.Length > 2)
                    {
                        array[2] = ary4_;
                    }
                    for (int i = 0; i < combinationData.facilities_.Length; i++)
                    {
                        // Each facilities_ entry is a pair. If the first value is 0, the second is
                        // an index into chipModels_ and fills the slot with one model. Otherwise
                        // the second value is passed to GetCombinationModelList.
                        int num2 = combinationData.facilities_[i][0];
                        int num3 = combinationData.facilities_[i][1];
                        if (num2 == 0)
                        {
                            ChipModel chipModel = apdat_.chipModels_[num3];
                            array[i].AddElement(chipModel);
                        }
                        else
                        {
                            Vector combinationModelList = apdat_.GetCombinationModelList(num3);
                            for (int j = i % combinationModelList.Size(); j < combinationModelList.Size(); j++)
                            {
                                ChipModel chipModel2 = (ChipModel)(combinationModelList.ElementAt(j));
                                array[i].AddElement(chipModel2);
                                // The list stops after the first model added when bit 512 or bit
                                // 256 is set in the entry's second value. It also stops at the
                                // first model whose crop_ is not -1.
                                if (BitUtil.Check(combinationData.facilities_[i][1], 512) || BitUtil.Check(combinationData.facilities_[i][1], 256))
                                {
                                    break;
                                }
                                if (chipModel2.crop_ != -1)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    frame_ = 0;
                    CombinationData combinationData2 = (CombinationData)(ary1_.ElementAt(tmp));
                    combinationData2.new_ = false;
                }
                frame_ = (frame_ + 1) % int.MaxValue;
                // When the form closes, new_ is cleared on every non-null entry of combinations_,
                // not just on the ones that were viewed.
                if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    for (int i = 0; i < apdat_.combinations_.Length; i++)
                    {
                        if (apdat_.combinations_[i] != null)
                        {
                            apdat_.combinations_[i].new_ = false;
                        }
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_RANKING)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // Page 0 reveals rankings one by one. list1_ holds the frame on which each entry
                // is revealed, in rising order.
                if (page_ == 0)
                {
                    // BGM 5 is played on every frame until the first reveal sets value1_ to 1.
                    if (value1_ == 0)
                    {
                        apdat_.PlayBgm(5);
                    }
                    for (int i = 0; i < list1_.Length; i++)
                    {
                        // On each reveal frame the BGM stops and jingle 6 plays.
                        if (frame_ == list1_[i])
                        {
                            int se = 6;
                            apdat_.StopBGM();
                            value1_ = 1;
                            apdat_.PlayJingle(se);
                        }
                    }
                    // value3_ starts counting 10 frames after the first reveal.
                    if (frame_ - list1_[0] >= 10)
                    {
                        value3_ = (value3_ + 1) % int.MaxValue;
                    }
                    // The page can only advance once 30 frames have passed after the last reveal.
                    // Confirm then moves to page 1, and event 121 runs the first time.
                    if (frame_ >= list1_[list1_.Length - 1] + 30)
                    {
                        value1_ = 1;
                        apdat_.PlayBgm(apdat_.GetMainBGM());
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            page_++;
                            if (apdat_.CheckAlreadyEvent(121) == false)
                            {
                                apdat_.ExecEvent(121, null, null);
                            }
                        }
                    }
                    else
                        if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                    {
                        // Confirm before the end skips the animation. Example: with frame_ 85, num
                        // = (85 - 20) / 30 = 2, so entries 3 and up get the new frame_. Before
                        // frame 20, num is -1 and every entry is rewritten.
                        int num = (frame_ - 20) / 30;
                        if (frame_ < 20)
                        {
                            num = -1;
                        }
                        // frame_ is moved first, so the loop writes the final frame value into
                        // list1_ and list2_.
                        frame_ = list1_[list1_.Length - 1] + 30;
                        for (int i = num + 1; i < list1_.Length; i++)
                        {
                            list1_[i] = frame_;
                            list2_[i] = frame_;
                        }
                        value1_ = 1;
                    }
                }
                else
                    if (page_ == 1)
                {
                    int num = 5;
                    if (canvas_.CheckKeyPulse(Canvas.KEY_UP))
                    {
                        select_ = (select_ - 1 + num) % num;
                    }
                    else
                            if (canvas_.CheckKeyPulse(Canvas.KEY_DOWN))
                    {
                        select_ = (select_ + 1 + num) % num;
                    }
                    else
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        // Rows 0 to 3 run events 85 to 88. The last row moves to page 2.
                        if (select_ < num - 1)
                        {
                            if (select_ == 0)
                            {
                                apdat_.ExecEvent(85, null, null);
                            }
                            if (select_ == 1)
                            {
                                apdat_.ExecEvent(86, null, null);
                            }
                            if (select_ == 2)
                            {
                                apdat_.ExecEvent(87, null, null);
                            }
                            if (select_ == 3)
                            {
                                apdat_.ExecEvent(88, null, null);
                            }
                        }
                        else
                        {
                            page_ = 2;
                        }
                    }
                }
                else
                {
                    frame2_ = (frame2_ + 1) % int.MaxValue;
                    // On page 2, confirm is taken only after frame2_ reaches 30. A press before
                    // then just jumps frame2_ to 30.
                    if (frame2_ >= 30)
                    {
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            bool flag = true;
                            bool flag2 = false;
                            for (int i = 0; i < ary1_.Size(); i++)
                            {
                                RankingData rankingData = (RankingData)(ary1_.ElementAt(i));
                                // A lower ranking number is stored as the new best. Each ranking
                                // then gets its bonus and one of the item from GetSankasyou for
                                // that ranking.
                                if (rankingData.GetRanking() < rankingData.best_)
                                {
                                    rankingData.SetBest(rankingData.GetRanking());
                                }
                                rankingData.Bonus(rankingData.GetRanking());
                                int num2 = rankingData.GetSankasyou(rankingData.GetRanking());
                                apdat_.itemData_[num2].ChangeState(1);
                                apdat_.itemData_[num2].AddHaveNum(1);
                                // flag stays true only if every ranking is 1. flag2 becomes true
                                // if any ranking is 1. With an empty ary1_, flag stays true.
                                if (rankingData.GetRanking() != 1)
                                {
                                    flag = false;
                                }
                                else
                                {
                                    flag2 = true;
                                }
                            }
                            // Some but not all rankings at 1 runs event 149. No ranking at 1 runs
                            // event 59. All rankings at 1 runs event 148 the first time and event
                            // 122 after that.
                            if (flag == false)
                            {
                                if (flag2)
                                {
                                    apdat_.ExecEvent(149, null, null);
                                }
                                else
                                {
                                    apdat_.ExecEvent(59, null, null);
                                }
                            }
                            else
                            {
                                if (apdat_.CheckAlreadyEvent(148) == false)
                                {
                                    apdat_.ExecEvent(148, null, null);
                                }
                                else
                                {
                                    apdat_.ExecEvent(122, null, null);
                                }
                            }
                            return Pop();
                        }
                    }
                    else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        frame2_ = 30;
                    }
                }
            }
            else if (type_ == TYPE_CONTEST_LIST)
            {
                if (dialog_ != null)
                {
                    // dialog_ result_ is an index into cropData_. On a choice, this list is popped
                    // and a ContestForm is pushed with the selected contest and crop.
                    if (dialog_.result_ != -1)
                    {
                        Pop();
                        ContestForm contestForm = new ContestForm();
                        contestForm.contest_ = (ContestData)(ary1_.ElementAt(select_));
                        contestForm.crop_ = apdat_.cropData_[dialog_.result_];
                        return Push(contestForm);
                    }
                    dialog_ = null;
                }
                // ScrollControl moves select_ and scrollValue_ over the contest list, with 6 rows
                // shown at a time.
                ScrollControl(ary1_.Size(), 6);
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    ContestData contestData = (ContestData)(ary1_.ElementAt(select_));
                    // Entering needs at least one crop that can be entered. It also needs a block
                    // whose chip hidden_ is -1 and that is growing one of those crops.
                    Vector vector = apdat_.GetContestTargetCrop(contestData);
                    if (vector.Size() == 0)
                    {
                        return Push(MakeDialog(LT("出品できる作物がありません")));
                    }
                    bool flag = false;
                    for (int i = 0; i < apdat_.map_.blocks_.Size(); i++)
                    {
                        Block block = (Block)(apdat_.map_.blocks_.ElementAt(i));
                        if (block.mapchip_.hidden_ != -1)
                        {
                            continue;
                        }
                        for (int j = 0; j < vector.Size(); j++)
                        {
                            CropData cropData = (CropData)(vector.ElementAt(j));
                            // Crops are compared by reference. flag is checked again after the
                            // inner loop so that the outer loop also stops.
                            if (block.crop_ == cropData)
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            break;
                        }
                    }
                    if (!flag)
                    {
                        return Push(MakeDialog(LT("出品できる畑がありません")));
                    }
                    // Whether the player enters or cancels, new_ is cleared on every listed
                    // contest.
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        ContestData contestData2 = (ContestData)(ary1_.ElementAt(i));
                        contestData2.new_ = false;
                    }
                    apdat_.frmGame_.ContestMode(contestData.id_);
                    return Pop();
                }
                else
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                {
                    for (int i = 0; i < ary1_.Size(); i++)
                    {
                        ContestData contestData2 = (ContestData)(ary1_.ElementAt(i));
                        contestData2.new_ = false;
                    }
                    return Pop();
                }
            }
            else if (type_ == TYPE_EMPLOY)
            {
                // Left and right cycle through the characters in ary1_. The modulo means the list
                // must not be empty.
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                }
                else
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                }
                else
                {
                    if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                    {
                        Character character = (Character)(ary1_.ElementAt(select_));
                        // Money in save_.lngs[0] must cover enterCost_. If it does, SubMoney takes
                        // the cost off with category 2.
                        if (apdat_.save_.lngs[0] < character.enterCost_)
                        {
                            return Push(MakeDialog(LT("お金が足りません")));
                        }
                        apdat_.SubMoney(character.enterCost_, 2);
                        Human human;
                        // A character of type_ 5 becomes a Human of type 5. Every other character
                        // becomes a Human of type 0. The new human is added to humans_ and set to
                        // state 3.
                        if (character.type_ == 5)
                        {
                            human = new Human(5, character.id_);
                            apdat_.humans_.AddElement(human);
                        }
                        else
                        {
                            human = new Human(0, character.id_);
                            apdat_.humans_.AddElement(human);
                        }
                        human.ChangeState(3);
                        if (character.type_ == 5)
                        {
                            apdat_.ExecEvent(19, null, new int[]
                            {
                                human.id_
                            });
                        }
                        else
                        {
                            // For non-type-5 hires, one of seven welcome events is picked at
                            // random. Each value 0 to 6 maps to one event, and the new human's id
                            // is passed as the argument.
                            int num = AppData.Random(7);
                            if (num == 0)
                            {
                                apdat_.ExecEvent(9, null, new int[]
                                {
                                    human.id_
                                });
                            }
                            if (num == 1)
                            {
                                apdat_.ExecEvent(41, null, new int[]
                                {
                                    human.id_
                                });
                            }
                            if (num == 2)
                            {
                                apdat_.ExecEvent(42, null, new int[]
                                {
                                    human.id_
                                });
                            }
                            if (num == 3)
                            {
                                apdat_.ExecEvent(43, null, new int[]
                                {
                                    human.id_
                                });
                            }
                            if (num == 4)
                            {
                                apdat_.ExecEvent(109, null, new int[]
                                {
                                    human.id_
                                });
                            }
                            if (num == 5)
                            {
                                apdat_.ExecEvent(110, null, new int[]
                                {
                                    human.id_
                                });
                            }
                            if (num == 6)
                            {
                                apdat_.ExecEvent(111, null, new int[]
                                {
                                    human.id_
                                });
                            }
                        }
                        // The new human lives in the building on mapchip_, and that building gets
                        // it as resident.
                        Building building = mapchip_.GetBuilding();
                        human.home_ = building;
                        building.SetResident(human);
                        if (character.type_ == 5)
                        {
                            character.employMonthCount_ = 0;
                        }
                        // result_ tells the parent form the outcome: 1 for a hire, -1 for cancel.
                        result_ = 1;
                        return Pop();
                    }
                    else
                            if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        result_ = -1;
                        return Pop();
                    }
                }
            }
            else
            if (type_ == TYPE_TOUR_RESULT)
            {
                TourData tour = apdat_.tourOperation_.tour_;
                // dialog_ is non-null only after the detail form opened below returns. Rewards are
                // applied at that point, and this form then closes.
                if (dialog_ != null)
                {
                    dialog_ = null;
                    // For tours with bit 1024, the first tour human gets event 92 if the first
                    // score is under 80, or event 91 otherwise. A pass also runs the execsScript_
                    // of the first invest entry of type_ 1 tied to this tour.
                    if (tour.Check(1024))
                    {
                        Human human = (Human)(apdat_.tourOperation_.humans_.ElementAt(0));
                        if (list1_[0] < 80)
                        {
                            apdat_.ExecEvent(92, null, new int[]
                            {
                                human.id_
                            });
                        }
                        else
                        {
                            apdat_.ExecEvent(91, null, new int[]
                            {
                                human.id_
                            });
                            for (int i = 0; i < apdat_.investData_.Length; i++)
                            {
                                if (!(apdat_.investData_[i] == null))
                                {
                                    if (apdat_.investData_[i].type_ == 1)
                                    {
                                        if (apdat_.investData_[i].tour_ == tour.id_)
                                        {
                                            apdat_.ExecuteScript(apdat_.investData_[i].execsScript_, true, null, null, 0);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    int num = 0;
                    int num2 = 0;
                    bool flag = false;
                    // For each qlist1_ row whose score in list1_ is 80 or more, entry [3] picks
                    // the reward kind: 0 adds [4] to money, 1 adds it to research points, and 2
                    // gives one of item [4]. Any score under 80 sets flag.
                    for (int i = 0; i < qlist1_.Length; i++)
                    {
                        if (list1_[i] < 80)
                        {
                            flag = true;
                        }
                        else
                                if (qlist1_[i][3] == 0)
                        {
                            num += qlist1_[i][4];
                        }
                        else if (qlist1_[i][3] == 1)
                        {
                            num2 += qlist1_[i][4];
                        }
                        else if (qlist1_[i][3] == 2)
                        {
                            ItemData itemData = apdat_.itemData_[qlist1_[i][4]];
                            // An item in state 0 is moved to state 1 before its count goes up.
                            if (itemData.state_ == 0)
                            {
                                itemData.ChangeState(1);
                            }
                            itemData.AddHaveNum(1);
                        }
                    }
                    if (num > 0)
                    {
                        apdat_.AddMoney(num, 4);
                    }
                    if (num2 > 0)
                    {
                        apdat_.AddResearchPoint(num2);
                    }
                    tour.execNum_ = AppData.ClampMax(tour.execNum_ + 1, int.MaxValue);
                    // All tour humans are removed from the game and the tour's list is emptied.
                    for (int i = 0; i < apdat_.tourOperation_.humans_.Size(); i++)
                    {
                        Human human = (Human)(apdat_.tourOperation_.humans_.ElementAt(i));
                        apdat_.RemoveHuman(human);
                    }
                    apdat_.tourOperation_.humans_.RemoveAllElements();
                    apdat_.tourOperation_.finishInvite_ = true;
                    if (apdat_.CheckAlreadyEvent(84) == false)
                    {
                        apdat_.ExecEvent(84, null, null);
                    }
                    // finishInvite_ is set to true and then reset to false if any score was under
                    // 80.
                    if (flag)
                    {
                        apdat_.tourOperation_.finishInvite_ = false;
                    }
                    return Pop();
                }
                else
                {
                    frame_ = (frame_ + 1) % int.MaxValue;
                    // Until frame_ reaches value1_, rows are revealed one by one. Confirm jumps to
                    // the end.
                    if (frame_ < value1_)
                    {
                        if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                        {
                            frame_ = value1_;
                        }
                        int num3 = 0;
                        // Finds the last row whose reveal frame in list2_ has been reached. If
                        // none has, row 0 is used.
                        for (int i = list2_.Length - 1; i >= 0; i--)
                        {
                            if (frame_ >= list2_[i])
                            {
                                num3 = i;
                                break;
                            }
                        }
                        // When a list of 5 or more rows reaches row 4, the reveal ends at once.
                        if (list2_.Length >= 5 && num3 >= 4)
                        {
                            frame_ = value1_;
                        }
                        select_ = num3;
                        // Keeps the newest row in a 4-row window: select_ 5 gives scrollValue_ 2.
                        if (select_ >= 4)
                        {
                            scrollValue_ = select_ - 4 + 1;
                        }
                    }
                    else
                    {
                        // ScrollControl moves select_ and scrollValue_ over the rows, with 4 shown
                        // at a time.
                        ScrollControl(ary1_.Size(), 4);
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                        {
                            dialog_ = new SubForm(TYPE_TOUR_RESULT_DETAIL);
                            dialog_.ary2_ = ary2_;
                            dialog_.ary1_ = ary1_;
                            dialog_.list1_ = list1_;
                            // value1_ 1 makes the detail form run event 25. It is set only for a
                            // tour with bit 1024 whose first score is under 80.
                            if (tour.Check(1024))
                            {
                                if (list1_[0] < 80)
                                {
                                    dialog_.value1_ = 1;
                                }
                            }
                            return Push(dialog_);
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            else
            if (type_ == TYPE_TOUR_RESULT_DETAIL)
            {
                frame_ = (frame_ + 1) % int.MaxValue;
                // Event 25 runs once, at frame 20. Before that, confirm adds an extra step, so
                // frame_ moves 2 per update. After frame 20, left and right browse the rows and
                // confirm closes.
                if (frame_ == 20)
                {
                    if (value1_ == 1)
                    {
                        apdat_.ExecEvent(25, null, null);
                    }
                }
                else
                        if (frame_ > 20)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                    {
                        select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
                    }
                    else
                            if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                    {
                        select_ = (select_ + 1 + ary1_.Size()) % ary1_.Size();
                    }
                    else
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                    {
                        return Pop();
                    }
                }
                else
                        if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
                {
                    frame_ = (frame_ + 1) % int.MaxValue;
                }
            }
            else if (type_ == TYPE_LUNCH_LIST)
            {
                // Two pages. ScrollControl moves select_ and scrollValue_ over the lunches, with 6
                // rows shown at a time.
                ScrollControl(ary1_.Size(), 6);
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    page_ = (page_ - 1 + 2) % 2;
                }
                else
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    page_ = (page_ + 1 + 2) % 2;
                }
                else
                {
                    if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                    {
                        LunchData lunchData = (LunchData)(ary1_.ElementAt(select_));
                        // The chosen lunch's id goes back in result_, which TYPE_RESIDENT_INFO
                        // uses to index lunchData_. Event 144 runs the first time a lunch is
                        // chosen.
                        result_ = lunchData.id_;
                        if (apdat_.CheckAlreadyEvent(144) == false)
                        {
                            apdat_.ExecEvent(144, null, null);
                        }
                        return Pop();
                    }
                    else
                            if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
                    {
                        // -1 tells the parent form that nothing was chosen.
                        result_ = -1;
                        return Pop();
                    }
                }
            }
            else
            {
                // Any type_ not handled above goes to Update9, and its result is returned as this
                // method's result.
                return Update9();
            }
            return true;
        }
    }
}
