/*
 * Draws one frame of the game map into g: a weather-coloured background, then the cells around the
 * camera, villagers, buildings and their pop-ups, and finally cursors and overlays. Most map
 * content is not drawn straight away. It is queued with apdat_.InsertGameObject and flushed by two
 * DrawZSortObjects passes, and DrawBuildModel draws between those passes. Everything after the
 * passes is drawn directly to g. state_, the mode flag in save_.ints[10] and sceneMode_ decide
 * which layers appear, and camX_/camY_ together with VIEW_Y turn map draw positions into screen
 * positions throughout. VIEW_W and VIEW_H are widened to the full game size inside the try block,
 * and the finally block puts back the values set just before it.
 */
using bririlin.unity.ui;
using data;
using game;
using main;
using bririlin.unity.graphics;
using bririlin.unity.graph;
using bririlin.unity.math;
using bririlin.unity.util;
namespace form
{
	/// <summary>
	/// ゲーム画面のフォーム
	/// </summary>
	public partial class GameForm:MyFormBase
	{
		/// <summary>
		/// ゲーム中の画面を表示します。
		/// </summary>
		/// <returns>
		/// 常にtrue。
		/// </returns>
		public bool RenderGameScreen (Graphics g, Offscreen offscreen)
		{
			// errFunc_ and errLine_ record which stage of drawing has been reached. Only the
			// normal return at the end resets both to -1, so if an exception escapes, the last
			// stage value stays in place. The errLine_ assignments further down are these stage
			// markers and do not change what is drawn.
			errFunc_ = 2;
			errLine_ = 0;

			// This mode is on only when save slot 10 holds exactly 1. The blink test further down
			// checks the same slot with != 0, so any other non-zero value enables the blinking
			// chips without turning this mode on.
			bool oekakiMode = apdat_.save_.ints [10] == 1;

			// The weather value picks the fill colour: 0 has its own colour, 1, 2 and 4 share a
			// second one, and 3 and 5 share a third. Any other value sets no colour, so the fill
			// uses whatever colour g already held.
			int weather = apdat_.GetWeather ();
			if (oekakiMode) {
				if (weather == 0) {
					g.SetColor (Graphics.GetColorOfRGB (0x99, 0xEA, 0xFF));
				} else if (weather == 1 || weather == 2 || weather == 4) {
					g.SetColor (Graphics.GetColorOfRGB (0xD4, 0xE0, 0xEB));
				} else if (weather == 3 || weather == 5) {
					g.SetColor (Graphics.GetColorOfRGB (0xD5, 0xF0, 0xF7));
				}
				// The fill always starts at y 25 and covers the full game width and height,
				// whatever VIEW_Y is.
				g.FillRect (0, 25, GetGameWidth (), GetGameHeight ());
				// Image 15 is the default. It becomes 16 or 17 using the same weather groups as
				// the fill colour.
				int sebNo = 15;
				if (weather == 1 || weather == 2 || weather == 4) {
					sebNo = 16;
				} else if (weather == 3 || weather == 5) {
					sebNo = 17;
				}
				// A strip of seb 9 is repeated every 30 pixels across the game width at VIEW_Y.
				// For example, a width of 240 gives strips at x 0, 30, … 210.
				for (int ox = 0; ox < 0 + GetGameWidth (); ox += 30) {
					apdat_.DrawSeb (g, ox, VIEW_Y, apdat_.resGame_.seb [9], apdat_.resGame_.img [sebNo], 0);
				}
			} else {
				if (weather == 0) {
					g.SetColor (Graphics.GetColorOfRGB (0x99, 0xEA, 0xFF));
				} else if (weather == 1 || weather == 2 || weather == 4) {
					g.SetColor (Graphics.GetColorOfRGB (0xD4, 0xE0, 0xEB));
				} else if (weather == 3 || weather == 5) {
					g.SetColor (Graphics.GetColorOfRGB (0xD5, 0xF0, 0xF7));
				}
				g.FillRect (0, 25, GetGameWidth (), GetGameHeight ());
			}

			// These view-based sizes, with the height reduced by VIEW_Y, are what callers see
			// after this method returns. The try block below overwrites them, and the finally
			// block restores exactly these values.
			VIEW_W = view_.GetGameWidth ();
			VIEW_H = view_.GetGameHeight () - VIEW_Y;

			// The scale is kept between GetScaleMin() and GetScaleMax() + 40. SetScale runs only
			// when clamping actually changed the value, so a scale already in range leads to no
			// call.
			int n = main.AppData.Clamp (scale_, GetScaleMin (), GetScaleMax () + 40);
			if (n != scale_) {
				SetScale (n);
			}

			apdat_.ClearZSortObjects (0);

			// pos is the cursor cell as [column, row]. lotCheck is true when CheckLot rejects that
			// cell. In that case mc and mcm stay null, which turns off build mode and every
			// overlay that depends on the cursor chip.
			int[] pos = GetCurCellLocation ();
			bool lotCheck = !apdat_.map_.CheckLot (pos [0], pos [1]);
			// When sceneMode_ is set, drawMapImg is false. This hides building and villager speech
			// bubbles, effects, the focus mark and the cursor, but not the chips themselves.
			bool drawMapImg = !sceneMode_;
			
			// Saved here so that the finally block can restore them even if drawing throws.
			int ow = VIEW_W;
			int oh = VIEW_H;

			try {

				VIEW_W = GetGameWidth ();
				VIEW_H = GetGameHeight ();
				// A map draw position becomes a screen position by subtracting the camera and
				// adding VIEW_Y. For example, drawX_ 200 with camX_ 120 lands at screen x 80, and
				// drawY_ 50 with camY_ 10 lands at VIEW_Y + 40.
				int offsetX = 0 - camX_;
				int offsetY = VIEW_Y - camY_;
				//パブリックオブジェクト（アイテム、小屋、フェンス、等）
				offscreen.SetStaticsTransform (offsetX, offsetY, 0, 1, 1);
				// The static layer's transform follows the camera every frame, but RenderStatics
				// runs only when resetOffscreen_ is set.
				if (resetOffscreen_) {
					offscreen.RenderStatics ();
				}

				//オブジェクト挿入
				apdat_.ClearZSortObjects (0);

				// Columns are bounded by the top-left and bottom-right screen corners, and rows by
				// the top-right and bottom-left corners, because in this diamond layout those
				// corners hold the extreme indices. Each far end gets 4 extra cells, and all four
				// bounds are clamped to the lot edges held by map_.
				int ixs = main.AppData.ClampMin (apdat_.GetCellLocation (camX_, camY_) [0], apdat_.map_.lotLeft_);
				int ixe = main.AppData.ClampMax (apdat_.GetCellLocation (VIEW_W + camX_, VIEW_H + camY_) [0] + 4, apdat_.map_.lotRight_); 
				int iys = main.AppData.ClampMin (apdat_.GetCellLocation (VIEW_W + camX_, camY_) [1], apdat_.map_.lotTop_);
				int iye = main.AppData.ClampMax (apdat_.GetCellLocation (camX_, VIEW_H + camY_) [1] + 4, apdat_.map_.lotBottom_); 
				
				//村人
				for (int i = 0; i < apdat_.humans_.Size(); i++) {
					// Each villager is tested with an 80×85 box that starts 40 pixels left of x_
					// and h_ + 80 pixels above y_. For example, x_ 100 with camX_ 60 gives xp 0,
					// so the box spans x 0 to 80. Only villagers that overlap get draw_ set and
					// RecordPosition called, but every villager gets UpdatePaintInfo.
					Human human = (Human)apdat_.humans_.ElementAt (i);
					human.draw_ = false;
					int xp = (int)human.x_ + offsetX - 40;
					int yp = (int)human.y_ + offsetY - human.h_ - 80;
					int wp = 80;
					int hp = 85;
					if (0 <= xp + wp && VIEW_Y <= yp + hp && 0 + VIEW_W >= xp && VIEW_Y + VIEW_H >= yp) {
						human.draw_ = true;
						human.RecordPosition ();
						human.UpdatePaintInfo (offsetX, offsetY, ixs, iys);
					} else {
						human.UpdatePaintInfo (offsetX, offsetY, ixs, iys);
					}
				}
				//クリッピングエリアセット
				Seb.SetClip (0, VIEW_Y, VIEW_W, VIEW_H);
				//マップチップ
				if (state_ == 0 || 
			    state_ == 1 || 
			    state_ == 2 || 
			    state_ == 6 ||
			    state_ == 3 || 
			    state_ == 7 ||
			    state_ == 4 || 
			    state_ == 5 || 
			    state_ == 8 || 
			    state_ == 9 ||
			    state_ == STATE_CATCH_ENLARGE ||
			    state_ == STATE_CATCH_EXPLORATION_EXPLAIN ||
			    state_ == STATE_CATCH_EXPLORATION_OK ||
			    state_ == STATE_CONTEST_SELECT ||
			    state_ == STATE_DESTRUCT_MOUNTAIN) {
					// This whole block runs only in the states listed in the condition. In any
					// other state, the frame consists only of the background, the static transform
					// and the villagers' paint-info updates.
					errLine_ = DLGID_TESTLIMIT;
					int chipOffsetX = 0 - camX_;
					int chipOffsetY = VIEW_Y - camY_;
					MapChip mc = null;
					ChipModel mcm = null;
					// mc starts as the cursor cell. When that cell belongs to a building, mc is
					// moved to the building's anchor cell (xi_, yi_), so that any part of a
					// multi-cell building yields the same chip and model.
					if (lotCheck != true) {
						mc = apdat_.map_.mapchips_ [pos [1]] [pos [0]];
						if (mc.GetBuilding () != null) {
							Building building = mc.GetBuilding ();
							mc = apdat_.map_.mapchips_ [building.yi_] [building.xi_];
						}
 						mcm = mc.GetModel ();
					}
					MapChip[][] mapchips_ = apdat_.map_.mapchips_;

					int season = apdat_.GetSeason (); //季節
					errLine_ = 110;
					// Blinking chips are shown when save slot 10 is non-zero, and only during the
					// first 20 of every 40 values of draw_. For example, draw_ 45 gives 45 % 40 =
					// 5, which is shown.
					bool haveBlink = apdat_.save_.ints [10] != 0 && draw_ % 40 < 20;
					for (int y = iys; y <= iye; y++) {
						for (int x = ixs; x <= ixe; x++) {
							// Each cell has two positions. drawX/drawY subtract the cell's height.
							// drawXNoBuilding/drawYNoBuilding are overwritten later for each
							// structure entry, so after the structure loop they hold the last
							// entry that was visited.
							MapChip mapchip = mapchips_ [y] [x];
							int drawXNoBuilding = mapchip.drawX_ + chipOffsetX;
							int drawYNoBuilding = mapchip.drawY_ + chipOffsetY;
							//ターン描画の際に使用
							int turnBaseY = mapchip.drawY_;
							//追加フラグ
							int addFlag2 = 0;
							int alpha = 255;
							int xi = mapchip.xi_;
							int yi = mapchip.yi_;
							int drawX = mapchip.drawX_ + chipOffsetX;
							int drawY = mapchip.drawY_ + chipOffsetY - mapchip.GetHeight ();
							ChipModel chipModel = mapchip.GetModel ();
							Building building = mapchip.GetBuilding ();
							
							errLine_ = 115;

							// When the cursor chip belongs to a hidden area (hidden_ not -1),
							// every cell of that same area whose place state is 1 gets a kind-3
							// object at turnBaseY + 75.
							if (mc != null && mc.hidden_ != -1 && mc.hidden_ == mapchip.hidden_ && apdat_.placeData_ [mapchip.hidden_].state_ == 1) {
								apdat_.InsertGameObject (0, 3, 0, turnBaseY + 75, 1, 0, drawX, drawY, 0);
							}

							//建設予定
							errLine_ = 120;
							
							//建設中
							errLine_ = 125;
							// A building under construction always goes on. A chip with model id 7
							// is skipped unless haveBlink is true, and a model with flag 2048 is
							// always skipped. For these last two cases, nothing else is queued for
							// the cell.
							if (building != null && building.IsConstructing ()) {
							} else if (chipModel != null && chipModel.id_ == 7) {
								if (haveBlink) {
								} else {
									continue;
								}
							} else if (chipModel != null && chipModel.Check (2048)) {
								continue;
							}

							errLine_ = 130;
							// Every cell of the block held by the running contest operation gets a
							// kind-3 object. Its frame cycles through 0 to 27 with draw_.
							if (apdat_.contestOperation_ != null && apdat_.contestOperation_.block_ == mapchip.block_) {
								apdat_.InsertGameObject (0, 3, -1, turnBaseY + 15 - 1, 42, draw_ % 28, drawX, drawY, 0);
							}

							errLine_ = 135;
							//地面チップの変更
							if (state_ == 5) {
								// While the ground chip is being changed, the selected chip starts
								// a touch effect on every 20th draw frame. The effect carries the
								// chip's column, row, model id and frame in arg_.
								if (changeChip_ == mapchip) {
									if (draw_ % 20 == 0) {
										surface.TouchEffect effect = view_.AddEffect (3, 0, 0, -1, null);
										effect.arg_ = new int[]{ mapchip.xi_, mapchip.yi_, mapchip.GetModelId (), mapchip.GetFrame () };
									}
								}
							}

							// Cells under construction take this branch and never reach the normal
							// model drawing below.
							if (mapchip.IsConstructing ()) {
								errLine_ = 140;
								//建設チップ描画
								int mtx1 = turnBaseY + 15;
								int buildFrame = mapchip.GetBuildFrame ();
								// Only a top-level chip (parentXi_ of -1) that is the building's
								// anchor cell draws the rising model, and only from build frame 20
								// on. Frames 20 to 29 ease from 0 to -15 with time frame - 20, and
								// frames from 30 ease from -15 back to 0 with time frame - 30. For
								// example, frame 25 calls Easing(0, -15, 10, 5, 30).
								if (mapchip.modelObj_.parentXi_ == -1) {
									if (buildFrame >= 20) {
										if (mapchip.xi_ == building.xi_ && mapchip.yi_ == building.yi_) {
											int bfy1 = 0;
											int bfy2 = 0;
											if (buildFrame < 30) {
												bfy1 = 0;
												bfy2 = -15;
											} else {
												bfy1 = -15;
												bfy2 = 0;
											}
											int bx1 = drawX;
											int by1 = drawY + Graph.Easing (bfy1, bfy2, 10, buildFrame < 30 ? buildFrame - 20 : buildFrame - 30, 30);
											ResourceManager resCnis = apdat_.resChip_;
											// Chip models of type 1 take their sprite from the
											// season resource set instead of resChip_.
											if (chipModel.type_ == 1) {
												resCnis = apdat_.resSeasonChip_;
											}
											int[] tmpRect = apdat_.GetBRectSeb (resCnis.seb [chipModel.seb_], bx1, by1, mapchip.GetFrame ());
											// This is the visibility test used throughout:
											// GetBRectSeb gives the sprite's screen rectangle [x,
											// y, w, h] at the given frame, and the object is
											// queued only if that rectangle overlaps the play area
											// below VIEW_Y.
											if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
												// The key packs the model and cell as id × 10000 +
												// row × DLGID_TESTLIMIT + column. The same formula
												// is used for every chip insertion in this loop.
												apdat_.InsertGameObject (0, 10, chipModel.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx1 + 1, chipModel.seb_, mapchip.GetFrame (), bx1, by1, 0);
											}
										}
									}
								}
								
								errLine_ = 141;
								//牧柵を書く
								if (chipModel != null && chipModel.type_ == 16 && !chipModel.Check (0x10000000) && mapchip.GetFrame () > 0) {
									// A type-16 model without flag 0x10000000, on a frame above 0,
									// gets seb 119 drawn 30 pixels to the right when BitUtil.Check
									// reports 8 on the building's flag_. drawCounter_ / 10 % 2
									// moves it by one pixel every 10 counts.
									if (BitUtil.Check (building.flag_, 8)) {
										int[] tmpRect = apdat_.GetBRectSeb (apdat_.resChip_.seb [chipModel.seb_], drawX + 30, drawY + apdat_.drawCounter_ / 10 % 2, mapchip.GetFrame ());
										if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
											apdat_.InsertGameObject (0, 0 + 4, 0, mtx1 + 101, 119, 0, drawX + 30, drawY + apdat_.drawCounter_ / 10 % 2, addFlag2, 0, alpha);
										}
									}
								}
								
								// The cell itself is then drawn as chip model 0 at the build
								// frame. chipModel is replaced only for the rest of this cell.
								chipModel = apdat_.chipModels_ [0];

								int[] tRect2 = apdat_.GetBRectSeb (apdat_.resChip_.seb [chipModel.seb_], drawX, drawY, buildFrame);
								if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tRect2 [0], tRect2 [1], tRect2 [2], tRect2 [3])) {
									apdat_.InsertGameObject (0, 10, chipModel.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx1, chipModel.seb_, buildFrame, drawX, drawY, 0);
								}
							} else {
								//注文中のブロック
								if (mapchip.block_ != null) {
									//土地を掘っていない
									if (mapchip.block_.state_ == 0 || mapchip.block_.state_ == 1) {
										// An ordered block that is still in state 0 or 1 is drawn
										// as chip model 5, with frame 0 at mtx1 and frame 1 at
										// mtx1 + 13. The continue then skips this cell's own model
										// completely.
										errLine_ = 145;
										int mtx1 = turnBaseY + 15;
										int modelFrame = 0;

										chipModel = apdat_.chipModels_ [5];
										
										int[] tmpRect = apdat_.GetBRectSeb (apdat_.resChip_.seb [chipModel.seb_], drawX, drawY, modelFrame);
										if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
											apdat_.InsertGameObject (0, 10, chipModel.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx1, chipModel.seb_, modelFrame, drawX, drawY, 0);
											apdat_.InsertGameObject (0, 10, chipModel.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx1 + 15 - 2, chipModel.seb_, 1, drawX, drawY, 0);
										}
										continue;
									}
								}
								if (!(chipModel == null)) {
									errLine_ = 150;
									Seb resCnis = null;
									int[] sbrect_cnis = null;
									// The frame defaults to the chip's own frame. Types 6, 9 and
									// 10 follow the frame of the building's first villager, but
									// only while that villager's state_ is 2. Type 7 cycles with
									// drawCounter_ % 20. Type 12 wraps the first villager's frame
									// to the number of frames of seb 76.
									int frame_cnis = mapchip.GetFrame ();
									if (chipModel.type_ == 6 || chipModel.type_ == 9 || chipModel.type_ == 10) { //畑の種や木の実
										if (building != null && building.humans_.Size () > 0) {
											Human human = (Human)building.humans_.FirstElement ();
											if (human.state_ == 2) {
												frame_cnis = human.frame_;
											}
										}
									} else if (chipModel.type_ == 7) { //花瓶
										frame_cnis = apdat_.drawCounter_ % 20;
									} else if (chipModel.type_ == 12) {
										if (building != null && building.humans_.Size () > 0) {
											Human human = (Human)building.humans_.FirstElement ();
											frame_cnis = human.frame_ % apdat_.resChip_.seb [76].GetMaxFrame ();
										}
									}
									errLine_ = 155;
									// structure_ is a grid of chip model indices, where -1 marks
									// an empty slot. Its last row and column map onto this cell,
									// so the grid extends up and left from it. For example, a 2×2
									// structure at column 10, row 8 covers rows 7 to 8 and columns
									// 9 to 10.
									for (int yi_cnis = 0; yi_cnis < chipModel.structure_.Length; yi_cnis++) {
										for (int xi_cnis = 0; xi_cnis < chipModel.structure_ [yi_cnis].Length; xi_cnis++) {
											errLine_ = 160;
											int structure = chipModel.structure_ [yi_cnis] [xi_cnis];
											addFlag2 = 0;
											// alpha goes back to 255 here only in this mode.
											// Otherwise, a lowered alpha set for a hidden entry
											// stays in effect for the later entries of the same
											// cell.
											if (oekakiMode) {
												alpha = 255;
											}
											if (structure == -1) {
												continue;
											}
											
											
											ChipModel model2 = apdat_.chipModels_ [structure];
											
											ResourceManager seasonResourceManager = apdat_.resChip_;

											// Type 1 picks the seasonal sprite at seb_ + season
											// from resSeasonChip_. Type 17 always uses seb 102 of
											// resChip_. Every other type uses the part model's own
											// seb_.
											if (chipModel.type_ == 1) {
												seasonResourceManager = apdat_.resSeasonChip_;
												resCnis = seasonResourceManager.seb [model2.seb_ + apdat_.GetSeason ()];
											} else if (chipModel.type_ == 17) {
												//牧草徴収
												resCnis = seasonResourceManager.seb [102];
											} else {
												resCnis = seasonResourceManager.seb [model2.seb_];
											}
											
											// This is the map cell under this structure entry,
											// found with the bottom-right mapping described above.
											// Its own position and height are used for drawing and
											// for culling.
											MapChip mapchip2 = apdat_.map_.mapchips_ [yi - (chipModel.structure_.Length - 1) + yi_cnis] [xi - (chipModel.structure_ [yi_cnis].Length - 1) + xi_cnis];
											
											drawXNoBuilding = mapchip2.drawX_ + chipOffsetX;
											drawYNoBuilding = mapchip2.drawY_ + chipOffsetY - mapchip2.GetHeight ();

											// The sort value starts at turnBaseY + 15 minus the
											// part's depth_. It is lowered by 15 for 2×1 and 1×2
											// parts, and by 29 for 2×2 parts. For example,
											// turnBaseY 300 with depth 0 gives 315 for a 1×1 part,
											// 300 for a 2×1 part and 286 for a 2×2 part.
											int mtx2 = turnBaseY + 15 - model2.depth_;
											if (model2.sizeWidth_ == 2 && model2.sizeHeight_ == 1) {
												mtx2 -= 15;
											} else if (model2.sizeWidth_ == 1 && model2.sizeHeight_ == 2) {
												mtx2 -= 15;
											} else if (model2.sizeWidth_ == 2 && model2.sizeHeight_ == 2) {
												mtx2 -= 30;
												mtx2 += 1;
											}
											
											errLine_ = 165;
											//描画判定
											sbrect_cnis = apdat_.GetBRectSeb (resCnis, drawXNoBuilding, drawYNoBuilding, frame_cnis);
											// This is an inline version of the rectangle overlap
											// test: the right edge must be at or past 0, the
											// bottom at or below VIEW_Y, the left at or before
											// VIEW_W, and the top not past VIEW_Y + VIEW_H.
											bool hit2 = 0 <= sbrect_cnis [0] + sbrect_cnis [2] && VIEW_Y <= sbrect_cnis [1] + sbrect_cnis [3] && 0 + VIEW_W >= sbrect_cnis [0] && !(VIEW_Y + VIEW_H < sbrect_cnis [1]);
											
											if (hit2) {
												errLine_ = 170;
												int seb = model2.seb_;
												if (model2.type_ == 1) {
													seb += season; //季節チップのとき
												}
												// A part on a hidden cell is drawn half transparent,
												// with alpha 128, or 80 when that place's state is
												// 0. It also gets bit 0x10 in the flag passed along
												// with it.
												if (mapchip2.hidden_ != -1) {
													alpha = 128;
													if (apdat_.placeData_ [mapchip2.hidden_].state_ == 0) {
														alpha -= 48;
													}
													addFlag2 |= 0x10;
												}
												// An off-season block in state 2 with no animal
												// falls back to seb 24 at frame 0. The changed
												// frame_cnis also stays in effect for the remaining
												// structure entries of this cell.
												if (mapchip2.block_ != null && !mapchip2.block_.OnSeason (season)) {
													if (mapchip2.block_.state_ == 2) {
														if (mapchip2.block_.animal_ == null) {
															frame_cnis = 0;
															seb = 24;
														}
													}
												}
												
												// More than one insertion can happen for the same
												// entry: one for any cell that has a block, an extra
												// one at mtx2 - 1 using seb + 4 when the chip model
												// id is 7, and then whatever the type-specific
												// branch adds.
												if (mapchip2.block_ != null) {
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2, seb, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
												}
												if (chipModel.id_ == 7) {   //花瓶
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 - 1, seb + 4, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
												}
												// Types 9 and 10 add an overlay of kind 16 just
												// above mtx2. Type 10 uses sprite 84 in season 3 and
												// sprite 83 otherwise.
												if (model2.type_ == 9) {	//どんぐりのき
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2, seb, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
													apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 2, 67, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
												} else if (model2.type_ == 10) { //はちみつ工場
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2, seb, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
													int modelType = 83;
													if (apdat_.GetSeason () == 3) {
														modelType = 84;
													}
													apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, modelType, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
												} else if (model2.type_ == 6) { //畑
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2, seb, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
												} else if (model2.type_ == 12) {
													if (building != null && building.humans_.Size () > 0) {
														apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 76, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
													}
												} else if (model2.type_ == 11) {
													apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 86, apdat_.drawCounter_ % 60, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
												} else if (chipModel.type_ == 15) {
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2, seb, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
													// For a type-15 building, the seb-90 animation
													// (drawCounter_ % 24) is added only when
													// BitUtil.Check reports 1 on its flag_.
													if (BitUtil.Check (building.flag_, 1)) {
														apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 90, apdat_.drawCounter_ % 24, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
													}
												} else if (chipModel.type_ == 17) { //牧草徴収
													apdat_.InsertGameObject (0, 0 + 2, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2, seb, frame_cnis, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);


													// With that flag, type 17 adds three seb-102
													// animations, passing 1, 2 and 3 as the
													// second-to-last argument. Without it, a single
													// still frame 0 is added, passing 1.
													if (BitUtil.Check (building.flag_, 1)) {
														apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 102, apdat_.drawCounter_ % 32, drawXNoBuilding, drawYNoBuilding, addFlag2, 1, alpha);
														apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 102, apdat_.drawCounter_ % 32, drawXNoBuilding, drawYNoBuilding, addFlag2, 2, alpha);
														apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 102, apdat_.drawCounter_ % 32, drawXNoBuilding, drawYNoBuilding, addFlag2, 3, alpha);
													} else {
														apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 1, 102, 0, drawXNoBuilding, drawYNoBuilding, addFlag2, 1, alpha);
													}
												}
												// In this mode, parts with flag 0x2000 also add a
												// kind-5 object 16 above mtx2, using the outer
												// cell's frame.
												if (oekakiMode) {
													if (BitUtil.Check (model2.flag_, 0x2000)) {
														apdat_.InsertGameObject (0, 0 + 5, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 16, seb, mapchip.GetFrame (), drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
													}
												}
											}

											errLine_ = 175;
											//フェンス
											if (oekakiMode) {
												// In this mode, a structure cell with a fence value
												// is fenced only when the outer cell has a block
												// without an animal. Culling uses seb 150. A contest
												// block gets two kind-3 objects at mtx2 - 2 and mtx2
												// + 2. Any other block gets sprites 151 and 152 at
												// those same values, with fence_ as the frame.
												if (mapchip2.fence_ != -1 && mapchip.block_ != null) {
													if (mapchip.block_.animal_ == null) {
														if (apdat_.contestOperation_ != null && apdat_.contestOperation_.block_ == mapchip.block_) {
															resCnis = apdat_.resChip_.seb [150];
															sbrect_cnis = apdat_.GetBRectSeb (resCnis, drawXNoBuilding, drawYNoBuilding, frame_cnis);
															hit2 = 0 <= sbrect_cnis [0] + sbrect_cnis [2] && VIEW_Y <= sbrect_cnis [1] + sbrect_cnis [3] && 0 + VIEW_W >= sbrect_cnis [0] && !(VIEW_Y + VIEW_H < sbrect_cnis [1]);
															if (hit2) {
																//左下
																apdat_.InsertGameObject (0, 3, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 - 2, 1, 3, drawXNoBuilding, drawYNoBuilding, addFlag2, 0, alpha);
																//右下
																apdat_.InsertGameObject (0, 3, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 2, 1, 3, drawXNoBuilding, drawYNoBuilding, addFlag2, 1, alpha);
															}
														} else {
															resCnis = apdat_.resChip_.seb [150];
															sbrect_cnis = apdat_.GetBRectSeb (resCnis, drawXNoBuilding, drawYNoBuilding, frame_cnis);
															hit2 = 0 <= sbrect_cnis [0] + sbrect_cnis [2] && VIEW_Y <= sbrect_cnis [1] + sbrect_cnis [3] && 0 + VIEW_W >= sbrect_cnis [0] && !(VIEW_Y + VIEW_H < sbrect_cnis [1]);
															if (hit2) {
																//フェンス
																apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 - 2, 151, mapchip2.fence_, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
																apdat_.InsertGameObject (0, 0 + 16, model2.id_ * 10000 + yi * DLGID_TESTLIMIT + xi, mtx2 + 2, 152, mapchip2.fence_, drawXNoBuilding, drawYNoBuilding, addFlag2, -1, alpha);
															}
														}
													}
												}
											}
											
											errLine_ = 180;
											//アイテム範囲
											if (state_ == 8) {
												// While an item is being used (state 8), if the item
												// has flag 0x200, every block cell whose health
												// state is not 0 shows a marker: frame 2 for health
												// state 1 and frame 3 otherwise, bobbing by one
												// pixel.
												if (itemNo_ != -1) {
													if (mapchip2.block_ != null) {
														if (apdat_.itemData_ [itemNo_].Check (0x200)) {
															if (mapchip2.block_.GetHealthState () != 0) {
																int itemEffectFrame = 0;
																if (mapchip2.block_.GetHealthState () == 1) {
																	itemEffectFrame = 2;
																} else {
																	itemEffectFrame = 3;
																}
																apdat_.InsertGameObject (0, 4, 0, mtx2 + DLGID_TESTLIMIT, 0x65, itemEffectFrame, drawXNoBuilding + 8, drawYNoBuilding + apdat_.drawCounter_ / 10 % 2, addFlag2, 0, alpha);
															}
														}
													}
												}
											}
										}
										// Company chips, ranch chips and animal crops add their
										// bubbles after the structure loop. They reuse the
										// positions left behind by the last structure entry that
										// was visited.
										if (!(chipModel.company_ == -1)) {
											errLine_ = 185;
											//会社吹き出し
											int mtx2 = turnBaseY + 15 - chipModel.depth_;
											CompanyData companyData = apdat_.companyData_ [chipModel.company_];
											int xm = drawXNoBuilding + 15;
											int ym = drawYNoBuilding + 15 + 7 - 2;
											
											// A company building whose flag_ passes BitUtil.Check
											// with 2 shows resCom_ seb 57, using the company
											// character's talk_ value as the frame.
											if (building != null && BitUtil.Check (building.flag_, 2)) {
												resCnis = apdat_.resCom_.seb [57];
												sbrect_cnis = apdat_.GetBRectSeb (resCnis, xm, ym, apdat_.characters_ [companyData.chara_].talk_);
												if (0 <= sbrect_cnis [0] + sbrect_cnis [2] && VIEW_Y <= sbrect_cnis [1] + sbrect_cnis [3] && 0 + VIEW_W >= sbrect_cnis [0] && VIEW_Y + VIEW_H >= sbrect_cnis [1]) {
													addFlag2 = 0;
													if (mapchip.hidden_ != -1) {
														alpha = 128;
														if (apdat_.placeData_ [mapchip.hidden_].state_ == 0) {
															alpha -= 48;
														}
														addFlag2 |= 0x10;
													}

													apdat_.InsertGameObject (0, 0 + 4, 0, mtx2 + 2, 57, apdat_.characters_ [companyData.chara_].talk_, xm, ym, addFlag2, -1, alpha);
												}
											}
											
											errLine_ = 186;
											//リクエストエリア
											if (mapchip.hidden_ == -1) {
												// Request progress and shipping marks are drawn only
												// for company chips that are not in a hidden area.
												errLine_ = 187;
												bool messageMode = false;
												RequestData targetRequestData = null;
												// Only requests for this company with state 1 count.
												// The first one with enter_ set wins and ends the
												// loop. Any matching request without enter_ that
												// comes before it sets messageMode. If a later
												// request has enter_ set, messageMode is cleared
												// again.
												for (int a = 0; a < apdat_.requestData_.Length; a++) {
													if (apdat_.requestData_ [a] == null)
														continue;
													if (apdat_.requestData_ [a].company_ != companyData.id_)
														continue;
													if (apdat_.requestData_ [a].state_ != 1)
														continue;
													if (apdat_.requestData_ [a].enter_) {
														//リクエストのプロセス表示
														messageMode = false;
														targetRequestData = apdat_.requestData_ [a];
														break;
													} else {
														//メッセージのみ表示
														messageMode = true;
													}
												}
												errLine_ = 188;
												if (targetRequestData != null) {
													xm = drawXNoBuilding + 15;
													ym = drawYNoBuilding - 18;
													int ptg = targetRequestData.GetTotalProgress ();
													resCnis = apdat_.resCom_.seb [55];
													sbrect_cnis = apdat_.GetBRectSeb (resCnis, xm, ym, 0);
													if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, sbrect_cnis [0], sbrect_cnis [1], sbrect_cnis [2], sbrect_cnis [3])) {
														// The progress is passed inside the key as 1000000 +
														// progress. For example, a total progress of 45
														// gives 1000045.
														int u = 1000000 + ptg;
														apdat_.InsertGameObject (0, 0 + 17, u, (turnBaseY + 75 + 2), 55, 1, xm, ym, 0, 0);
													}
												}
												
