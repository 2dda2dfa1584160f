/*
 * Handles one frame of input for several SubForm screen types: a three-page report, an
 * overall-info menu with a crop ranking page, an item list that applies items, a facility group
 * list, a facility list and an item-effect result screen. Any other type is passed to Update3.
 * Each branch reads keys from canvas_ and updates page_, select_ or scrollValue_. A branch opens a
 * child form by storing it in dialog_ and calling Push, then on a later frame reads
 * dialog_.result_ and clears dialog_. Returning Pop() closes the current form.
 */
using game;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using System;
using UnityEngine;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Exactly one type_ branch runs per call; the value returned is true or whatever Push or
		/// Pop returns.
		/// </summary>
		private bool Update2()
		{
			if (this.type_ == TYPE_REPORT)
			{
				// frame_ cycles through 0 to 19, so frame 19 wraps to 0.
				this.frame_ = (this.frame_ + 1) % 20;
				if (this.canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Adding the page count before the modulo keeps the result non-negative: page
					// 0 going left gives (0 - 1 + 3) % 3 = 2.
					this.page_ = (this.page_ - 1 + 3) % 3;
				}
				if (this.canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					this.page_ = (this.page_ + 1) % 3;
				}
				if (this.page_ == 2)
				{
					if (this.canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						// Scrolling works only on page 2, with the top row clamped to Size() - 6
						// so six rows stay filled; with 10 entries the scroll value stops at 4.
						this.scrollValue_ = AppData.Clamp(this.scrollValue_ - 1, 0, this.ary1_.Size() - 6);
					}
					else if (this.canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						this.scrollValue_ = AppData.Clamp(this.scrollValue_ + 1, 0, this.ary1_.Size() - 6);
					}
				}
				// Either SOFT3 or FIRE closes the report.
				if (this.apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
				{
					return this.Pop();
				}
				return true;
			}
			else if (this.type_ == TYPE_ZENTAI_INFO)
			{
				// A non-null dialog_ means a child pushed earlier has returned. Its result is
				// handled once and dialog_ is cleared, so no input is read on this frame.
				if (this.dialog_ != null)
				{
					if (this.dialog_.result_ == 1)
					{
						return this.Pop();
					}
					// The crop list closes this menu as well on any result other than -1.
					if (this.dialog_.type_ == TYPE_CROP_LIST && this.dialog_.result_ != -1)
					{
						return this.Pop();
					}
					if (this.dialog_.type_ == TYPE_CROP_INFO)
					{
						// The crop info form reports the index it finished on, so the ranking
						// cursor follows it and ScrollUpdate keeps it within the seven visible
						// rows.
						this.select_ = this.dialog_.select_;
						this.ScrollUpdate(this.ary1_.Size(), 7);
					}
					this.dialog_ = null;
				}
				else
				{
					int pageCount = 2;
					if (this.canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
					{
						// Switching pages resets the cursor and scroll because the two pages show
						// different lists.
						this.scrollValue_ = 0;
						this.select_ = 0;
						this.page_ = (this.page_ - 1 + pageCount) % pageCount;
					}
					else if (this.canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
					{
						this.scrollValue_ = 0;
						this.select_ = 0;
						this.page_ = (this.page_ + 1 + pageCount) % pageCount;
					}
					if (this.page_ == 0)
					{
						if (this.canvas_.CheckKeyRepeat(Canvas.KEY_UP))
						{
							// The five menu entries wrap, so pressing up on entry 0 moves to entry
							// 4.
							this.select_ = (this.select_ - 1 + 5) % 5;
						}
						else if (this.canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
						{
							this.select_ = (this.select_ + 1 + 5) % 5;
						}
						if (this.canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
						{
							if (this.select_ == 0)
							{
								this.dialog_ = new SubForm(TYPE_REPORT);
								return this.Push(this.dialog_);
							}
							if (this.select_ == 1)
							{
								this.dialog_ = new SubForm(TYPE_SALES_REPORT);
								return this.Push(this.dialog_);
							}
							if (this.select_ == 2)
							{
								this.dialog_ = new SubForm(TYPE_CROP_LIST);
								return this.Push(this.dialog_);
							}
							if (this.select_ == 3)
							{
								// With an empty customer list, event 118 runs instead of opening
								// the list, and the menu stays open.
								if (this.apdat_.GetFindCustomerList().Size() == 0)
								{
									this.apdat_.ExecEvent(118);
									return true;
								}
								this.dialog_ = new SubForm(TYPE_CUSTOMER_LIST);
								return this.Push(this.dialog_);
							}
							if (this.select_ == 4)
							{
								java.util.Vector eventLogList = this.apdat_.GetEventLogList();
								if (eventLogList.Size() == 0)
								{
									// An empty event log shows a message dialog instead of the log
									// form.
									this.dialog_ = MakeDialog(LT("農園の歩みがありません"));
									return this.Push(this.dialog_);
								}
								this.dialog_ = new SubForm(TYPE_EVENT_LOG);
								return this.Push(this.dialog_);
							}
						}
						if (this.apdat_.IsPushSoftLabel(27))
						{
							this.value3_ = ~this.value3_;
						}
						else if (this.apdat_.IsPushSoftLabel(28))
						{
							this.value3_ = ~this.value3_;
						}
					}
					else if (this.page_ == 1)
					{
						this.ScrollControl(this.ary1_.Size(), 7);
						if (this.canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
						{
							// The ranking row's crop becomes the info form's crop_. A second list
							// of every ranked crop, in ranking order, lets that form move to
							// neighbouring crops starting at index.
							int index = this.select_;
							data.RankingCropData rankingCropData = (data.RankingCropData)this.ary1_.ElementAt(index);
							this.dialog_ = new SubForm(TYPE_CROP_INFO);
							this.dialog_.crop_ = this.apdat_.cropData_[rankingCropData.crop_];
							java.util.Vector cropList = new java.util.Vector();
							for (int i = 0; i < this.ary1_.Size(); i++)
							{
								data.RankingCropData rankingCropData2 = (data.RankingCropData)this.ary1_.ElementAt(i);
								cropList.AddElement(this.apdat_.cropData_[rankingCropData2.crop_]);
							}
							this.dialog_.ary1_ = cropList;
							this.dialog_.select_ = index;
							return this.Push(this.dialog_);
						}
					}
					if (this.apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
					{
						return this.Pop();
					}
					if (this.page_ == 0)
					{
						// On page 0 the first soft label shows the toggle state; on other pages
						// both labels come from configData_ for this type.
						this.SetSoftLabel((this.value3_ != 0) ? AppData.softLabels_[28] : AppData.softLabels_[27], AppData.softLabels_[configData_[this.type_][1]], null, null);
					}
					else
					{
						this.SetSoftLabel(AppData.softLabels_[configData_[this.type_][0]], AppData.softLabels_[configData_[this.type_][1]], null, null);
					}
				}
				return true;
			}
			else if (this.type_ == TYPE_ITEM_LIST1)
			{
				SubForm subForm;
				if (this.dialog_ != null)
				{
					// A child result of 0 ends this frame with no input handling. Any other result
					// falls through to normal input handling on the same frame.
					int dialogResult = this.dialog_.result_;
					this.dialog_ = null;
					if (dialogResult == 0)
					{
						return true;
					}
				}
				this.frame_ = (this.frame_ + 1) % 20;
				this.ScrollControl(this.list1_.Length, 6);
				// Left and right page switching is offered only when a crop_ target is set.
				if (this.crop_ != null)
				{
					if (this.canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
					{
						this.page_ = (this.page_ - 1 + 2) % 2;
					}
					if (this.canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
					{
						this.page_ = (this.page_ + 1 + 2) % 2;
					}
				}
				if (this.canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					// list1_ holds an item id for each row, and stock_ is indexed by that id.
					data.ItemData itemData = this.apdat_.itemData_[this.list1_[this.select_]];
					if (this.apdat_.stock_[itemData.id_] <= 0)
					{
						return this.Push(MakeDialog(LT("そのｱｲﾃﾑは持っていません")));
					}
					// The flag tests run in order, and the first one that matches decides how the
					// item is used.
					if (itemData.Check(67108864))
					{
						this.apdat_.frmGame_.DestructMountainMode();
						this.apdat_.frmGame_.itemNo_ = itemData.id_;
						return this.Pop();
					}
					if (itemData.Check(256))
					{
						if (itemData.Check(4194304))
						{
							// The loop stops at the first type 3 human without bit 512, so
							// pestCount ends up as only 0 or 1.
							int pestCount = 0;
							for (int j = 0; j < this.apdat_.humans_.Size(); j++)
							{
								Human human = (Human)this.apdat_.humans_.ElementAt(j);
								if (human.type_ == 3 && !BitUtil.Check(human.flag_, 512))
								{
									pestCount++;
									break;
								}
							}
							if (pestCount == 0)
							{
								return this.Push(MakeDialog(LT("害虫がいないため利用できません")));
							}
						}
						// Stock and useNum_ change only when the script returns a form. That form
						// becomes dialog_, and its result is read at the top of this branch.
						SubForm scriptForm = this.apdat_.ExecuteScript(itemData.itemScript_, true, null, null, 0);
						if (scriptForm != null)
						{
							this.apdat_.stock_[itemData.id_] = AppData.ClampMin(this.apdat_.stock_[itemData.id_] - 1, 0);
							itemData.useNum_++;
						}
						this.dialog_ = scriptForm;
						return true;
					}
					if (itemData.Check(128))
					{
						this.apdat_.frmGame_.UseItemMode(itemData.id_);
						// The chosen item id is passed both to the game form's use mode and back
						// to the caller through result_.
						this.result_ = itemData.id_;
						return this.Pop();
					}
					// With no human, crop or map chip target, the item needs a recipient. Type 0
					// humans without bit 512 are offered in a selection list.
					if (this.human_ == null && itemData.Check(16) && this.crop_ == null && this.mapchip_ == null)
					{
						java.util.Vector residents = new java.util.Vector();
						for (int k = 0; k < this.apdat_.humans_.Size(); k++)
						{
							Human resident = (Human)this.apdat_.humans_.ElementAt(k);
							if (resident.type_ == 0 && !BitUtil.Check(resident.flag_, 512))
							{
								residents.AddElement(resident);
							}
						}
						if (residents.Size() == 0)
						{
							return this.Push(MakeDialog(LT("ｱｲﾃﾑを使用できる人がいません")));
						}
						subForm = new SubForm(TYPE_USE_ITEM_RESIDENT_LIST);
						subForm.ary1_ = residents;
						subForm.item_ = itemData;
						return this.Push(subForm);
					}
					if (itemData.itemScript_.Length == 0)
					{
						// An item with no script takes effect directly. Stock is consumed first,
						// then the effect row qlist1_[select_] goes to a result form for the
						// resident or the crop.
						this.apdat_.stock_[itemData.id_] = AppData.ClampMin(this.apdat_.stock_[itemData.id_] - 1, 0);
						itemData.useNum_++;
						if (this.human_ != null)
						{
							subForm = new SubForm(TYPE_USE_ITEM_RESIDENT);
							subForm.item_ = itemData;
							subForm.human_ = this.human_;
							subForm.list1_ = this.qlist1_[this.select_];
							this.UpdateItemListResidentKouka();
							return this.Push(subForm);
						}
						if (this.crop_ != null)
						{
							subForm = new SubForm(TYPE_USE_ITEM_CROP);
							subForm.item_ = itemData;
							subForm.crop_ = this.crop_;
							subForm.list1_ = this.qlist1_[this.select_];
							this.UpdateItemListCropKouka();
							return this.Push(subForm);
						}
					}
					else
					{
						// Script arguments are the resident id and item id. A map chip with a
						// block is checked second, so its block index replaces those arguments
						// when both targets are set.
						int[] scriptArgs = null;
						if (this.human_ != null)
						{
							scriptArgs = new int[]
							{
								this.human_.id_,
								itemData.id_
							};
						}
						if (this.mapchip_ != null && this.mapchip_.block_ != null)
						{
							scriptArgs = new int[]
							{
								this.apdat_.map_.blocks_.IndexOf(this.mapchip_.block_)
							};
						}
						SubForm scriptResultForm = this.apdat_.ExecuteScript(itemData.itemScript_, true, null, scriptArgs, 0);
						if (scriptResultForm != null)
						{
							this.apdat_.stock_[itemData.id_] = AppData.ClampMin(this.apdat_.stock_[itemData.id_] - 1, 0);
							itemData.useNum_++;
						}
						this.dialog_ = scriptResultForm;
						return true;
					}
				}
				else if (this.apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return this.Pop();
				}
				return true;
			}
			else if (this.type_ == TYPE_FACILITY_GROUP_LIST)
			{
				if (this.dialog_ != null)
				{
					// A child result of 1 is passed on through result_ so the form below closes
					// too.
					if (this.dialog_.result_ == 1)
					{
						this.result_ = 1;
						return this.Pop();
					}
					this.dialog_ = null;
				}
				this.frame_ = (this.frame_ + 1) % 20;
				this.ScrollControl(this.ary1_.Size(), 6);
				if (this.canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (this.ary1_.Size() > 0)
					{
						data.ChipModel chipModel = (data.ChipModel)this.ary1_.ElementAt(this.select_);
						// A crop_ of -1 opens the facility list; any other value opens the block
						// list. Both receive the chip model.
						if (chipModel.crop_ == -1)
						{
							this.dialog_ = new SubForm(TYPE_FACILITY_LIST);
							this.dialog_.chipModel_ = chipModel;
						}
						else
						{
							this.dialog_ = new SubForm(TYPE_BLOCK_LIST);
							this.dialog_.chipModel_ = chipModel;
						}
						return this.Push(this.dialog_);
					}
				}
				else if (this.apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return this.Pop();
				}
				return true;
			}
			else if (this.type_ == TYPE_FACILITY_LIST)
			{
				this.frame_ = (this.frame_ + 1) % 20;
				this.ScrollControl(this.ary1_.Size(), 6);
				int pageCount2 = 2;
				if (this.canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					this.page_ = (this.page_ - 1 + pageCount2) % pageCount2;
				}
				if (this.canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					this.page_ = (this.page_ + 1 + pageCount2) % pageCount2;
				}
				if (this.canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					Building building = (Building)this.ary1_.ElementAt(this.select_);
					// yi_ indexes the first dimension of mapchips_ and xi_ the second. result_ = 1
					// makes the facility group list close as well.
					this.apdat_.frmGame_.StartCatch(this.apdat_.map_.mapchips_[building.yi_][building.xi_]);
					this.result_ = 1;
					return this.Pop();
				}
				if (this.apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return this.Pop();
				}
				return true;
			}
			else if (this.type_ == TYPE_USE_ITEM_RESIDENT)
			{
				// frame_ counts up to int.MaxValue before wrapping to 0. Sound 29 plays on frame
				// 1.
				this.frame_ = (this.frame_ + 1) % 2147483647;
				if (this.frame_ == 1)
				{
					this.apdat_.PlaySe(29);
				}
				// value1_ is the frame at which the effect display is ready for confirmation.
				// Pressing FIRE earlier than value1_ - 5 skips ahead to value1_ - 5, so the last
				// five frames still play.
				if (this.frame_ >= this.value1_)
				{
					this.apdat_.resCom_.seb[8].Frame();
					if (this.apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
					{
						// list1_[0..2] hold the stamina limit, power and brain changes. They are
						// applied only on confirmation, and zero entries are skipped.
						if (this.list1_[0] != 0)
						{
							this.human_.AddStaminaLimit(this.list1_[0]);
						}
						if (this.list1_[1] != 0)
						{
							this.human_.AddPower(this.list1_[1]);
						}
						if (this.list1_[2] != 0)
						{
							this.human_.AddBrain(this.list1_[2]);
						}
						if (this.value2_ > 0)
						{
							// With value2_ above 0, a power-up form carrying value2_ to value4_ is
							// pushed before this form pops, and the Pop result is returned.
							SubForm subForm = new SubForm(TYPE_PULL_POWER_UP);
							subForm.human_ = this.human_;
							subForm.value2_ = this.value2_;
							subForm.value3_ = this.value3_;
							subForm.value4_ = this.value4_;
							this.Push(subForm);
							return this.Pop();
						}
						return this.Pop();
					}
				}
				else if (this.frame_ < this.value1_ - 5 && this.canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					this.frame_ = this.value1_ - 5;
				}
				return true;
			}
			else
			{
				// Update3's return value is ignored, and this branch always returns true.
				this.Update3();
				return true;
			}
		}
	}
}
