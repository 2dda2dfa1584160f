/*
 * Init2 sets up a sub-form's per-screen state according to type_. It fills the shared fields
 * (ary1_–ary4_, list1_–list3_, the qlist arrays, value1_–value4_, select_, page_, scrollValue_)
 * from the game data in apdat_. Most lists keep only entries whose state_ is 1, and several are
 * kept in descending order by inserting each entry before the first smaller one. Some branches
 * also change game state, such as a block flag or research points, or pop and push forms. Any type
 * not handled here is passed on to Init3.
 */
using System;
using UnityEngine;
using bririlin.unity;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using java;
using java.util;
using java.lang;
using main;
using game;
using data;
using form;

namespace form {
        public partial class SubForm : MyFormBase {
 		/// <summary>
 		/// Returns true once set-up is done. The contest-list branch returns the result of Push
 		/// instead, and the employ branch returns the result of Pop when its list is empty. Fields
 		/// that a branch does not assign keep whatever they held before the call.
 		/// </summary>
 		public bool Init2() {
			if (type_ == TYPE_NEW_CUSTOMER) {
				resEvents_ = new ResourceManager[16];
				eventIds_ = new int[] { 10 };
				SetEvent(0);
				jingle_ = 9;
			} else if (type_ == TYPE_NEW_RESIDENT) {
				resEvents_ = new ResourceManager[16];
				eventIds_ = new int[] { 15 };
				SetEvent(0);
				jingle_ = 9;
			} else if (type_ == TYPE_USE_ITEM_CROP) {
				// Row 0 of each qlist holds the values and row 1 holds y positions, given only to
				// positive values. For example, list1_[0]=3 and list1_[1]=0 give qlist1_[1][0]=40
				// and leave qlist1_[1][1]=0, so yy ends at 50 and value1_=60.
				qlist1_ = JTool.MakeArray<int[][]>(2, 2);
				qlist1_[0][0] = list1_[0];
				qlist1_[0][1] = list1_[1];
				int yy = 40;
				for (int i = 0; i < qlist1_[0].Length; i++) {
					if (qlist1_[0][i] > 0) {
						qlist1_[1][i] = yy;
						yy += 10;
					}
				}
				value1_ = yy + 10;

				qlist2_ = JTool.MakeArray<int[][]>(2, 4);
				qlist2_[0][0] = list1_[2];
				qlist2_[0][1] = list1_[3];
				qlist2_[0][2] = list1_[4];
				qlist2_[0][3] = list1_[5];
				yy = 10;
				for (int i = 0; i < qlist2_[0].Length; i++) {
					if (qlist2_[0][i] > 0) {
						qlist2_[1][i] = yy;
						yy += 10;
					}
				}
				value2_ = yy + 10;
				
				qlist3_ = JTool.MakeArray<int[][]>(2, 8);
				for (int i = 0; i < qlist3_[0].Length; i++) {
					// Only elements below 25 get an entry. The gain is the clamped sum minus the
					// current value: with current 20 and bonus 8, the gain is 25-20=5. A negative
					// bonus gives a negative gain, which gets no y position below.
					if (crop_.elements_[i] < 25) {
						int ii = 0;
						var ii2 = AppData.Clamp(crop_.elements_[i] + item_.bonusElements_[i], 0, 25);
						ii = ii2 - crop_.elements_[i];
						qlist3_[0][i] = ii;
					}
				}
				yy = 10;
				for (int i = 0; i < qlist3_[0].Length; i++) {
					if (qlist3_[0][i] > 0) {
						qlist3_[1][i] = yy;
						yy += 10;
					}
				}
				value3_ = yy + 10;

				// value4_ holds the crop's rank, computed from the crop and its taste.
				value4_ = apdat_.GetCropRank(crop_, crop_.GetTaste());
			} else if (type_ == TYPE_PUBLISH) {
			} else if (type_ == TYPE_ZENTAI_INFO) {
				// ids[i] is the map's count of model i, kept only for models that exist, appear on
				// the map and have a nonzero upkeep. value1_ and value2_ are added to rather than
				// reset, so they sum onto their previous values.
				int[] ids = new int[apdat_.chipModels_.Length];
				for (int i = 0; i < apdat_.chipModels_.Length; i++) {
					if (apdat_.chipModels_[i] == null || apdat_.map_.modelTable_[i] == 0 || apdat_.chipModels_[i].upkeep_ == 0)
						continue;
					ids[i] += apdat_.map_.modelTable_[i];
				}
				for (int i = 0; i < ids.Length; i++) {
					if (ids[i] == 0)
						continue;
					value1_ += ids[i];
					value2_ += apdat_.chipModels_[i].upkeep_ * ids[i];
				}
				ary1_ = new Vector();
				for (int i = 0; i < apdat_.rankingCropData_.Length;i++) {
					if (apdat_.rankingCropData_[i] == null)
						continue;
					// A ranking entry is kept only when the crop it refers to has state 1.
					if (apdat_.cropData_[apdat_.rankingCropData_[i].crop_].state_ != 1)
						continue;
					ary1_.AddElement(apdat_.rankingCropData_[i]);
				}
				page_ = 0;
			} else if (type_ == TYPE_BLOCK_INFO) {
				// Opening block info clears the block's RECRUITMENT bit in its flag.
				mapchip_.block_.flag_ = BitUtil.Off(mapchip_.block_.flag_,(int)BLOCK.RECRUITMENT);
			} else if (type_ == TYPE_RESIDENT_INFO) {
				ary1_ = new Vector();
				for (int i = 0;i < apdat_.humans_.Size();i++) {
					Human h = (Human)(apdat_.humans_.ElementAt(i));
					if (human_.type_ != h.type_)
						continue;
					ary1_.AddElement(h);
				}
				// select_ is human_'s position among the humans of the same type.
				select_ = ary1_.IndexOf(human_);
			} else if (type_ == TYPE_BUILD_INFO) {
				ary1_ = new Vector();
				if (mapchip_ != null) {
					// When the map chip has a struct building, that building's model replaces the
					// chip's own model.
					chipModel_ = mapchip_.GetModel();
					if (mapchip_.GetStructBuilding() != null) {
						chipModel_ = mapchip_.GetStructBuilding().GetModel(true);
					}
				}
			} else if (type_ == TYPE_PURCHASE_LICENSE_LIST) {
				ary1_ = new Vector();
				ary2_ = new Vector();
				ary3_ = new Vector();
				// ary1_ gets every license with state 1, ary2_ gets those of type 0 and ary3_
				// those of type 1.
				for (int i = 0; i < apdat_.licenseData_.Length; i++) {
					if (apdat_.licenseData_[i] == null)
						continue;
					if (apdat_.licenseData_[i].state_ != 1)
						continue;
					ary1_.AddElement(apdat_.licenseData_[i]);
					if (apdat_.licenseData_[i].type_ == 0)
						ary2_.AddElement(apdat_.licenseData_[i]);
					if (apdat_.licenseData_[i].type_ == 1)
						ary3_.AddElement(apdat_.licenseData_[i]);
				}
				value1_ = -1;
				// A preset license_ opens page 1 for type 0 or page 2 for type 1. select_ is set
				// to its index in that page's list, and license_ is cleared so the preselection is
				// applied once.
				if (license_ != null) {
					Vector v = ary2_;
					page_ = 1;
					if (license_.type_ == 1) {
						v = ary3_;
						page_ = 2;
					}
					for (int i = 0; i < v.Size(); i++) {
						LicenseData l = (LicenseData)v.ElementAt(i);
						if (l == license_) {
							select_ = i;
							break;
						}
					}
					ScrollUpdate(v.Size(), 5);
					license_ = null;
				}
				// guideBookExplain_ is raised while save flag bit 0x00080000 is unset.
				if (!BitUtil.Check(apdat_.save_.ints[(int)SAVEI.FLAGS], 0x00080000)) {
					guideBookExplain_ = true;
				}
			} else if (type_ == TYPE_EQUIPMENT_LIST) {
				ary1_ = new Vector();
				Vector v2 = new Vector();
				// For each type-0 license, cnt counts keeper equipment slots holding its index i.
				// Licenses with no stock and no equipped copies are collected in v2 and appended
				// after the others, keeping their original order.
				for (int i = 0; i < apdat_.licenseData_.Length; i++) {
					if (apdat_.licenseData_[i] == null)
						continue;
					if (apdat_.licenseData_[i].type_ != 0)
						continue;
					int cnt = 0;
					for (int j = 0; j < apdat_.humans_.Size(); j++) {
						Human h = (Human)apdat_.humans_.ElementAt(j);
						if (h.type_ != (int)HUMAN.KEEPER)
							continue;
						for (int k = 0;k < h.equipment_.Length;k++) {
							if (h.equipment_[k] == i) {
								cnt++;
							}
						}
					}
					if (apdat_.licenseStock_[i] + cnt == 0) {
						v2.AddElement(apdat_.licenseData_[i]);
						continue;
					}
					ary1_.AddElement(apdat_.licenseData_[i]);
				}
				for (int i = 0; i < v2.Size(); i++)
					ary1_.AddElement(v2.ElementAt(i));
				
				ary2_ = new Vector();
				v2 = new Vector();
				// Same ordering as above, for type-1 licenses into ary2_.
				for (int i = 0; i < apdat_.licenseData_.Length; i++) {
					if (apdat_.licenseData_[i] == null)
						continue;
					if (apdat_.licenseData_[i].type_ != 1)
						continue;
					int cnt = 0;
					for (int j = 0; j < apdat_.humans_.Size(); j++) {
						Human h = (Human)apdat_.humans_.ElementAt(j);
						if (h.type_ != (int)HUMAN.KEEPER)
							continue;
						for (int k = 0;k < h.equipment_.Length;k++) {
							if (h.equipment_[k] == i) {
								cnt++;
							}
						}
					}
					if (apdat_.licenseStock_[i] + cnt == 0) {
						v2.AddElement(apdat_.licenseData_[i]);
						continue;
					}
					ary2_.AddElement(apdat_.licenseData_[i]);
				}
				for (int i = 0; i < v2.Size(); i++)
					ary2_.AddElement(v2.ElementAt(i));
				// page_ takes value1_ as it was on entry.
				page_ = value1_;
				if (!BitUtil.Check(apdat_.save_.ints[(int)SAVEI.FLAGS], 0x00080000)) {
					guideBookExplain_ = true;
				}
			} else if (type_ == TYPE_COMBINATION_DETAIL) {
				// ids collects combinations with state 1 and the POP flag. A bubble pass from the
				// end then orders them by sort_ ascending, swapping only when the earlier entry is
				// strictly larger.
				Vector ids = new Vector();
				for (int i = 0; i < apdat_.combinations_.Length; i++) {
					if (apdat_.combinations_[i] == null)
						continue;
					if (apdat_.combinations_[i].state_ != 1)
						continue;
					if (!apdat_.combinations_[i].Check((int)COMBINATION.POP))
						continue;
					ids.AddElement(new JInteger(i));
				}
				for (int i = 0; i < ids.Size() - 1; i++) {
					for (int j = ids.Size() - 1; j > i;j--) {
						if (apdat_.combinations_[((JInteger)(ids.ElementAt(j - 1))).IntValue()].sort_ > 
						    apdat_.combinations_[((JInteger)(ids.ElementAt(j))).IntValue()].sort_) {
							object o = ids.ElementAt(j);
							ids.SetElementAt(ids.ElementAt(j - 1),j);
							ids.SetElementAt(o,j-1);
						}
					}
				}
				ary1_ = new Vector();
				for (int i = 0; i < ids.Size(); i++) {
					int j = ((JInteger)(ids.ElementAt(i))).IntValue();
					ary1_.AddElement(apdat_.combinations_[j]);
					// If several entries share value1_'s id, this loop leaves select_ on the last
					// one.
					if (apdat_.combinations_[j].id_ == value1_)
						select_ = i;
				}
				// list1_[i] is 1 when any building's combinations_ holds an entry whose first
				// element is i.
				list1_ = new int[apdat_.combinations_.Length];
				for (int i = 0; i < apdat_.combinations_.Length; i++) {
					if (apdat_.combinations_[i] == null)
						continue;
					for (int j = 0; j < apdat_.map_.buildings_.Size(); j++) {
						Building b = (Building)apdat_.map_.buildings_.ElementAt(j);
						bool f = false;
						for (int k = 0;k < b.combinations_.Size();k++) {
							int[] l = (int[])b.combinations_.ElementAt(k);
							if (l[0] == i) {
								f = true;
								list1_[i] = 1;
								break;
							}
						}
						if (f)
							break;
					}
				}
				ary2_ = new Vector();
				ary3_ = new Vector();
				ary4_ = new Vector();
				// When value1_ is not -1, select_ is set again, this time to the first matching
				// id.
				if (value1_ != -1) {
					for (int i = 0; i < ary1_.Size(); i++) {
						CombinationData c = (CombinationData)(ary1_.ElementAt(i));
						if (c.id_ == value1_) {
							select_ = i;
							break;
						}
					}
				}
			} else if (type_ == TYPE_RANKING) {
				ary1_ = new Vector();
				list1_ = new int[4];
				list2_ = new int[4];
				list3_ = new int[4];

				// list3_ is indexed by position in rankingData_, not by position in ary1_.
				for (int i = 0;i < apdat_.rankingData_.Length;i++) {
					if (apdat_.rankingData_[i] == null)
						continue;
					if (apdat_.rankingData_[i].state_ != 1)
						continue;
					ary1_.AddElement(apdat_.rankingData_[i]);
					list3_[i] = apdat_.rankingData_[i].GetRanking();
				}
				select_ = 4;				
				// The rows get list1_ = 20, 50, 80, 110 and list2_ = 35, 65, 95, 125.
				for (int i = 0;i < list1_.Length;i++) {
					list1_[i] = i * 30 + 20;
					list2_[i] = list1_[i] + 15;
				}

				ary2_ = new Vector();
				// Insertion before the first entry with a smaller yearQuantity_ gives a descending
				// order, and ties stay in array order.
				for (int i = 0; i < apdat_.cropData_.Length; i++) {
					if (apdat_.cropData_[i] == null)
						continue;
					if (apdat_.cropData_[i].state_ != 1)
						continue;
					bool f = false;
					for (int j = 0; j < ary2_.Size(); j++) {
						CropData q = (CropData)ary2_.ElementAt(j);
						if (apdat_.cropData_[i].yearQuantity_ > q.yearQuantity_) {
							ary2_.InsertElementAt(apdat_.cropData_[i],j);
							f = true;
							break;
						}
					}
					if (!f)
						ary2_.AddElement(apdat_.cropData_[i]);
				}
				ary3_ = new Vector();
				// Only buildings whose chip has hidden_ == -1 and that have a model are listed,
				// ordered by GetPopular descending.
				for (int i = 0;i < apdat_.map_.buildings_.Size();i++) {
					Building b = (Building)apdat_.map_.buildings_.ElementAt(i);
					if (b.GetMapChip().hidden_ != -1)
						continue;
					ChipModel m = b.GetModel();
					if (m == null)
						continue;
					bool f = false;
					for (int j = 0; j < ary3_.Size(); j++) {
						Building b2 = (Building)ary3_.ElementAt(j);
						if (b.GetPopular() > b2.GetPopular()) {
							ary3_.InsertElementAt(b,j);
							f = true;
							break;
						}
					}
					if (!f)
						ary3_.AddElement(b);
				}
			} else if (type_ == TYPE_CONTEST_LIST) {
				ary1_ = new Vector();
				for (int i = 0;i < apdat_.contestData_.Length;i++) {
					if (apdat_.contestData_[i] == null)
						continue;
					if (apdat_.contestData_[i].state_ != 1)
						continue;
					ary1_.AddElement(apdat_.contestData_[i]);
				}
				// With no contest available, this form is popped and a message dialog is pushed in
				// its place.
				if (ary1_.Size() == 0) {
					Pop();
					return Push(MakeDialog(LT("参加できるｺﾝﾃｽﾄが\nありません")));
				}
			} else if (type_ == TYPE_EMPLOY) {
				// A robot factory chip lists robots to employ; any other chip lists characters.
				if (mapchip_.GetModel().Check((int)CHIP.ROBOT_FACTORY)) {
					ary1_ = apdat_.GetEmployRobotList();
				} else {
					ary1_ = apdat_.GetEmployCharacterList();
				}
				if (ary1_.Size() == 0)
					return Pop();
			} else if (type_ == TYPE_TOUR_RESULT) {
				resEvents_ = new ResourceManager[16];
				eventIds_ = new int[] { 10 };
				SetEvent(0);

				TourData tour = apdat_.tourOperation_.tour_;
				Vector v1 = new Vector();
				// Humans whose character id_ is 6 are left out of the results.
				for (int i = 0;i < apdat_.tourOperation_.humans_.Size();i++) {
					Human h = (Human)apdat_.tourOperation_.humans_.ElementAt(i);
					Character character = h.GetCharacter();
					if (character.id_ == 6)
						continue;
					v1.AddElement(h);
				}
				list1_ = new int[v1.Size()];
				Vector v3 = new Vector();
				int cnt1 = 0;
				for (int i = 0;i < v1.Size();i++) {
					Human h = (Human)v1.ElementAt(i);
					Character character = h.GetCharacter();
					if (character.id_ == 6)
						continue;
					Vector v2 = new Vector();
					int score = 0;
					int scoreBR = 0;
					int scoreDiff = 0;
					// score and scoreBR add each value divided by the entry count, using integer
					// division per entry. Three entries of 50 give 16*3=48, not 50. scoreDiff sums
					// the raw values.
					for (int j = 0;j < apdat_.tourOperation_.score_.Size();j++) {
						int[] score1 = (int[])apdat_.tourOperation_.score_.ElementAt(j);
						int[] score2 = apdat_.tourOperation_.CalcScore(character,score1);
						int value1 = score2[0];
						int value2 = score2[1];
						scoreDiff += value1 + value2;
						score += value1 / apdat_.tourOperation_.score_.Size();
						scoreBR += value2 / apdat_.tourOperation_.score_.Size();
						v2.AddElement(new int[]{value1,value2});
					}
					list1_[i] = score + scoreBR;
					// A total of at least 96 with a raw sum of exactly 300 is raised to
					// POINT_DIV_QUANTITY.
					if (list1_[i] >= 96 && scoreDiff == 300) {
						list1_[i] = POINT_DIV_QUANTITY;
					}
					// With more than one participant, the fourth and later humans scoring under 80
					// get new per-entry values of 45 plus AppData.Random2(5), and their total is
					// recomputed. scoreDiff is not recomputed.
					if (list1_.Length > 1 && list1_[i] < 80) {
						cnt1++;
						if (cnt1 > 3) {
							score = 0;
							scoreBR = 0;
							v2.RemoveAllElements();
							for (int j = 0;j < apdat_.tourOperation_.score_.Size();j++) {
								int value1 = AppData.Random2(5) + 45;
								int value2 = AppData.Random2(5) + 45;
								score += value1 / apdat_.tourOperation_.score_.Size();
								scoreBR += value2 / apdat_.tourOperation_.score_.Size();
								v2.AddElement(new int[]{value1,value2});
							}
							list1_[i] = score + scoreBR;
						}
					}
					v3.AddElement(v2);
				}
				Vector v4 = new Vector();
				// v4 holds indices ordered by list1_ descending; a tie keeps the earlier index
				// first.
				for (int i = 0;i < list1_.Length;i++) {
					int l = list1_[i];
					bool f = false;
					for (int j = 0;j < v4.Size();j++) {
						JInteger ji2 = (JInteger)v4.ElementAt(j);
						int l2 = list1_[ji2.IntValue()];
						if (l > l2) {
							v4.InsertElementAt(new JInteger(i),j);
							f = true;
							break;
						}
					}
					if (!f)
						v4.AddElement(new JInteger(i));
				}
				ary1_ = new Vector();
				ary2_ = new Vector();
				// list1_, ary1_ (humans) and ary2_ (per-entry value pairs) are rebuilt in ranked
				// order.
				int[] ip = new int[list1_.Length];
				for (int i = 0;i < v4.Size();i++) {
					JInteger ji = (JInteger)v4.ElementAt(i);
					int id = ji.IntValue();
					ip[i] = list1_[id];
					ary1_.AddElement(v1.ElementAt(id));
					ary2_.AddElement(v3.ElementAt(id));
				}
				list1_ = ip;
				list2_ = new int[ary1_.Size()];
				// Rows sit at y = 10, 25, 40, and so on. Two humans give yy=40, so value1_=55.
				int yy = 10;
				for (int i = 0;i < ary1_.Size();i++) {
					list2_[i] = yy;
					yy += 15;
				}
				value1_ = yy + 15;

				int payItem = 0;
				// Each row is [0, IMF.ATE_49, i*15, reward kind, reward value]. The CHIP reward
				// set here stays only when the item roll succeeds but picks no item; every other
				// path overwrites it.
				qlist1_ = JTool.MakeArray<int[][]>(ary1_.Size(),5);
				for (int i = 0;i < qlist1_.Length;i++) {
					qlist1_[i][0] = 0;
					qlist1_[i][1] = (int)IMF.ATE_49;
					qlist1_[i][2] = i * 15;
					if (tour.findChip_ != -1) {
						qlist1_[i][3] = (int)TOURRESULT.CHIP;
						qlist1_[i][4] = tour.findChip_;
					}
					// The item roll is checked against ratioItem_, then a second roll walks
					// dropItems_ weights. With weights 30 and 70, a roll of 45 passes the first
					// (45-30=15) and picks the second item.
					int probDiceItem = AppData.Random(POINT_DIV_QUANTITY);
					if (probDiceItem < tour.ratioItem_) {
						int probDiceItemDetail = AppData.Random(POINT_DIV_QUANTITY);
						int itemId = -1;
						for (int j = 0;j < tour.dropItems_.Length;j++) {
							if (probDiceItemDetail < tour.dropItems_[j][0]) {
								itemId = tour.dropItems_[j][1];
								break;
							}
							probDiceItemDetail -= tour.dropItems_[j][0];
						}
						if (itemId != -1) {
							qlist1_[i][3] = (int)TOURRESULT.ITEM;
							qlist1_[i][4] = itemId;
							continue;
						}
					} else {
						// Outside the item share, the roll is shifted by ratioItem_ and tested
						// against ratioResearchPoint_. Research points are researchPointMin_ plus
						// a random amount up to the range.
						probDiceItem -= tour.ratioItem_;
						if (probDiceItem < tour.ratioResearchPoint_) {
							int rp = tour.researchPointMin_ + AppData.Random(tour.researchPointMax_ - tour.researchPointMin_);
							qlist1_[i][3] = (int)TOURRESULT.RESEARCH;
							qlist1_[i][4] = rp;
						} else {
							probDiceItem -= tour.ratioResearchPoint_;
							// Pay uses f³/10000 from a fresh roll, so f=50 gives 12 after
							// truncation. m scales the money range by divi/POINT_DIV_QUANTITY, and
							// the amount is moneyMin_ plus m rounded down to tens, so m=123 adds
							// 120.
							int divi = payItem;
							float f = AppData.Random(POINT_DIV_QUANTITY);
							divi = (int)(f * f * f / 10000f);
							int m = (tour.moneyMax_ - tour.moneyMin_) * divi / POINT_DIV_QUANTITY;
							divi = tour.moneyMin_ + (m / 10)  * 10;
							qlist1_[i][3] = (int)TOURRESULT.PAY;
							qlist1_[i][4] = divi;
						}
					}
				}
				value3_ = 0;
			} else if (type_ == TYPE_TOUR_RESULT_DETAIL) {
			} else if (type_ == TYPE_CROP_LIST || type_ == TYPE_IMPROVEMENT_CROP_LIST) {
				ary1_ = new Vector();
				for (int i = 0;i < apdat_.cropData_.Length;i++) {
					if (apdat_.cropData_[i] == null)
						continue;
					if (apdat_.cropData_[i].state_ != 1)
						continue;
					ary1_.AddElement(apdat_.cropData_[i]);
				}				
				// select_ points at crop_, and scrollValue_ sits five rows above it without going
				// below 0: index 3 gives 0, index 8 gives 3.
				if (crop_ != null) {
					int index = ary1_.IndexOf(crop_);
					if (index != -1) {
						select_ = index;
						scrollValue_ = select_-5;
						if (scrollValue_ < 0) scrollValue_ = 0;
					}
				}
			} else if (type_ == TYPE_LUNCH_LIST) {
				// The lunch list is built only when ary1_ is null, so a list supplied beforehand
				// is kept.
				if (ary1_ == null) {
					ary1_ = new Vector();
					for (int i = 0;i < apdat_.lunchData_.Length;i++) {
						if (apdat_.lunchData_[i] == null)
							continue;
						if (apdat_.lunchData_[i].state_ != 1)
							continue;
						ary1_.AddElement(apdat_.lunchData_[i]);
					}				
				}
				if (lunch_ != null) {
					int index = ary1_.IndexOf(lunch_);
					if (index != -1) {
						select_ = index;
						scrollValue_ = select_-5;
						if (scrollValue_ < 0) scrollValue_ = 0;
					}
				}
			} else if (type_ == TYPE_RESIDENT_LIST || type_ == TYPE_EQUIP_RESIDENT_LIST) {
				// select_ and scroll follow human_ the same way as in the crop list.
				ary1_ = apdat_.GetResidentList(true);
				if (human_ != null) {
					int index = ary1_.IndexOf(human_);
					if (index != -1) {
						select_ = index;
						scrollValue_ = select_-5;
						if (scrollValue_ < 0) scrollValue_ = 0;
					}
				}
			} else if (type_ == TYPE_USE_ITEM_RESIDENT_LIST) {
				
				textAry_ = new string[3];
				textAry_[0] = LT("体力");
				textAry_[1] = LT("労働");
				textAry_[2] = LT("知識");
				// ary1_ must already be set, since this branch sizes qlist1_ from it without
				// building it. Each row has three slots, matching the three text labels.
				qlist1_ = JTool.MakeArray<int[][]>(ary1_.Size(),3);
				UpdateUseItemResidentKouka();

				page_ = 1;
				// Items with R_LICENSE_KIN or R_CARD_CHARACTER open on page 2; all others open on
				// page 1.
				if (item_.Check((int)ITEM.R_LICENSE_KIN) ||
				    item_.Check((int)ITEM.R_CARD_CHARACTER)) {
					page_ = 2;
				}
			} else if (type_ == TYPE_CROP_INFO) {
			} else if (type_ == TYPE_CUSTOMER_LIST) {
				ary1_ = apdat_.GetFindCustomerList();
			} else if (type_ == TYPE_CUSTOMER_INFO) {
			} else if (type_ == TYPE_SALES_REPORT) {
				// Crops are ordered by yearSalesQuantity_ descending, and ties keep array order.
				ary1_ = new Vector();
				for (int i = 0; i < apdat_.cropData_.Length; i++) {
					if (apdat_.cropData_[i] == null)
						continue;
					if (apdat_.cropData_[i].state_ != 1)
						continue;
					CropData c = apdat_.cropData_[i];
					bool f = false;
					for (int j = 0; j < ary1_.Size(); j++) {
						CropData d = (CropData)ary1_.ElementAt(j);
						if (c.yearSalesQuantity_ > d.yearSalesQuantity_) {
							ary1_.InsertElementAt(c,j);
							f = true;
							break;
						}
					}
					if (!f)
						ary1_.AddElement(c);
				}
			} else if (type_ == TYPE_IMPROVEMENT_CATEGORY) {
			} else if (type_ == TYPE_IMPROVEMENT_CONFIG) {
				ary1_ = apdat_.GetResidentList(false);
				// value2_ is taken from the saved research points, with the result held at 0 or
				// above, and all forms are redrawn to show it.
				apdat_.save_.ints[(int)SAVEI.RESEARCH_POINT] = AppData.Clamp(apdat_.save_.ints[(int)SAVEI.RESEARCH_POINT] - value2_,0,int.MaxValue);
				formMan_.DrawAllForms();
			} else if (type_ == TYPE_HIDDEN_PLACE_INFO) {
				// The current popularity and appeal are cached in apdat_.
				apdat_.cachePopular_ = apdat_.GetPopular();
				apdat_.cacheAppeal_ = apdat_.GetAppeal();
			} else {
				// Types not handled here are set up by Init3, and its result is returned.
				return Init3();
			}
			return true;
		}

	}
}
