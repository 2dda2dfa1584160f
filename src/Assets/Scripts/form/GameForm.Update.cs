/*
 * Runs one frame of the main game screen. It refreshes the view size, picks the background music
 * and settles a pending dialog result. It then advances effects, companies, buildings, background
 * scripts, the clock, people, tours, contests, breeding and blocks, and dispatches on state_ to
 * the handler for the current mode: normal play, item use, contest block choice, building,
 * removal, planting, moving, road laying, reclaiming or mountain removal. Cursor, key and
 * soft-label input is read only when frameCount is 0; nonzero frames only simulate. errFunc_ and
 * errLine_ are overwritten as work proceeds and reset to -1 when the frame completes.
 */
namespace form {
	using System;
	using System.Runtime;
	using data;
	using game;
	using main;
	using bririlin.common.cfg;
	using bririlin;
	using bririlin.unity;
	using bririlin.unity.form;
	using bririlin.unity.graph;
	using bririlin.unity.math;
	using bririlin.unity.util;
	using UnityEngine;


    using   java.lang;
    using   java.util;
    using Object = System.Object;
using Canvas = bririlin.unity.ui.Canvas;

	public partial class GameForm : MyFormBase {

		/// <summary>
		/// Advances the game screen by one frame. A frameCount of 0 is the frame that reads input.
		/// When frameCount is nonzero, the method returns early if a dialog is pending or another
		/// form is on top. It returns true on normal completion and false when another form covers
		/// a simulated frame, when a tutorial event fires, or after a focused person is acted on.
		/// Several branches return the result of Push instead. The skip parameter is not read here.
		/// </summary>
		private  bool _update(int frameCount, bool skip) {
			//------------------------------------------------------------
			//    実行します.
			//------------------------------------------------------------
			VIEW_W = view_.GetGameWidth();
			// VIEW_Y rows at the top are kept out of the play area height. Both sizes are
			// recomputed every frame, so a change in game size takes effect on the next update.
			VIEW_H = view_.GetGameHeight() - VIEW_Y;
			// errFunc_ and errLine_ are progress markers. They are moved forward at each stage and
			// set to -1 only on a full pass, so values left behind show the stage where the last
			// frame stopped.
			errFunc_ = 1;
			errLine_ = 0;
		
			// bgm
			if (apdat_.improvement_ != null && apdat_.improvement_.IsRunnning()) {
				// 品種改良中はメッセボンバー
				apdat_.PlayBgm(4);
			} else {
				// 日中は軽やかBGM
				apdat_.PlayBgm(apdat_.GetMainBGM());
			}
		
			// ダイアログ処理
			if (dialog_ != null) {
				// A dialog result is handled only on the input frame. Simulated frames return at
				// once and leave dialog_ set, so the result is still there on the next frame with
				// frameCount 0.
				if (frameCount > 0) {
					return true;
				}
				// This matches the block-info dialog opened from contest block selection further
				// down, which sets value1_ to 1. A result of 1 turns the cursor cell into the
				// contest entry.
				if (dialog_.type_ == SubForm.TYPE_BLOCK_INFO 
					&& 	dialog_.result_ == 1) {
					// マップがタッチされた
					int[] loc = GetCurCellLocation();
					MapChip chip = null;
					// mapchips_ is indexed [y][x], while GetCurCellLocation returns {x, y}.
					// CheckDataRange keeps the lookup inside the grid, so a cursor off the map
					// leaves chip null.
					if (apdat_.map_.CheckDataRange(loc[0], loc[1])) {
						chip = apdat_.map_.mapchips_[loc[1]][loc[0]];
					}
					if (chip != null) {
						// The ContestOperation is built from contestData_[contestId_] before
						// contestId_ is cleared below. Reversing those steps would index the array
						// with -1.
						ChangeState(0);
						apdat_.contestOperation_ = new ContestOperation(apdat_.contestData_[contestId_], chip.block_);
						apdat_.ExecEvent(78, null, new int[]{apdat_.GetFirstResident().id_});
						// Event 139 runs at most once, because CheckAlreadyEvent gates it.
						if (!apdat_.CheckAlreadyEvent(139)) {
							apdat_.ExecEvent(139, null, null);
						}
						contestId_ = -1;
						// ary_ was handed to the dialog as ary2_. It is emptied together with
						// clearing dialog_ so that no stale selection list survives the contest
						// start.
						ary_.RemoveAllElements();
						dialog_ = null;
						return true;
					}
				}
				// When the dialog is not a confirmed block choice on a valid chip, it is dropped
				// here. The finally block clears dialog_ either way, so the same result is never
				// handled twice.
				try {
					int dialogId = dialog_.dialogId_;
				} finally {
					dialog_ = null;
				}
			}
		
			// フレーム増加
			frame_ = (frame_ + 1) % int.MaxValue;
			// hour is the game time divided by 3600. For example, a time of 47700 gives hour 13.
			// It is recomputed after ProgressTime moves the clock.
			int hour = apdat_.GetTime() / 3600;
		
			// 背景スクリプトの更新
			apdat_.UpdatePassiveScript();
		
			// 他のフォームがトップにある
			if (frameCount > 0 && formMan_.GetTopForm() != this) {
				return false;
			}
		
			// travxyの移動
			if (state_ == 3 || isBuildTrack_) {
				int x = -1;
				int y = -1;
				// 移動先座標を求める
				if (catchHuman_ != null) {
					x = (int) catchHuman_.x_;
					y = (int) catchHuman_.y_ - 10 - catchHuman_.h_;
				} else {
					x = catchMapChip_.drawX_ + 30;
					y = catchMapChip_.drawY_ + 15;
				}
				x = Graph.Easing(catchStartCursorX_, x, 5, catchFrame_, 0);
				y = Graph.Easing(catchStartCursorY_, y, 5, catchFrame_, 0);
				SetCursor(x, y);
				// 1. mouse関連挿入
				cursorHideWait_ = 40;
				// 移動終わり
				if ((++catchFrame_) >= 6) {
					if (state_ == 3) {
						ChangeState(0);
					} else {
						isBuildTrack_ = false;
					}
				}
			}

			// While build tracking is active, the rest of the frame is skipped, including effects,
			// companies, state handling and input.
			if (isBuildTrack_) {
				return true;
			}
		
			// UpdateEffect receives int.MaxValue in every state except 8, which passes a fixed
			// value instead.
			int type = int.MaxValue;
			if (state_ == 8) {
				type = 164544;
			}
			apdat_.UpdateEffect(type);
			// companyData_ may contain empty slots. These are skipped rather than updated.
			for (int i = 0; i < apdat_.companyData_.Length; i++) {
				if (apdat_.companyData_[i] == null) {
					continue;
				}
				apdat_.companyData_[i].Update();
			}
			// Building effect and combination effect animations advance every frame, in any state,
			// before the mode-specific handling.
			for (int i = 0; i < apdat_.map_.buildings_.Size(); i++) {
				Building building = (Building) apdat_.map_.buildings_.ElementAt(i);
				building.UpdateEffect();
				building.UpdateCmbEffect();
			}
		
			// diffKeyTime_ is the time in milliseconds since the previous input frame, clamped to
			// 0..1000. A 5000 ms pause reads as 1000, and a clock that steps backward reads as 0.
			if (frameCount == 0) {
				long current = JSystem.CurrentTimeMillis();
				diffKeyTime_ = AppData.Clamp(current - lastKeyTime_, 0, 1000);
				lastKeyTime_ = current;
				apdat_.drawCounter_ = (apdat_.drawCounter_ + 1) % int.MaxValue;
			}		

			errLine_ = DLGID_TESTLIMIT;
		
			// 状態による色々処理
			if (apdat_.IsTopForm(this)) {
				// The weather news timer runs down only while this form is on top and in state 0,
				// 3 or 7. Once the timer drops below 0, the texts are cleared.
				if (state_ == 0 || state_ == 3 || state_ == 7) {
					//天気ニュース消去
					if (apdat_.weatherTexts_ != null) {
						apdat_.weatherNewsFrame_--;
						if (apdat_.weatherNewsFrame_ < 0) {
							apdat_.weatherTexts_ = null;
						}
					}
				
					// save_.ints[50] is held at -1 unless save_.ints[2] is 3. In that case it
					// counts up once per frame from hour 18 onward, but only when next month falls
					// in a different season. The fire key below reads this counter.
					if (apdat_.save_.ints[2] == 3) {
						// デコポン後
						// 次コンテストの季節が変わるなら1ヶ月にする
						int nextContest = (apdat_.save_.ints[1] + 1 + 12) % 12;
						if (apdat_.GetSeason() != apdat_.GetSeason(nextContest)) {
							if (hour >= 18) {
								apdat_.save_.ints[50]++;
							}
						}
					} else {
						apdat_.save_.ints[50] = -1;
					}
				}
			}
		
			// travルレ実行
			if (state_ == 3 || 
				state_ == 7 ||
				state_ == STATE_CATCH_ENLARGE ||
				state_ == STATE_CATCH_EXPLORATION_EXPLAIN ||
				state_ == STATE_CATCH_EXPLORATION_OK) {
				// States 3 and 7 and the three catch states share the cursor glide. In state 3 the
				// earlier block has already moved the cursor and advanced catchFrame_ this frame,
				// so both increments count toward the six steps.
				int x = -1;
				int y = -1;
				// 移動先座標を求める
				if (catchHuman_ != null) {
					x = (int) catchHuman_.x_;
					y = (int) catchHuman_.y_ - 10 - catchHuman_.h_;
				} else {
					x = catchMapChip_.drawX_ + 30;
					y = catchMapChip_.drawY_ + 15;
				}
				x = Graph.Easing(catchStartCursorX_, x, 5, catchFrame_, 0);
				y = Graph.Easing(catchStartCursorY_, y, 5, catchFrame_, 0);
				SetCursor(x, y);
				// 1. mouse関連挿入
				cursorHideWait_ = 40;
				// 移動終わり
				if ((++catchFrame_) >= 6) {
					// When a state 7 glide ends, the build info form for the caught chip opens and
					// the frame ends there.
					if (state_ == 7) {
						ChangeState(0);
						SubForm form = new SubForm(SubForm.TYPE_BUILD_INFO);
						form.mapchip_ = catchMapChip_;
						Push(form);
						return true;
					} else if (state_ == STATE_CATCH_ENLARGE) {
						// A reclaim catch hands over to state 9, which plays out the reclaim
						// further down.
						ChangeState(9);
						return true;
					} else if (state_ == STATE_CATCH_EXPLORATION_EXPLAIN) {
						apdat_.ExecEvent(57, null, null);
						ChangeState(0);
					} else if (state_ == STATE_CATCH_EXPLORATION_OK) {
						// This state holds until frame_ reaches 20, returning true on each earlier
						// frame so nothing below runs.
						if (frame_ >= 20) {
							ChangeState(0);
						} else {
							return true;
						}
					} else if (catchMapChip_ != null && contestId_ != -1) {
						ChangeState(STATE_CONTEST_SELECT);
					} else {
						ChangeState(0);
					}
				}				
			}
		
			errLine_ = 200;
			if (state_ == 0) {
				errLine_ = 300;
		
				// チュートリアルイベントのチェック
				errLine_ = 305;
				// Tutorial events are read from index 300 upward. The first event not yet seen
				// whose terms script passes is run, and the frame ends with false, so at most one
				// starts per frame.
				for (int tid = 300; tid < apdat_.eventData_.Length; tid++) {
					if (apdat_.eventData_[tid] == null || apdat_.CheckAlreadyEvent(apdat_.eventData_[tid].id_)) {
						continue;
					}
					if (apdat_.CheckTermScript(apdat_.eventData_[tid].termsScript_, null)) {
						apdat_.ExecEvent(apdat_.eventData_[tid].id_, null, null);
						return false;
					}
				}
				Script();
				// ディレイイベント
				errLine_ = 310;
				// size is cached and adjusted by hand because elements are removed during the
				// forward loop.
				int size = apdat_.delayEvents_.Size();
				for (int i = 0; i < size; i++) {
					DelayEvent event_ = (DelayEvent) apdat_.delayEvents_.ElementAt(i);
					// A delayed event with hour_ set waits until the clock reaches that hour. It
					// then clears hour_ to -1, and its wait_ countdown starts on the same frame.
					if (event_.hour_ != -1) {
						if (hour == event_.hour_) {
							event_.hour_ = -1;
						} else {
							continue;
						}
					}
					event_.wait_--;
					if (event_.wait_ <= 0) {
						// 終わり
						apdat_.delayEvents_.RemoveElementAt(i);
						// Stepping i and size back keeps the loop from skipping the element that
						// shifted into the removed slot. For example, with 3 events and removal at
						// i = 1, the old third event is checked next at index 1.
						i--;
						size--;
						// rideChara_ is written to save slot 8 before the delayed script runs.
						apdat_.save_.ints[8] = event_.rideChara_;
						apdat_.ExecuteScript(apdat_.GetDelayScript(event_.delayId_), true, event_.args_, event_.argi_, event_.line_);
					}
				}
		
				errLine_ = 315;
				// The two seb entries advance only on input frames, not on simulated ones.
				if (frameCount == 0) {
					apdat_.resCom_.seb[0].Frame();
					apdat_.resCom_.seb[1].Frame();
				}
				// Event 414 fires once, when the model table count at index 161 is positive and
				// bit 16 of save_.ints[6] is not set.
				if (apdat_.map_.modelTable_[161] > 0) {
					if (!BitUtil.Check(apdat_.save_.ints[6], 16)) {
						if (!apdat_.CheckAlreadyEvent(414)) {
							apdat_.ExecEvent(414, null, null);
						}
					}
				}
				int UPDATE_ITEM_PERIOD = 240;
				// itemTime and oldTime capture the clock before ProgressTime moves it. The item
				// checks below compare before and after values to detect thresholds crossed this
				// frame.
				int itemTime = apdat_.save_.ints[3];
				int oldTime = apdat_.GetTime();
				//イベントやアイテム発生に関わるフレーム数更新
				ProgressTime(UPDATE_ITEM_PERIOD, frameCount);

				errLine_ = 320;
				int inTime = apdat_.GetTime();
				hour = inTime / 3600;
				
				//無料版の年数制限
				if (Config.TRIAL_VERSION) {
					int beforePeriod = apdat_.save_.ints[2];
					if (((apdat_.save_.ints[0] >= 1 && apdat_.save_.ints[1] >= 11 && beforePeriod >= 3 && hour >= 23)
						|| (apdat_.save_.ints[0] >= 2))) {
						Push(SubForm.MakeTalkForm(0, LT("おつかれさまでした。\nここでLite版は終了となります"), null));
						Push(SubForm.MakeTalkForm(0, LT("なお製品版では年数制限なく心ゆくまでゲームが遊べ、素敵な農園を経営できます。"), null));
						Push(SubForm.MakeTalkForm(0, LT("このあと正式版のサイトにアクセスすることが出来ます。"), null));
						dialog_ = SubForm.MakeTalkForm(0, LT("それではまた会いましょう。"), null);
						dialog_.dialogId_ = DLGID_TESTLIMIT;
						return Push(dialog_);
					}
				}
								
				// 観光地探し画面イベント
				if (apdat_.save_.ints[17] < 10 && !apdat_.CheckAlreadyEvent(65)) {
					apdat_.ExecEvent(65, null, null);
				}
		
				// This fires once. save_.ints[13] goes from 0 to 1 when save_.ints[0] is 15 with
				// save_.ints[1] >= 3, or when save_.ints[0] >= 16, because && binds tighter than
				// ||. The system save is written at once, before event 401 and the clear form.
				if (apdat_.save_.ints[13] == 0) {
					if (apdat_.save_.ints[0] == 15 && apdat_.save_.ints[1] >= 3 
						|| apdat_.save_.ints[0] >= 16) {
						apdat_.save_.ints[13] = 1;
						apdat_.sysSave_.ints[11] = 1;
						apdat_.SaveSystem();
						apdat_.ExecEvent(401, apdat_.save_.strs[0] + "\t" + 16, null);
						return Push(new SubForm(SubForm.TYPE_CLEARPOINT));
					}
				}
		
				// リアルタイムタイマー処理
				bool isReset = false;
				isReset = false;

				//拾うアイテム系
				errLine_ = 330;
				// This fires only on the frame where the clock crosses 47700, for example from
				// 47650 to 47720. It does not fire on frames that start at or past the threshold.
				if (oldTime < 47700 && 47700 <= inTime) {
					// お昼の物
					isReset = apdat_.UpdateFindItems(2, true, true);
				}
				// This crossing compares the pre-update save_.ints[3] with its value after
				// ProgressTime. It is skipped at night, and also when the noon refresh already ran
				// this frame.
				if (!isReset && !apdat_.CheckNightTime() && itemTime < 43200 && 43200 <= apdat_.save_.ints[3]) {
					// 夕方の物
					isReset = apdat_.UpdateFindItems(1, true, true);
				}
				// In daytime, save_.ints[7] counts down each frame. At 0 or below, and with no
				// popups showing, one floating item is tried. Success waits 60 frames before the
				// next try; failure retries after 20.
				if (!isReset && !apdat_.CheckNightTime()) {
					apdat_.save_.ints[7]--;
					if (apdat_.save_.ints[7] <= 0 && apdat_.popupMessages_.Size() == 0) {
						isReset = apdat_.UpdateFindItems(0, true, true);	//浮かびあがるアイテム一つ
						if (isReset) {
							apdat_.save_.ints[7] = 60;
						} else {
							apdat_.save_.ints[7] = 20;
						}
					}
				}
		
				errLine_ = 335;
				// 動き系
				for (int i = 0; i < apdat_.humans_.Size(); i++) {
					Human human = (Human) apdat_.humans_.ElementAt(i);
					human.Control();
				}
				errLine_ = 340;
				int count = 0;
				// 更新系
				for (int i = 0; i < apdat_.humans_.Size(); i++) {
					Human human = (Human) apdat_.humans_.ElementAt(i);
					human.Update();
					// count is the number of type 1 people without flag 128. It is compared
					// against the spawn cap below.
					if (human.type_ == 1 && !BitUtil.Check(human.flag_, 128)) {
						count++;
					}
				}

				// 観覧者出現処理
				errLine_ = 345;
				// While save_.ints[35] is positive it counts down, and the spawn cap is raised by
				// save_.ints[34].
				if (apdat_.save_.ints[35] > 0) {
					apdat_.save_.ints[35]--;
				}
				// Spawning needs bit 2 of save_.ints[6]. The save slot indexed by BOTTOM_INFO_BAR
				// serves as the countdown to the next spawn check.
				if (BitUtil.Check(apdat_.save_.ints[6], 2)) {
					if (apdat_.save_.ints[BOTTOM_INFO_BAR] > 0) {
						apdat_.save_.ints[BOTTOM_INFO_BAR]--;
					}
					if (apdat_.save_.ints[BOTTOM_INFO_BAR] <= 0) {
						int max = 40;
						if (apdat_.save_.ints[35] > 0) {
							max += apdat_.save_.ints[34];
						}
						int n = 0;
						if (apdat_.cachePopular_ == -1) {
							apdat_.cachePopular_ = apdat_.GetPopular();
						}
						// The target count is 3 plus popularity / 20, capped at max. A popularity
						// of 250 gives 3 + 12 = 15. A popularity of 1000 gives 53, which is cut to
						// 40 unless the bonus slot raises the cap.
						n = 3 + apdat_.cachePopular_ / 20;
						if (n >= max) {
							n = max;
						}
						if (count < n) {
							// At most one person is added per check. The character is picked at
							// random from the full customer list.
							Vector custos = apdat_.GetAllCustomerList();
							if (custos.Size() > 0) {
								int idx = AppData.Random(custos.Size());
								data.Character chara = (data.Character) custos.ElementAt(idx);
								Human human = new Human(1, chara.id_);
								apdat_.humans_.AddElement(human);
							}
						}
						// The next spawn check is scheduled as the sum of two random draws, one of
						// them scaled by 5.
						apdat_.save_.ints[BOTTOM_INFO_BAR] = 5 * AppData.Random(3) +  AppData.Random(40);
					}
				}
		
				Appear();
		
				// ツアー進行
				errLine_ = 350;
				// A tour in state 4 is finishing. On its frame 1, event 32 runs if a type 1
				// investment for this tour passes Check(4); otherwise event 80 runs, and the
				// result form opens.
				if (apdat_.tourOperation_ != null) {
					apdat_.tourOperation_.Update();
					if (apdat_.tourOperation_.state_ == 2) {
						// nop
					} else if (apdat_.tourOperation_.state_ == 4) {
						if (apdat_.tourOperation_.frame_ == 1) {
							// 終了イベント
							bool investInvite = false;
							//招待パック解除に必要な出資契約だけ出しておく
							for (int i = 0; i < apdat_.investData_.Length; i++) {
								if (apdat_.investData_[i] == null) {
									continue;
								}
								if (apdat_.investData_[i].type_ != 1) {
									continue;
								}
								if (apdat_.investData_[i].tour_ != apdat_.tourOperation_.tour_.id_) {
									continue;
								}
								if (!apdat_.investData_[i].Check(4)) {
									continue;
								}
								investInvite = true;
								break;
							}
							if (investInvite) {
								apdat_.ExecEvent(32, null, null);
							} else {
								apdat_.ExecEvent(80, null, null);
							}
							
							SubForm form = new SubForm(SubForm.TYPE_TOUR_RESULT);
							Push(form);
						}
						// From frame 30, the first type 1 investment tied to this tour moves to
						// state 1 when the tour has flag 1024 and the invite was not finished, or
						// to state 3 otherwise. The tour is then cleared and the finished tour
						// count rises.
						if (apdat_.tourOperation_.frame_ >= 30) {
							for (int i = 0; i < apdat_.investData_.Length; i++) {
								if (apdat_.investData_[i] == null) {
									continue;
								}
								if (apdat_.investData_[i].type_ != 1) {
									continue;
								}
								if (apdat_.investData_[i].tour_ != apdat_.tourOperation_.tour_.id_) {
									continue;
								}
								if (apdat_.tourOperation_.tour_.Check(1024) && !apdat_.tourOperation_.finishInvite_) {
									apdat_.investData_[i].ChangeState(1);
								} else {
									apdat_.investData_[i].ChangeState(3);
								}
								break;
							}
							apdat_.tourOperation_ = null;
							apdat_.save_.ints[26] = AppData.ClampMax(apdat_.save_.ints[26] + 1, int.MaxValue);
						}
					}
				}
		
				// コンテスト進行
				errLine_ = 345;
				// A contest advances over two frames. State 1 runs event 79 and pushes the prepare
				// and to-contest forms, then moves to state 2. On a later frame, state 2 pushes
				// ContestForm and clears the operation.
				if (apdat_.contestOperation_ != null) {
					if (apdat_.contestOperation_.state_ == 1) {
						Human human = apdat_.contestOperation_.resident_;
						// The fallback to the first resident applies only to the event argument.
						// The to-contest form still receives contestOperation_.resident_ as it is.
						if (human == null) {
							human = apdat_.GetFirstResident();
						}
						apdat_.ExecEvent(79, null, new int[]{human.id_});
						apdat_.contestOperation_.ChangeState(2);
						SubForm form = new SubForm(SubForm.TYPE_CONTEST_PREPARE);
						form.mapchip_ = apdat_.contestOperation_.block_.mapchip_;
						form.contest_ = apdat_.contestOperation_.contest_;
						Push(form);
						form = new SubForm(SubForm.TYPE_TO_CONTEST);
						form.human_ = apdat_.contestOperation_.resident_;
						form.contest_ = apdat_.contestOperation_.contest_;
						Push(form);
					} else if (apdat_.contestOperation_.state_ == 2) {
						ContestForm form = new ContestForm();
						form.contest_ = apdat_.contestOperation_.contest_;
						form.crop_ = apdat_.contestOperation_.block_.crop_;
						form.block_ = apdat_.contestOperation_.block_;
						form.resident_ = apdat_.contestOperation_.resident_;
						Push(form);
						apdat_.contestOperation_ = null;
					}

				}
		
				// 品種改良中の物の更新
				errLine_ = 355;
				if (apdat_.improvement_ != null) {
					apdat_.improvement_.Update();
					Human human = apdat_.improvement_.human_;
					// In state 11, the run moves to state 9 once the breeding person reaches state
					// 7. State 12 finishes the run: the person leaves the visited building and
					// returns to state 0.
					if (apdat_.improvement_.state_ == 11) {
						//入力
						if (human.state_ == 7) {
							//選択状態になっている
							apdat_.improvement_.ChangeState(9);
						}
					} else if (apdat_.improvement_.state_ == 12) {
						//改良終了
						if (human.visit_ != null) {
							human.visit_.humans_.RemoveElement(human);
						}
						human.visit_ = null;
						human.ChangeState(0);
						// For type 2 runs, a failed attempt keeps its data, character position and
						// background state on the crop so they can be reused. A success clears
						// them and opens the crop power-up form.
						if (apdat_.improvement_.type_ == 2) {
							//作物のために取っておく
							if (!apdat_.improvement_.success_) {
								apdat_.improvement_.crop_.imprData_ = apdat_.improvement_.data_;
								apdat_.improvement_.crop_.imprCharaX_ = apdat_.improvement_.charaX_;
								apdat_.improvement_.crop_.imprBgState_ = apdat_.improvement_.bgState_;
							} else {
								if (apdat_.improvement_.crop_.imprData_ != null) {
									apdat_.improvement_.crop_.imprData_.RemoveAllElements();
								}
								apdat_.improvement_.crop_.imprCharaX_ = 0;
								apdat_.improvement_.crop_.imprBgState_ = 0;
								SubForm form = new SubForm(SubForm.TYPE_CROP_POWER_UP);
								form.crop_ = apdat_.improvement_.crop_;
								Push(form);
							}
						}	
						if (apdat_.improvement_.success_) {
							apdat_.improvement_.Bonus();
						} else {
							apdat_.improvement_.Faile();
						}
						apdat_.improvement_ = null;
					}
				}

				errLine_ = 360;

				for (int i = 0; i < apdat_.map_.blocks_.Size(); i++) {
					Block block = (Block) apdat_.map_.blocks_.ElementAt(i);
					block.Update();
				}
				// A focused person who has left humans_ is dropped, so later code never targets a
				// removed person.
				if (focus_ != null && apdat_.humans_.IndexOf(focus_) == -1) {
					focus_ = null;
				}
		
				//建物の更新
				errLine_ = 365;
				bool bchange = false;
				bool suyamaSetting = false;
				// update_ is switched off while buildings update so that each change does not
				// trigger a full map pass. Once the loop ends, a single recalculation runs if any
				// building changed.
				apdat_.map_.update_ = false;
				for (int i = 0; i < apdat_.map_.buildings_.Size(); i++) {
					Building building = (Building) apdat_.map_.buildings_.ElementAt(i);
					if (building.Update()) {
						bchange = true;
						// A changed type 16 building without a resident starts a home catch. A
						// change to any other type marks the popularity and appeal caches for
						// recomputation.
						if (building.GetModel().type_ == 16) {
							if (building.resident_ == null) {
								//巣山状態（入居者）
								StartCatchHome(building.GetMapChip());
							}
						} else {
							suyamaSetting = true;
						}
						building.UpdateCombinations(true, false, true, false);
					}
				}
				apdat_.map_.update_ = true;

				errLine_ = 370;
				if (bchange) {
					//変化があった
					apdat_.map_.UpdateModelTable();
					apdat_.map_.UpdateAroundCombination();
					apdat_.frmGame_.ResetOffscreen();
					if (suyamaSetting) {
						apdat_.cachePopular_ = -1;
						apdat_.cacheAppeal_ = -1;
					}
				}
				// A value of -1 marks a cache as stale. Both caches are refilled here, so code
				// after this point always sees computed values.
				if (apdat_.cachePopular_ == -1) {
					apdat_.cachePopular_ = apdat_.GetPopular();
				}
				if (apdat_.cacheAppeal_ == -1) {
					apdat_.cacheAppeal_ = apdat_.GetAppeal();
				}

				// ユーザ処理
				if (frameCount == 0 && state_ == 0) {
					focusWait_--;
					bool moved = MoveCursor();
					if (moved) {
						// When the cursor moves, focus goes to the first visible person whose
						// touch box contains the cursor. The box is BOTTOM_INFO_BAR wide and 34
						// tall, centred on the person and ending at their head height.
						int[] clk = GetCurCellLocation();
						//人物の直線状の最も近い人を探す
						Human touched = null;
						int TOUCH_W = BOTTOM_INFO_BAR;
						int TOUCH_H = 34;
						int x = apdat_.save_.ints[4];
						int y = apdat_.save_.ints[5];
						for (int i = 0; i < apdat_.humans_.Size(); i++) {
							Human human = (Human) apdat_.humans_.ElementAt(i);
							if ((human.Visible() && human.type_ == 0)
								|| human.Visible()) {
								if (BririlinMath.CheckHitPointRect(x, y, (int) human.x_ - TOUCH_W / 2, (int) (human.y_ - TOUCH_H - human.h_), TOUCH_W, TOUCH_H)) {
									touched = human;
									break;
								}
							}
						}
						if (focus_ != null && apdat_.humans_.IndexOf(focus_) == -1) {
							focus_ = null;
						}
						// With nothing touched, the current focus is dropped when the cursor cell
						// has flag 32 or when focusWait_ has run out. Touching someone sets focus
						// with a grace of 6 frames.
						if (touched == null) {
							if (focus_ != null) {
								if (apdat_.map_.CheckDataRange(clk[0], clk[1])) {
									MapChip chip = apdat_.map_.mapchips_[clk[1]][clk[0]];
									if (chip.Check(32)) {
										focus_ = null;
									}
								}
								if (focusWait_ <= 0) {
									focus_ = null;
								}
							}
						} else {
							focus_ = touched;
							focusWait_ = 6;
						}
						trackingFocus_ = false;
					} else if (!trackingFocus_ && cursorHideWait_ > 0) {
						int TOUCH_W = BOTTOM_INFO_BAR;
						int TOUCH_H = 34;
						//人物の直線状の最も近い人を探す
						Human touched = null;
						int x = apdat_.save_.ints[4];
						int y = apdat_.save_.ints[5];
						for (int i = 0; i < apdat_.humans_.Size(); i++) {
							Human human = (Human) apdat_.humans_.ElementAt(i);
							if (human.Visible() 
								&& human.type_ == 0 
								&& BririlinMath.CheckHitPointRect(x, y, (int) human.x_ - TOUCH_W / 2, (int) (human.y_ - TOUCH_H - human.h_), TOUCH_W, TOUCH_H)) {
								touched = human;
								break;
							}
						}
						if (touched != null) {
							focus_ = touched;
							focusWait_ = 6;
						}
					}
					// While tracking, the cursor is pinned above the focused person's head.
					// Tracking stops if the focus is lost.
					if (trackingFocus_) {
						if (focus_ == null) {
							trackingFocus_ = false;
						} else {
							SetCursor((int) focus_.x_, (int) (focus_.y_ - 10 - focus_.h_));
						}
					}

					// The fire key is handled in priority order: the fast-forward counter first,
					// then the focused person, then the map cell under the cursor.
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
					
						//フォーカスが当たっているかどうか
						if (apdat_.save_.ints[50] != -1 && apdat_.save_.ints[50] < 90) {
							//観光地探し成功後は早送りつみ
							if (apdat_.save_.ints[50] < 15) {
								apdat_.save_.ints[50] = 15;
							} else {
								apdat_.save_.ints[50] = 90;
							}
							return true;
						} else if (focus_ != null) {
							// 人がなにかをした
							if (trackingFocus_) {
								// トラッキング中
								if (focus_.type_ == 1) {
									// お客さんですよ
									SubForm form = new SubForm(SubForm.TYPE_CUSTOMER_INFO);
									form.chara_ = focus_.GetCharacter();
									form.human_ = focus_;
									form.ary1_ = new Vector();
									form.ary1_.AddElement(focus_.GetCharacter());
									Push(form);
								} else {
									//いのしし中は出ない
									if (focus_.type_ == 3 && BitUtil.Check(focus_.flag_, 512)) {
										//nop
									} else {
										SubForm form = new SubForm(SubForm.TYPE_RESIDENT_INFO);
										form.human_ = focus_;
										if (!apdat_.CheckAlreadyEvent(93)) {
											apdat_.ExecEvent(93, null, null);
										}
									
										Push(form);
									}
								}
							} else {
								// 追跡していない
								if (focus_.state_ != 3 && focus_.state_ != 1) {
									StartCatch(focus_);
								}
							}
							// Returning here keeps the same press from also acting on the map cell
							// under the person.
							return false;
						}
					
						int[] loc = GetCurCellLocation();
						// Cells covered by a multi-cell object point to the object's parent cell.
						// The lookup is redirected there, so a press anywhere on the object shows
						// the same info.
						if (apdat_.map_.CheckLot(loc[0], loc[1])) {
							//設置されている建造物の情報を見る
							MapChip chip = apdat_.map_.mapchips_[loc[1]][loc[0]];
							if (chip.modelObj_ != null 
								&& chip.modelObj_.parentXi_ != -1) {
								//非頂点に建つ物は親を見る
								chip = apdat_.map_.mapchips_[chip.modelObj_.parentYi_][chip.modelObj_.parentXi_];
							}
							ChipModel cm = chip.GetModel();
							if (chip.hidden_ != -1) {
								PlaceData pd = apdat_.placeData_[chip.hidden_];
								if (pd != null) {
									// A hidden place is shown only when bit 32 of save_.ints[6] is
									// set and the place state is nonzero. Otherwise event 124 runs
									// instead.
									if (!BitUtil.Check(apdat_.save_.ints[6], 32) || pd.state_ == 0) {
										//未発見
										apdat_.ExecEvent(124, null, null);
									} else {
										SubForm form = new SubForm(SubForm.TYPE_HIDDEN_PLACE_INFO);
										form.place_ = apdat_.placeData_[chip.hidden_];
										return Push(form);
									}
								}
							} else {
								// A chip with a block opens block info. Otherwise the struct
								// building is preferred over the plain building, and its top-left
								// chip supplies the model. Only models with flag 32 open a form,
								// and a type 0 resident opens resident info.
								if (cm != null && chip.block_ != null) {
									SubForm form = new SubForm(SubForm.TYPE_BLOCK_INFO);
									form.mapchip_ = chip;
									return Push(form);
								}
								else if (cm != null) {
									//経営陣建物（建付きの物を含む）
									Building building = chip.GetStructBuilding();
									if (building == null) {
										building = chip.GetBuilding();
									}
									if (building != null) {
										chip = apdat_.map_.mapchips_[building.yi_][building.xi_];
										cm = chip.GetModel();
									}
									if (cm.Check(32)) {
										SubForm form;
										if (building != null && building.resident_ != null && building.resident_.type_ == 0) {
											//黒服
											form = new SubForm(SubForm.TYPE_RESIDENT_INFO);
											form.human_ = building.resident_;
										} else {
											form = new SubForm(SubForm.TYPE_BUILD_INFO);
											form.mapchip_ = chip;
										}
										return Push(form);
									}
								}
							}
						}
					}
				}
			} else if (state_ == 8) {
				errLine_ = 400;
				// 特殊アイテム
				bool res = UpdateUseItem(frameCount);
				if (res) {
					return res;
				}
			} else if (state_ == STATE_CONTEST_SELECT) {
				errLine_ = 450;
				//ゲームフォーム色々
				Map map = apdat_.map_;
				// Block parameters refresh on every frame while a contest block is being chosen,
				// including simulated frames.
				for (int i = 0; i < map.blocks_.Size(); i++) {
					Block block = (Block) map.blocks_.ElementAt(i);
					block.UpdateParameter();
				}
				if (frameCount == 0) {
					MoveCursor();
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						int[] loc = GetCurCellLocation();
						MapChip tmpChip = null;
						Block block = null;
						if (apdat_.map_.CheckDataRange(loc[0], loc[1])) {
							tmpChip = map.mapchips_[loc[1]][loc[0]];
							block = tmpChip.block_;
						}
						// A cell with a block opens block info in contest mode, with value1_ 1 and
						// the shared ary_. Its result is read at the top of a later frame.
						if (block != null) {
							//使用可能ブロックなら処理を渡す
							dialog_ = new SubForm(SubForm.TYPE_BLOCK_INFO);
							dialog_.ary2_ = ary_;
							dialog_.mapchip_ = tmpChip;
							dialog_.value1_ = 1;
							return Push(dialog_);
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						//取り消し
						apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
						contestId_ = -1;
						ChangeState(0);
					} else if (apdat_.IsPushSoftLabel(24)) {
						//コンテスト詳細ダイアログ
						dialog_ = new SubForm(SubForm.TYPE_BLOCK_GROUP_LIST);
						if (apdat_.contestData_[contestId_].type_ == 1) {
							dialog_.value2_ = 1;
						} else if (apdat_.contestData_[contestId_].type_ == 2) {
							dialog_.value2_ = 2;
						} else if (apdat_.contestData_[contestId_].type_ == 3) {
							dialog_.value2_ = 3;
						} else if (apdat_.contestData_[contestId_].type_ == 4) {
							dialog_.value2_ = 4;
						} else {
							dialog_.value2_ = 5;
						}
						dialog_.value1_ = 1;
						dialog_.contest_ = apdat_.contestData_[contestId_];
						return Push(dialog_);
					}
				}
			} else if (state_ == 1) {
				errLine_ = 500;
				//ゲームフォーム色々
				Map map = apdat_.map_;
				// The build effect countdown runs on every frame. Moving the cursor off the effect
				// cell cancels it early.
				if (buildEffectWait_ > 0) {
					buildEffectWait_--;
				}
				if (frameCount == 0) {
					MoveCursor();
					int[] loc = GetCurCellLocation();
					if (buildEffectWait_ > 0) {
						if (loc[0] != buildEffectX_ || loc[1] != buildEffectY_) {
							buildEffectWait_ = 0;
						}
					}
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						ChipModel cm = apdat_.chipModels_[buildNo_];
						// isRange is true when the cell lies outside buildPermissions_. Only cells
						// inside the grid and marked permitted can be built on.
						bool isRange = loc[1] < 0 || buildPermissions_.Length <= loc[1] || loc[0] < 0 || buildPermissions_[0].Length <= loc[0];
						if (!isRange) {
							if (buildPermissions_[loc[1]][loc[0]]) {
								int needMoney = apdat_.chipModels_[buildNo_].price_;
								// Checks run in order: price against funds in save_.lngs[0], then
								// owned stock for models with flag 64.
								if (needMoney > apdat_.save_.lngs[0]) {
									return Push(SubForm.MakeDialog(LT("資金が足りません")));
								} else if (cm.Check(64) && apdat_.haveChipModels_[buildNo_] <= 0) {
									string dlg = LT("<0>を持っていません。");
									return Push(SubForm.MakeDialog(StringUtil.Replace(dlg, cm.name_)));
								} else {
									// Type 16 models run a route search from the cell and count
									// the gates it reaches. With two gates and one reachable, co
									// is 1 and placement goes ahead; with none reachable, it is
									// refused.
									if (cm.type_ == 16) {
										//村では出口を片方が通れないような配置を禁止
										int[][][] nn = apdat_.map_.GetRouteMapDFS(loc[0], loc[1], true);
										int co = 0;
										for (int i = 0; i < apdat_.map_.gates_.Size(); i++) {
											MapChip cg = (MapChip) apdat_.map_.gates_.ElementAt(i);
											int[] tt = apdat_.GetNearNeighborNode(nn, cg.xi_, cg.yi_);
											if (tt != null) {
												co++;	// 出口として成立
											}
										}
										if (co == 0) {
											return Push(LT("道がつながっていません"));
										}
									}
								
									// Money is taken before the map changes. BuildBefore and
									// BuildAfter bracket the placement.
									apdat_.SubMoney(needMoney, 1);
									BuildBefore();
									//建物配置
									if (cm.Check(64)) {
										apdat_.haveChipModels_[buildNo_] = AppData.ClampMin(apdat_.haveChipModels_[buildNo_] - 1, 0);
									}
									int rot = buildRotate_;
									// Models with flag 1048576 take their rotation from the cell's
									// frame: frame 9 forces rotation 1, frame 4 forces 0, and any
									// other frame keeps buildRotate_.
									if (cm.Check(1048576)) {
										MapChip cr = map.mapchips_[loc[1]][loc[0]];
										int nr = cr.GetFrame();
										if (nr == 9) {
											//分館出入口は横向きにしか置けない
											rot = 1;
										} else if (nr == 4) {
											rot = 0;
										}
									}
									buildPopularFrame_ = 30;
									map.Build(buildNo_, loc[0], loc[1], false, rot);
									MapChip mc = apdat_.map_.mapchips_[loc[1]][loc[0]];
									Building building = mc.GetBuilding();
									if (building != null) {
										buildPopular_ = building.GetPopular();
									}
									apdat_.PlaySe(27);
									// When placeable stock runs out, play returns to normal mode
									// with a notice. Otherwise BuildMode is re-entered so the next
									// placement can follow.
									if (apdat_.chipModels_[buildNo_].Check(64) 
										&& apdat_.haveChipModels_[buildNo_] <= 0) {
										//すでに地面は置き終わった
										ChangeState(0);
										apdat_.AddPopupMessage(0, LT("設置できる上限数に達しました"));
									} else {
										BuildMode(buildNo_);	
									}
									buildEffectX_ = loc[0];
									buildEffectY_ = loc[1];
									buildEffectWait_ = 40;
									BuildAfter();
									if (cm.type_ != 16 
										&& cm.Check(32768)
										&& !apdat_.CheckAlreadyEvent(21)) {
										//巣山配置で停止
										apdat_.ExecEvent(21, null, null);
									}
									// Ordinary finished models get the season bonus and a full
									// combination update. Models with flag 32768 get a partial
									// update instead.
									if (!cm.Check(32768) && !cm.Check(2097152) && cm.type_ != 16 && cm.buildWait_ == 0) {
										map.UpdateSeasonBonus(loc[0], loc[1], true);
										//植物、および地形物
										if (building != null) {
											building.UpdateCombinations();
										}
									} else if (cm.Check(32768)) {
										//地面
										if (building != null) {
											building.UpdateCombinations(true, false, false, true);
										}
									}
									apdat_.map_.UpdateCompanyPos();
								}
							} else {
								return Push(SubForm.MakeDialog(LT("そこには建てられません")));
							}
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
						ChangeState(0);
					} else if (apdat_.IsPushSoftLabel(16)) {
						//回転
						int id = buildNo_;
						UpdateBuildRotate(id);
						BuildMode(id);
					}
				}
			} else if (state_ == 2) {
				errLine_ = 600;
				if (frameCount == 0) {
					MoveCursor();
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						Map map = apdat_.map_;
						int[] loc = GetCurCellLocation();
						bool isRange = loc[1] < 0 || buildPermissions_.Length <= loc[1] || loc[0] < 0 || buildPermissions_[0].Length <= loc[0];
						// When a road start is set, this press removes every cell on the road list
						// whose model matches the recorded road model. update_ is off during the
						// loop, and combinations are recomputed once afterwards.
						if (buildRoadStartX_ != -1) {
							//通路撤去モード
							//特殊処理なので個別に処理する
							BuildBefore();
							//一度負荷計算をやめる
							apdat_.map_.update_ = false;
							Vector roadList = GetBuildRoadList();
							for (int i = 0; i < roadList.Size(); i++) {
								int[] node = (int[]) roadList.ElementAt(i);
								MapChip cs = apdat_.map_.mapchips_[node[1]][node[0]];
								ChipModel cm = cs.GetModel();
								if (cm != null && cm.id_ == destructRoadModel_) {
									//撤去!!
									apdat_.map_.Destruct(cs);
								}
							}
							apdat_.map_.update_ = true;
							apdat_.map_.UpdateAroundCombination();
							ResetOffscreen();
							DestructMode();
							BuildAfter();
							apdat_.map_.UpdateCompanyPos();
						} else if (!isRange && buildPermissions_[loc[1]][loc[0]]) {
							//撤去モード
							MapChip tmpChip = apdat_.map_.mapchips_[loc[1]][loc[0]];
							// A first press on a road cell (flag 256) records the model and the
							// start cell. Any other permitted cell is removed directly.
							if (tmpChip.Check(256)) {
								//通路履歴開始
								destructRoadModel_ = tmpChip.GetModelId();
								buildRoadStartX_ = loc[0];
								buildRoadStartY_ = loc[1];
							} else {
								//物理
								MapChip mc = map.mapchips_[loc[1]][loc[0]];
								if (buildPermissions_[loc[1]][loc[0]]) {
									ChipModel cm = null;
									Building building = mc.GetBuilding();
									if (building != null) {
										cm = building.GetModel();
									}
									if (cm == null) {
										cm = mc.GetModel();
									}
									if (building != null) {
										// Buildings used by an active breeding run or contest
										// cannot be removed.
										if (apdat_.improvement_ != null && building == apdat_.improvement_.building_) {
											return Push(SubForm.MakeDialog(LT("品種改良中のため\n壊せません")));
										}
										if (apdat_.contestOperation_ != null && building == apdat_.contestOperation_.GetBuilding()) {
											return Push(SubForm.MakeDialog(LT("ｺﾝﾃｽﾄを実行中のため\n撤去できません")));
										}
									}
									if (cm != null) {
										// Removing a type 16 building needs at least 2 type 0
										// staff without flag 512. A resident other than type 5 is
										// dismissed after one of four random events.
										if (cm.type_ == 16) {
											// 出口は残り1人になったらダメだよ
											int num = 0;
											for (int ir = 0; ir < apdat_.humans_.Size(); ir++) {
												Human human = (Human) apdat_.humans_.ElementAt(ir);
												if (human.type_ == 0 && !BitUtil.Check(human.flag_, 512)) {
													num++;
												}
											}
											if (num <= 1) {
												return Push(SubForm.MakeDialog(LT("ｽﾀｯﾌは最低1人必要です")));
											}
											
											if (building.resident_ != null && building.resident_.type_ != 5) {
												int p = AppData.Random(4);
												if (p == 0) {
													apdat_.ExecEvent(8, null, new int[]{building.resident_.id_});
												} else if (p == 1) {
													apdat_.ExecEvent(52, null, new int[]{building.resident_.id_});
												} else if (p == 2) {
													apdat_.ExecEvent(53, null, new int[]{building.resident_.id_});
												} else if (p == 3) {
													apdat_.ExecEvent(54, null, new int[]{building.resident_.id_});
												}
												building.resident_.Dismissal();
											}
										}
										int modelId = cm.id_;
										// The removal cost is read before the cell is cleared.
										int cost = mc.GetDestructCost();
										BuildBefore();
										apdat_.SubMoney(cost, 1);
										// Type 18 clears a hidden area. Ground models (flag
										// 2097152) return the crop model to stock and collect
										// neighbours before the block is destroyed, then recompute
										// the neighbours, skipping the removed cell.
										if (cm.type_ == 18) {
											map.DestructHiddenArea(mc);
										}
										else if (cm.Check(2097152)) {
											//地面を壊した時
											ChipModel cmCrop = apdat_.GetCropChipModel(mc.block_.crop_);
											if (cmCrop != null && cmCrop.Check(64)) {
												apdat_.haveChipModels_[cmCrop.id_]++;
											}
											//周囲を再計算
											FastVector aroundBuildings = null;
											if (mc.GetBuilding() != null) {
												mc.GetBuilding().RemoveCombinations();
												aroundBuildings = apdat_.GetAroundBuilding(mc.xi_, mc.yi_, 1, mc.GetModel());
											}
											map.DestructBlockChip(mc);
											if (aroundBuildings != null) {
												for (int i = 0; i < aroundBuildings.Size(); i++) {
													Building building2 = (Building) aroundBuildings.ElementAt(i);
													if (mc.xi_ == building2.xi_ && mc.yi_ == building2.yi_) {
														continue;
													}
													building2.UpdateCombinations(false, false, true, true);
												}
											}
										} else {
											if (cm.Check(64)) {
												apdat_.haveChipModels_[modelId]++;
											}
											if (mc.GetBuilding() != null) {
												mc.GetBuilding().RemoveCombinations();
											}
											map.Destruct(mc);
											//周囲を再計算
											FastVector aroundBuildings = apdat_.GetAroundBuilding(mc.xi_, mc.yi_, 1, mc.GetModel());
											if (aroundBuildings != null) {
												for (int i = 0; i < aroundBuildings.Size(); i++) {
													Building building2 = (Building) aroundBuildings.ElementAt(i);
													if (mc.xi_ == building2.xi_ && mc.yi_ == building2.yi_) {
														continue;
													}
													building2.UpdateCombinations(false, false, true, true);
												}
											}
										}
										// Removing model 124 while it is in state 0 moves that
										// model to state 1.
										if (cm.id_ == 124 && cm.state_ == 0) {
											//たべもの屋さんカジノ成立
											cm.ChangeState(1);
										}
										apdat_.PlaySe(28);
										DestructMode();
										BuildAfter();
										apdat_.map_.UpdateCompanyPos();
									}
								}
							}
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
						ChangeState(0);
					}
				}
			} else if (state_ == 4) {
				errLine_ = 700;
				if (frameCount == 0) {
					MoveCursor();
					int[] loc = GetCurCellLocation();
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						bool isRange = loc[1] < 0 || buildPermissions_.Length <= loc[1] || loc[0] < 0 || buildPermissions_[0].Length <= loc[0];
						if (!isRange) {
							ChipModel cm = apdat_.chipModels_[buildNo_];
							CropData cropData = cm.GetCropData();
							if (buildPermissions_[loc[1]][loc[0]]) {
								int needMoney = apdat_.chipModels_[buildNo_].price_;
								if (needMoney > apdat_.save_.lngs[0]) {
									return Push(SubForm.MakeDialog(LT("資金が足りません")));
								} else if (cm.Check(64) && apdat_.haveChipModels_[buildNo_] <= 0) {
									string dlg = LT("<0>を持っていません。");
									return Push(SubForm.MakeDialog(StringUtil.Replace(dlg, cm.name_)));
								} else {
									apdat_.SubMoney(needMoney, 0);
									BuildBefore();
									// update_ is off while the old block is removed and the new
									// crop is placed, so only the final layout is recalculated.
									apdat_.map_.update_ = false;
									bool destruct = false;
									MapChip mapChip = apdat_.map_.mapchips_[loc[1]][loc[0]];
									// Placing a crop without flag 32 over a manually grown block
									// first destroys that block, returning its model to stock. The
									// new block then starts in state 2, as flag 32 crops do; all
									// others start in state 0.
									if (!cropData.Check(32) && mapChip.block_ != null && mapChip.block_.crop_.growType_ == CropData.GROW_TYPE_MANUAL) {
										if (mapChip.Check(64)) {
											apdat_.haveChipModels_[mapChip.GetModel().id_]++;
										}
										apdat_.map_.DestructBlockChip(mapChip);
										destruct = true;
									}
									mapChip = apdat_.map_.Build(buildNo_, loc[0], loc[1]);
									apdat_.map_.update_ = true;
									Block block = apdat_.map_.CalcBlocks2(buildNo_, mapChip);
									if (cropData.Check(32)) {
										block.ChangeState(2);
									} else if (destruct) {
										//人手で壊した畑を引き継いでいるのでスムーズに初めてもらう
										block.ChangeState(2);
									} else {
										block.ChangeState(0);
									}
									if (mapChip.GetBuilding() != null) {
										mapChip.GetBuilding().UpdateCombinations();
									}
									apdat_.map_.UpdateModelTable();
									ResetOffscreen();
									BuildAfter();
									apdat_.PlaySe(27);
									BuildMode(buildNo_);
								
									// Stock is reduced after BuildMode has refreshed, and the
									// exhausted check right after uses the reduced count.
									if (cm.Check(64)) {
										apdat_.haveChipModels_[buildNo_] = AppData.ClampMin(apdat_.haveChipModels_[buildNo_] - 1, 0);
									}
									if (apdat_.chipModels_[buildNo_].Check(64) 
										&& apdat_.haveChipModels_[buildNo_] <= 0) {
										//すでに地面は置き終わった
										ChangeState(0);
										apdat_.AddPopupMessage(0, LT("設置できる上限数に達しました"));
										// Using up model 106, or cancelling while it is selected,
										// runs event 75 once.
										if (buildNo_ == 106 && !apdat_.CheckAlreadyEvent(75)) {
											//苗床設置イベント(緑人登場の一つ前)
											apdat_.ExecEvent(75, null, null);
										}
									}
								
									if (cropData.Check(32) && !apdat_.CheckAlreadyEvent(13)) {
										//植え付けイベント
										apdat_.ExecEvent(13, null, null);
									}
								}
							}
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
						ChangeState(0);
						if (buildNo_ == 106 && !apdat_.CheckAlreadyEvent(75)) {
							//苗床設置イベント
							apdat_.ExecEvent(75, null, null);
						}
					}
				}
			} else if (state_ == 5) {
				errLine_ = 800;
				if (frameCount == 0) {
					MoveCursor();
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						int[] loc = GetCurCellLocation();
						bool isRange = loc[1] < 0 || buildPermissions_.Length <= loc[1] || loc[0] < 0 || buildPermissions_[0].Length <= loc[0];
						if (!isRange) {
							if (buildPermissions_[loc[1]][loc[0]]) {
								Map map = apdat_.map_;
								int xi = loc[0];
								int yi = loc[1];
								// Moving takes two presses. The first records the source chip, its
								// model and rotation, using the struct building's model for an
								// empty chip, and moves to the building's top-left cell. Buildings
								// in use by breeding or a contest are refused.
								if (changeChip_ == null) {
									//移動元のデータコピー
									MapChip chip = map.mapchips_[loc[1]][loc[0]];
									Building building = chip.GetBuilding();
									if (building != null) {
										if (apdat_.improvement_ != null && building == apdat_.improvement_.building_) {
											return Push(SubForm.MakeDialog(LT("品種改良中のため\n移動できません")));
										}
										if (apdat_.contestOperation_ != null && building == apdat_.contestOperation_.GetBuilding()) {
											return Push(SubForm.MakeDialog(LT("ｺﾝﾃｽﾄを実行中のため\n撤去できません")));
										}
									}
									changeChip_ = apdat_.map_.mapchips_[yi][xi];
									buildNo_ = changeChip_.GetModelId();
									if (buildNo_ == -1) {
										//中身がない時
										if (changeChip_.GetStructBuilding() != null) {
											buildNo_ = changeChip_.GetStructBuilding().GetModelId();
											buildRotate_ = changeChip_.GetFrame();
										}
										buildRotate_ = changeChip_.GetFrame();
									} else {
										building = changeChip_.GetBuilding();
										if (building != null) {
											//Buildingの左上座標に変更
											changeChip_ = apdat_.map_.mapchips_[building.yi_][building.xi_];
											buildRotate_ = changeChip_.GetFrame();
										}
									}
									if (buildNo_ != -1) {
										ChipModel cm = apdat_.chipModels_[buildNo_];
										SetupBuildPermission(buildNo_);
										if (cm.IsRotateModel()) {
											SetSoftLabel(AppData.softLabels_[16], AppData.softLabels_[softLabels_[state_][1]], null, null);
										}
									}
									apdat_.buildPopupFrame_ = 40;
									apdat_.buildPopupText_ = LT("どこに移動しますか");
								} else {
									MapChip fromChip = apdat_.map_.mapchips_[yi][xi];
									Building fromBuilding = changeChip_.GetBuilding();
									ChipModel fromModel = fromBuilding.GetModel();
									ChipModel toModel = fromChip.GetModel();
									MapChip toMapChip = changeChip_;
									//何もないか、中央綿菓子工場なら強制的に移動させる
									if (toModel == null || toModel.Check(2) || fromModel.id_ == 16 || toModel.id_ == 7) {
										int price = fromModel.price_ / 10;
										if (apdat_.save_.lngs[0] < price) {
											return Push(LT("お金が足りません"));
										}
										int se = 1;
										if (fromModel.Check(2097152)) {
											se = 0;
										}
										apdat_.SubMoney(price, se);
										Human move = null;
										CropData crop = null;
										if (fromModel.crop_ != -1) {
											crop = apdat_.cropData_[fromModel.crop_];
										}
										//で移動する場合には経路探索を行う
										if (fromModel.type_ == 16 || (crop != null && crop.animalType_ != -1)) {
											int[][][] nn = apdat_.map_.GetRouteMapDFS(fromChip.xi_, fromChip.yi_, true);
											int co = 0;
											for (int i = 0; i < apdat_.map_.gates_.Size(); i++) {
												MapChip cg = (MapChip) apdat_.map_.gates_.ElementAt(i);
												int[] tt = apdat_.GetNearNeighborNode(nn, cg.xi_, cg.yi_);
												if (tt != null) {
													co++;	// 出口として成立
												}
											}
											if (co == 0) {
												return Push(LT("道がつながっていません"));
											}

											//住人がいる場合(脱走かもしれないので留意)
											Building building2 = toMapChip.GetBuilding();
											if (building2.resident_ != null) {
												move = building2.resident_;
												move.home_ = null;
												building2.SetResident(null);
											}
										}

										//地面を受け渡す
										Block tmpBlock = null;
										// A moved ground model carries its block. The block is
										// detached from the old cell, and its records and animal
										// are copied onto the block computed for the new cell.
										if (fromModel.Check(2097152) && toMapChip.block_ != null) {
											tmpBlock = toMapChip.block_;
											//ブロックの切り離し
											map.DetachBlock(toMapChip);
										}
									
										BuildBefore();
										int rot = buildRotate_;
										if (fromModel.Check(2097152)) {
											// While the carried block is in state 0 or 1, update_
											// is off during Build, and the block is reset to state
											// 0 afterwards.
											if (tmpBlock != null && (tmpBlock.state_ == 0 || tmpBlock.state_ == 1)) {
												//負荷中、全体更新フラグOFF
												apdat_.map_.update_ = false;
											}
										}
										//Buildすると建物とブロックとの関連は-1になってしまう
										map.Build(buildNo_, loc[0], loc[1], false, rot);
										if (fromModel.Check(2097152)) {
											if (tmpBlock != null && (tmpBlock.state_ == 0 || tmpBlock.state_ == 1)) {
												//全体更新復活	
												apdat_.map_.update_ = true;
											}
										}
										if (fromModel.type_ == 16 || (crop != null && crop.animalType_ != -1)) {
											//住人をつなぐ
											Building moveTarget = fromChip.GetBuilding();
											if (move != null) {
												moveTarget.SetResident(move);
												move.home_ = moveTarget;
											}
										}
										//変更イベント(塗りつぶし、回転対応)
										buildEffectX_ = loc[0];
										buildEffectY_ = loc[1];
										buildEffectWait_ = 40;
										FastVector aroundBuildings = null;
										// Combinations of the old building and its neighbours are
										// removed before the old cell is cleared. The old building
										// is dropped from the neighbour list so that only the
										// others are recomputed.
										if (toMapChip.GetBuilding() != null) {
											toMapChip.GetBuilding().RemoveCombinations();
											//周囲を再計算
											aroundBuildings = apdat_.GetAroundBuilding(toMapChip.xi_, toMapChip.yi_, 1, toMapChip.GetModel());
											if (aroundBuildings != null) {
												for (int i = 0; i < aroundBuildings.Size(); i++) {
													Building building = (Building) aroundBuildings.ElementAt(i);
													building.RemoveCombinations();
												}
												for (int i = 0; i < aroundBuildings.Size(); i++) {
													Building building = (Building) aroundBuildings.ElementAt(i);
													if (building == toMapChip.GetBuilding()) {
														aroundBuildings.RemoveElementAt(i);
														break;
													}
												}
											}
										}
										map.Destruct(toMapChip);

										//地面を受け渡す
										if (fromModel.Check(2097152)) {
											//ブロックの結び付け
											Block block = map.CalcBlocks2(buildNo_, map.mapchips_[loc[1]][loc[0]]);
											if (tmpBlock != null) {
												block.recordTaste0_ = tmpBlock.recordTaste0_;
												block.recordTaste1_ = tmpBlock.recordTaste1_;
												block.recordTaste2_ = tmpBlock.recordTaste2_;
												block.recordTaste3_ = tmpBlock.recordTaste3_;
												block.recordPrice_ = tmpBlock.recordPrice_;
												block.recordQuantity_ = tmpBlock.recordQuantity_;
												block.animal_ = tmpBlock.animal_;
												if (tmpBlock.state_ == 0 || tmpBlock.state_ == 1) {
													//更新が走る
													block.ChangeState(0);
												} else {
													//停止中
													block.UpdateBlockConnectionBonus();
													apdat_.map_.UpdateModelTable();
												}
											}
										}
										Building building3 = fromChip.GetBuilding();
										if (!fromModel.Check(32768) && !fromModel.Check(2097152) && fromModel.type_ != 16 && fromModel.buildWait_ == 0) {
											apdat_.map_.UpdateSeasonBonus(loc[0], loc[1], true);
											//植物、および地形物
											if (building3 != null) {
												building3.UpdateCombinations();
											}
										} else if (fromModel.Check(32768)) {
											//地面
											if (building3 != null) {
												building3.UpdateCombinations(true, false, false, true);
											}
										} else if (fromModel.Check(2097152)) {
											if (building3 != null) {
												building3.UpdateCombinations(true, true, true, true);
											}
										}

										// Each neighbour is recomputed. typeEnergy is set when the
										// moved building has flag 2097152 and the neighbour shares
										// its model.
										if (aroundBuildings != null) {
											for (int i = 0; i < aroundBuildings.Size(); i++) {
												bool typeEnergy = false;
												Building building = (Building) aroundBuildings.ElementAt(i);
												if (building3 != null && building3.Check(2097152) && building.GetModelId() == building3.GetModelId()) {
													typeEnergy = true;
												}
												building.UpdateCombinations(false, typeEnergy, true, true);
											}
										}
										BuildAfter();
										apdat_.map_.UpdateCompanyPos();
									}
									// Move mode is reset after every second press, including
									// presses where the target condition failed.
									ChangeChipMode();
								}
							} else {
								// A non-permitted cell hides the build popup.
								apdat_.buildPopupFrame_ = -1;
							}
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
						ChangeState(0);
					} else if (apdat_.IsPushSoftLabel(16)) {
						UpdateBuildRotate(buildNo_);
					}
				}
			} else if (state_ == 6) {
				// Road laying reads input on every frame, simulated ones included. The first press
				// fixes the start, and the second charges the route price and builds on each route
				// cell that IsBuildPossible allows.
				errLine_ = 900;
				MoveCursor();
				MapChip onChip = GetCursorChip();
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
					if (buildRoadStartX_ == -1) {
						if (onChip != null) {
							buildRoadStartX_ = onChip.xi_;
							buildRoadStartY_ = onChip.yi_;
							SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[29], null, null);
						}
					} else {
						int price = GetBuildRoadPrice();
						if (price > apdat_.save_.lngs[0]) {
							return Push(SubForm.MakeDialog(LT("資金が足りません")));
						}
						apdat_.PlaySe(27);
						apdat_.SubMoney(price, 1);
						BuildBefore();
						Vector routeList = GetBuildRoadList();
						for (int i = 0; i < routeList.Size(); i++) {
							int[] node = (int[]) routeList.ElementAt(i);
							MapChip chip = apdat_.map_.mapchips_[node[1]][node[0]];
							if (apdat_.IsBuildPossible(apdat_.chipModels_[buildNo_].id_, chip.xi_, chip.yi_)) {
								chip = apdat_.map_.Build(buildNo_, node[0], node[1]);
							}
						}
						ResetOffscreen();
						BuildMode(buildNo_);	
						BuildAfter();
						apdat_.map_.PrintUnderStack();

					}
				} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
					ResetOffscreen();
					apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
					ChangeState(0);
				} else if (apdat_.IsPushSoftLabel(16)) {
					// nop
				} else if (apdat_.IsPushSoftLabel(29)) {
					apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
					buildRoadStartX_ = -1;
					buildRoadStartY_ = -1;
					SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[3], null, null);
				}
			} else if (state_ == 9) {
				errLine_ = 1000;
				// Reclaiming is timed by frame_. Frame 10 removes the hidden area with sound and
				// redraw, and frame 40 returns to normal play and runs the place's script.
				if (frame_ < 10) {
					//nop
				} else {
					if (frame_ == 10) {
						apdat_.map_.DestructHiddenArea2(enlargeId_);
						apdat_.PlaySe(28);
						ResetOffscreen();
						//開墾
					} else if (frame_ >= 40) {
						ChangeState(0);
						//開墾後のイベントを実行して終わり
						apdat_.ExecuteScript(apdat_.placeData_[enlargeId_].execsScript_, true, null, null, 0);
						return true;
					}
				}
			} else if (state_ == STATE_DESTRUCT_MOUNTAIN) {
				errLine_ = 1050;
				if (frameCount == 0) {
					MoveCursor();
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE)) {
						//マップに所属しているブロックを参照
						Map map = apdat_.map_;
						int[] loc = GetCurCellLocation();
						if (map.CheckDataRange(loc[0], loc[1])) {
							MapChip chip = map.mapchips_[loc[1]][loc[0]];
							ChipModel cm = null;
							Building building = chip.GetBuilding();
							if (building != null) {
								cm = building.GetModel();
							}
							if (cm == null) {
								cm = chip.GetModel();
							}
							// Only models with flag 134217728 outside hidden areas can be removed.
							// Each removal uses one of item itemNo_, clamped to 0..haveMax_, and
							// the mode stays active while stock remains.
							if (cm != null && cm.Check(134217728) && chip.hidden_ == -1) {
								int model = cm.id_;
								BuildBefore();
								if (cm.state_ != 1) {
									cm.ChangeState(1);
								}
								if (cm.Check(64)) {
									apdat_.haveChipModels_[model]++;
								}
								if (chip.GetBuilding() != null) {
									chip.GetBuilding().RemoveCombinations();
								}
								map.Destruct(chip);
								apdat_.PlaySe(28);
								apdat_.stock_[itemNo_] = AppData.Clamp(apdat_.stock_[itemNo_] - 1, 0, apdat_.itemData_[itemNo_].haveMax_);
								BuildAfter();
								if (apdat_.stock_[itemNo_] > 0) {
									DestructMountainMode();
								} else {
									ChangeState(0);
									itemNo_ = -1;
								}
							}
						}
					} else if (apdat_.IsPushSoftLabel(Canvas.KEY_SOFT3)) {
						apdat_.RemovePopupMessages(DLGID_TESTLIMIT);
						ChangeState(0);
					}
				}
			}
		
			errLine_ = 1100;
			// Shared soft labels are checked on input frames after the state handlers. Soft label
			// 8 opens the menu, 7 opens the save form, and VIEW_Y opens the item list without
			// ending the frame.
			if (frameCount == 0) {
				if (apdat_.IsPushSoftLabel(8)) {
					return Push(menu_);
				} else if (apdat_.IsPushSoftLabel(7)) {
					return Push(new SubForm(SubForm.TYPE_SAVE));
				} else if (apdat_.IsPushSoftLabel(VIEW_Y)) {
					Vector v = apdat_.GetItemListGameForm();
					SubForm form = new SubForm(SubForm.TYPE_ITEM_LIST1);
					form.list1_ = apdat_.IntegerVectorToIntAry(v);
					form.value1_ = 1;
					Push(form);
				}
			}
		
			// ポップアップメッセージの更新
			apdat_.UpdatePopupMessage();
		
			errFunc_ = -1;
			errLine_ = -1;
			return true;
		}
	}
}
