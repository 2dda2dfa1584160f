// SubForm piece: update of the screens 38-52, 71, 76, the common window and menu drawing, the menu frame, notes and drawing helpers.
using System;
using java.util;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		private bool Update9()
		{
			if (type_ == TYPE_EQUIPMENT_LIST)
			{
				Vector v = page_ == 0 ? ary1_ : ary2_;
				dialog_ = null;
				frame_ = (frame_ + 1) % 20;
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
				ScrollControl(v.Size(), SHOW_EQUIPMENT_H);
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && v.Size() > 0)
				{
					LicenseData license = (LicenseData)v.ElementAt(select_);
					int cur = human_.equipment_[page_];
					if (cur == license.id_)
					{
						apdat_.licenseStock_[cur] = AppData.Clamp(apdat_.licenseStock_[cur] + 1, 0, 99);
						human_.equipment_[page_] = -1;
					}
					else
					{
						if (apdat_.licenseStock_[license.id_] <= 0)
						{
							return Push(MakeDialog(LT("その装備は持っていません")));
						}
						if (cur != -1)
						{
							apdat_.licenseStock_[cur] = AppData.Clamp(apdat_.licenseStock_[cur] + 1, 0, 99);
						}
						apdat_.licenseStock_[license.id_]--;
						human_.equipment_[page_] = license.id_;
					}
					apdat_.PlaySe(29);
					result_ = license.id_;
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_CROP_INFO)
			{
				if (dialog_ != null)
				{
					int ret = dialog_.result_;
					dialog_ = null;
					if (ret != -1)
					{
						result_ = 1;
						return Pop();
					}
				}
				frame_ = (frame_ + 1) % 20;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					scrollValue_ = (scrollValue_ - 1 + 3) % 3;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					scrollValue_ = (scrollValue_ + 1) % 3;
				}
				if (ary1_.Size() > 1)
				{
					if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
					{
						select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
						crop_ = (CropData)ary1_.ElementAt(select_);
					}
					else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
					{
						select_ = (select_ + 1) % ary1_.Size();
						crop_ = (CropData)ary1_.ElementAt(select_);
					}
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (value1_ != 1)
					{
						return Pop();
					}
					if (apdat_.improvement_ != null)
					{
						return Push(MakeDialog(LT("他の品種改良を\n実行中です")));
					}
					Vector blocks = apdat_.map_.GetEnableBlockList(crop_);
					for (int i = 0; i < blocks.Size(); i++)
					{
						Block block = (Block)blocks.ElementAt(i);
						if (block.state_ == 0 || block.state_ == 1 || block.GetBuilding().IsConstructing())
						{
							continue;
						}
						dialog_ = new SubForm(TYPE_IMPROVEMENT_CATEGORY);
						dialog_.mapchip_ = block.mapchip_;
						dialog_.crop_ = crop_;
						return Push(dialog_);
					}
					return Push(MakeDialog(LT("この作物の畑が\nありません")));
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_CUSTOMER_LIST)
			{
				if (dialog_ != null)
				{
					select_ = dialog_.select_;
					ScrollUpdate(ary1_.Size(), SHOW_COMPANY_H);
					dialog_ = null;
				}
				frame_ = (frame_ + 1) % 20;
				ScrollControl(ary1_.Size(), SHOW_COMPANY_H);
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && ary1_.Size() > 0)
				{
					dialog_ = new SubForm(TYPE_CUSTOMER_INFO);
					dialog_.ary1_ = ary1_;
					dialog_.select_ = select_;
					dialog_.chara_ = (data.Character)ary1_.ElementAt(select_);
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_CUSTOMER_INFO)
			{
				if (ary1_.Size() > 1)
				{
					if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
					{
						select_ = (select_ - 1 + ary1_.Size()) % ary1_.Size();
						chara_ = (data.Character)ary1_.ElementAt(select_);
					}
					else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
					{
						select_ = (select_ + 1) % ary1_.Size();
						chara_ = (data.Character)ary1_.ElementAt(select_);
					}
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_IMPROVEMENT_CATEGORY)
			{
				if (dialog_ != null)
				{
					int ret = dialog_.result_;
					dialog_ = null;
					if (ret != -1)
					{
						result_ = 1;
						return Pop();
					}
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ = (select_ - 1 + IMPRCATEGORY_END) % IMPRCATEGORY_END;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					select_ = (select_ + 1) % IMPRCATEGORY_END;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (select_ == IMPRCATEGORY_ITEM)
					{
						Vector items = apdat_.GetCropItemList();
						if (items.Size() == 0)
						{
							apdat_.ExecEvent(29, null, null);
							return true;
						}
						dialog_ = new SubForm(TYPE_ITEM_LIST1);
						dialog_.list1_ = apdat_.IntegerVectorToIntAry(items);
						dialog_.crop_ = crop_;
						dialog_.mapchip_ = mapchip_;
						return Push(dialog_);
					}
					int cost = select_ == IMPRCATEGORY_BUILD_NUM ? apdat_.GetImprovementCostBuildNum(crop_) : apdat_.GetImprovementCostSeed(crop_);
					if (cost < 0)
					{
						return Push(MakeDialog(LT("これ以上\n畑を増やせません")));
					}
					if (apdat_.improvement_ != null)
					{
						return Push(MakeDialog(LT("他の品種改良を\n実行中です")));
					}
					if (apdat_.save_.ints[17] < cost)
					{
						apdat_.ExecEvent(28, null, null);
						return true;
					}
					if (apdat_.GetResidentList(false).Size() == 0)
					{
						return Push(MakeDialog(LT("挑戦できるｽﾀｯﾌが\nいません")));
					}
					dialog_ = new SubForm(TYPE_IMPROVEMENT_CONFIG);
					dialog_.value1_ = select_ == IMPRCATEGORY_BUILD_NUM ? Improvement.TYPE_BUILDNUM_UP : Improvement.TYPE_POWER_UP;
					dialog_.value2_ = cost;
					dialog_.crop_ = crop_;
					dialog_.mapchip_ = mapchip_;
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_IMPROVEMENT_CONFIG)
			{
				frame_ = (frame_ + 1) % 20;
				if (ary1_.Size() > 0)
				{
					if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
					{
						select2_ = (select2_ - 1 + ary1_.Size()) % ary1_.Size();
					}
					else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
					{
						select2_ = (select2_ + 1) % ary1_.Size();
					}
				}
				int num = AppData.IMPR_SENTAKUSHI_COST.Length;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					select_ = (select_ - 1 + num) % num;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					select_ = (select_ + 1) % num;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && ary1_.Size() > 0)
				{
					int cost = AppData.IMPR_SENTAKUSHI_COST[select_];
					if (apdat_.save_.ints[17] < cost)
					{
						apdat_.ExecEvent(28, null, null);
						return true;
					}
					Human human = (Human)ary1_.ElementAt(select2_);
					ChipModel model = apdat_.GetCropChipModel(crop_);
					int ratio;
					if (value1_ == Improvement.TYPE_BUILDNUM_UP)
					{
						ratio = apdat_.GetImprovementSuccessRatio(apdat_.haveChipModels_[model.id_] + apdat_.map_.modelTable_[model.id_], human.GetBrain(), select_);
					}
					else
					{
						ratio = apdat_.GetPowerUpSuccessRatio(crop_.powerupNum_, human.GetBrain(), select_);
					}
					apdat_.SubResearchPoint(cost);
					Building building = mapchip_.block_.GetBuilding();
					apdat_.improvement_ = new Improvement(value1_, crop_, human, building, AppData.Random(100) < ratio);
					human.ToImprovement(building);
					apdat_.frmGame_.StartCatch(mapchip_);
					result_ = value1_;
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					apdat_.AddResearchPoint(value2_);
					result_ = -1;
					return Pop();
				}
			}
			else if (type_ == TYPE_USE_ITEM_CROP)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				if (frame_ == 1)
				{
					apdat_.PlaySe(29);
				}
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
				else if (page_ == 1)
				{
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if (frame2_ >= value2_)
					{
						apdat_.resCom_.seb[8].Frame();
						if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
						{
							crop_.AddTaste0(qlist2_[0][0]);
							crop_.AddTaste1(qlist2_[0][1]);
							crop_.AddTaste2(qlist2_[0][2]);
							crop_.AddTaste3(qlist2_[0][3]);
							page_ = 2;
						}
					}
					else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
					{
						frame2_ = value2_;
					}
				}
				else
				{
					frame3_ = (frame3_ + 1) % int.MaxValue;
					if (frame3_ >= value3_)
					{
						apdat_.resCom_.seb[8].Frame();
						if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
						{
							for (int i = 0; i < qlist3_[0].Length; i++)
							{
								crop_.elements_[i] += qlist3_[0][i];
							}
							if (apdat_.GetCropRank(crop_, crop_.GetTaste()) != value4_)
							{
								SubForm form = new SubForm(TYPE_CROP_RANK_UP);
								form.crop_ = crop_;
								Push(form);
							}
							return Pop();
						}
					}
					else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
					{
						frame3_ = value3_;
					}
				}
			}
			else if (type_ == TYPE_HIDDEN_PLACE_INFO)
			{
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (!BitUtil.Check(apdat_.save_.ints[6], 32) || place_.state_ == 0 || apdat_.save_.lngs[0] < place_.cost_)
					{
						return Pop();
					}
					apdat_.SubMoney(place_.cost_, 1);
					place_.ChangeState(PlaceData.STATE_OPENED);
					for (int i = 0; i < apdat_.placeData_.Length; i++)
					{
						if (apdat_.placeData_[i] == place_)
						{
							apdat_.frmGame_.Enlarge(i);
						}
					}
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_BLOCK_GROUP_LIST)
			{
				if (dialog_ != null)
				{
					int ret = dialog_.result_;
					dialog_ = null;
					if (ret == 1)
					{
						result_ = 1;
						return Pop();
					}
				}
				ScrollControl(ary1_.Size(), 6);
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					page_ = (page_ - 1 + 3) % 3;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT) || apdat_.IsPushSoftLabel(23))
				{
					page_ = (page_ + 1) % 3;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && ary1_.Size() > 0)
				{
					dialog_ = new SubForm(TYPE_BLOCK_LIST);
					dialog_.chipModel_ = (ChipModel)ary1_.ElementAt(select_);
					dialog_.value1_ = value1_;
					dialog_.value2_ = value2_;
					dialog_.contest_ = contest_;
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_BLOCK_LIST)
			{
				ScrollControl(ary1_.Size(), 6);
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					page_ = (page_ - 1 + 4) % 4;
				}
				else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT) || apdat_.IsPushSoftLabel(23))
				{
					page_ = (page_ + 1) % 4;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && ary1_.Size() > 0)
				{
					Building building = (Building)ary1_.ElementAt(select_);
					MapChip chip = apdat_.map_.mapchips_[building.yi_][building.xi_];
					if (value1_ != 0)
					{
						apdat_.frmGame_.SetCursor(chip.drawX_ + 30, chip.drawY_ + 15);
					}
					else
					{
						apdat_.frmGame_.StartCatch(chip);
					}
					result_ = 1;
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_NEW_CROP || type_ == TYPE_NEW_LUNCH || type_ == TYPE_PULL_POWER_UP)
			{
				int end = type_ == TYPE_PULL_POWER_UP ? 66 : NEW_CROP_END_FRAME;
				frame_ = (frame_ + 1) % int.MaxValue;
				if (frame_ >= end)
				{
					apdat_.resCom_.seb[8].Frame();
					if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
					{
						return Pop();
					}
				}
				else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					frame_ = end;
				}
			}
			else if (type_ == TYPE_EVENT_LOG)
			{
				ScrollControl(ary1_.Size(), SHOW_EVENT_LOG_H);
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_REQUEST_LIST)
			{
				if (dialog_ != null)
				{
					select_ = dialog_.select_;
					ScrollUpdate(ary1_.Size(), 6);
					dialog_ = null;
				}
				ScrollControl(ary1_.Size(), 6);
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && ary1_.Size() > 0)
				{
					((RequestData)ary1_.ElementAt(select_)).new_ = false;
					dialog_ = new SubForm(TYPE_REQUEST_INFO);
					dialog_.ary1_ = ary1_;
					dialog_.select_ = select_;
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_SALES_REPORT)
			{
				ScrollControl(ary1_.Size(), SHOW_CROP_H);
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) || canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					page_ = (page_ + 1) % 2;
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_NOTES)
			{
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE) || canvas_.CheckKeyPulse(2048))
				{
					return Pop();
				}
			}
			else
			{
				return Update10();
			}
			return true;
		}

		public void SetEvent(int page)
		{
			int id = eventIds_[page];
			frame_ = 0;
			if (resEvents_[id] == null)
			{
				resEvents_[id] = new ResourceManager("img" + id + ".inf", "seb" + id + ".inf", null, null, null, null, null);
				resEvents_[id].Load(RecordStore.ReadRecord(1, 4), 3);
			}
		}

		public object[] GetNotes()
		{
			string title = null;
			string text = null;
			object o = null;
			if (type_ == TYPE_ITEM_LIST1 && list1_ != null && list1_.Length > 0)
			{
				ItemData item = apdat_.itemData_[list1_[select_]];
				title = item.name_;
				text = item.explain_;
				o = item;
			}
			else if (type_ == TYPE_CREATE_ITEM_LIST && ary1_.Size() > 0)
			{
				ItemData item = (ItemData)ary1_.ElementAt(select_);
				title = item.name_;
				text = item.explain_;
				o = item;
			}
			else if (type_ == TYPE_PURCHASE_LICENSE_LIST || type_ == TYPE_EQUIPMENT_LIST)
			{
				Vector v = ary1_;
				if (type_ == TYPE_PURCHASE_LICENSE_LIST ? page_ == 1 : page_ != 0)
				{
					v = ary2_;
				}
				else if (type_ == TYPE_PURCHASE_LICENSE_LIST && page_ == 2)
				{
					v = ary3_;
				}
				if (v.Size() > 0)
				{
					LicenseData license = (LicenseData)v.ElementAt(select_);
					title = license.name_;
					text = license.explain_;
					o = license;
				}
			}
			else if (type_ == TYPE_INVEST_LIST && ary1_.Size() > 0)
			{
				InvestData invest = (InvestData)ary1_.ElementAt(select_);
				title = invest.name_;
				text = invest.explain_;
				o = invest;
			}
			else if (type_ == TYPE_HIDDEN_PLACE_INFO)
			{
				title = place_.name_;
				text = place_.termExplain_;
				o = place_;
			}
			if (title == null)
			{
				return null;
			}
			getNotes_result[0] = title;
			getNotes_result[1] = text;
			getNotes_result[2] = o;
			return getNotes_result;
		}

		public static SubForm MakeNotes(string title, string text)
		{
			SubForm sf = new SubForm(TYPE_NOTES);
			sf.text_ = title;
			sf.text2_ = text;
			return sf;
		}

		public bool IsMenu()
		{
			return type_ == TYPE_MAIN_MENU || type_ == TYPE_INFO_MENU || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_SAVE_MENU || type_ == TYPE_ACTION_MENU || type_ == TYPE_ITEM_MENU;
		}

		public void UpdateMenuLayout()
		{
			int num = menus_ == null ? 0 : menus_.Length;
			menuHeight_ = num * MENUHEIGHT_L + 8 <= view_.GetGameHeight() - configData_[type_][2] - 40 ? MENUHEIGHT_L : MENUHEIGHT_M;
			if (submenuParent_ != null)
			{
				x_ = submenuParent_.x_ + 64;
				y_ = submenuParent_.y_ + (submenuParent_.menuHeight_ - 4) * submenuIndex_ + 1;
			}
		}

		private static int Kouka(int now, int bonus, int limit)
		{
			if (limit > 0 && now + bonus > limit)
			{
				return AppData.ClampMin(limit - now, 0);
			}
			return bonus;
		}

		private void SetResidentKouka(int[] dst, Human human, ItemData item)
		{
			dst[0] = Kouka(human.GetStaminaLimit(), item.bonusStamina_, item.limitStamina_);
			dst[1] = Kouka(human.GetPower(), item.bonusPower_, item.limitPower_);
			dst[2] = Kouka(human.GetBrain(), item.bonusBrain_, item.limitBrain_);
		}

		public void UpdateUseItemResidentKouka()
		{
			for (int i = 0; i < ary1_.Size(); i++)
			{
				SetResidentKouka(qlist1_[i], (Human)ary1_.ElementAt(i), item_);
			}
		}

		public void UpdateItemListResidentKouka()
		{
			for (int i = 0; i < list1_.Length; i++)
			{
				SetResidentKouka(qlist1_[i], human_, apdat_.itemData_[list1_[i]]);
			}
		}

		public void UpdateItemListCropKouka()
		{
			for (int i = 0; i < list1_.Length; i++)
			{
				ItemData item = apdat_.itemData_[list1_[i]];
				qlist1_[i][0] = Kouka(crop_.GetQuantity(), item.bonusQuantity_, item.limitQuantity_);
				qlist1_[i][1] = Kouka(crop_.GetPrice(), item.bonusCropPrice_, item.limitCropPrice_);
				qlist1_[i][2] = Kouka(crop_.GetTaste(0), item.bonusTaste0_, item.limitTaste0_);
				qlist1_[i][3] = Kouka(crop_.GetTaste(1), item.bonusTaste1_, item.limitTaste1_);
				qlist1_[i][4] = Kouka(crop_.GetTaste(2), item.bonusTaste2_, item.limitTaste2_);
				qlist1_[i][5] = Kouka(crop_.GetTaste(3), item.bonusTaste3_, item.limitTaste3_);
			}
		}

		public int[] DrawBuildBack(Graphics g, int x, int y, int w, int h, bool center)
		{
			if (center)
			{
				x -= w / 2;
			}
			AppData.FillRect2(g, x, y, w, h, Graphics.GetColorOfRGB(96, 140, 72), Graphics.GetColorOfRGB(214, 240, 186));
			AppData.FillRect(g, x + 1, y + h - h / 3, w - 2, h / 3 - 1, Graphics.GetColorOfRGB(176, 212, 128));
			return new int[] { x, y, w, h };
		}

		public int[] DrawBuildBack3(Graphics g, int x, int y, int w, int h)
		{
			AppData.FillRect3(g, x, y, w, h, Graphics.GetColorOfRGB(96, 140, 72), Graphics.GetColorOfRGB(176, 212, 128), Graphics.GetColorOfRGB(226, 246, 204));
			return new int[] { x, y, w, h };
		}

		public void DrawCropBigIconBack(Graphics g, int x, int y)
		{
			apdat_.resCom_.seb[31].DrawFrame(g, x, y, apdat_.resCom_.img, 0, -1);
		}

		public void DrawCropParaBar(Graphics g, int x, int y, int w, int h, int value, int max, bool frame)
		{
			if (frame)
			{
				AppData.FillRect2(g, x, y, w, h, Graphics.GetColorOfRGB(163, 163, 163), Graphics.GetColorOfRGB(246, 246, 246));
			}
			else
			{
				AppData.FillRect(g, x, y, w, h, Graphics.GetColorOfRGB(217, 217, 217));
			}
			int len = max <= 0 ? 0 : AppData.Clamp(value * (w - 2) / max, 0, w - 2);
			if (len > 0)
			{
				AppData.FillRect(g, x + 1, y + 1, len, h - 2, Graphics.GetColorOfRGB(88, 196, 88));
			}
		}

		// 共通ウィンドウ: ﾒﾆｭｰ, ﾀﾞｲｱﾛｸﾞ, 会話, 遊び方, ｾｰﾌﾞ, ﾆｭｰｽ, ｸﾘｱﾎﾟｲﾝﾄ
		private void _draw(Graphics g)
		{
			if (IsMenu())
			{
				DrawMenu(g);
			}
			else if (type_ == TYPE_DIALOG || type_ == TYPE_NO_MYMENU || type_ == TYPE_SAVE)
			{
				int top = 70;
				int h = 100;
				AppData.FillRect3(g, 16, top, 208, h, Graphics.GetColorOfRGB(235, 113, 73), Graphics.GetColorOfRGB(255, 178, 134), Graphics.GetColorOfRGB(255, 226, 206));
				apdat_.DrawBox(g, 24, top + 8, 216, top + h - 30);
				TextLayout.Draw(g, text_, 30, top + 12, 180, 52, AppData.COLOR_BLACK, 4, 34);
				if (type_ == TYPE_SAVE)
				{
					if (saveState_ == 2)
					{
						apdat_.resCom_.seb[8].Draw(g, 216, top + h - 6, apdat_.resCom_.img, -1);
					}
				}
				else
				{
					int n = selectButtons_.Length;
					for (int i = 0; i < n; i++)
					{
						DrawCommand(g, selectButtons_[i], 120 + (2 * i - (n - 1)) * 40, top + h - 22, 2, select_ == i, 10, select_ == i);
					}
				}
			}
			else if (type_ == TYPE_TALK)
			{
				int top = 162;
				AppData.FillRect2(g, 4, top, 232, 74, Graphics.GetColorOfRGB(80, 79, 75), Graphics.GetColorOfRGB(250, 250, 240));
				if (human_ != null)
				{
					human_.DrawHumanBustUp(g, 28, top + 40, 1);
				}
				else if (humanCharaIndex_ >= 0 && apdat_.characters_[humanCharaIndex_] != null)
				{
					apdat_.characters_[humanCharaIndex_].DrawBustup(g, 28, top + 40);
				}
				textLay_.Draw(g, 60, top + 8);
				if (textLay_.IsEnd())
				{
					apdat_.resCom_.seb[8].Draw(g, 226, top + 66, apdat_.resCom_.img, -1);
				}
			}
			else if (type_ == TYPE_MANUAL)
			{
				int[] w = DrawWindow(g, 224, 195, LT("遊び方") + " " + (page_ + 1) + "/" + apdat_.manualTexts_.Length, 9, 21, 21, WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW);
				int id = eventIds_[0];
				resEvents_[id].seb[RESEVENT_SEB_MANUAL_KAGO].DrawFrame(g, 120, w[WNDRET_BOX_BOTTOM] - 40, resEvents_[id].img, 0, -1);
				textLay_.Draw(g, w[WNDRET_BOX_LEFT] + 6, w[WNDRET_BOX_TOP] + 6);
			}
			else if (type_ == TYPE_NEWS)
			{
				int[] w = DrawWindow(g, 224, 174, text_, 9, 21, 21, WNDFLAG_BOX | (pagesNum_ > 1 ? WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW : 0));
				int y = w[WNDRET_BOX_TOP] + 4;
				g.SetClip(w[WNDRET_BOX_LEFT], y, w[WNDRET_BOX_WIDTH], NEWS_LINES * 18);
				textLay_.Draw(g, w[WNDRET_BOX_LEFT] + 6, y - page_ * NEWS_LINES * 18);
				g.ClearClip();
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString((page_ + 1) + "/" + pagesNum_, 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
			}
			else if (type_ == TYPE_CLEARPOINT)
			{
				int[] w = DrawWindow(g, 224, 174, LT("クリアポイント"), 9, 21, 21, WNDFLAG_BOX);
				int y = w[WNDRET_BOX_TOP] + 6;
				long total = 0;
				for (int i = 0; i < ary1_.Size(); i++)
				{
					total += ((long[])ary1_.ElementAt(i))[2];
				}
				for (int i = 0; i < SHOW_CLEARPOINT_H && frame_ >= CLEAR_POINT_START_FRAME; i++)
				{
					int n = i + scrollValue_;
					if (n < 0 || n >= ary1_.Size())
					{
						break;
					}
					long[] row = (long[])ary1_.ElementAt(n);
					string name;
					string value = "";
					if (row[0] == POINT_TYPE_SALES)
					{
						name = LT("売上");
						value = YEN(row[1]);
					}
					else if (row[0] == POINT_TYPE_QANTITY)
					{
						name = LT("収容能力");
						value = row[1].ToString();
					}
					else if (row[0] == POINT_TYPE_MONEY)
					{
						name = LT("現金");
						value = YEN(row[1]);
					}
					else
					{
						name = apdat_.eventLog_[(int)row[1]].name_;
					}
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(name, w[WNDRET_BOX_LEFT] + 6, y);
					g.DrawString(value, w[WNDRET_BOX_LEFT] + 130, y, 4);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(StringUtil.Replace(LT("＋<0>pt"), row[2].ToString()), w[WNDRET_BOX_RIGHT] - 6, y, 4);
					y += 24;
				}
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(StringUtil.Replace(LT("合計 <0>pt"), total.ToString()), 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
			}
			else
			{
				_draw2(g);
			}
		}

		private void DrawMenu(Graphics g)
		{
			int num = menus_ == null ? 0 : menus_.Length;
			int h = menuHeight_ - 4;
			int width = 80;
			int left = 2;
			int top = 2;
			if (type_ == TYPE_SAVE_MENU)
			{
				left = 120 - width / 2;
				top = 120;
			}
			AppData.FillRect3(g, left, top, width, num * h + 8, Graphics.GetColorOfRGB(235, 113, 73), Graphics.GetColorOfRGB(255, 178, 134), Graphics.GetColorOfRGB(255, 226, 206));
			for (int i = 0; i < num; i++)
			{
				g.SetColor(menus_[i][1] != 0 ? AppData.COLOR_BLACK : AppData.COLOR_GRAY);
				DrawCommand(g, LT(MENU_STR[menus_[i][0]]), left + width / 2, top + 4 + i * h, 2, select_ == i, 10, select_ == i);
			}
		}

		// 単純なｳｨﾝﾄﾞｳ: ｲﾍﾞﾝﾄ, 設定, 建築, ｺﾝﾃｽﾄ, 雇用, ﾂｱｰ結果, 装備, 補足
		private void _draw6(Graphics g)
		{
			if (type_ == TYPE_EVENT)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				int[] w = DrawWindow(g, 224, 174, string.Empty, 4, 1, 6, WNDFLAG_BOX);
				int id = eventIds_[page_];
				resEvents_[id].seb[RESEVENT_SEB_BG].DrawFrame(g, 120, w[WNDRET_BOX_TOP] + 3, resEvents_[id].img, 0, -1);
				resEvents_[id].seb[RESEVENT_SEB_CHARA].DrawFrame(g, 120, w[WNDRET_BOX_TOP] + 60, resEvents_[id].img, frame_ / 4 % 2, -1);
				TextLayout.Draw(g, eventTexts_[page_], 30, w[WNDRET_BOX_TOP] + 92, 180, 44, AppData.COLOR_BLACK, 4, 34);
				if (frame_ >= 17)
				{
					apdat_.resCom_.seb[8].Draw(g, w[WNDRET_BOX_RIGHT] - 4, w[WNDRET_BOX_BOTTOM] - 5, apdat_.resCom_.img, -1);
				}
			}
			else if (type_ == TYPE_CONFIG)
			{
				int[] w = DrawWindow(g, 224, 174, LT("設定変更"), 9, 21, 21, WNDFLAG_BOX);
				int y = w[WNDRET_BOX_TOP] + 6;
				for (int i = 0; i < CONFIG_NAMES.Length; i++)
				{
					int value = GetTouchValue(CONFIG_VALUES[i], 0);
					if (CONFIG_VALUE_REVERSE[i])
					{
						value = (value + 1) % 2;
					}
					if (i == CONFIG_ORIENTATION)
					{
						value = value == -1 ? 0 : 1;
					}
					if (select_ == i)
					{
						AppData.FillRect(g, w[WNDRET_BOX_LEFT] + 4, y - 3, w[WNDRET_BOX_WIDTH] - 8, 18, AppData.COLOR_SELECT);
					}
					string text = CONFIG_VALUE_NAMES[i].Length > 0 ? CONFIG_VALUE_NAMES[i][value] : value.ToString();
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(CONFIG_NAMES[i], w[WNDRET_BOX_LEFT] + 8, y);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(text, w[WNDRET_BOX_RIGHT] - 40, y, 2);
					y += 22;
				}
			}
			else if (type_ == TYPE_BUILD)
			{
				// the list's update waits a few drawn frames before taking keys
				frame_ = (frame_ + 1) % int.MaxValue;
				int[] list = null;
				int[] w = DrawWindow(g, 224, 174, LT("建築") + " " + (buildCategory_ + 1) + "/" + buildList_.Length, 9, 21, 21, WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW);
				int cw = (w[WNDRET_BOX_WIDTH] - 12) / 2;
				for (int r = 0; r < 3; r++)
				{
					for (int c = 0; c < 2; c++)
					{
						int n = (r + scrollValue_) * 2 + c;
						if (n >= buildList_[buildCategory_].Length)
						{
							break;
						}
						list = buildList_[buildCategory_][n];
						int[] cell = DrawBuildBack3(g, w[WNDRET_BOX_LEFT] + 4 + c * (cw + 4), w[WNDRET_BOX_TOP] + 4 + r * 44, cw, 40);
						if (select_ == n)
						{
							AppData.FillRect(g, cell[0] + 1, cell[1] + 1, cell[2] - 2, 14, AppData.COLOR_SELECT);
						}
						g.SetColor(AppData.COLOR_BLACK);
						if (list[0] == -1)
						{
							g.DrawString(LT("撤去"), cell[0] + cell[2] / 2, cell[1] + 2, 2);
						}
						else if (list[0] == -2)
						{
							g.DrawString(LT("移動"), cell[0] + cell[2] / 2, cell[1] + 2, 2);
						}
						else
						{
							ChipModel model = apdat_.chipModels_[list[1]];
							g.DrawString(model.name_, cell[0] + cell[2] / 2, cell[1] + 2, 2);
							g.SetColor(AppData.COLOR_BLUE);
							g.DrawString(YEN(model.price_), cell[0] + cell[2] - 4, cell[1] + 22, 4);
							if (model.Check(64))
							{
								g.DrawString("x" + apdat_.haveChipModels_[model.id_], cell[0] + 4, cell[1] + 22);
							}
						}
					}
				}
				DrawScroll(g, w, (buildList_[buildCategory_].Length + 1) / 2, 3, 0);
			}
			else if (type_ == TYPE_CONTEST_LIST)
			{
				int[] w = DrawWindow(g, 224, 174, LT("コンテスト一覧"), 9, 21, 21, WNDFLAG_BOX);
				int y = w[WNDRET_BOX_TOP] + 6;
				for (int i = 0; i < SHOW_CONTEST_H; i++)
				{
					int n = i + scrollValue_;
					if (n >= ary1_.Size())
					{
						break;
					}
					ContestData contest = (ContestData)ary1_.ElementAt(n);
					if (select_ == n)
					{
						AppData.FillRect(g, w[WNDRET_BOX_LEFT] + 4, y - 3, 199, 18, AppData.COLOR_SELECT);
						apdat_.resCom_.seb[0].Draw(g, w[WNDRET_BOX_LEFT] + 207, y + 6, apdat_.resCom_.img, -1);
					}
					g.SetColor(contest.new_ ? AppData.COLOR_RED : AppData.COLOR_BLACK);
					g.DrawString(contest.name_, w[WNDRET_BOX_LEFT] + 8, y);
					y += 18;
				}
				DrawScroll(g, w, ary1_.Size(), SHOW_CONTEST_H, 0);
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString(LT("タッチでコンテストを選択"), 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
			}
			else if (type_ == TYPE_EMPLOY)
			{
				data.Character chara = (data.Character)ary1_.ElementAt(select_);
				int[] w = DrawWindow(g, 224, 174, LT("雇用") + " " + (select_ + 1) + "/" + ary1_.Size(), 9, 21, 21, WNDFLAG_BOX | (ary1_.Size() > 1 ? WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW : 0));
				int x = w[WNDRET_BOX_LEFT] + 100;
				int y = w[WNDRET_BOX_TOP] + 8;
				chara.Draw(g, w[WNDRET_BOX_LEFT] + 48, w[WNDRET_BOX_TOP] + 80, 21, 0);
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(chara.GetName(), x, y);
				string[] names = { LT("体力"), LT("労働"), LT("知識") };
				int[] values = { chara.GetStamina(), chara.GetPower(), chara.GetBrain() };
				for (int i = 0; i < names.Length; i++)
				{
					y += 20;
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(names[i], x, y);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(values[i].ToString(), w[WNDRET_BOX_RIGHT] - 8, y, 4);
				}
				y += 24;
				g.SetColor(apdat_.save_.lngs[0] < chara.enterCost_ ? AppData.COLOR_RED : AppData.COLOR_BLUE);
				g.DrawString(StringUtil.Replace(LT("費用 <0>"), YEN(chara.enterCost_)), x, y);
				g.SetColor(AppData.COLOR_BLACK);
				DrawCommand(g, LT("雇用する"), 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2, true, 10, true);
			}
			else if (type_ == TYPE_TOUR_RESULT)
			{
				int[] w = DrawWindow(g, 224, 174, LT("ツアー結果"), 9, 21, 21, WNDFLAG_BOX);
				int y = w[WNDRET_BOX_TOP] + 6;
				for (int i = 0; i < SHOW_TOUR_RESULT_H; i++)
				{
					int n = i + scrollValue_;
					if (n >= ary1_.Size() || frame_ < list2_[n])
					{
						break;
					}
					Human human = (Human)ary1_.ElementAt(n);
					if (select_ == n && frame_ >= value1_)
					{
						AppData.FillRect(g, w[WNDRET_BOX_LEFT] + 4, y - 3, 199, 30, AppData.COLOR_SELECT);
					}
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(human.GetName(), w[WNDRET_BOX_LEFT] + 8, y);
					g.DrawString(StringUtil.Replace(LT("<0>点"), list1_[n].ToString()), w[WNDRET_BOX_RIGHT] - 8, y, 4);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(TourReward(n), w[WNDRET_BOX_LEFT] + 20, y + 14);
					y += 32;
				}
				if (frame_ >= value1_)
				{
					apdat_.resCom_.seb[8].Draw(g, w[WNDRET_BOX_RIGHT] - 4, w[WNDRET_BOX_BOTTOM] - 5, apdat_.resCom_.img, -1);
				}
			}
			else if (type_ == TYPE_TOUR_RESULT_DETAIL)
			{
				Human human = (Human)ary1_.ElementAt(select_);
				Vector scores = (Vector)ary2_.ElementAt(select_);
				int[] w = DrawWindow(g, 224, 174, human.GetName() + " " + (select_ + 1) + "/" + ary1_.Size(), 9, 21, 21, WNDFLAG_BOX | (ary1_.Size() > 1 ? WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW : 0));
				int y = w[WNDRET_BOX_TOP] + 6;
				for (int i = 0; i < scores.Size(); i++)
				{
					int[] s = (int[])scores.ElementAt(i);
					g.SetColor(AppData.COLOR_BLACK);
					g.DrawString(LT("評価") + (i + 1), w[WNDRET_BOX_LEFT] + 8, y);
					g.SetColor(AppData.COLOR_BLUE);
					g.DrawString(s[0] + " + " + s[1], w[WNDRET_BOX_RIGHT] - 8, y, 4);
					y += 18;
				}
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(StringUtil.Replace(LT("合計 <0>点"), list1_[select_].ToString()), 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
			}
			else if (type_ == TYPE_EQUIPMENT_LIST)
			{
				Vector v = page_ == 0 ? ary1_ : ary2_;
				int[] w = DrawWindow(g, 224, 174, page_ == 0 ? LT("移動道具") : LT("作業道具"), 9, 21, 21, WNDFLAG_BOX);
				int y = w[WNDRET_BOX_TOP] + 6;
				for (int i = 0; i < SHOW_EQUIPMENT_H; i++)
				{
					int n = i + scrollValue_;
					if (n >= v.Size())
					{
						break;
					}
					LicenseData license = (LicenseData)v.ElementAt(n);
					if (select_ == n)
					{
						AppData.FillRect(g, w[WNDRET_BOX_LEFT] + 4, y - 3, 199, 20, AppData.COLOR_SELECT);
						apdat_.resCom_.seb[0].Draw(g, w[WNDRET_BOX_LEFT] + 207, y + 6, apdat_.resCom_.img, -1);
					}
					apdat_.resCom_.seb[49].DrawFrame(g, w[WNDRET_BOX_LEFT] + 6, y - 3, apdat_.resCom_.img, license.icon_, -1);
					g.SetColor(apdat_.licenseStock_[license.id_] > 0 || human_.equipment_[page_] == license.id_ ? AppData.COLOR_BLACK : AppData.COLOR_GRAY);
					g.DrawString(license.name_, w[WNDRET_BOX_LEFT] + 26, y);
					g.SetColor(AppData.COLOR_BLUE);
					string have = human_.equipment_[page_] == license.id_ ? LT("装備中") : "x" + apdat_.licenseStock_[license.id_];
					g.DrawString(have, w[WNDRET_BOX_RIGHT] - 8, y, 4);
					y += 20;
				}
				DrawScroll(g, w, v.Size(), SHOW_EQUIPMENT_H, 0);
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString(LT("タッチで装備します"), 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2);
			}
			else if (type_ == TYPE_NOTES)
			{
				int[] w = DrawWindow(g, 224, 174, text_, 9, 21, 21, WNDFLAG_BOX);
				TextLayout.Draw(g, text2_, w[WNDRET_BOX_LEFT] + 6, w[WNDRET_BOX_TOP] + 6, w[WNDRET_BOX_WIDTH] - 12, w[WNDRET_BOX_HEIGHT] - 12, AppData.COLOR_BLACK, 4, 0);
				g.SetColor(AppData.COLOR_BLACK);
				DrawCommand(g, LT("閉じる"), 120, GetBoxFooterY(w[WNDRET_BOX_BOTTOM]), 2, true, 10, true);
			}
			else
			{
				_draw7(g);
			}
		}

		private string TourReward(int n)
		{
			if (list1_[n] < 80)
			{
				return LT("ご褒美なし");
			}
			int value = qlist1_[n][4];
			if (qlist1_[n][3] == TOUR_BONUS_TYPE_MONEY)
			{
				return YEN(value);
			}
			if (qlist1_[n][3] == TOUR_BONUS_TYPE_RESEARCH_POINT)
			{
				return StringUtil.Replace(LT("研究ポイント +<0>"), value.ToString());
			}
			if (qlist1_[n][3] == TOUR_BONUS_TYPE_ITEM)
			{
				return apdat_.itemData_[value].name_;
			}
			return apdat_.chipModels_[value].name_;
		}
	

		// 上下で選択、決定で {ﾒﾆｭｰID, 位置} を返す。戻るで閉じる。
		private int[] FrameMenu()
		{
			int num = menus_ == null ? 0 : menus_.Length;
			if (num > 0 && canvas_.CheckKeyRepeat(Canvas.KEY_UP))
			{
				select_ = (select_ - 1 + num) % num;
			}
			else if (num > 0 && canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
			{
				select_ = (select_ + 1) % num;
			}
			else if (num > 0 && canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && menus_[select_][1] != 0)
			{
				return new int[] { menus_[select_][0], select_ };
			}
			else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3))
			{
				Pop();
			}
			return null;
		}
	
	}
}
