/*
 * Sets up a SubForm according to its type_ by running two if/else chains one after the other. It
 * first calls the base Init, caches the AppData, Canvas and FormManager singletons, resets jingle_
 * and frame_, and picks soft-key labels from the configData_ row for the type. The first chain
 * builds menu entries through AddMenu, often gated by bits of save_.ints[6], or prepares the
 * manual page, save dialog, clear-point rows and event resources. The second chain fills lists
 * such as buildList_, ary1_, qlist1_ and list2_ for the list, report, build and item types. Fields
 * like page_, value1_, list1_, human_, crop_ and chipModel_ are read before they are written here,
 * so callers set them before Init runs.
 */
using data;
using game;
using java;
using java.lang;
using java.util;
using bririlin;
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        public override bool Init()
        {
            // The base result is ignored; the value returned comes from this method or from Init2.
            base.Init();
            if (Config.PRINT)
            {
                // Logging happens only when Config.PRINT is on.
                Log.Info("SubForm.init " + type_);
            }
            apdat_ = AppData.GetInstance();
            canvas_ = Canvas.GetInstance();
            formMan_ = FormManager.GetInstance();
            canvas_.DecideKeyState();
            // -1 is the default jingle; only the new-building branch below replaces it, with 9.
            jingle_ = -1;
            frame_ = 0;
            Vector lv;
            // Each configData_ row holds two indexes into AppData.softLabels_: element 0 for the
            // left soft label, element 1 for the right one.
            int num = SubForm.configData_[type_][0];
            int rightLabel = SubForm.configData_[type_][1];
            base.SetSoftLabel(AppData.softLabels_[num], AppData.softLabels_[rightLabel]);
            if (type_ == TYPE_MAIN_MENU)
            {
                // menus_ is cleared before adding entries only for the main menu; the other menu
                // types add to whatever menus_ already holds.
                menus_ = null;
                AddMenu(10, 1);
                AddMenu(24, 1);
                AddMenu(11, 1);
                // Entry 22 appears only when bit 8 of save_.ints[6] is set.
                if (BitUtil.Check(apdat_.save_.ints[6], 8))
                {
                    AddMenu(22, 1);
                }
                AddMenu(12, 1);
                AddMenu(0, 1);
            }
            else if (type_ == TYPE_ITEM_MENU)
            {
                AddMenu(15, 1);
                // Entries 20 and 26 are gated on the same bit 16, so they are shown or hidden
                // together.
                if (BitUtil.Check(apdat_.save_.ints[6], 16))
                {
                    AddMenu(20, 1);
                }
                AddMenu(16, 1);
                if (BitUtil.Check(apdat_.save_.ints[6], 16))
                {
                    AddMenu(26, 1);
                }
            }
            else if (type_ == TYPE_SYSTEM_MENU)
            {
                AddMenu(1, 1);
                AddMenu(2, 1);
                AddMenu(3, 1);
                AddMenu(4, 1);
                AddMenu(9, 1);
                AddMenu(5, 1);
            }
            else
            {
                if (type_ == TYPE_ACTION_MENU)
                {
                    // Entry 25 is always added; 19 needs bit 2048 and 18 needs bit 4, so this menu
                    // has one to three entries.
                    if (BitUtil.Check(this.apdat_.save_.ints[6], 2048))
                    {
                        AddMenu(19, 1);
                    }
                    this.AddMenu(25, 1);
                    if (BitUtil.Check(this.apdat_.save_.ints[6], 4))
                    {
                        this.AddMenu(18, 1);
                    }
                }
                else if (type_ == TYPE_INFO_MENU)
                {
                    AddMenu(13, 1);
                    AddMenu(23, 1);
                    AddMenu(14, 1);
                    // Entry 21 needs bit 4096 of save_.ints[6]; the other four info entries are
                    // always present.
                    if (BitUtil.Check(apdat_.save_.ints[6], 4096))
                    {
                        AddMenu(21, 1);
                    }
                    AddMenu(17, 1);
                }
                else
                {
                    if (type_ == TYPE_MANUAL)
                    {
                        textLay_ = new bririlin.unity.ui.TextLayout();
                        // Layout depends on language: non-Japanese text gets a 186 by 124 box,
                        // line spacing 8 and font size 10, while Japanese gets 146 by 124 with
                        // spacing 6 and the layout's default font size.
                        if (!MyFormBase.Jp())
                        {
                            textLay_.SetSize(186f, 124f);
                            textLay_.SetLineSpace(8);
                            textLay_.SetFontSize(10);
                        }
                        else
                        {
                            textLay_.SetSize(146f, 124f);
                            textLay_.SetLineSpace(6);
                        }
                        textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                        // page_ picks the text from manualTexts_, so it must be a valid index
                        // before Init.
                        textLay_.SetText(apdat_.manualTexts_[page_]);
                        textLay_.Flush();
                        // ary1_ collects a Human of kind 0 for each character passing Check(2),
                        // then a Human of kind 2 for each character with animalType_ 1; a
                        // character meeting both tests is added twice.
                        ary1_ = new java.util.Vector();
                        int i;
                        for (i = 0; i < apdat_.characters_.Length; i++)
                        {
                            if (apdat_.characters_[i] != null)
                            {
                                if (apdat_.characters_[i].Check(2))
                                {
                                    Human human = new game.Human(0, i);
                                    ary1_.AddElement(human);
                                }
                            }
                        }
                        i = 0;
                        while (i < apdat_.characters_.Length)
                        {
                            if (apdat_.characters_[i] != null)
                            {
                                if (apdat_.characters_[i].animalType_ == 1)
                                {
                                    Human animal = new game.Human(2, i);
                                    ary1_.AddElement(animal);
                                }
                            }
                            i++;
                        }
                        // The first three entries get fixed screen positions, so the loops above
                        // must have produced at least three.
                        Human firstHuman = (game.Human)ary1_.ElementAt(0);
                        Human secondHuman = (game.Human)ary1_.ElementAt(1);
                        Human thirdHuman = (game.Human)ary1_.ElementAt(2);
                        firstHuman.x_ = 180f;
                        firstHuman.y_ = 142f;
                        secondHuman.x_ = 260f;
                        secondHuman.y_ = 143f;
                        thirdHuman.x_ = 220f;
                        thirdHuman.y_ = 143f;
                        // Sixteen resource slots are reserved, and eventIds_ holds the single
                        // event id 14 that SetEvent(0) starts with.
                        resEvents_ = new bririlin.unity.ui.ResourceManager[16];
                        eventIds_ = new int[] { 14 };
                        SetEvent(0);
                    }
                    else if (type_ == TYPE_SAVE)
                    {
                        // The save dialog shows only a title; the second text is empty.
                        InitDialog(MyFormBase.LT("ゲームセーブ中"), string.Empty);
                    }
                    else if (type_ == TYPE_CLEARPOINT)
                    {
                        // Each row is a long[] of {kind, raw value, points}; kind 2 rows come from
                        // event logs whose event_ has a nonzero eventYM_ entry.
                        ary1_ = new java.util.Vector();
                        int logIndex;
                        for (logIndex = 0; logIndex < apdat_.eventLog_.Length; logIndex++)
                        {
                            if (apdat_.eventLog_[logIndex] != null)
                            {
                                EventLog eventLog = apdat_.eventLog_[logIndex];
                                if (apdat_.eventYM_[eventLog.event_] != 0)
                                {
                                    long clearPoint_ = eventLog.clearPoint_;
                                    ary1_.AddElement(new long[] { 2L, eventLog.id_, clearPoint_ });
                                }
                            }
                        }
                        // Kinds 0, 1 and 3 always follow the event rows and use integer division;
                        // for example lngs[1] = 25000 gives 25000 / 10000 = 2 points.
                        ary1_.AddElement(new long[] { 0L, apdat_.save_.lngs[1], apdat_.save_.lngs[1] / 10000L });
                        ary1_.AddElement(new long[] { 1L, apdat_.save_.lngs[4], apdat_.save_.lngs[4] / 100L });
                        ary1_.AddElement(new long[] { 3L, apdat_.save_.lngs[0], apdat_.save_.lngs[0] / 1000L });
                    }
                    else if (type_ == TYPE_EVENT)
                    {
                        // No eventIds_ are assigned here, so SetEvent works from whatever
                        // eventIds_ already holds.
                        resEvents_ = new bririlin.unity.ui.ResourceManager[16];
                        SetEvent(0);
                    }
                    else if (type_ == TYPE_SAVE_MENU)
                    {
                        AddMenu(6, 1);
                        AddMenu(7, 1);
                        AddMenu(8, 1);
                    }
                }
            }
            Vector[] array;
            Vector[] orderedLists;
            // Only the seven types in this chain return true directly; any other type, including
            // every type handled in the chain above, returns Init2's result.
            if (type_ == TYPE_BUILD)
            {
                // Build lists are split into three categories, one Vector per category for the raw
                // list and one for the reordered list.
                array = new java.util.Vector[3];
                orderedLists = new java.util.Vector[3];
                int j;
                for (j = 0; j < array.Length; j++)
                {
                    array[j] = new java.util.Vector();
                    orderedLists[j] = new java.util.Vector();
                }
                for (j = 0; j < apdat_.chipModels_.Length; j++)
                {
                    if (apdat_.chipModels_[j] != null)
                    {
                        // A model is listed only when its state_ is 1 and Check(131072) passes; a
                        // negative category_ is clamped to 0.
                        if (apdat_.chipModels_[j].state_ == 1)
                        {
                            if (apdat_.chipModels_[j].Check(131072))
                            {
                                ChipModel chipModel = apdat_.chipModels_[j];
                                // Models flagged with 64 that the player holds none of lose their
                                // new_ mark before ordering.
                                if (chipModel.Check(64) && apdat_.haveChipModels_[chipModel.id_] == 0)
                                {
                                    chipModel.new_ = false;
                                }
                                int category = AppData.ClampMin(chipModel.category_, 0);
                                array[category].AddElement(new JInteger(j));
                            }
                        }
                    }
                }
                // Bubble sort by sort_ ascending; swaps happen only on a strict greater-than, so
                // models with equal sort_ keep their index order.
                for (j = 0; j < array.Length; j++)
                {
                    lv = array[j];
                    for (int k = 0; k < lv.Size() - 1; k++)
                    {
                        for (int l = lv.Size() - 1; l > k; l--)
                        {
                            if (apdat_.chipModels_[((JInteger)lv.ElementAt(l - 1)).IntValue()].sort_ > apdat_.chipModels_[((JInteger)lv.ElementAt(l)).IntValue()].sort_)
                            {
                                object obj = lv.ElementAt(l);
                                lv.SetElementAt(lv.ElementAt(l - 1), l);
                                lv.SetElementAt(obj, l - 1);
                            }
                        }
                    }
                }
                int n;
                // New models go first in each category, in sort order.
                for (n = 0; n < array.Length; n++)
                {
                    lv = array[n];
                    for (int m = 0; m < lv.Size(); m++)
                    {
                        if (apdat_.chipModels_[((JInteger)lv.ElementAt(m)).IntValue()].new_)
                        {
                            orderedLists[n].AddElement(lv.ElementAt(m));
                        }
                    }
                }
                for (n = 0; n < array.Length; n++)
                {
                    lv = array[n];
                    for (int m = 0; m < lv.Size(); m++)
                    {
                        // The first sorted model of category 0 is inserted at the front whatever
                        // its new_ flag; every other model is appended only when it is not new.
                        if (n == 0 && m == 0)
                        {
                            orderedLists[n].InsertElementAt(lv.ElementAt(m), 0);
                        }
                        else if (!apdat_.chipModels_[((JInteger)lv.ElementAt(m)).IntValue()].new_)
                        {
                            orderedLists[n].AddElement(lv.ElementAt(m));
                        }
                    }
                }
                array = orderedLists;
                // Each row is {owned count, model id}; category 0 reserves two leading rows, so
                // its first model lands at row 2.
                buildList_ = new int[3][][];
                for (n = 0; n < array.Length; n++)
                {
                    int reservedSlots = 0;
                    if (n == 0)
                    {
                        reservedSlots = 2;
                    }
                    buildList_[n] = new int[array[n].Size() + reservedSlots][];
                    for (int m = 0; m < array[n].Size(); m++)
                    {
                        int modelId = ((JInteger)array[n].ElementAt(m)).IntValue();
                        buildList_[n][m + reservedSlots] = new int[]
                        {
                            apdat_.haveChipModels_[modelId],
                            modelId
                        };
                    }
                }
                // Category 0 begins with the fixed rows {0, 6}, {-1} and {-2}; row 2 is the slot
                // filled by the first model above, so that model is replaced by {-2}.
                buildList_[0][0] = new int[] { 0, 6 };
                buildList_[0][1] = new int[] { -1 };
                buildList_[0][2] = new int[] { -2 };
                buildCategory_ = 0;
            }
            else if (type_ == TYPE_REPORT)
            {
                // Counts only models present on the map with a nonzero upkeep_; for type 19 the
                // count is the size of the research building list instead of the map table value.
                int[] modelCounts = new int[apdat_.chipModels_.Length];
                for (int m = 0; m < apdat_.chipModels_.Length; m++)
                {
                    if (apdat_.chipModels_[m] != null)
                    {
                        if (apdat_.map_.modelTable_[m] != 0)
                        {
                            if (apdat_.chipModels_[m].upkeep_ != 0)
                            {
                                if (apdat_.chipModels_[m].type_ == 19)
                                {
                                    modelCounts[m] += apdat_.GetResearchBuildingList().Size();
                                }
                                else
                                {
                                    modelCounts[m] += apdat_.map_.modelTable_[m];
                                }
                            }
                        }
                    }
                }
                ary1_ = new java.util.Vector();
                int j;
                for (j = 0; j < modelCounts.Length; j++)
                {
                    if (modelCounts[j] != 0)
                    {
                        // value1_ and value2_ are added to rather than reset, so they total the
                        // counts and upkeep on top of any earlier values.
                        value1_ += modelCounts[j];
                        value2_ += apdat_.chipModels_[j].upkeep_ * modelCounts[j];
                        // Row layout is {model id, count, upkeep times count}; for example upkeep
                        // 3 with count 4 gives {id, 4, 12}.
                        ary1_.AddElement(new int[]
                        {
                            j,
                            modelCounts[j],
                            apdat_.chipModels_[j].upkeep_ * modelCounts[j]
                        });
                    }
                }
                // The rows are bubble-sorted by the model's sort_ in the same way as the build
                // lists.
                for (j = 0; j < ary1_.Size() - 1; j++)
                {
                    for (int k = ary1_.Size() - 1; k > j; k--)
                    {
                        int[] previousEntry = (int[])ary1_.ElementAt(k - 1);
                        int[] currentEntry = (int[])ary1_.ElementAt(k);
                        if (apdat_.chipModels_[previousEntry[0]].sort_ > apdat_.chipModels_[currentEntry[0]].sort_)
                        {
                            ary1_.SetElementAt(currentEntry, k - 1);
                            ary1_.SetElementAt(previousEntry, k);
                        }
                    }
                }
            }
            else if (type_ == TYPE_FACILITY_GROUP_LIST)
            {
                // A nonzero value1_ selects GetBuildingList; zero selects GetAllBuildingList.
                if (value1_ != 0)
                {
                    ary1_ = apdat_.GetBuildingList();
                }
                else
                {
                    ary1_ = apdat_.GetAllBuildingList();
                }
            }
            else if (type_ == TYPE_FACILITY_LIST)
            {
                ary1_ = new java.util.Vector();
                int j;
                // Keeps buildings whose model is the same object as chipModel_ and whose map chip
                // has hidden_ -1; buildings without a model or map chip are skipped.
                for (j = 0; j < apdat_.map_.buildings_.Size(); j++)
                {
                    Building building = (game.Building)apdat_.map_.buildings_.ElementAt(j);
                    ChipModel model = building.GetModel();
                    if (model != null)
                    {
                        MapChip mapChip = building.GetMapChip();
                        if (mapChip != null)
                        {
                            if (mapChip.hidden_ == -1)
                            {
                                if (ReferenceEquals(model, chipModel_))
                                {
                                    ary1_.AddElement(building);
                                }
                            }
                        }
                    }
                }
            }
            else if (type_ == TYPE_ITEM_LIST1)
            {
                if (human_ != null)
                {
                    // textAry_ holds the column headings, list3_ one value of 25 per column, and
                    // qlist1_ one row per list1_ entry with a cell per column, filled by
                    // UpdateItemListResidentKouka.
                    textAry_ = new string[3];
                    textAry_[0] = MyFormBase.LT("体力");
                    textAry_[1] = MyFormBase.LT("労働");
                    textAry_[2] = MyFormBase.LT("知識");
                    list3_ = new int[textAry_.Length];
                    for (int j = 0; j < list3_.Length; j++)
                    {
                        list3_[j] = 25;
                    }
                    qlist1_ = java.util.JTool.MakeArray<int[][]>(new int[] { list1_.Length, 3 });
                    UpdateItemListResidentKouka();
                }
                else if (crop_ != null)
                {
                    // Crops use six columns; the first column's list3_ value is 25 for
                    // non-Japanese and 37 for Japanese, the rest 25 or 21.
                    textAry_ = new string[6];
                    textAry_[0] = MyFormBase.LT("実る数");
                    textAry_[1] = MyFormBase.LT("価格");
                    textAry_[2] = MyFormBase.LT("うまみ");
                    textAry_[3] = MyFormBase.LT("食感");
                    textAry_[4] = MyFormBase.LT("香り");
                    textAry_[5] = MyFormBase.LT("みため");
                    list3_ = new int[textAry_.Length];
                    if (!MyFormBase.Jp())
                    {
                        list3_[0] = 25;
                    }
                    else
                    {
                        list3_[0] = 37;
                    }
                    list3_[1] = 25;
                    list3_[2] = 21;
                    list3_[3] = 21;
                    list3_[4] = 21;
                    list3_[5] = 21;
                    qlist1_ = java.util.JTool.MakeArray<int[][]>(new int[] { list1_.Length, 6 });
                    UpdateItemListCropKouka();
                }
                else if (value1_ == 1)
                {
                    textAry_ = new string[3];
                    textAry_[0] = MyFormBase.LT("体力");
                    textAry_[1] = MyFormBase.LT("労働");
                    textAry_[2] = MyFormBase.LT("知識");
                    qlist1_ = java.util.JTool.MakeArray<int[][]>(new int[] { list1_.Length, 3 });
                    list3_ = new int[textAry_.Length];
                    for (int j = 0; j < list3_.Length; j++)
                    {
                        list3_[j] = 25;
                    }
                    for (int listIndex = 0; listIndex < list1_.Length; listIndex++)
                    {
                        int itemId = list1_[listIndex];
                        ItemData itemData = apdat_.itemData_[itemId];
                        qlist1_[listIndex][0] = itemData.bonusStamina_;
                        qlist1_[listIndex][1] = itemData.bonusPower_;
                        qlist1_[listIndex][2] = itemData.bonusBrain_;
                    }
                }
                else
                {
                    textAry_ = new string[3];
                    textAry_[0] = MyFormBase.LT("体力");
                    textAry_[1] = MyFormBase.LT("労働");
                    textAry_[2] = MyFormBase.LT("知識");
                    qlist1_ = java.util.JTool.MakeArray<int[][]>(new int[] { list1_.Length, 3 });
                    list3_ = new int[textAry_.Length];
                    for (int j = 0; j < list3_.Length; j++)
                    {
                        list3_[j] = 25;
                    }
                    for (int listIndex = 0; listIndex < list1_.Length; listIndex++)
                    {
                        int itemId = list1_[listIndex];
                        ItemData item = apdat_.itemData_[itemId];
                        qlist1_[listIndex][0] = item.bonusStamina_;
                        qlist1_[listIndex][1] = item.bonusPower_;
                        qlist1_[listIndex][2] = item.bonusBrain_;
                    }
                }
            }
            else if (type_ == TYPE_USE_ITEM_RESIDENT)
            {
                // Each positive list1_ entry gets a start frame 10 later than the previous one,
                // starting at 36; other entries stay 0. With two positive entries the frames are
                // 36 and 46 and value1_ ends at 66.
                list2_ = new int[list1_.Length];
                int startFrame = 36;
                for (int j = 0; j < list1_.Length; j++)
                {
                    if (list1_[j] > 0)
                    {
                        list2_[j] = startFrame;
                        startFrame += 10;
                    }
                }
                value1_ = startFrame + 10;
                int currentPullPower = human_.GetCharacter().GetPullPower();
                // The pull power is recomputed with list1_[1] added to power; value2_ to value4_
                // are written only when this raises it, holding the gain, the new value and the
                // old value.
                int newPullPower = data.Character.CalcPullPower(human_.GetCharacter().GetPower() + list1_[1]);
                if (newPullPower - currentPullPower > 0)
                {
                    value2_ = newPullPower - currentPullPower;
                    value3_ = newPullPower;
                    value4_ = currentPullPower;
                }
                resEvents_ = new bririlin.unity.ui.ResourceManager[16];
                eventIds_ = new int[] { 15 };
                SetEvent(0);
                // Entry 46 of save_.ints is reset only when entry 0 is positive.
                if (this.apdat_.save_.ints[0] > 0)
                {
                    this.apdat_.save_.ints[46] = 0;
                }
            }
            else if (type_ == TYPE_NEW_BUILDING)
            {
                // The new-building screen plays event 10 and sets jingle 9.
                resEvents_ = new bririlin.unity.ui.ResourceManager[16];
                eventIds_ = new int[] { 10 };
                SetEvent(0);
                jingle_ = 9;
            }
            else
            {
                return Init2();
            }
            return true;
        }
    }
}
