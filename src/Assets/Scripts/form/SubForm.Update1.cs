/*
 * Advances one frame of a stacked menu or dialog form whose behaviour is picked by type_. Each
 * branch reads keys or soft labels through canvas_ and apdat_, moves a wrapped selection, and then
 * pushes a child SubForm, dialog or talk form, pops itself, or clears the menu stack. A branch
 * that pushes a dialog keeps it in dialog_; on a later call, once that dialog has set result_, the
 * same branch reads the result and clears dialog_ before it handles input again. Most exits return
 * the bool from Push, Pop or the form manager, and any path that does not return ends in Update2.
 * The clear-point branch also packs end-of-game statistics into binary slots of sysSave_ before
 * saving.
 */
using System;

using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using form;
using game;
using java.io;
using bririlin.common.cfg;
using java.util;
using bririlin.common;
using bririlin.unity.io;
using data;
using java.lang;

namespace form {
    public partial class SubForm : MyFormBase{private bool Update1() {
			FormManager formMan = FormManager.GetInstance();
			// The modulo wraps the counter to 0 when it reaches int.MaxValue, so the increment
			// never overflows into negative values.
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			// jingle_ is a one-shot request: it is played once and reset to -1 below so the next
			// frame does not replay it.
			if (jingle_ != -1) {
				apdat_.PlayJingle(jingle_);
			}
			jingle_ = -1;
			// The first two seb entries are advanced every frame, whatever the form type.
			apdat_.resCom_.seb[0].Frame();
			apdat_.resCom_.seb[1].Frame();
			if (type_ == TYPE_DIALOG || type_ == TYPE_NO_MYMENU) {
				if (dialog_ != null) {
					int result = dialog_.result_;
					// Clearing dialog_ makes sure a finished child dialog is handled only once.
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
					// Wraps right past the last button, e.g. with 3 buttons select_ 2 becomes 0.
					select_ = (select_ + 1) % selectButtons_.Length;
				} else if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
					// Adding Length before the modulo keeps the value non-negative: select_ 0 with
					// 3 buttons gives (0 - 1 + 3) % 3 = 2.
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				} else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// result_ is set before Pop so the form underneath can read the chosen button
					// index; for TYPE_NO_MYMENU, button 0 also opens GameDefines.URL_SITE.
					result_ = select_;
					formMan.Pop();
					if (type_ == TYPE_NO_MYMENU && result_ == 0) {
						Canvas.OpenBrowser(GameDefines.URL_SITE);
					}
				} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
					// Soft key 3 closes the form without touching result_, so result_ keeps its
					// previous value.
					formMan.Pop();
				}
			} else if (type_ == TYPE_MAIN_MENU) {
				if (dialog_ != null) {
					int dialogResult = dialog_.result_;
					dialog_ = null;
					// A dialog result of -1 closes every menu form at once instead of going back
					// to this menu.
					if (dialogResult == -1) {
						return apdat_.RemoveAllMenuForms();
					}
				}
				// Submenus open 64 pixels to the right and 22 pixels down per selected row plus 1,
				// e.g. select_ 2 places the submenu at y_ + 45.
				int dx = 64;
				// A non-null result means an entry was chosen this frame: element 0 is the menu id
				// and element 1 an index.
				int[] menu = FrameMenu();
				if (menu != null) {
					int menuId = menu[0];
					int menuIndex = menu[1];
					if (menuId == 10) {
						// Event 40 runs only the first time the build screen is opened.
						if (!apdat_.CheckAlreadyEvent(40)) {
							apdat_.ExecEvent(40, null, null);
						}
						// Entries that push a full form without returning reach RemoveAllMenuForms
						// below, as does any id that no branch matches.
						Push(new SubForm(TYPE_BUILD));
					} else {
						SubForm subForm;
						if (menuId == 24) {
							// Submenus return straight away so this menu stays on the stack under
							// them.
							return Push(new SubForm(TYPE_ITEM_MENU, x_ + dx, y_ + 22 * select_ + 1));
						}
						if (menuId == 22) {
							Vector investList = apdat_.GetInvestList();
							// With an empty invest list this menu is popped and only a message
							// dialog is shown.
							if (investList.Size() == 0) {
								Pop();
								return Push(MakeDialog(LT("投資計画が\nありません")));
							}
							subForm = new SubForm(TYPE_INVEST_LIST);
							subForm.ary1_ = investList;
							Push(subForm);
						} else if (menuId == 11) {
							return Push(new SubForm(TYPE_ACTION_MENU, x_ + dx, y_ + 22 * select_ + 1));
						} else {
							if (menuId == 12) {
								return Push(new SubForm(TYPE_INFO_MENU, x_ + dx, y_ + 22 * select_ + 1));
							}
							if (menuId == 0) {
								return Push(new SubForm(TYPE_SYSTEM_MENU, x_ + dx, y_ + 22 * select_ + 1));
							}
						}
					}
					return apdat_.RemoveAllMenuForms();
				}
				// Soft label 7 opens the save form directly from the main menu.
				if (apdat_.IsPushSoftLabel(7)) {
					return Push(new SubForm(TYPE_SAVE));
				}
			}else if (type_ == TYPE_ITEM_MENU) {
				if (dialog_ != null) {
					// A child dialog's result 0 also closes this submenu, and the frame ends with
					// false without reading menu input.
					if (dialog_.result_ == 0) {
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] menu = FrameMenu();
				if (menu != null) {
					int menuId = menu[0];
					int menuIndex = menu[1];
					if (menuId == 15) {
						Vector itemListMenu = apdat_.GetItemListMenu();
						// An empty item list runs event 29 and keeps the menu open instead of
						// opening an empty list form.
						if (itemListMenu.Size() == 0) {
							apdat_.ExecEvent(29, null, null);
							return true;
						}
						SubForm itemForm = new SubForm(TYPE_ITEM_LIST1);
						// The list form takes a plain int array, so the Integer vector is
						// converted first.
						itemForm.list1_ = apdat_.IntegerVectorToIntAry(itemListMenu);
						Push(itemForm);
					} else if (menuId == 20) {
						Push(new SubForm(TYPE_CREATE_ITEM_LIST));
					} else if (menuId == 16) {
						Push(new SubForm(TYPE_PURCHASE_LICENSE_LIST));
					} else if (menuId == 26) {
						Push(new SubForm(TYPE_TOKUSANHIN_LIST));
					}
					return apdat_.RemoveAllMenuForms();
				}
			}else if (type_ == TYPE_ACTION_MENU) {
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] menu = FrameMenu();
				if (menu != null) {
					int menuId = menu[0];
					int menuIndex = menu[1];
					if (menuId == 18) {
						// While a contest operation exists, event 138 runs and the contest list is
						// not opened.
						if (apdat_.contestOperation_ != null) {
							apdat_.ExecEvent(138, null, null);
							return true;
						}
						Push(new SubForm(TYPE_CONTEST_LIST));
					} else if (menuId == 25) {
						Push(new SubForm(TYPE_IMPROVEMENT_CROP_LIST));
					} else if (menuId == 19) {
						// Only request slots that are non-null with state_ 1 are counted; a count
						// of 0 shows a message dialog over this menu.
						int requestCount = 0;
						for (int i = 0; i < apdat_.requestData_.Length; i++) {
							if (apdat_.requestData_[i] != null) {
								if (apdat_.requestData_[i].state_ == 1) {
									requestCount++;
								}
							}
						}
						if (requestCount == 0) {
							return Push(MakeDialog(LT("依頼がありません")));
						}
						Push(new SubForm(TYPE_REQUEST_LIST));
					}
					return apdat_.RemoveAllMenuForms();
				}
			}else if (type_ == TYPE_INFO_MENU) {
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] menu = FrameMenu();
				if (menu != null) {
					int menuId = menu[0];
					int menuIndex = menu[1];
					if (menuId == 13) {
						Push(new SubForm(TYPE_ZENTAI_INFO));
					} else if (menuId == 23) {
						Push(new SubForm(TYPE_FACILITY_GROUP_LIST));
					} else if (menuId == 14) {
						Push(new SubForm(TYPE_RESIDENT_LIST));
					} else if (menuId == 21) {
						int bibleOffset = 1;
						// With bibleData_.Length 10, the limit is 9, so ints[28] at 9 or above
						// shows the empty dialog instead of the form.
						if (apdat_.save_.ints[28] >= apdat_.bibleData_.Length - bibleOffset) {
							return Push(MakeDialog(LT("バイブルがありません")));
						}
						Push(new SubForm(TYPE_BIBLE));
					} else if (menuId == 17) {
						SubForm combinationForm = new SubForm(TYPE_COMBINATION_DETAIL);
						// value1_ -1 is handed to the detail form before it is pushed.
						combinationForm.value1_ = -1;
						Push(combinationForm);
					}
					return apdat_.RemoveAllMenuForms();
				}
			}else if (type_ == TYPE_SYSTEM_MENU) {
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						// Dialog id 99 opens the site; the id set for the title dialog switches to
						// frmTitle_; any other confirmed dialog, such as the quit dialog, removes
						// every form. Other results only clear dialog_.
						if (dialog_.dialogId_ == 99) {
							dialog_ = null;
							Canvas.OpenBrowser(GameDefines.URL_SITE);
						} else {
							if (dialog_.dialogId_ == POINT_DIV_QUANTITY) {
								dialog_ = null;
								return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
							}
							return formMan_.RemoveAllForms();
						}
					}
					dialog_ = null;
				}
				int[] menu = FrameMenu();
				if (menu != null) {
					int menuId = menu[0];
					int menuIndex = menu[1];
					if (menuId == 1) {
						Push(new SubForm(TYPE_SAVE));
					} else if (menuId == 2) {
						Push(new SubForm(TYPE_CONFIG));
					} else if (menuId == 3) {
						Push(new SubForm(TYPE_MANUAL));
					} else if (menuId == 4) {
						// Trial builds show a talk form in place of the ranking form.
						if (Config.TRIAL_VERSION) {
							return Push(MakeTalkForm(0, "ハイスコアは<br>正式版でご利用頂けます!!", null));
						}
						Push(new RankForm());
					} else {
						if (menuId == 5) {
							// When B_NeedCallSDKQuit is set, quitting goes through the SDK call
							// and no confirmation dialog is shown.
							if (GameDefines.B_NeedCallSDKQuit) {
								TalkingDataGA.DoSDKCallQuit();
								return true;
							}
							// The dialog is kept in dialog_ so the next frames read its result
							// above; its dialogId_ is left unchanged, which leads to
							// RemoveAllForms on a confirm.
							dialog_ = MakeDialog(LT("ゲームを終了します"), BUTTONSTR_HAI_IIE, 1);
							return Push(dialog_);
						}
						if (menuId == 9) {
							dialog_ = MakeDialog(En() ? "Return to the title screen without saving?" : "ゲームを保存せず\nタイトルへ戻りますか？", BUTTONSTR_HAI_IIE, 1);
							// This dialogId_ is what tells the handler above to switch to the
							// title form instead of removing all forms.
							dialog_.dialogId_ = POINT_DIV_QUANTITY;
							return Push(dialog_);
						}
					}
					return apdat_.RemoveAllMenuForms();
				}
				// Soft label 11 opens the site while leaving the menu open.
				if (apdat_.IsPushSoftLabel(11)) {
					Canvas.OpenBrowser(GameDefines.URL_SITE);
					return true;
				}
			}else if (type_ == TYPE_SAVE_MENU) {
				// When sound 0 reports state 3, BGM 1 is started again.
				if (apdat_.resSound_.sound[0].GetState() == 3) {
					apdat_.PlayBgm(1);
				}
				if (dialog_ != null) {
					// A confirm pops the save menu with the result_ set when the dialog was opened
					// (1 or 2), so the parent sees which choice was confirmed.
					if (dialog_.result_ == 0) {
						return Pop();
					}
					dialog_ = null;
				}
				int[] menu = FrameMenu();
				if (menu != null) {
					int menuId = menu[0];
					int menuIndex = menu[1];
					// Choice 6 returns result 0 at once, with no confirmation.
					if (menuId == 6) {
						result_ = 0;
						return Pop();
					}
					if (menuId == 7) {
						result_ = 1;
						dialog_ = MakeDialog(LT("今のセーブデータに\n上書きされます"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					}
					if (menuId == 8) {
						result_ = 2;
						dialog_ = MakeDialog(LT("今のセーブデータは\n消えてしまいます"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					}
				}
			}else if (type_ == TYPE_TALK) {
				textLay_.Frame();
				apdat_.resCom_.seb[8].Frame();
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// Fire on a fully shown page moves to the next page; on a page still being
					// typed it calls Flush to show the rest.
					if (textLay_.IsEnd()) {
						textIdx_++;
						if (textIdx_ < textAry_.Length) {
							textLay_.SetText(textAry_[textIdx_]);
						} else {
							// nextIndex_ -1 marks the end of the chain, so the talk form closes.
							if (nextIndex_ == -1) {
								return Pop();
							}
							// Talk entries are tab-separated: character index, next talk index,
							// then one field per page, e.g. "3\t-1\tA\tB" gives character 3, no
							// follow-up and pages A and B.
							string text = AppData.talks_[nextIndex_];
							if (talkArg_ != null) {
								text = StringUtil.Replace(text, talkArg_);
							}
							string[] fields = StringUtil.Split(text, "\t");
							int charaIndex = JInteger.ParseInt(fields[0]);
							// Index -1 falls back to save_.ints[8], and if that is also -1,
							// character 0 is used.
							if (charaIndex == -1) {
								charaIndex = apdat_.save_.ints[8];
							}
							if (charaIndex == -1) {
								charaIndex = 0;
							}
							humanCharaIndex_ = charaIndex;
							nextIndex_ = JInteger.ParseInt(fields[1]);
							// Each entry needs at least three fields, because page 0 is read
							// straight after the copy.
							textAry_ = new string[fields.Length - 2];
							JSystem.Arraycopy(fields, 2, textAry_, 0, fields.Length - 2);
							textIdx_ = 0;
							textLay_.SetText(textAry_[textIdx_]);
						}
					} else {
						textLay_.Flush();
					}
				}
			}else if (type_ == TYPE_EVENT) {
				// In debug builds the debug key sets frame_ to 17, so input is accepted at once.
				if (Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					frame_ = 17;
				}
				// Paging input is accepted only once frame_ has reached 17.
				if (frame_ >= 17) {
					apdat_.resCom_.seb[8].Frame();
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
						page_++;
						if (page_ < eventIds_.Length) {
							// If SetEvent throws for a page, the form closes; the exception is
							// logged only when Config.PRINT is set.
							try {
								SetEvent(page_);
							} catch (Exception ex) {
								if (Config.PRINT) {
									Log.Info(ex);
								}
								return Pop();
							}
						} else {
							return Pop();
						}
					}
				}
			}else if (type_ == TYPE_CONFIG) {
				frame_ = (frame_ + 1) % 20;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
					select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) {
					select_ = (select_ + 1) % CONFIG_NAMES.Length;
				}
				// The stored value is mapped to a display index first: reversed entries swap 0 and
				// 1, and orientation maps the stored -1 to 0 and any other value to 1.
				int touchValue = GetTouchValue(CONFIG_VALUES[select_], 0);
				if (CONFIG_VALUE_REVERSE[select_]) {
					touchValue = (touchValue + 1) % 2;
				}
				if (select_ == CONFIG_ORIENTATION) {
					if (touchValue == -1) {
						touchValue = 0;
					} else {
						touchValue = 1;
					}
				}
				int oldValue = touchValue;
				// The speed entry can be changed only while sysSave_.ints[11] is non-zero; the
				// other entries cycle through CONFIG_VALUE_MAX values.
				if (select_ != CONFIG_SPEED || apdat_.sysSave_.ints[11] != 0) {
					if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
						touchValue = (touchValue - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
						touchValue = (touchValue + 1) % CONFIG_VALUE_MAX[select_];
					}
				}
				// On a change the mapping is undone before storing, e.g. a reversed entry stored
				// as 1 displays 0, Right with a maximum of 2 makes it 1, and 0 is stored.
				if (oldValue != touchValue) {
					if (CONFIG_VALUE_REVERSE[select_]) {
						touchValue = (touchValue + 1) % 2;
					}
					// Orientation index 0 is stored as -1, and index 1 stores the app's current
					// orientation instead of a fixed value.
					if (select_ == CONFIG_ORIENTATION) {
						if (touchValue == 0) {
							touchValue = -1;
						} else {
							touchValue = app_.GetOrientation();
						}
					}
					SetTouchValue(CONFIG_VALUES[select_], touchValue);
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
					try {
						// A failed system save is only logged, and the form still closes.
						apdat_.SaveSystem();
					} catch (Exception ex) {
						if (Config.PRINT) {
							Log.Info(ex);
						}
					}
					return Pop();
				}
			}else if (type_ == TYPE_MANUAL) {
				frame_ = (frame_ + 1) % 20;
				frame2_ = (frame2_ + 1) % int.MaxValue;
				int oldPage = page_;
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) || canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
					// Fire and Right both go to the next page, wrapping from the last page to the
					// first.
					page_ = (page_ + 1) % apdat_.manualTexts_.Length;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
					page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
				}
				// The text layout is reset and flushed only when the page actually changes, so an
				// unchanged page keeps its state.
				if (oldPage != page_) {
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE)) {
					return Pop();
				}
				// ary1_ must hold at least three Human objects for the animation below.
				Human humanA = (Human)ary1_.ElementAt(0);
				Human humanB = (Human)ary1_.ElementAt(1);
				Human humanC = (Human)ary1_.ElementAt(2);
				// B and C move left 3 pixels per frame and jump back to x 220 once they pass below
				// x 20.
				humanB.x_ -= 3f;
				if (humanB.x_ < 20f) {
					humanB.x_ = 220f;
				}
				// value2_ set by C below is cleared when B reaches the x band from 60 to 64.
				if (value2_ == 1 && humanB.x_ >= 60f && humanB.x_ <= 64f) {
					value2_ = 0;
				}
				humanB.frame_ = (humanB.frame_ = (humanB.frame_ + 1) % int.MaxValue);
				humanC.x_ -= 3f;
				if (humanC.x_ < 20f) {
					humanC.x_ = 220f;
					// Wrapping C re-arms value1_ so the next pass near A is counted once.
					value1_ = 1;
				}
				// When C enters the band from 26 to 22 pixels left of A, value3_ counts the pass,
				// and each odd count sets value2_.
				if (value1_ == 1 && humanC.x_ >= humanA.x_ - 26f && humanC.x_ <= humanA.x_ - 22f) {
					value1_ = 0;
					value3_++;
					if (value3_ % 2 == 1) {
						value2_ = 1;
					}
				}
				humanC.frame_ = (humanC.frame_ = (humanC.frame_ + 1) % int.MaxValue);
			}else if (type_ == TYPE_SAVE) {
				// Saving is put off to the second call, so state 0 only moves to state 1.
				if (saveState_ == 0) {
					saveState_ = 1;
				} else if (saveState_ == 1) {
					try {
						apdat_.SaveGame();
						text_ = LT("ゲームセーブ完了");
					} catch (Exception ex) {
						if (Config.PRINT) {
							Log.Info(ex);
						}
						// The failure text adds apdat_.saveLine_ and the exception text to the
						// message.
						text_ = LT("セーブに失敗しました") + "【" + apdat_.saveLine_ + "】" + ex;
					}
					// State 2 keeps the result text until Fire or soft key 3 closes the form.
					saveState_ = 2;
				} else if (saveState_ == 2 && apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3, Canvas.KEY_FIRE)) {
					return Pop();
				}
			}else if (type_ == TYPE_NEWS) {
				frame_ = (frame_ + 1) % 20;
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
					// Left and Right wrap through pagesNum_ pages, which must be at least 1.
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// Fire moves forward without wrapping, so Fire on the last page closes the
					// form.
					page_ += 1;
					if (page_ >= pagesNum_) {
						return Pop();
					}
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
					return Pop();
				}
			}else if (type_ == TYPE_WAIT) {
				// A countdown of frames; a value1_ of 1 or less closes the form on the first call.
				value1_--;
				if (value1_ <= 0) {
					return Pop();
				}
			}else if (type_ == TYPE_CLEARPOINT) {
				// The total score is the sum of column 2 of every long[] row in ary1_.
				long totalScore = 0L;
				for (int j = 0; j < ary1_.Size(); j++) {
					long[] row = (long[])ary1_.ElementAt(j);
					totalScore += row[2];
				}
				int scrollSpeed = 1;
				frame_ = (frame_ + 1) % int.MaxValue;
				// Starting at frame 20, the list auto-scrolls one row per frame up to Size - 4;
				// with 10 rows, frames 20 to 26 set scrollValue_ 0 to 6, and input is read from
				// frame 27.
				if (frame_ >= 20) {
					if (frame_ - 20 <= ary1_.Size() * scrollSpeed - 4) {
						scrollValue_ = (frame_ - 20) / scrollSpeed;
						if (scrollValue_ > ary1_.Size() - 4) {
							scrollValue_ = ary1_.Size() - 4;
						}
					} else {
						if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
							// The finishing event is 403, or 402 when the total beats the stored
							// high score, which also copies the player name from save_.strs[0].
							value1_ = 403;
							if (apdat_.GetHighScore() < totalScore) {
								apdat_.SetHighScore(totalScore);
								apdat_.sysSave_.strs[0] = apdat_.save_.strs[0];
								value1_ = 402;
							}
							Property sysSave_ = apdat_.sysSave_;
							ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
							// Slot 0 holds a (stock index, scaled stock) short pair for each stock
							// entry; a positive stock that scales to 0 is written as 1 so it still
							// differs from none. Values are cast to short, which truncates
							// anything above 32767.
							for (int k = 0; k < apdat_.stock_.Length; k++) {

								StreamUtil.WriteShort(byteArrayOutputStream, (short)k);
								int stockValue = apdat_.stock_[k] * 25 / POINT_DIV_QUANTITY;
								if (apdat_.stock_[k] > 0 && stockValue == 0) {
									stockValue = 1;
								}
								StreamUtil.WriteShort(byteArrayOutputStream, (short)stockValue);
							}
							sysSave_.bins[0] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// Slot 1 lists flag-64 models owned by no company or of type 19, not
							// type 16 and without a crop, with the count held plus the buildable
							// count from the map.
							for (int l = 0; l < apdat_.chipModels_.Length; l++) {
								if (apdat_.chipModels_[l] != null) {
									if (apdat_.chipModels_[l].Check(64)) {
										if ((apdat_.chipModels_[l].company_ == -1 || apdat_.chipModels_[l].type_ == 19) && apdat_.chipModels_[l].type_ != 16 && apdat_.chipModels_[l].crop_ == -1) {
											int modelCount = apdat_.haveChipModels_[l] + apdat_.map_.GetEnableBuildingList(apdat_.chipModels_[l]).Size();
											StreamUtil.WriteShort(byteArrayOutputStream, (short)apdat_.chipModels_[l].id_);
											StreamUtil.WriteShort(byteArrayOutputStream, (short)modelCount);
										}
									}
								}
							}
							sysSave_.bins[1] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// Slot 2 holds the id and chipItemIndex_ of each non-null chip model.
							for (int m = 0; m < apdat_.chipModels_.Length; m++) {
								if (apdat_.chipModels_[m] != null) {
									StreamUtil.WriteShort(byteArrayOutputStream, (short)apdat_.chipModels_[m].id_);
									StreamUtil.WriteShort(byteArrayOutputStream, (short)apdat_.chipModels_[m].chipItemIndex_);
								}
							}
							sysSave_.bins[2] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// Slot 9 holds one int per factory element, scaled by 10 /
							// POINT_DIV_QUANTITY, with positive values kept at least 1.
							for (int n = 0; n < apdat_.factory_.elements_.Length; n++) {
								int elementValue = apdat_.factory_.elements_[n] * 10 / POINT_DIV_QUANTITY;
								if (apdat_.factory_.elements_[n] > 0 && elementValue == 0) {
									elementValue = 1;
								}
								StreamUtil.WriteInt(byteArrayOutputStream, elementValue);
							}
							sysSave_.bins[9] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// Slot 4 lists the indexes of items whose createOk_ is set.
							for (int itemIndex = 0; itemIndex < apdat_.itemData_.Length; itemIndex++) {
								if (apdat_.itemData_[itemIndex] != null) {
									if (apdat_.itemData_[itemIndex].createOk_) {
										StreamUtil.WriteShort(byteArrayOutputStream, (short)itemIndex);
									}
								}
							}
							sysSave_.bins[4] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// Slot 6 lists the indexes of combinations with state_ 1.
							for (int combinationIndex = 0; combinationIndex < apdat_.combinations_.Length; combinationIndex++) {
								if (apdat_.combinations_[combinationIndex] != null) {
									if (apdat_.combinations_[combinationIndex].state_ == 1) {
										StreamUtil.WriteShort(byteArrayOutputStream, (short)combinationIndex);
									}
								}
							}
							sysSave_.bins[6] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							for (int combinationIndex = 0; combinationIndex < apdat_.combinations_.Length; combinationIndex++) {
								if (apdat_.combinations_[combinationIndex] != null) {
									if (apdat_.combinations_[combinationIndex].state_ == 1) {
										StreamUtil.WriteShort(byteArrayOutputStream, (short)combinationIndex);
									}
								}
							}
							sysSave_.bins[6] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// The character count is found in a first pass because it is written
							// as a leading byte before the records.
							int characterCount = 0;
							for (int humanIndex = 0; humanIndex < apdat_.humans_.Size(); humanIndex++) {
								Human human = (Human)apdat_.humans_.ElementAt(humanIndex);
								if (human.type_ == 0) {
									Character character = human.GetCharacter();
									if (character.Check(2)) {
										characterCount++;
									}
								}
							}
							StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)characterCount);
							for (int humanIndex = 0; humanIndex < apdat_.humans_.Size(); humanIndex++) {
								Human human = (Human)apdat_.humans_.ElementAt(humanIndex);
								if (human.type_ == 0) {
									Character character = human.GetCharacter();
									if (character.Check(2)) {
										// Each record is the character id and equipment slots 0
										// and 1, for humans of type 0 whose character passes
										// Check(2).
										StreamUtil.WriteShort(byteArrayOutputStream, (short)character.id_);
										StreamUtil.WriteShort(byteArrayOutputStream, (short)human.equipment_[0]);
										StreamUtil.WriteShort(byteArrayOutputStream, (short)human.equipment_[1]);
									}
								}
							}
							sysSave_.bins[7] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							byteArrayOutputStream = new ByteArrayOutputStream();
							// The header byte is the full cropData_ length, while records are
							// written only for non-null entries, each with its upgrade values
							// divided by 10.
							StreamUtil.WriteByte(byteArrayOutputStream, (sbyte)apdat_.cropData_.Length);
							for (int cropIndex = 0; cropIndex < apdat_.cropData_.Length; cropIndex++) {
								if (apdat_.cropData_[cropIndex] != null) {
									CropData cropData = apdat_.cropData_[cropIndex];
									StreamUtil.WriteShort(byteArrayOutputStream, (short)cropData.id_);
									StreamUtil.WriteShort(byteArrayOutputStream, (short)(cropData.upPrice_ / 10));
									StreamUtil.WriteShort(byteArrayOutputStream, (short)(cropData.upQuantity_ / 10));
									StreamUtil.WriteShort(byteArrayOutputStream, (short)(cropData.upTaste0_ / 10));
									StreamUtil.WriteShort(byteArrayOutputStream, (short)(cropData.upTaste1_ / 10));
									StreamUtil.WriteShort(byteArrayOutputStream, (short)(cropData.upTaste2_ / 10));
									StreamUtil.WriteShort(byteArrayOutputStream, (short)(cropData.upTaste3_ / 10));
								}
							}
							
							sysSave_.bins[8] = byteArrayOutputStream.ToByteArray();
							byteArrayOutputStream.Close();
							// save_.ints[17] is copied into sysSave_.ints[12], and the system data
							// is saved before the event gets "name<TAB>score" with the score
							// comma-separated.
							sysSave_.ints[12] = apdat_.save_.ints[17];
							apdat_.SaveSystem();
							apdat_.ExecEvent(value1_, apdat_.save_.strs[0] + "\t" + AppData.CommaSeparate(totalScore), null);
							return Pop();
						} else if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
							// Manual scrolling is clamped to 0 and Size - 4, so at most four rows
							// are kept in view.
							if (ary1_.Size() > 0) {
								scrollValue_--;
								if (scrollValue_ < 0) {
									scrollValue_ = 0;
								}
							}
						} else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) && ary1_.Size() > 0) {
							scrollValue_++;
							if (scrollValue_ > ary1_.Size() - 4) {
								scrollValue_ = ary1_.Size() - 4;
							}
						}
					}
				}
			}else if (type_ == TYPE_BUILD) {
				// All forms are drawn each frame, and input is ignored for the first 3 frames.
				formMan_.DrawAllForms();
				int waitFrames = 3;
				if (frame_ >= waitFrames) {
					int prevCategory = buildCategory_;
					int prevSelect = select_;
					int categoryMove = 0;
					// The grid has two columns; lastSelect is at least 5 and made odd so the last
					// row is full, e.g. 7 entries give index 6, raised to 7.
					int lastSelect = 5;
					if (buildList_[buildCategory_].Length - 1 > lastSelect) {
						lastSelect = buildList_[buildCategory_].Length - 1;
					}
					if (lastSelect % 2 == 0) {
						lastSelect++;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
						// Up from the top row wraps to the last row in the same column: select_ 1
						// goes to 7, and select_ 0 goes to 7 then down to 6.
						if (select_ - 2 >= 0) {
							select_ -= 2;
						} else {
							int column = select_ % 2;
							select_ = lastSelect;
							if (select_ % 2 != column) {
								select_ = AppData.ClampMin(select_ - 1, 0);
							}
						}
					} else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) {
						// Down from the last row wraps to row 0 in the same column, e.g. select_ 7
						// goes to 0 then up to 1.
						if (select_ + 2 <= lastSelect) {
							select_ += 2;
						} else {
							int column = select_ % 2;
							select_ = 0;
							if (select_ % 2 != column) {
								select_ = AppData.ClampMax(select_ + 1, lastSelect);
							}
						}
					} else if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
						// Left in the left column or Right in the right column switches category
						// instead of moving the cursor.
						if (select_ % 2 == 1) {
							select_--;
						} else {
							categoryMove = -1;
						}
					} else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
						if (select_ % 2 == 0) {
							select_++;
						} else {
							categoryMove = 1;
						}
					}
					if (categoryMove != 0) {
						int categoryCount = 3;
						// The three categories wrap, e.g. (0 - 1 + 3) % 3 = 2; scrollMaximum_ is
						// the row count minus 1, so 7 entries give 3.
						buildCategory_ = (buildCategory_ + categoryMove + categoryCount) % categoryCount;
						scrollMaximum_ = (buildList_[buildCategory_].Length + 1) / 2 - 1;
						scrollValue_ = 0;
						select_ = 0;
						// Entering a category from the right puts the cursor in its right column,
						// index 1.
						if (categoryMove == -1) {
							select_++;
						}
					}
					// select_ can point past the list because the grid is padded, so the length is
					// checked before the entry is read; soft label 12 appears only for real models
					// with flag 32.
					if (select_< buildList_[buildCategory_].Length && buildList_[buildCategory_][select_][0] >= 0 && apdat_.chipModels_[buildList_[buildCategory_][select_][1]].Check(32)) {
						SetSoftLabel(AppData.softLabels_[12], AppData.softLabels_[configData_[type_][1]], null, null);
					} else {
						SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
					}
					// Keeps the selected row inside the 3 visible rows, e.g. row 4 with
					// scrollValue_ 0 sets scrollValue_ to 2.
					int visibleRows = 3;
					int selectRow = select_ / 2;
					if (selectRow >= scrollValue_ + visibleRows) {
						scrollValue_ = selectRow - (visibleRows - 1);
					}
					if (selectRow < scrollValue_) {
						scrollValue_ = selectRow;
					}
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						if (select_ < buildList_[buildCategory_].Length) {
							int[] entry = buildList_[buildCategory_][select_];
							// Entry codes -1 and -2 are actions rather than models: they switch to
							// the game form in destruct mode or chip-change mode. Other entries
							// hold a chipModels_ index in element 1.
							if (entry[0] == -1) {
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								apdat_.frmGame_.DestructMode();
								return true;
							}
							if (entry[0] == -2) {
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								apdat_.frmGame_.ChangeChipMode();
								return true;
							}
							ChipModel chipModel = apdat_.chipModels_[entry[1]];
							int price_ = chipModel.price_;
							// A flag-64 model with none held is blocked by event 98 (flag
							// 2097152), event 99 (owned by a company) or a message dialog.
							if (chipModel.Check(64) && apdat_.haveChipModels_[chipModel.id_] <= 0) {
								if (chipModel.Check(2097152)) {
									apdat_.ExecEvent(98, null, null);
									return true;
								}
								if (chipModel.company_ != -1) {
									apdat_.ExecEvent(99, null, null);
									return true;
								}
								return Push(MakeDialog(LT("数が足りません\n既存の設置物を撤去して下さい")));
							} else {
								// Only a positive price above the funds in save_.lngs[0] blocks
								// building; a price of 0 or less is never blocked.
								if (price_ > 0 && price_ > apdat_.save_.lngs[0]) {
									return Push(MakeDialog(LT("資金が足りません")));
								}
								// The build effect wait and rotation are reset before BuildMode so
								// a new placement starts from a clean state.
								apdat_.frmGame_.buildEffectWait_ = 0;
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								apdat_.frmGame_.buildRotate_ = 0;
								apdat_.frmGame_.BuildMode(entry[1]);
								if (chipModel.type_ == 21 && !apdat_.CheckAlreadyEvent(95)) {
									apdat_.ExecEvent(95, null, null);
								}
								// The hint for frmGame_.state_ 1 or 6 is shown once; the bits
								// 65536 and 131072 in save_.ints[6] record that it was shown.
								if (apdat_.frmGame_.state_ == 1 && !BitUtil.Check(apdat_.save_.ints[6], 65536)) {
									Push(MakeTalkForm(0, LT("画面をスクロールしながら建てる場所を選びます。建物をタッチしながら動かせば細かい調整もできます。"), string.Empty));
									apdat_.save_.ints[6] |= 65536;
								} else if (apdat_.frmGame_.state_ == 6 && !BitUtil.Check(apdat_.save_.ints[6], 131072)) {
									Push(MakeTalkForm(0, LT("これから道を敷きます!!<br>敷き始めたい場所をタッチで決めると、そのままドラッグで道を伸ばせます。"), string.Empty));
									apdat_.save_.ints[6] |= 131072;
								}
								return true;
							}
						}
					}
					else if (apdat_.IsPushSoftLabel(12)) {
						// Category 1 opens crop info for the model's crop_; the other categories
						// open build info only for real entries with flag 32.
						if (buildCategory_ != 1) {
							if (select_ < buildList_[buildCategory_].Length) {
								if (buildList_[buildCategory_][select_][0] >= 0) {
									if (apdat_.chipModels_[buildList_[buildCategory_][select_][1]].Check(32)) {
										SubForm infoForm = new SubForm(TYPE_BUILD_INFO);
										infoForm.chipModel_ = apdat_.chipModels_[buildList_[buildCategory_][select_][1]];
										return Push(infoForm);
									}
								}
							}
						} else {
							int[] entry = buildList_[buildCategory_][select_];
							ChipModel cropModel = apdat_.chipModels_[entry[1]];
							SubForm cropForm = new SubForm(TYPE_CROP_INFO);
							cropForm.crop_ = apdat_.cropData_[cropModel.crop_];
							Vector vector = new Vector();
							vector.AddElement(apdat_.cropData_[cropModel.crop_]);
							cropForm.ary1_ = vector;
							return Push(cropForm);
						}
					}
				}
				if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
					// On close, the new_ flag is cleared on models in state 1 without flag 2 that
					// already have a non-zero modelTable_ count on the map.
					for (int modelIndex = 0; modelIndex < apdat_.chipModels_.Length; modelIndex++) {
						if (apdat_.chipModels_[modelIndex] != null) {
							if (apdat_.chipModels_[modelIndex].state_ == 1 && !apdat_.chipModels_[modelIndex].Check(2)) {
								if (apdat_.chipModels_[modelIndex].new_ && apdat_.map_.modelTable_[apdat_.chipModels_[modelIndex].id_] != 0) {
									apdat_.chipModels_[modelIndex].new_ = false;
								}
							}
						}
					}
					return Pop();
				}
			}else if (type_ == TYPE_BUILD_INFO) {
				if (dialog_ != null) {
					int dialogResult = dialog_.result_;
					dialog_ = null;
					// Any child result other than -1 closes this info form as well.
					if (dialogResult != -1) {
						return Pop();
					}
				}
				frame_ = (frame_ + 1) % 20;
				Building building = null;
				if (mapchip_ != null) {
					building = mapchip_.GetBuilding();
				}
				// Type 16 buildings with a home resident offer two choices, which Left and Right
				// toggle between 0 and 1.
				if (mapchip_ != null && building != null && chipModel_.type_ == 16) {
					if (building.GetHomeResident() != null) {
						if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
							select_ = (select_ - 1 + 2) % 2;
						} else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
							select_ = (select_ + 1 + 2) % 2;
						}
					}
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						if (building.GetHomeResident() != null) {
							// Choice 0 starts catching the resident; choice 1 moves the building
							// unless it is the building under improvement. Either way the form
							// then closes.
							if (select_ == 0) {
								apdat_.frmGame_.StartCatch(building.GetHomeResident());
							} else if (apdat_.improvement_ != null && building == apdat_.improvement_.building_) {
								return Push(MakeDialog(LT("品種改良中のため\n移動できません")));
							} else {
								apdat_.frmGame_.ChangeChipMode(building.GetMapChip(), building.GetModelId());
							}
							return Pop();
						}
						if (building.IsConstructing()) {
							return Pop();
						}
						// Flag 268435456 picks the robot list instead of the character list for
						// hiring; the employ form is kept in dialog_ so its result is read at the
						// top of this branch.
						if (chipModel_.Check(268435456)) {
							if (apdat_.GetEmployRobotList().Size() > 0) {
								dialog_ = new SubForm(TYPE_EMPLOY);
								dialog_.mapchip_ = mapchip_;
								return Push(dialog_);
							}
							return Push(MakeDialog(LT("雇用できる人がいません。")));
						} else {
							if (apdat_.GetEmployCharacterList().Size() > 0) {
								dialog_ = new SubForm(TYPE_EMPLOY);
								dialog_.mapchip_ = mapchip_;
								return Push(dialog_);
							}
							return Push(MakeDialog(LT("雇用できる人がいません。")));
						}
					} else {
						if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
							return Pop();
						}
					}
				} else {
					// There is one page without a map chip, without flag 32768, or while
					// constructing; otherwise two, or three when the model has chip items.
					int pageCount = 2;
					if (chipModel_.Check(32768) && chipModel_.chipItems_.Length > 0) {
						pageCount = 3;
					}
					if (mapchip_ == null || !chipModel_.Check(32768)) {
						pageCount = 1;
					}
					if (building != null && building.IsConstructing()) {
						pageCount = 1;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP)) {
						scrollValue_ = ((scrollValue_ - 1 + pageCount) % pageCount);
					} else if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN)) {
						scrollValue_ = ((scrollValue_ + 1 + pageCount) % pageCount);
					} else if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT)) {
						// For type 19 buildings Left and Right both flip bit 4 of building.flag_.
						if (building != null && chipModel_.type_ == 19) {
							if (BitUtil.Check(building.flag_, 4)) {
								building.flag_ = BitUtil.Off(building.flag_, 4);
							} else {
								building.flag_ = BitUtil.On(building.flag_, 4);
							}
						}
					} else if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT)) {
						if (building != null && chipModel_.type_ == 19) {
							if (BitUtil.Check(building.flag_, 4)) {
								building.flag_ = BitUtil.Off(building.flag_, 4);
							} else {
								building.flag_ = BitUtil.On(building.flag_, 4);
							}
						}
					}
					// Fire closes the form when there is no building or it is being built; for
					// type 19 buildings Fire does nothing.
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						if (building == null) {
							return Pop();
						}
						if (building != null && building.IsConstructing()) {
							return Pop();
						}
						if (!(building != null && chipModel_.type_ == 19)) {
							// Model id 161 replaces this form with the factory info form.
							if (chipModel_.id_ == 161) {
								Pop();
								return Push(new SubForm(TYPE_FACTORY_INFO));
							}
							// On page 0 with a request open for this building, the form is
							// replaced by a request list of every state-1 request, preselecting
							// the last one whose company matches this map chip's model.
							if (building != null && apdat_.ExistRequest(building) && scrollValue_ == 0) {
								Pop();
								SubForm requestForm = new SubForm(TYPE_REQUEST_INFO);
								Vector requests = new Vector();
								int requestSelect = 0;
								for (int requestIndex = 0; requestIndex < apdat_.requestData_.Length; requestIndex++) {
									if (apdat_.requestData_[requestIndex] != null) {
										if (apdat_.requestData_[requestIndex].state_ == 1) {
											requests.AddElement(apdat_.requestData_[requestIndex]);
											if (apdat_.requestData_[requestIndex].company_ == mapchip_.GetModel().company_) {
												requestSelect = requests.IndexOf(apdat_.requestData_[requestIndex]);
											}
										}
									}
								}
								requestForm.select_ = requestSelect;
								requestForm.ary1_ = requests;
								return Push(requestForm);
							}
							// With three pages and no chip item left to develop, Fire just closes
							// the form.
							if (pageCount > 2 && chipModel_.chipItemIndex_ >= chipModel_.chipItems_.Length) {
								return Pop();
							}
							// Development needs flag 32768 and bit 16 of save_.ints[6]; otherwise
							// the form closes.
							if (chipModel_.Check(32768) && BitUtil.Check(apdat_.save_.ints[6], 16)) {
								if (!BitUtil.Check(apdat_.save_.ints[6], 16)) {
									return Push(MakeDialog(LT("現在開発できません。")));
								}
								if (chipModel_.chipItemIndex_ >= chipModel_.chipItems_.Length) {
									return Push(MakeDialog(LT("開発できる特産品が\nありません。")));
								}
								SubForm elementForm = new SubForm(TYPE_USE_ELEMENT_CHIPMODEL_INFO);
								elementForm.chipModel_ = chipModel_;
								Push(elementForm);
							} else {
								return Pop();
							}
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						return Pop();
					}
				}
			}
			// Every path that does not return above, including form types with no branch here,
			// continues into Update2.
			return Update2();
		}
	}

}