												//出荷許可表示
												errLine_ = 189;
												// The shipping-permission mark appears in state 4,
												// or in state 5 when the chip being changed has a
												// model with a crop. It needs messageMode and sits
												// 15 pixels further left on buildings with flag 2.
												if (state_ == 4 || (state_ == 5 && changeChip_ != null && changeChip_.GetModel () != null && changeChip_.GetModel ().crop_ != -1)) {
													if (messageMode) {
														xm = drawXNoBuilding + 30;
														if (building != null && BitUtil.Check (building.flag_, 2)) {
															xm = drawXNoBuilding + 15;
														}
														// The expression draw_ / 10 % 2 moves the mark up
														// and down by one pixel every 10 draw frames.
														ym = drawYNoBuilding + 15 + 7 - 2 - 26 + draw_ / 10 % 2;
														resCnis = apdat_.resCom_.seb [40];
														sbrect_cnis = apdat_.GetBRectSeb (resCnis, xm, ym, 0);
														if (0 <= sbrect_cnis [0] + sbrect_cnis [2] && VIEW_Y <= sbrect_cnis [1] + sbrect_cnis [3] && 0 + VIEW_W >= sbrect_cnis [0] && VIEW_Y + VIEW_H >= sbrect_cnis [1]) {
															apdat_.InsertGameObject (0, 0 + 4, 0, mtx2 + 2, 40, 0, xm, ym, addFlag2, -1, alpha);
														}
													}
												}
											}
										} else if (chipModel.type_ == 16) { //牧舎
											errLine_ = 190;
											//牧柵のスタミナ
											if (building.resident_ != null) {
												// A ranch whose resident has state_ 4 shows a
												// stamina gauge. The stamina is passed inside the
												// key as limit × 10000 + stamina. For example, limit
												// 50 and stamina 30 give 500030.
												if (building.resident_.state_ == 4) {
													int bx = drawXNoBuilding + 30;
													int by = drawYNoBuilding;
													resCnis = apdat_.resCom_.seb [67];
													sbrect_cnis = apdat_.GetBRectSeb (resCnis, bx, by, 0);
													if (0 <= sbrect_cnis [0] + sbrect_cnis [2] && VIEW_Y <= sbrect_cnis [1] + sbrect_cnis [3] && 0 + VIEW_W >= sbrect_cnis [0] && VIEW_Y + VIEW_H >= sbrect_cnis [1]) {
														// The gauge is queued only when its seb-67 rectangle
														// overlaps the play area. The resident's
														// characterIndex_ is used as the frame.
														int u = building.resident_.GetStaminaLimit () * 10000 + building.resident_.stamina_;
														apdat_.InsertGameObject (0, 0 + 17, u, turnBaseY + 29 + 2, 67, building.resident_.characterIndex_, bx, by, 0, 0);
													}
												}
											}
										} else if (chipModel.crop_ != -1) {
											errLine_ = 195;
											//牛の世話の一時間待ち
											if (mapchip.hidden_ != -1) {
												// Crops with the animal growth type on a hidden cell
												// show a mark for the first character whose
												// animalType_ matches the crop's. It is half
												// transparent, like hidden chips. If no character
												// matches, nothing is drawn.
												if (apdat_.cropData_ [chipModel.crop_].growType_ == CropData.GROW_TYPE_ANIMAL) {
													Character character = null;
													for (int i = 0; i < apdat_.characters_.Length; i++) {
														if (apdat_.characters_ [i] == null)
															continue;
														if (apdat_.characters_ [i].animalType_ != apdat_.cropData_ [chipModel.crop_].animalType_)
															continue;
														character = apdat_.characters_ [i];
														break;
													}
													if (character != null) {
														alpha = 128;
														if (apdat_.placeData_ [mapchip.hidden_].state_ == 0) {
															alpha -= 48;
														}
														addFlag2 |= 0x10;

														int bx = drawXNoBuilding + 30;
														int by = drawYNoBuilding + 15;
														apdat_.InsertGameObject (0, 0 + 18, character.id_, turnBaseY + 29 + 2, 53, 0, bx, by, addFlag2, -1, alpha);
													}
												}
											}
										}
									}
								}
							}

						}
						
					}
					//建物(吹き出し)
					errLine_ = 200;
					// Buildings that have no bubble, no effects and no combined effects are
					// skipped before any position work is done.
					if (drawMapImg) {
						for (int i = 0; i < apdat_.map_.buildings_.Size(); i++) {
							Building building = (Building)apdat_.map_.buildings_.ElementAt (i);
							if (building.fukidashiNo_ == -1 && building.effects_.Size () == 0 && building.cmbEffects_.Size () == 0) {
								continue;
							}
							
							MapChip mapchip = apdat_.map_.mapchips_ [building.yi_] [building.xi_];
							
							int xi = mapchip.drawX_ + chipOffsetX;
							int yi = mapchip.drawY_ + chipOffsetY;
							int abs = mapchip.drawY_;
							ChipModel cm = building.GetModel ();
							// h places the plain bubble 30 pixels above the building's height.
							int h = -30 - building.GetHeight ();
							int w = cm.GetWidthNum ();
							int hNum = cm.GetHeightNum ();
							// Multi-cell structures take their width and height from the structure
							// grid. Anchor positions are then moved toward the middle of the
							// footprint. For example, w 2 and hNum 1 give xi - 15 and yi - 7,
							// because 15 / 2 is truncated to 7.
							if (cm.structure_.Length * cm.structure_ [0].Length > 1) {
								w = cm.structure_ [0].Length;
								hNum = cm.structure_.Length;
							}
							xi += -(w - 1) * 30 / 2 + (hNum - 1) * 30 / 2;
							yi += -(w - 1) * 15 / 2 - (hNum - 1) * 15 / 2;
							
							//エフェクト吹き出し
							if (building.effects_.Size () > 0) {
								// Only the first queued effect is shown. Its fields are read as
								// [type, tmp[1], dy, frame]. A positive tmp[1] skips the whole
								// building for this frame, including its plain bubble.
								int[] tmp = (int[])building.effects_.FirstElement ();
								if (tmp [1] > 0) {
									continue;
								}
								int buildEffectType = tmp [0];
								int buildEffectFrame = tmp [3];
								int dy = tmp [2];
								
								// Types 1, 17, 2, 12 and 3 draw nothing when dy is -1. Type 12
								// uses draw_ to bob by one pixel.
								if (buildEffectType == 1 && dy != -1) {
									apdat_.InsertGameObject (0, 0 + 3, 0, abs + 60, 27, buildEffectFrame, xi, yi, 0);
								} else if (buildEffectType == 17 && dy != -1) {
									//ポップコインエフェクト
									apdat_.InsertGameObject (0, 0 + 3, 0, abs + 60, 27, buildEffectFrame, xi, yi, 0, 0);
								} else if (buildEffectType == 18) {
									//ポップコインエフェクト（マイナス）
									int minusFrame = buildEffectFrame;
									// The frame is folded into the range 0 to 7. For example, 11
									// becomes 3, 19 becomes 3 and 30 becomes 6. Values under 8
									// stay as they are.
									if (minusFrame >= 8 && minusFrame < 16) {
										minusFrame -= 8;
									} else if (minusFrame >= 16 && minusFrame < 24) {
										minusFrame -= 16;
									} else if (minusFrame >= 24) {
										minusFrame -= 24;
									}
									apdat_.InsertGameObject (0, 0 + 3, 0, abs + 60, 27, minusFrame, xi, yi, 0, 0);
								} else if (buildEffectType == 2 && dy != -1) {
									apdat_.InsertGameObject (0, 0 + 3, 0, abs + 60, 37, buildEffectFrame, xi, yi, 0);
								} else if (buildEffectType == 12 && dy != -1) {
									apdat_.InsertGameObject (0, 0 + 4, 0, abs + 60, 53, 0, xi + 30, yi - 7 + draw_ / 10 % 2, 0);
								} else if (buildEffectType == 3 && dy != -1) {
									// Type 3 has three phases. In frames 0 to 9, sprite 118 rises
									// 2 pixels per frame. From frame 10 up to BOTTOM_INFO_BAR it
									// shows seb 60 at frame - 10. After that it shows the bubble
									// sprite 79 at frame 87.
									if (buildEffectFrame < 10) {
										apdat_.InsertGameObject (0, 0 + 4, 0, abs + 60, 118, 2, xi + 30 - 7, yi + 10 - buildEffectFrame * 2, 0);
									} else if (buildEffectFrame < BOTTOM_INFO_BAR) {
										int bf3 = buildEffectFrame - 10;
										apdat_.InsertGameObject (0, 0 + 4, 0, abs + 60, 60, bf3, xi + 30, yi - 10, 0);
									} else {
										apdat_.InsertGameObject (0, 0 + 0, 0, abs + 60, 79, 87, xi + 30, yi + 29 + h, 0);
									}
								} else if (buildEffectType == 4) {
									//レート表示
									int mpType = 3;
									// For types 4, 5 and 6, a positive dy starts BOTTOM_INFO_BAR
									// above yi and subtracts the eased value. A zero or negative
									// dy starts VIEW_Y above yi and adds it. The sign of dy also
									// picks the sprite frame mpType.
									if (dy < 0) {
										mpType = 6;
									}
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else {
										//下降
										y3 = yi - VIEW_Y + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}

									apdat_.InsertGameObject (0, 0 + 4, 0, abs + 60, 72, mpType, xi + 30, y3, 0);
								} else if (buildEffectType == 5) {
									//欲求表示
									int mpType = 2;
									if (dy < 0) {
										mpType = 5;
									}
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else {
										//下降
										y3 = yi - VIEW_Y + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}
									apdat_.InsertGameObject (0, 0 + 4, 0, abs + 60, 72, mpType, xi + 30, y3, 0);
								} else if (buildEffectType == 6) {
									//体力表示
									int mpType = 14;
									if (dy < 0) {
										mpType = 4;
									}
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else {
										//下降
										y3 = yi - VIEW_Y + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}

									apdat_.InsertGameObject (0, 0 + 4, 0, abs + 60, 72, mpType, xi + 30, y3, 0);
								} else if (buildEffectType == 7) {
									//生産力表示
									int y3 = 0;
									// For types 7, 13, 14, 15, 16, 8, 9 and BOTTOM_INFO_BAR, the
									// sign of dy picks the same two eased paths, shifted 15 pixels
									// down. A dy of 0 leaves y3 at 0.
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}

									// Here dy itself is passed where the other insertions pass a
									// sprite number, so the size of the change reaches the queued
									// object.
									apdat_.InsertGameObject (0, 0 + 21, 0, abs + 60, dy, 0, xi + 30, y3, 0);
								} else if (buildEffectType == 13) {
									//フードポイント表示
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}

									apdat_.InsertGameObject (0, 0 + 19, 0, abs + 60, dy, 0, xi + 30, y3, 0);
								} else if (buildEffectType == 14) {
									//エネルギー表示
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}
									
									apdat_.InsertGameObject (0, 0 + 19, 1, abs + 60, dy, 0, xi + 30, y3, 0);
								} else if (buildEffectType == 15) {
									//乳率表示
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}
									
									apdat_.InsertGameObject (0, 0 + 19, 2, abs + 60, dy, 1, xi + 30, y3, 0);
								} else if (buildEffectType == 16) {
									//パーセンテージ表示
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}
									
									apdat_.InsertGameObject (0, 0 + 19, 3, abs + 60, dy, 2, xi + 30, y3, 0);
								} else if (buildEffectType == 8) {
									//卵率表示
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}
									
									apdat_.InsertGameObject (0, 0 + 23, 0, abs + 60, dy, 3, xi + 30, y3, 0);
								} else if (buildEffectType == 9) {
									//卵表示
									int y3 = 0;
									if (dy > 0) {
										//上昇
										y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									} else if (dy < 0) {
										//下降
										y3 = yi - VIEW_Y + 15 + Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									}
									
									apdat_.InsertGameObject (0, BOTTOM_INFO_BAR, 0, abs + 60, dy, 0, xi + 30, y3, 0);
								} else if (buildEffectType == 11) {
									apdat_.InsertGameObject (0, 0 + 3, 0, abs + 60, 39, buildEffectFrame, xi + 30, yi - 20, 0);
								} else if (buildEffectType == BOTTOM_INFO_BAR) {
									int y3 = 0;
									y3 = yi - BOTTOM_INFO_BAR + 15 - Graph.Easing (0, 6, VIEW_Y, buildEffectFrame, 80);
									apdat_.InsertGameObject (0, 0 + 27, 1, abs + 60, 0, dy, xi + 30, y3, 0);
								}
								
							} else if (state_ == 0 && building.fukidashiNo_ != -1) {
								// Without an active effect, the plain building bubble appears only
								// in state 0. Its sprite frame is fukidashiNo_, and fukidashiTime_
								// is passed in the key slot.
								int[] tmpRect = apdat_.GetBRectSeb (apdat_.resCom_.seb [79], xi + 30, yi + 29 + h, building.fukidashiNo_);
								if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
									apdat_.InsertGameObject (0, 0 + 0, building.fukidashiTime_, abs + 60, 79, building.fukidashiNo_, xi + 30, yi + 29 + h, 0);
								}
							}
						}
					}
					//村人（吹き出し）
					errLine_ = 300;
					// Culling of villager bubbles always uses the last frame of seb 79, whatever
					// bubble is actually shown.
					int fukidashiSebMaxFrame = apdat_.resCom_.seb [79].GetMaxFrame () - 1;
					//村人
					for (int i = 0; i < apdat_.humans_.Size(); i++) {
						Human human = (Human)apdat_.humans_.ElementAt (i);
						// UpdateParameter runs for every villager, including those that were
						// culled earlier or are skipped just below.
						human.UpdateParameter ();
						if (!human.draw_)
							continue;
						// A villager whose first paint entry has -1 in slot 3 queues nothing at
						// all, and that includes its bubble.
						if (human.paintInfo_ [0] [3] == -1) {
							continue;
						}
						int drawX = human.GetDrawX ();
						int drawY = human.GetDrawY ();
						
						//村人の当たり判定
						int[] tmpRect = null;
						tmpRect = human.GetBoundingRect ();
						// Paint entries are queued only when the bounding rectangle overlaps the
						// play area and Visible() is true. Only the braced block depends on this
						// check. The bubble and pop-up code below runs either way.
						if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3]))
						if (human.Visible ()) {
							for (int j = 0; j < human.paintNum_; j++) {
								int[] pData = human.paintInfo_ [j];
								// A key of -1 is replaced with the villager's list index. The
								// change is written back into paintInfo_ itself.
								if (pData [1] == -1) {
									pData [1] = i;
								}
								apdat_.InsertGameObject (0, pData [0], pData [1], pData [2], pData [3], pData [4], pData [5], pData [6], 0);
							}
							// Villagers of type 0 in state 4 also get a kind-8 object 60 above
							// their first paint entry.
							if (human.type_ == 0) {
								if (human.state_ == 4) {
									apdat_.InsertGameObject (0, 0 + 8, human.paintInfo_ [0] [1], human.paintInfo_ [0] [2] + 60, 0, 0, human.paintInfo_ [0] [5], human.paintInfo_ [0] [6], 0);
								}
							}
						}
						//村人の吹き出し
						int mtx1 = human.paintInfo_ [0] [2];
						if (human.fukidashiNo_ != -1) {
							if (state_ == 0) {
								if (drawMapImg) {
									int drawX2 = human.headCenterX_ + chipOffsetX;
									int iY = human.headTopY_ + chipOffsetY + 6;
									// The bubble sits 6 pixels below the head top, or right at the
									// head top for the focused villager.
									if (focus_ == human) {
										iY -= 6;
									}
									tmpRect = apdat_.GetBRectSeb (apdat_.resCom_.seb [79], drawX2, iY, fukidashiSebMaxFrame);
									if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
										apdat_.InsertGameObject (0, 0 + 0, human.fukidashiTime_, mtx1 + 60, 79, human.fukidashiNo_, drawX2, iY);
									}
								}
							}
						}
						
						//アドパラエフェクト
						if (human.fukidashiNo_ == -1 && human.addParameterWait_ <= 0 && human.addParameterFrame_ > 0) {
							// The parameter pop-up appears only when no bubble is showing, the
							// wait has run out and frames remain. Culling widens the seb-116
							// rectangle by 10 pixels on each side.
							tmpRect = apdat_.GetBRectSeb (apdat_.resCom_.seb [116], drawX + chipOffsetX, drawY + chipOffsetY - 10, 0);
							if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0] - 10, tmpRect [1], tmpRect [2] + 20, tmpRect [3])) {
								if (human.addParameterType_ == 3) {
									//結婚マーク
									apdat_.InsertGameObject (0, 0 + 9, i, mtx1 + 60 + 1, 0, human.addParameterType_, drawX + chipOffsetX, drawY + chipOffsetY - 10, 0);
								} else if (human.addParameterType_ == 4) {
									//出産
									apdat_.InsertGameObject (0, 0 + 4, i, mtx1 + 60 + 1, 102, 0, drawX + chipOffsetX + 20 - 50, drawY + chipOffsetY - 51 + apdat_.drawCounter_ / 4 % 2, 0);
									apdat_.InsertGameObject (0, 11, i, mtx1 + 60 + 3, 0, human.addParameterType_, drawX + chipOffsetX, drawY + chipOffsetY - 10, 0);
								} else if (human.addParameterType_ == 6) {
									//お酒
									apdat_.InsertGameObject (0, VIEW_Y, i, mtx1 + 60 + 1, 0, human.addParameterType_, drawX + chipOffsetX, drawY + chipOffsetY - 10, 0);
									apdat_.InsertGameObject (0, 0 + 4, i, mtx1 + 60 + 2, 73, human.addParameterFrame_, drawX + chipOffsetX, drawY + chipOffsetY - 10 - 28, 0);
								} else {
									apdat_.InsertGameObject (0, 0 + 6, i, mtx1 + 60 + 1, 0, human.addParameterType_, drawX + chipOffsetX, drawY + chipOffsetY - 10, 0);
								}
							}
						}
					}
					//ブロック吹き出し
					errLine_ = 400;
					// Blocks show a pop-up only for the first entry of addParameters_. Blocks
					// whose list is empty are skipped after their positions are worked out.
					for (int i = 0; i < apdat_.map_.blocks_.Size(); i++) {
						Block block = (Block)apdat_.map_.blocks_.ElementAt (i);
						MapChip mapchip = block.mapchip_;
						
						int xi = mapchip.drawX_ + chipOffsetX;
						int yi = mapchip.drawY_ + chipOffsetY;
						int abs = mapchip.drawY_;
						
						if (block.addParameters_.Size () == 0) {
							continue;
						}
						// An entry is read as [effect type, passed value, easing time].
						int[] tmp = (int[])block.addParameters_.FirstElement ();
						int buildEffectType = tmp [0];
						int index = tmp [2];
						int type = tmp [1];
						
						ChipModel cm = mapchip.GetModel ();
						int seb = cm.seb_;
						if (cm.type_ == 1) {
							seb = cm.seb_ + season;
						}
						ResourceManager seasonRes = apdat_.GetChipResource (cm);
						Seb s = seasonRes.seb [seb];
						// Culling uses the cell's own chip sprite. The sprite is seasonal for type
						// 1, and the frame comes from GetBlockFrame when the cell has a block.
						int frameCnis = mapchip.GetFrame ();
						if (mapchip.block_ != null) {
							frameCnis = mapchip.GetBlockFrame ();
						}
						int[] tmpRect = apdat_.GetBRectSeb (s, xi, yi, frameCnis);
						if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
							int blockIndex = apdat_.map_.blocks_.IndexOf (block);
							
							// Types 0, 1, 2, 3 and 5 rise from 14 pixels above the cell, using
							// index as the easing time. Types 4 and 7 sit fixed 32 pixels above
							// it. Type 8 is drawn at the cell's own position.
							if (buildEffectType == 0) {
								//用途
								int dy = yi - 14 - Graph.Easing (0, 10, VIEW_Y, index, 80);
								apdat_.InsertGameObject (0, 12, blockIndex, abs + 60, type, 0, xi + 30, dy, 0);
							} else if (buildEffectType == 1) {
								//効果
								int dy = yi - 14 - Graph.Easing (0, 10, VIEW_Y, index, 80);
								apdat_.InsertGameObject (0, 12, blockIndex, abs + 60, type, 1, xi + 30, dy, 0);
							} else if (buildEffectType == 2) {
								//品時期
								int dy = yi - 14 - Graph.Easing (0, 10, VIEW_Y, index, 80);
								apdat_.InsertGameObject (0, 12, blockIndex, abs + 60, type, 2, xi + 30, dy, 0);
							} else if (buildEffectType == 3) {
								//品ランク
								int dy = yi - 14 - Graph.Easing (0, 10, VIEW_Y, index, 80);
								apdat_.InsertGameObject (0, 12, blockIndex, abs + 60, type, 3, xi + 30, dy, 0);
							} else if (buildEffectType == 4) {
								//収穫
								apdat_.InsertGameObject (0, 13, blockIndex, abs + 60, type, 0, xi + 30, yi - 32, 0);
							} else if (buildEffectType == 5) {
								//育成時間
								int dy = yi - 14 - Graph.Easing (0, 10, VIEW_Y, index, 80);
								apdat_.InsertGameObject (0, 14, blockIndex, abs + 60, type, 0, xi + 30, dy, 0);
							} else if (buildEffectType == 7) {
								apdat_.InsertGameObject (0, 0 + 24, blockIndex, abs + 60, type, index, xi + 30, yi - 32, 0);
							} else if (buildEffectType == 8) {
								//飛んでいく花びら
								apdat_.InsertGameObject (0, 0 + 3, 0, abs + 15, 40, index, xi, yi, 0);
							}
						}
					}
					errLine_ = 500;
					
					// The queued objects are drawn in two passes. The first passes int.MaxValue
					// with 961 turned off through BitUtil.Off, and the second passes 961.
					// DrawBuildModel runs between them, so its output falls between the two
					// passes.
					apdat_.DrawZSortObjects (g, 0, BitUtil.Off (int.MaxValue, 961));
					
					errLine_ = 600;

					errLine_ = 700;
					// Build mode needs a cursor chip. In states 0, 3 and 7 it also needs nothing
					// focused and the cursor model's flag_ to pass BitUtil.Check with 32.
					bool buildMode = mc != null;
					if (buildMode) {
						if (state_ == 0 || state_ == 3 || state_ == 7) {
							buildMode = false;
							if (focus_ == null && mcm != null) {
								if (BitUtil.Check (mcm.flag_, 32)) {
									buildMode = true;
								}
							}
						}
					}

					// The counter cycles through 0 to 19 in states 1, 4 and 5. In state 4, the
					// cursor glows while the counter is 10 or more, which is half of each cycle.
					if (state_ == 1 || state_ == 5 || state_ == 4) {
						constructBlinkWait_ = (constructBlinkWait_ + 1) % 20;
					}
					
					// The build preview is drawn in state 1, in state 4, and in state 5 while a
					// chip is being changed.
					if (state_ == 1 || (state_ == 5 && changeChip_ != null) || state_ == 4) {
						DrawBuildModel (g, pos, chipOffsetX, chipOffsetY, mc);
					}
					errLine_ = 800;
					apdat_.DrawZSortObjects (g, 0, 961);
					//通路（開始）
					errLine_ = 900;
					// Drawing done after this point uses depth layer 1 of the mesh manager.
					MeshManager meshManager = g.GetMeshManager ();
					meshManager.SetDepthLayer (1);
					// The cursor cell is turned into map coordinates as x = (col - row) × 30 and y
					// = (col + row) × 15. For example, cell (3, 1) gives (60, 60). A model with
					// flag 0x040 shows its owned count next to it, formatted as ":" followed by
					// the count.
					if (state_ == 1 || state_ == 4) { //建築モード
						//カーソル起点を普通のマップ座標に変換
						int fx2 = pos [0] * 30 - pos [1] * 30;
						int fy2 = pos [1] * 15 + pos [0] * 15;
						//ビューエリアを加算
						int rx = fx2 + chipOffsetX;
						int ry = fy2 + chipOffsetY;
						ChipModel cmfc = apdat_.chipModels_ [buildNo_];
						int cfc = apdat_.haveChipModels_ [buildNo_];
						if (cmfc.Check (0x040)) {
							//cfcを表示
							apdat_.DrawNumImage (g, 4, ":" + cfc, rx + 60 + 11, ry - 14, 0, 4);
						}
					}
					
					errLine_ = 910;
					//ビルドパス
					if (state_ == 6 || (state_ == 2 && buildRoadStartX_ != -1)) {
						// The planned road cells are drawn with seb 47, frame 4, in state 6, or in
						// state 2 once a road start has been set.
						java.util.Vector rv = GetBuildRoadList ();
						for (int i = 0; i < rv.Size(); i++) {
							int[] down = (int[])rv.ElementAt (i);
							MapChip mapchip = apdat_.map_.mapchips_ [down [1]] [down [0]];
							int xt = mapchip.GetDrawX () + offsetX;
							int yt = mapchip.GetDrawY () + offsetY;
							int[] tmpRect = apdat_.GetBRectSeb (apdat_.resGame_.seb [47], xt, yt, 4);
							if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
								apdat_.resGame_.seb [47].DrawFrame (g, xt, yt, apdat_.resGame_.img, 4, -1);
							}
						}
					}
					errLine_ = 920;
					//土地開拓の煙
					for (int i = apdat_.destructSmokes_.Size()-1;i>=0; i--) {
						// Smokes are stored as [x, y, frame] and walked backwards, so that
						// removing one does not skip the next. Each frame advances on every call,
						// even while it is negative and nothing is drawn. A smoke is removed once
						// its frame reaches the number of frames of seb 5.
						int[] tmp = (int[])apdat_.destructSmokes_.ElementAt (i);
						if (tmp [2] >= 0) {
							int[] tmpRect = apdat_.GetBRectSeb (apdat_.resGame_.seb [5], tmp [0] + chipOffsetX, tmp [1] + chipOffsetY, tmp [2]);
							if (BririlinMath.CheckHitRect (0, VIEW_Y, VIEW_W, VIEW_H, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
								apdat_.resGame_.seb [5].DrawFrame (g, tmp [0] + chipOffsetX, tmp [1] + chipOffsetY, apdat_.resGame_.img, tmp [2], -1);
							}
						}
						tmp [2]++;
						if (tmp [2] >= apdat_.resGame_.seb [5].GetMaxFrame ()) {
							apdat_.destructSmokes_.RemoveElementAt (i);
						}
					}
					errLine_ = 930;
					// Block outlines are drawn only in debug builds where Config.PTW is false and
					// MyConfig.drawBlocks_ is set.
					if (bririlin.common.cfg.Config.DEBUG && !bririlin.common.cfg.Config.PTW && cfg.MyConfig.drawBlocks_) {
						//ブロックの境界線
						for (int i = 0; i < apdat_.map_.blocks_.Size(); i++) {
							Block block = (Block)apdat_.map_.blocks_.ElementAt (i);
							int ci3 = i % 6;
							if (ci3 == 0) {
								g.SetColor (Graphics.GetColorOfRGB (0xff, 0x00, 0x00));
							}
							if (ci3 == 1) {
								g.SetColor (Graphics.GetColorOfRGB (0x00, 0xff, 0x00));
							}
							if (ci3 == 2) {
								g.SetColor (Graphics.GetColorOfRGB (0x00, 0x00, 0xff));
							}
							if (ci3 == 3) {
								g.SetColor (Graphics.GetColorOfRGB (0xff, 0xff, 0x00));
							}
							if (ci3 == 4) {
								g.SetColor (Graphics.GetColorOfRGB (0xff, 0x00, 0xff));
							}
							if (ci3 == 5) {
								g.SetColor (Graphics.GetColorOfRGB (0x00, 0xff, 0xff));
							}
							
							// Blocks whose anchor lies outside 0 to 240 on either axis are
							// skipped. With w and h both 1, the four lines form a diamond 60
							// pixels wide and about 30 pixels tall, with its top at (x + 30, y).
							int x = block.mapchip_.drawX_ + chipOffsetX;
							int y = block.mapchip_.drawY_ + chipOffsetY - 1;
							int w = 1;
							int h = 1;
							if (x < 0 || x > 240) {
								continue;
							}
							if (y < 0 || y > 240) {
								continue;
							}
							g.SetColor (Graphics.GetColorOfRGB (0xff, 0xca, 0x80));
							g.DrawLine (x + 30 - 1, y, x - 30 * (h - 1), y + 15 * h - 1, 1.0f);
							g.DrawLine (x + 30, y, x + 30 * (w + 1) - 1, y + 15 * w - 1, 1.0f);
							g.DrawLine (x + 30 * (w + 1) - 1, y + 15 * w - 1, x + 30 * (w + 1) - 30 * h, y + 15 * w - 1 + 15 * h - 1, 1.0f);
							g.DrawLine (x + 30 * (w + 1) - 30 * h - 1, y + 15 * w - 1 + 15 * h - 1, x - 30 * (h - 1), y + 15 * h - 1, 1.0f);
						}
					}
					errLine_ = 940;
					// Company ranges are shown under the same condition as the shipping mark.
					// Entries that are null, have no model, have no company or lie in a hidden
					// area are skipped.
					if (state_ == 4 || (state_ == 5 && changeChip_ != null && changeChip_.GetModel () != null && changeChip_.GetModel ().crop_ != -1)) {
						//会社範囲
						for (int i = 0; i < apdat_.map_.buildings_.Size(); i++) {
							Building building = (Building)apdat_.map_.buildings_.ElementAt (i);
							if (building == null) {
								continue;
							}
							ChipModel cm = building.GetModel ();
							if (cm == null) {
								continue;
							}
							if (cm.company_ == -1) {
								continue;
							}
							MapChip mc2 = building.GetMapChip ();
							if (mc2.hidden_ != -1) {
								continue;
							}
							int drawX = mc2.drawX_ + chipOffsetX;
							int drawY = mc2.drawY_ + chipOffsetY - mc2.GetHeight ();
							int[] tmpRect = apdat_.GetBRectSeb (apdat_.resChip_.seb [cm.seb_], drawX, drawY, 0);
							// Culling here reaches 30 pixels past the left edge and starts at y
							// 10, so ranges of buildings just off-screen still appear.
							if (BririlinMath.CheckHitRect (0 - 30, 10, VIEW_W + 30, VIEW_H + 15, tmpRect [0], tmpRect [1], tmpRect [2], tmpRect [3])) {
								// The default is range 0, frame 3. Type 19 uses range 2 and type
								// 21, 15 and 17 use range 1 with frame 2. The later check wins if
								// a type were to match both.
								int range = 0;
								int frame = 3;
								if (cm.type_ == 19) {
									range = 2;
									frame = 3;
								}
								if (cm.type_ == 21 || cm.type_ == 15 || cm.type_ == 17) {
									range = 1;
									frame = 2;
								}
								DrawRangeFrame (g, mc2.xi_, mc2.yi_, frame, range, chipOffsetX, chipOffsetY, true);
							}
						}
					}
					// Effects are drawn with the negated chip offset.
					if (drawMapImg) {
						apdat_.DrawEffect (g, -chipOffsetX, -chipOffsetY);
					}
					errLine_ = 950;
					//フォーカスマーク
					if (apdat_.IsTopForm (this) && !trackingFocus_ && drawMapImg && focus_ != null) {
						// The focus marker is placed 32 pixels above the focused object's height.
						// It appears only when this form is on top, the camera is not tracking the
						// focus and map pop-ups are enabled.
						apdat_.resCom_.DrawSeb (g, (float)((int)focus_.x_ + chipOffsetX), (float)(int)(focus_.y_ - 32f - focus_.h_ + chipOffsetY), 36);
					}
					errLine_ = 960;
					// In state 8, the following applies only while frameItemUse_ is -1 and the
					// cursor cell lies within the map data: the cell cursor is shown while
					// cursorHideWait_ runs, and seb 1 marks every cell that GetItemRangeMapChip
					// returns.
					if (state_ == 8) {
						//アイテムを使う処理
						errLine_ = 970;
						// Once frameItemUse_ is 0 or more, none of this range drawing happens. The
						// cursor animation near the end of the method takes over.
						if (frameItemUse_ == -1) {
							if (apdat_.map_.CheckDataRange (pos [0], pos [1])) {
								if (cursorHideWait_ > 0 && drawMapImg) {
									MapChip mapchip = apdat_.map_.mapchips_ [pos [1]] [pos [0]];
									apdat_.DrawSelectChipSeb (g, mapchip.drawX_ + chipOffsetX, mapchip.drawY_ + chipOffsetY - mapchip.GetHeight (), apdat_.resCom_, 15, frame_ / 4 % 2, 1, 1);
								}
								java.util.Vector mapchipArrays = apdat_.GetItemRangeMapChip (apdat_.itemData_ [itemNo_], pos [0], pos [1]);
								for (int i = 0; i < mapchipArrays.Size(); i++) {
									MapChip mapchip = (MapChip)mapchipArrays.ElementAt (i);
									apdat_.resGame_.seb [1].DrawFrame (g, mapchip.drawX_ + chipOffsetX, mapchip.drawY_ + chipOffsetY, apdat_.resGame_.img, 0, -1);
								}
							}
						}

					} else if (buildMode && state_ == STATE_DESTRUCT_MOUNTAIN) {
						//bmainと廊下を赤色で加算（廊下優先）
						for (int j = 0; j < apdat_.map_.buildings_.Size(); j++) {
							// Buildings with flag 0x08000000 that are not in a hidden area are
							// marked with seb 1.
							Building building = (Building)apdat_.map_.buildings_.ElementAt (j);
							if (building.Check (0x08000000)) {
								MapChip mc2 = building.GetMapChip ();
								if (mc2.hidden_ == -1) {
									apdat_.resGame_.seb [1].DrawFrame (g, mc2.drawX_ + chipOffsetX, mc2.drawY_ + chipOffsetY - mc2.GetHeight (), apdat_.resGame_.img, 0, -1);
								}
							}
						}
						//ビルド中は建設予定のテクスチャの色を変える
						if (mc != null) {
							//ビューエリアを加算
							errLine_ = 991;
							// The cursor chip gets a selection box sized to its model's footprint
							// only if it carries the same flag. The seb-11 frame is drawn either
							// way.
							if (mc.Check (0x08000000)) {
								apdat_.DrawSelectChipSeb (g, mc.drawX_ + chipOffsetX, mc.drawY_ + chipOffsetY - mc.GetHeight (), apdat_.resCom_, 15, frame_ / 4 % 2, mc.GetModel ().GetWidthNum (), mc.GetModel ().GetHeightNum ());
							}
							//廊下描画
							if (state_ == STATE_DESTRUCT_MOUNTAIN) {
								apdat_.resCom_.seb [11].DrawFrame (g, mc.drawX_ + chipOffsetX, mc.drawY_ + chipOffsetY - mc.GetHeight (), apdat_.resCom_.img, frame_ / 4 % 2, -1);
							}
						}
					} else if (buildMode && state_ == STATE_CONTEST_SELECT) {
						//bmainと廊下を赤色で加算（廊下優先）
						for (int j = 0; j < apdat_.map_.blocks_.Size(); j++) {
							// Every block whose crop appears in ary_ is marked once. The inner
							// break stops after the first match.
							Block block = (Block)apdat_.map_.blocks_.ElementAt (j);
							for (int yi2 = 0; yi2 < ary_.Size(); yi2++) {
								CropData cropData = (CropData)ary_.ElementAt (yi2);
								if (block.crop_ == cropData) {
									apdat_.resGame_.seb [1].DrawFrame (g, block.mapchip_.drawX_ + chipOffsetX, block.mapchip_.drawY_ + chipOffsetY - block.mapchip_.GetHeight (), apdat_.resGame_.img, 0, -1);
									break;
								}
							}
						}
						
						//ビルド中は建設予定のテクスチャの色を変える
						if (mc != null) {
							errLine_ = 991;
							// The selection box over the cursor appears only when the cursor's own
							// block grows one of the crops in ary_.
							if (mc.block_ != null) {
								bool sm = false;
								for (int yi2 = 0; yi2 < ary_.Size(); yi2++) {
									CropData cropData = (CropData)ary_.ElementAt (yi2);
									if (mc.block_.crop_ == cropData) {
										sm = true;
										break;
									}
								}
								if (sm) {
									apdat_.DrawSelectChipSeb (g, mc.drawX_ + chipOffsetX, mc.drawY_ + chipOffsetY - mc.GetHeight (), apdat_.resCom_, 15, frame_ / 4 % 2, mc.GetModel ().GetWidthNum (), mc.GetModel ().GetHeightNum ());
								}
							}
						}
					} else if (buildMode && state_ == 4) {
						// State 4 shows only a 1×1 glow on the cursor cell, during the half of the
						// cycle when the counter is 10 or more.
						errLine_ = 980;
						if (mc != null) {
							//ビルド中はカーソル座標が光る
							if (constructBlinkWait_ >= 10) {
								int ix = pos [0];
								int iy = pos [1];
								MapChip mapchip = apdat_.map_.mapchips_ [iy] [ix];
								apdat_.DrawSelectChipSeb (g, mapchip.drawX_ + chipOffsetX, mapchip.drawY_ + chipOffsetY - mapchip.GetHeight (), apdat_.resCom_, 15, frame_ / 4 % 2, 1, 1);
							}
						}
					} else if (buildMode) {
						// In other states, the overlays appear while cursorHideWait_ runs with
						// pop-ups enabled, or in the listed states regardless of that timer.
						if ((cursorHideWait_ > 0 && drawMapImg) || ((state_ == 2 || state_ == 1 || state_ == 5 || state_ == STATE_CONTEST_SELECT || state_ == STATE_DESTRUCT_MOUNTAIN))) {
							errLine_ = 990;
							if (mc != null) {
								errLine_ = 991;
								//ビューエリアを加算
								ChipModel cm = null;
								// The model to show depends on the state. State 5 uses the cursor
								// model, or the model being built once a chip is chosen. State 0
								// uses the cursor model. State 2 uses the model of the anchor
								// chip. Any other state uses buildNo_'s model, or none if it is
								// -1.
								if (state_ == 5) {
									cm = mcm;
									if (changeChip_ != null) {
										cm = apdat_.chipModels_ [buildNo_];
									}
								} else if (state_ == 0) {
									cm = mcm;
								} else if (state_ == 2) {
									cm = mc.GetModel ();
								} else {
									if (buildNo_ != -1) {
										cm = apdat_.chipModels_ [buildNo_];
									}
								}
								int cx = mc.xi_;
								int cy = mc.yi_;
								errLine_ = 992;
								MapChip tmp = apdat_.map_.mapchips_ [cy] [cx];

								// In state 5, a cell where building is not permitted clears cm,
								// which hides the range frames and the selection box. The state-5
								// frame at the end is still drawn.
								if (state_ == 5) {
									if (!buildPermissions_ [cy] [cx]) {
										cm = null;
									}
								}

								errLine_ = 993;
								if (cm != null) {
									errLine_ = 994;
									//家具や鉱山は候補範囲を描く
									if (tmp.hidden_ == -1) {
										// Chip models of type 19 and company models, when not in a
										// hidden area, show a candidate range. r is 3 in both
										// cases, and the type argument is 2 for type 19 and 0
										// otherwise.
										if (cm.type_ == 19 || cm.company_ != -1) {
											int r = 3;
											if (cm.company_ != -1) {
												r = 3;
											}
											int type = 0;
											if (cm.type_ == 19) {
												type = 2;
											}
											DrawRangeFrame (g, pos [0], pos [1], r, type, chipOffsetX, chipOffsetY, true);
										}
									}
									// Models with flag 12582912, or of type 21, also get
									// DrawRangeFrame2 with arguments 2 and 4 around the anchor
									// cell.
									if (cm.Check (12582912) || cm.type_ == 21) {
										errLine_ = 996;
										DrawRangeFrame2 (g, cx, cy, 2, 4, chipOffsetX, chipOffsetY, false);
									}
								
									if (state_ == 2) {
										errLine_ = 997;
										//移動でチップをドラッグしている範囲
										//色が水色の場合は建築可能範囲
										//色が赤い場合は建築不可能範囲
										if (buildPermissions_ [cy] [cx]) {
											// When moving a chip in state 2, the box is drawn only
											// on permitted cells, using seb 11 and sized to the
											// model's footprint.
											apdat_.DrawSelectChipSeb (g, tmp.drawX_ + chipOffsetX, tmp.drawY_ + chipOffsetY - tmp.GetHeight (), apdat_.resCom_, 11, frame_ / 4 % 2, cm.GetWidthNum (), cm.GetHeightNum ());
										}
									} else if (tmp.hidden_ == -1) {
										errLine_ = 998;
										//建築で移動する際の配置可能エリアを見るシュートモード
										apdat_.DrawSelectChipSeb (g, tmp.drawX_ + chipOffsetX, tmp.drawY_ + chipOffsetY - tmp.GetHeight (), apdat_.resCom_, 15, frame_ / 4 % 2, cm.GetWidthNum (), cm.GetHeightNum ());
									}
								}
								//bmainフレーム
								if (state_ == 2) {
									// State 2 finishes with the seb-11 frame on the anchor chip,
									// and state 5 finishes with seb 13 of resGame_ on the same
									// cell.
									apdat_.resCom_.seb [11].DrawFrame (g, mc.drawX_ + chipOffsetX, mc.drawY_ + chipOffsetY - mc.GetHeight (), apdat_.resCom_.img, frame_ / 4 % 2, -1);
								} else if (state_ == 5) {
									apdat_.resGame_.seb [13].DrawFrame (g, tmp.drawX_ + chipOffsetX, tmp.drawY_ + chipOffsetY - tmp.GetHeight (), apdat_.resGame_.img, 0, -1);

								}
							}
						}
					}

					//開発状況
					errLine_ = 1000;
					// The cursor is drawn only when this form is on top, the camera is not
					// tracking the focus and map pop-ups are enabled. frame2 selects its look.
					if (apdat_.IsTopForm (this) && !trackingFocus_ && drawMapImg) {
						int xi = pos [0]; //pos:カーソル座標
						int yi = pos [1]; //pos:カーソル座標
						int frame2 = 0;
						
						// The cursor switches to frame 1 in the build states when the cell fails
						// the lot check or is not permitted. In the mountain-clearing state, it
						// switches when the cursor model lacks flag 0x08000000.
						if (state_ == 1 || state_ == 2 || state_ == 4 || state_ == 5) {
							if (lotCheck || !buildPermissions_ [yi] [xi]) {
								frame2 = 1;
							}
						} else if (state_ == STATE_DESTRUCT_MOUNTAIN) {
							if (mcm != null) {
								if (!mcm.Check (0x08000000)) {
									frame2 = 1;
								}
							}
						}
						// While a build effect is waiting in state 1, the cursor keeps frame 0.
						if (state_ == 1 && buildEffectWait_ > 0) {
							frame2 = 0;
						}
					
						// In state 8, once frameItemUse_ is 0 or more, seb 21 plays that frame and
						// stops drawing at 20. At -1 it shows frame 0 plus a label and the stock
						// count for the item.
						if (state_ == 8) {
							frame2 = 0;
							if (frameItemUse_ >= 0) {
								frame2 = frameItemUse_;
								if (frame2 < 20) {
									apdat_.resCom_.DrawSeb (g, apdat_.save_.ints [4] + chipOffsetX, apdat_.save_.ints [5] + chipOffsetY, 21, frame2);
								}
							} else {
								apdat_.resCom_.DrawSeb (g, apdat_.save_.ints [4] + chipOffsetX, apdat_.save_.ints [5] + chipOffsetY, 21, frame2);
								
								//残り
								bool language = true;
								// language is true for all codes except en-US and ko. When false,
								// the label image moves 18 pixels right and the count moves to 28
								// - 15 = 13.
								if (Language.GetLanguageCode () == "en-US") {
									language = false;
								}
								if (Language.GetLanguageCode () == "ko") {
									language = false;
								}
								// For zh-CN and zh, the label is drawn as bold text at font size 8
								// instead of the seb-54 image. The font's earlier size is put back
								// before the font is disposed.
								if (Language.GetLanguageCode () == "zh-CN") {
									Font f3 = new Font ();
									int ffs = f3.GetSize ();
									f3.SetSize (8, true);
									g.SetFont (f3);
									g.SetColor (0xFF, 0xFB, 0x9A);
									g.DrawStringBold ("剩余", apdat_.save_.ints [4] + chipOffsetX + 12, apdat_.save_.ints [5] + chipOffsetY - 50 + 1, Graphics.GetColorOfRGB (0x5B, 0x44, 0x34));
									f3.SetSize (ffs, true);
									g.SetFont (f3);
									f3.Dispose ();
								} else if (Language.GetLanguageCode () == "zh") {
									Font f3 = new Font ();
									int ffs = f3.GetSize ();
									f3.SetSize (8, true);
									g.SetFont (f3);
									g.SetColor (0xFF, 0xFB, 0x9A);
									g.DrawStringBold ("剩餘", apdat_.save_.ints [4] + chipOffsetX + 12, apdat_.save_.ints [5] + chipOffsetY - 50 + 1, Graphics.GetColorOfRGB (0x5B, 0x44, 0x34));
									f3.SetSize (ffs, true);
									g.SetFont (f3);
									f3.Dispose ();
								} else {
									apdat_.resCom_.seb [54].DrawFrame (g, apdat_.save_.ints [4] + chipOffsetX + 12 + (language ? 0 : 18), apdat_.save_.ints [5] + chipOffsetY - 50, apdat_.resCom_.img, 0, -1);
								}

								// With language true, the count sits at 28 - extra. For zh-CN that
								// is 28 - (-4) = 32, and for the other codes it is 28.
								int extra = 0;
								if (Language.GetLanguageCode () == "zh-CN") {
									extra = -4;
								}
								if (Language.GetLanguageCode () == "ko") {
									extra = -4;
								}
								apdat_.DrawNumImage (g, 21, string.Empty, apdat_.stock_ [itemNo_], main.AppData.NUM_KO, apdat_.save_.ints [4] + chipOffsetX + 28 - (language ? 0 + extra : 15), apdat_.save_.ints [5] + chipOffsetY - 50 + 1, 0, 1);

							}
						} else if (state_ != 0 || (state_ == 0 && cursorHideWait_ > 0)) {
							// Outside state 8, the seb-35 cursor is drawn in every state except 0.
							// In state 0 it appears only while cursorHideWait_ is above 0.
							apdat_.resCom_.DrawSeb (g, apdat_.save_.ints [4] + chipOffsetX, apdat_.save_.ints [5] + chipOffsetY, 35, frame2);
						}
					}
					
				}
				
				// This marker is reached in every state, including those that skip the map block.
				errLine_ = 1100;	
			} finally {
				// The full-size values set at the start of the try block are only needed during
				// this call. The view-based sizes come back even if drawing throws.
				VIEW_W = ow;
				VIEW_H = oh;
			}

			// These markers are reset only here, after a normal finish.
			errFunc_ = -1;
			errLine_ = -1;
			return true;
		}
	}
}
