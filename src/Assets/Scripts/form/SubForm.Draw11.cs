/// <summary>
/// サブ画面
/// </summary>

using System;
using UnityEngine;
using bririlin.unity;
using bririlin.unity.surface;
using surface;
using bririlin.unity.graph;
using bririlin.unity.ui;
using game;
using data;
using bririlin.unity.util;
using main;
using java.lang;
using JSys = System;
using bririlin.unity.form;
using Graphics = bririlin.unity.ui.Graphics;


namespace form {
    public partial class SubForm : MyFormBase {
		
		/// <summary>
		/// 描画１１
		/// </summary>
		void _draw11(bririlin.unity.ui.Graphics g) {
			// Saved flag read once for the rank-up branch. When it is non-zero, that branch
			// whitens the background and draws the rank-name strip semi-transparent.
			bool pd = apdat_.save_.ints[10] != 0;
			
			int wx, wy;

			// Each branch draws one sub-screen chosen by type_. Branches that call DrawWindow read
			// box coordinates back from the returned array through the WNDRET_ indices.
			if( type_ == TYPE_WEATHER ){
				string title = LT( "天気予報" );
				int flag = WNDFLAG_BOX;
				int[] ret = DrawWindow( g, 224, 174, title, 9, 21, 21, flag );
				int _by = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );
				g.SetColor( AppData.COLOR_BLACK );
				g.DrawString( LT( "ｳｪｻﾞｰNews!" ), 120, _by, Graphics.HCENTER );

				//天気予報の説明-----------------
				g.ClipRect( 0, 0, 240, ret[WNDRET_BOX_TOP]-2, true );
				// The clip allows drawing only above the box top (less 2 px), so the character's
				// talk cannot spill into the forecast box. The x position shifts with Jp().
				apdat_.DrawCommonCharacter( g, Jp() ? 76 : 60, ret[WNDRET_BOX_TOP]-2+10, 57, apdat_.characters_[10].talk_ );
				g.PopClip();

				//月ごとの天気定義------------------
				wy = ret[WNDRET_BOX_TOP] + 4;
				// Each row has a 90 px label cell and a 110 px forecast cell. wx2 = 120 -
				// (90+110)/2 = 20 centres the 200 px row on x=120.
				int wh = 90;
				int ww = 110;
				int row = 22;
				int wx2 = 120 - ( wh + ww ) / 2;
				for( int i = 0 ; i < ary1_.Size() ; i++ ){
					AppData.FillRect3( g, wx2, wy, wh, row, AppData.COLOR_BLACK, Graphics.GetColorOfRGB( 56, 56, 255 ), Graphics.GetColorOfRGB( 196, 196, 255 ) );
					// The second cell starts at wx2+wh-1, so the two cells share one border
					// column.
					AppData.FillRect3( g, wx2+wh-1, wy, ww, row, AppData.COLOR_BLACK, AppData.COLOR_GRAY, AppData.COLOR_WHITE );
					string str = LT( "今月" );
					// The year and month are rebuilt on every row from save ints[0] and ints[1],
					// then advanced by i. The while loop carries any month overflow into the year.
					// Example: month 10 with i=3 gives 13, which becomes month 1 of the next year.
					int stt_year = apdat_.save_.ints[0];
					int stt_month = apdat_.save_.ints[1]; // 0 origin
					stt_month += i;
					while( stt_month >= 12 ){
						stt_month -= 12;
						stt_year ++;
					}
					// Row 0 keeps the "this month" label. Later rows fill placeholders <0> and <1>
					// with tab-separated year+1 and month+1.
					if( i != 0 ){
						str = StringUtil.Replace( LT( "<0>年<1>月 " ), ( stt_year + 1 ) + "\t" + ( stt_month + 1 ) );
					}
					g.SetColor( AppData.COLOR_BLACK );
					g.DrawString( LF("10,-2,+1"), str, wx2 + 6, wy + 5, Graphics.LEFT );

					//天気アイコンを表示
					object[] forecast = (object[])ary1_.ElementAt(i );
					// Each ary1_ element in this branch is an object[] holding two JInteger
					// weather ids and, at index 2, the weather name.
					int weather_id_1 = ( (JInteger)forecast[0] ).IntValue();
					int weather_id_2 = ( (JInteger)forecast[1] ).IntValue();
					//1つだけの場合
					if( weather_id_2 == -1 ){
						// A second id of -1 means a single icon drawn at +52. Otherwise the two
						// icons are drawn 10 px apart horizontally and 3 px apart vertically.
						apdat_.resCom_.seb[37].DrawFrame(g, wx2+52, wy - 3, apdat_.resCom_.img, weather_id_1, 1);
					}
					//晴れ晴れ、晴れ雨＝順番をおいて表示する
					else{
						apdat_.resCom_.seb[37].DrawFrame(g, wx2+47, wy - 4, apdat_.resCom_.img, weather_id_1, 1);
						apdat_.resCom_.seb[37].DrawFrame(g, wx2+47+10, wy - 1, apdat_.resCom_.img, weather_id_2, 1);
					}

					//天気名称を表示
					string weather_name = (string)forecast[2];
					g.SetColor( AppData.COLOR_BLUE );
					g.DrawString( LF("9,-3,+1"), weather_name, wx2+6+90, wy + 5 );

					// Rows advance by row-1 (21 px), so adjacent rows share their horizontal
					// border line.
					wy += row - 1;
				}

				//降水量-----------------
				if( apdat_.save_.ints[30] == 0 ){
					//降水量特になしの場合
					g.SetColor( AppData.COLOR_BLACK );
					// Save ints[30] selects the footer. 0 draws the close command, 1 the less-rain
					// message, and any other value the more-rain message.
					wy = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
					DrawCommand( g, LT( "閉じる" ), 120, wy, Graphics.HCENTER, true, 10, true );

				}
				else {
					//降雨量メッセージの場合
					wy = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
					g.SetColor( AppData.COLOR_RED );
					string msg = string.Empty;
					if( apdat_.save_.ints[30] == 1 ){
						msg = LT( "例年より雨が少ないようです" );
					}
					else {
						msg = LT( "例年より雨が多いようです" );
					}
					g.DrawString( msg, 120, wy, Graphics.HCENTER );
				}

				// Touch id 2 is registered with no rectangle, the same way the other animated
				// branches do it.
				GameView.AddTouch( 2, TouchOption.Create( 2 ) );

			}
			else if( type_ == TYPE_CROP_RANK_UP ){
				//農園ﾗﾝｸ上昇
				if( pd ){
					//背景を明るくする
					int base_alpha = 140;
					// A white fill at alpha 140 (inverse 115) lightens everything already drawn.
					g.SetRenderMode( Graphics.RENDER_ALPHA, base_alpha, 255-base_alpha );
					g.SetColor( Graphics.GetColorOfRGB(255,255,255) );

					// The origin is zeroed so the fill starts at screen y=25 whatever the window
					// origin is. It is restored afterwards because later drawing depends on it.
					int __ox = g.GetOriginX();
					int __oy = g.GetOriginY();
					g.SetOrigin( 0, 0 );
					g.FillRect( 0, 25, GameForm.VIEW_W, GameForm.VIEW_H );
					g.SetOrigin( __ox, __oy );

					g.SetRenderMode( Graphics.RENDER_NORMAL, 255, 0 );
				}

				int x, y;
				x = 120;
				// Centres vertically in a 240 px area, compensating for the current origin.
				y = ( 240 - g.GetOriginY() ) / 2;
				const int ANIM_MAIN_OPEN = 16;
				const int ANIM_MAIN_OPEN_SPEED = 4;
				const int ANIM_MAIN_OPEN_WAIT = 8;
				const int ANIM_FINAL = 66;

				int show_w = 60;
				int show_h = 12;
				// Width grows by RACE_W/4 per frame, capped at 240. Height grows by (66-12)/4 = 13
				// px per frame (integer division), capped at 66.
				show_w = frame_ * ( RACE_W / ANIM_MAIN_OPEN_SPEED );
				if( show_w > 240 ){
					show_w = 240;
				}
				show_h = frame_ * ( ( ANIM_FINAL - 12 ) / ANIM_MAIN_OPEN_SPEED );
				if( show_h > ANIM_FINAL ){
					show_h = ANIM_FINAL;
				}
				wx = x - show_w / 2;
				wy = y - show_h / 2;

				//メイン画面表示-----------------
				if( frame_ >= ANIM_MAIN_OPEN ){
					int cx = 120;
					int cy = 120;
					// From frame 16, p eases from 0 toward half the game width. The translucent
					// blue band therefore widens from x=120 in both directions and stays 40 px
					// tall around y=120.
					int p = Graph.Easing( 0, view_.GetGameWidth() / 2, ANIM_MAIN_OPEN_WAIT, frame_ - ANIM_MAIN_OPEN, 80 );
					int w2 = 20;
					int xx = cx - p;
					int gw = p * 2;
					int yy = cy - w2;
					int gh = w2 * 2;
					g.SetColor( Graphics.GetColorOfRGB( 22, 120, 255 ) );
					int alpha = 153;
					g.SetRenderMode( Graphics.RENDER_ALPHA, alpha, 255-alpha );
					g.FillRect( xx, yy, gw, gh );
					g.SetRenderMode( Graphics.RENDER_NORMAL, 255, 0 );

					//内容----------------
					if( frame_ >= ANIM_MAIN_OPEN + 10 ){
						// The panel is 126x92 centred on (120,120), spanning x 57 to 183 and y 74
						// to 166. Its contents appear from frame 26.
						int x2 = cx - 63;
						int wx3 = 126;
						int y3 = cy - 46;
						int wy3 = 92;
						AppData.FillRect2( g, x2, y3, wx3, wy3, Graphics.GetColorOfRGB(65,98,169), Graphics.GetColorOfRGB(187,197,252) );
						AppData.DrawGradation( g, x2+2, y3+2, wx3-4, wy3-4, 3, 120, 255, 233,254, 249 );
						apdat_.resCom_.seb[78].DrawFrame( g, 120, 83, apdat_.resCom_.img, 1, -1 );
						//harvest
						y = y3 + 20;
						// Animal crops show their character plus the small crop icon. Other crops
						// show their big icon frame.
						if( crop_.growType_ == CropData.GROW_TYPE_ANIMAL ){
							//動物の場合は両方表示
							data.Character chara = crop_.GetCharacter();
							if( chara != null ){
								chara.Draw( g, 110, y+50, 53, 0 );
							}
							apdat_.DrawCropIcon( g, 130, y+35, crop_ );
						}
						else {
							apdat_.resCrop_.seb[0].DrawFrame( g, 90, y + 2, apdat_.resCrop_.img, crop_.bigIcon_, -1 );
						}

						//-----------
						g.SetColor( AppData.COLOR_WHITE );
						if( pd ){
							//半透明にする
							g.SetRenderMode( Graphics.RENDER_ALPHA, 128, 127 );
						}
						// This white strip at the panel bottom is the 12 px window through which
						// the rank names scroll.
						g.FillRect( x2+1, y3+wy3-14, wx3-2, 12 );
						if( pd ){
							//描画モード戻し
							g.SetRenderMode( Graphics.RENDER_NORMAL, 255, 0 );
						}
						//ランク名を表示------------
						int currentRank = apdat_.GetCropRank( crop_, crop_.GetTaste() );
						// The previous rank is clamped at 0, so at rank 0 both scrolling images
						// show the same rank.
						int previousRank = currentRank - 1;
						if( previousRank < 0 ){
							previousRank = 0;
						}
						int yyy = y3+wy3-14+1;
						int yyy2 = y3+wy3+1;
						// Both rank images start 14 px apart and rise by the same eased 0 to 14 px
						// from frame 46. Inside the strip clip, the previous rank slides out of
						// the top while the current rank takes its place.
						yyy -= Graph.Easing( 0, 14, 20, frame_ - (ANIM_MAIN_OPEN+30), 80 );
						yyy2 -= Graph.Easing( 0, 14, 20, frame_ - (ANIM_MAIN_OPEN+30), 80 );
						g.ClipRect( x2+1, y3+wy3-14, wx3-2, 12, true );
						apdat_.resCom_.seb[32].DrawFrame( g, 116, yyy, apdat_.resCom_.img, previousRank, -1 );
						apdat_.resCom_.seb[32].DrawFrame( g, 116, yyy2, apdat_.resCom_.img, currentRank, -1 );
						g.PopClip();

						//メンバー表示--------------
						for( int i = 0 ; i < ary1_.Size() && i < 6 ; i++ ){
							Human member = (Human)( ary1_.ElementAt(i) );
							int cx2 = ( i % 2 == 0 ) ? 120 - 24 * ( i / 2 + 1 ) : 120 + 24 * ( i / 2 + 1 );
							int sel_body = i % 2 == 0 ? 21 : 22;
							int pattern = 0;
							int eyeFrame = -1;

							// From frame 46, members switch to body 66 or 65. Each loops through
							// that body's frames with eye frame 2.
							if( frame_ >= ANIM_MAIN_OPEN + 30 ){
								sel_body = i % 2 == 0 ? ANIM_FINAL : 65;
								pattern = ( frame_ - (ANIM_MAIN_OPEN + 30) ) % apdat_.resBody_.seb[ sel_body ].GetMaxFrame();
								eyeFrame = 2;
							}
							apdat_.DrawCharacter( g, cx2, 172, sel_body, pattern, member.GetCharacter().height_, member.body_, member.face_, eyeFrame, -1 );
						}

						//ｺﾝﾃｽﾄの文字を表示
						if( frame_ >= ANIM_MAIN_OPEN + 10 ){
							show_w = 172;
							show_h = 24;
							wx = Graph.Easing( -show_w, 118 - 100, ANIM_MAIN_OPEN_WAIT, frame_ - ANIM_MAIN_OPEN, 80 );
							wy = 170;
							g.SetColor( Graphics.GetColorOfRGB( 7, 56, 158 ) );
							// Dark-blue bar 172x24 centred on x=120 at y=170, holding the label
							// and the rank gain.
							g.FillRect( 120 - show_w / 2, 170, show_w, show_h );

							apdat_.resCom_.seb[76].DrawFrame( g, 120 - show_w / 2 + 1, 171, apdat_.resCom_.img, 1, -1 );
							g.SetColor( AppData.COLOR_BLACK );
							g.DrawString( LT( "農園人気" ), ( Jp() ? 120 : 143 ), 176, Graphics.RIGHT );

							//前回との人気ランク差
							int ccc = CropData.RANK_POPULAR[currentRank] - CropData.RANK_POPULAR[previousRank];
							apdat_.DrawNumImage( g, 20, AppData.NUM_PLUS, ccc, string.Empty, Jp() ? 135: 160, 177, 0 ,Graphics.LEFT );

							//数字が出たらスタンプ的に画像でつぶす
							int progress = frame_ - ( ANIM_MAIN_OPEN + 30 );
							int[] ary = { 0, 4, 6, 10, 16 };
							int[][] stampPositions = { new int[]{176, 93}, new int[]{72, 109}, new int[]{150, 158}, new int[]{119, 84}, new int[]{99, 160} };
							for( int i = 0 ; i < ary.Length ; i++ ){
								int spoil = ary[i];
								if( progress >= spoil && progress < spoil + 12 ){
									int pat = progress - spoil;
									apdat_.resCom_.seb[60].DrawFrame( g, stampPositions[i][0], stampPositions[i][1], apdat_.resCom_.img, pat, -1 );
								}
							}
						}
					}
				}

				GameView.AddTouch( 2, TouchOption.Create( 2 ) );

			}
			else if( type_ == TYPE_TO_CONTEST ){
				//コンテスト会場に出動
				int flag = WNDFLAG_BOX;
				int[] ret = DrawWindow( g, 224, 140, LT( "コンテスト会場へ向かう" ), 9, 4, 4, flag );
				// The first event id selects the resource set whose sprite 20 is the scrolling
				// background.
				int event_id = eventIds_[0];
				int x2 = ret[WNDRET_BOX_LEFT] + 13;
				int y2 = ret[WNDRET_BOX_TOP] + 6;
				// Drawing is limited to the 180 px scene area; the clip is popped after the actors
				// are drawn.
				g.ClipRect( x2, 0, 180, y2+52, true );
				int x3 = x2 - (int)skyX_;
				// Two background copies placed RACE_W apart are both offset by skyX_, so a second
				// copy covers the area the first scrolls away from.
				for( int i = 0 ; i < 2 ; i++ ){
					resEvents_[event_id].seb[20].DrawFrame( g, x3+i*RACE_W, y2, resEvents_[event_id].img, 0, -1 );
				}
				int x4 = x2 + 112;
				int y4 = y2 + 46;
				int pattern = 0;
				// From frame 60, sprite 124 animates and moves left. Its offset is the eased value
				// multiplied by the frames elapsed since 60, so the motion accelerates.
				if( frame_ >= 60 ){
					int max = apdat_.resCom_.seb[124].GetMaxFrame();
					pattern = ( frame_ - 20 ) % max;
					x4 -= Graph.Easing( 0, 20, 40, frame_ - 60, 40 ) * ( frame_ - 60 );
				}
				apdat_.resCom_.seb[124].DrawFrame( g, x4, y4, apdat_.resCom_.img, pattern, -1 );
				apdat_.resCom_.seb[96].DrawFrame( g, x2 + 168, y2 + 51, apdat_.resCom_.img, 0, -1 );

				int xx = 0;
				int yy = 0;
				int sel_body = 1;
				// Frames 0 to 49 walk the person right at 3 px per frame while cycling body 1.
				// Frames 50 to 59 hold body 3 at x=150. From frame 60 the person is not drawn.
				if( frame_ < 50 ){
					xx = frame_ * 3;
					yy = frame_ % apdat_.resBody_.seb[sel_body].GetMaxFrame();
					apdat_.DrawCharacter( g, xx, y2 + 51, sel_body, yy, 0, human_.body_, human_.face_ );
				}
				else if( frame_ < 60 ){
					xx = 150;
					yy = 0;
					sel_body = 3;
					apdat_.DrawCharacter( g, xx, y2 + 51, sel_body, yy, 0, human_.body_, human_.face_ );
				}
				g.PopClip();
				g.SetColor( AppData.COLOR_EVENT_RECT );
				g.DrawRect( x2-1, y2-1, 181, 53 );

				// From frame 68 a speech bubble is drawn. It bobs by 1 px every 10 draw_ ticks.
				if( frame_ >= 68 ){
					apdat_.DrawFukidashi( g, x2 + 168, y2 + 51 - 30 + ( draw_ / 10 ) % 2, 78 );
				}

				int textTop = ret[WNDRET_BOX_TOP] + 63;
				// The clip height follows frame_, so the message is revealed downward by one pixel
				// per frame.
				int clipHeight = frame_;
				if( clipHeight > textTop + 240 ){
					clipHeight = 240 - textTop;
				}
				g.SetClip( 0, textTop, 240, clipHeight );
				// <0> is filled with the person's name and <1> with the contest name. The co tag
				// surrounds the contest name.
				string str = StringUtil.Replace( LT( "<0>さんが\n<co=0,0,255><1></co>会場へ\n出発しました" ), human_.GetName() + "\t" + contest_.name_ );
				TextLayout.Draw( g, str,
					30, textTop, 180, 44, AppData.COLOR_BLACK, Graphics.RIGHT, 34 );
				if( frame_ >= 80 ){
					apdat_.resCom_.seb[8].Draw( g, ret[WNDRET_BOX_RIGHT]-6, ret[WNDRET_BOX_BOTTOM]-4, apdat_.resCom_.img, -1 );
				}

				// Clears the reveal clip so it does not restrict later drawing or touch setup.
				g.ClearClip();
				GameView.AddTouch( 2, TouchOption.Create( 2 ) );
			}
			else if( type_ == TYPE_TOKUSANHIN_LIST ){
				//特産品の開発情報
				string title = StringUtil.Replace( LT( "<0>の特産品" ), apdat_.save_.strs[0] );
				int flag = WNDFLAG_BOX;
				int[] ret = DrawWindow( g, 224, 174, title, 9, 21, 21, flag );
				int height = 0;
				int touch_id = 6;
				int touch_num = ary1_.Size();
				int follow_h = ret[WNDRET_BOX_HEIGHT]-3;
				// Registers the scroll touch area (id 12) along the box's right edge. Its option
				// carries the item count, the row touch id 6 and flag 0x20000, which the rows also
				// OR into their own values.
				GameView.AddTouch( g, 12, ret[WNDRET_RIGHT]-7, ret[WNDRET_BOX_TOP]+1, 3, follow_h+height, 0x40000, TouchOption.Create( new int[]{ touch_num, touch_id, 0x20000 } ) );


				int y = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );
				int x0 = ret[WNDRET_BOX_LEFT]+6;
				int x1 = ret[WNDRET_BOX_LEFT]+150;
				int x2 = ret[WNDRET_BOX_LEFT]+143;
				int x3 = ret[WNDRET_BOX_LEFT]+4;
				g.SetColor( AppData.COLOR_BLACK );
				g.DrawString( LF("10,-15,+1"), LT("開発状況"), x1, y );
				y =  ret[WNDRET_BOX_TOP]+6;
				int w2 = 197;
				int h = 17;
				ChipItemData selected_chipitem = null;
				// Shows up to six rows starting at scrollValue_ and stops early at the end of the
				// list.
				for( int i = 0 ; i < 6 ; i++ ){
					int cur = scrollValue_ + i;
					if( cur >= ary1_.Size() ){
						break;
					}
					ChipModel chipmodel = (ChipModel)ary1_.ElementAt(cur);
					if( select_ == cur ){
						AppData.FillRect( g, x3, y-2, w2, h, AppData.COLOR_SELECT );
					}
					g.SetColor( AppData.COLOR_BLACK );

					// chipItemIndex_ is the position of the next item to develop. When it equals
					// the array length the product is complete, no item is selected, and the
					// footer shows the "nothing to develop" message for that row.
					if( chipmodel.chipItemIndex_ < chipmodel.chipItems_.Length ){
						int id = chipmodel.chipItems_[chipmodel.chipItemIndex_];
						ChipItemData chipitemdata = apdat_.chipItemData_[id];
						if( select_ == cur ){
							selected_chipitem = chipitemdata;
						}
					}

					//一個ずつ進捗ゲージの表示
					g.DrawString( LF("10,,+1"), chipmodel.name_, x0, y );

					//1o0 2x0 3x0 4oxxx のとき 次は２つ目の丸を微光
					for( int i2 = 0  ; i2 < chipmodel.chipItems_.Length ; i2++ ){
						// Icons sit 20 px apart. Done items show frame 9. Pending items show the
						// dim mark, except that the next item blinks once the factory holds enough
						// of its element.
						if( i2 < chipmodel.chipItemIndex_ ){
							apdat_.resCom_.seb[140].DrawFrame( g, x2+i2*20, y-1, apdat_.resCom_.img, 9, -1 );
						}
						else {
							ChipItemData chipitemdata = apdat_.chipItemData_[chipmodel.chipItems_[i2]];
							// needs_element[0] indexes factory elements_, and needs_element[1] is
							// the required amount.
							int[] needs_element = chipitemdata.GetNeedsElement();

							const int ANIM = 10;
							if( ( apdat_.factory_.elements_[needs_element[0]] < needs_element[1] ) || i2 != chipmodel.chipItemIndex_ ){
								apdat_.resNum_.seb[20].DrawFrame( g, x2+i2*20+4, y+2, apdat_.resNum_.img, 13, -1 );
							}
							else {
								//次に作るべきものだけ点滅させて視線を誘導する
								if( ( loopCounter_ / ANIM ) % 2 == 0 ){
									apdat_.resCom_.seb[82].DrawFrame( g, x2+i2*20+4-10, y+2, apdat_.resCom_.img, 1, -1 );
								}
							}
						}
					}

					if( select_ == cur ){
						//三角マーク
						apdat_.resCom_.seb[0].Draw( g, x3+w2+4, y+8, apdat_.resCom_.img, -1 );
					}
					
					// Each row's touch value is 0x20000 ORed with its list index, spanning the box
					// width and 17 px of height.
					GameView.AddTouch( g, 11, ret[WNDRET_BOX_LEFT], y-2, ret[WNDRET_BOX_WIDTH]+1, h, 0x20000|cur, TouchOption.Create( 16 ) );
					y += h;
				}

				AppData.FillRect3( g, ret[WNDRET_LEFT] + 39, ret[WNDRET_BOTTOM] + 2, 153, 18, Graphics.GetColorOfRGB( 235, 113, 73 ), Graphics.GetColorOfRGB( 255, 178, 134 ), Graphics.GetColorOfRGB( 255, 226, 206 ) );

				y = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
				g.SetColor( AppData.COLOR_BLACK );
				//下部に完成に必要なパーツの必要数を表示
				if( selected_chipitem != null ){
					int[] needs_element = selected_chipitem.GetNeedsElement();
					g.SetColor( AppData.COLOR_BLACK );
					x0 = ret[WNDRET_BOX_LEFT]+6;
					g.DrawString( LF("10,-5,+1"), LT("費用"), x0, y );
					x0 = ret[WNDRET_BOX_LEFT]+34;
					apdat_.resCom_.seb[ 58 ].DrawFrame( g, x0-( Jp() ? 0 : 10 ), y-2, apdat_.resCom_.img, needs_element[0], -1 );
					g.DrawString( LF("10,-10,+1"), Factory.ELEMENT_NAME[needs_element[0]], x0+18, y );
					// Amounts are displayed divided by 10 with integer division, so 125 displays
					// as 12.
					g.DrawString( LF("10,-15,+1"), ( long )( needs_element[1] / 10 ), x0+76, y);

					g.SetColor( AppData.COLOR_BLUE );
					// The owned amount is red when short of the requirement, otherwise blue.
					if( apdat_.factory_.elements_[needs_element[0]] < needs_element[1] ){
						g.SetColor( AppData.COLOR_RED );
					}
					g.DrawString( LF("10,+10,+1"), LT("所持"), ret[WNDRET_BOX_RIGHT]-8-30, y, Graphics.RIGHT );
					g.DrawString( LF("10,+5,+1"), ( long )( apdat_.factory_.elements_[needs_element[0]] / 10 ), ret[WNDRET_BOX_RIGHT]-8, y, Graphics.RIGHT );

					if( apdat_.factory_.elements_[needs_element[0]] < needs_element[1] ){
						//「成分が足りません」
						g.DrawString( LF("10,+2,"), LT("成分が足りません…"), 120, ret[WNDRET_BOTTOM]+6, Graphics.HCENTER, AppData.COLOR_RED );
					}
					else {
						//タッチで特産品を開発
						g.DrawString( LF("10,+3,"), LT("タッチで特産品を開発"), 120, ret[WNDRET_BOTTOM]+6, Graphics.HCENTER, AppData.COLOR_BLACK );
					}
				}
				else {
					g.DrawString( LF("10,,+1"), LT("開発できる特産品がありません"), 120, y, Graphics.HCENTER );
				}

			}
			else if( type_ == TYPE_CONTEST_PREPARE ){
				//コンテスト出場

				int flag = WNDFLAG_BOX;
				int[] ret = DrawWindow( g, 224, 192, LT( "ｺﾝﾃｽﾄ出品情報" ), 9, 21, 21, flag );
				int y = 0;
				// The crop and its taste values come from the block of the map chip being entered.
				Block block = mapchip_.block_;
				CropData cropdata = block.crop_;
				int x = ret[WNDRET_BOX_LEFT];
				y = GetBoxHeaderY( ret[WNDRET_BOX_TOP] );
				int x1 = ret[WNDRET_BOX_LEFT];
				int x2 = ret[WNDRET_BOX_LEFT]+16+4;
				int x3 = ret[WNDRET_BOX_LEFT]+130;
				apdat_.DrawCropIcon2( g, x1, y-3, cropdata );
				g.SetColor( AppData.COLOR_BLACK );

				string area_str = cropdata.GetName();
				// The first set bit from 16 to 2048 picks a field size label from 2x2 to 9x9. With
				// none set, the crop name is shown.
				if( BitUtil.Check( block.flag_, 16 ) ){
					area_str = LT( "畑2x2" );
				}
				else if( BitUtil.Check( block.flag_, 32 ) ){
					area_str = LT( "畑3x3" );
				}
				else if( BitUtil.Check( block.flag_, 64 ) ){
					area_str = LT( "畑4x4" );
				}
				else if( BitUtil.Check( block.flag_, 128 ) ){
					area_str = LT( "畑5x5" );
				}
				else if( BitUtil.Check( block.flag_, 256 ) ){
					area_str = LT( "畑6x6" );
				}
				else if( BitUtil.Check( block.flag_, 512 ) ){
					area_str = LT( "畑7x7" );
				}
				else if( BitUtil.Check( block.flag_, 1024 ) ){
					area_str = LT( "畑8x8" );
				}
				else if( BitUtil.Check( block.flag_, 2048 ) ){
					area_str = LT( "畑9x9" );
				}

				g.DrawString( LF("10,,+1"), area_str, x2, y );
				g.DrawString( LF("10,,+1"), LT("品質"), x3-2, y, Graphics.RIGHT );
				// The rank is computed from the sum of all four taste values.
				int total = block.GetTaste0() + block.GetTaste1() + block.GetTaste2() + block.GetTaste3();

				//品質ランク表示
				apdat_.resCom_.seb[32].DrawFrame( g, x3, y, apdat_.resCom_.img, apdat_.GetCropRank(cropdata, total), -1 );

				x = ret[WNDRET_BOX_LEFT]+6;
				y = ret[WNDRET_BOX_TOP]+19;

				DrawCropBigIconBack( g, x, y );
				//動物の場合は表示を変える
				if( cropdata.animalType_ != -1 ){
					//表示にピクセルずれがあるのは微調整
					data.Character chara = cropdata.GetCharacter();
					if( chara != null ){
						chara.Draw( g, x+20, y+50, 53, 0 );
					}
					apdat_.DrawCropIcon( g, x+40, y+35, cropdata );
				}
				else {
					apdat_.resCrop_.seb[0].DrawFrame( g, x+2, y+2, apdat_.resCrop_.img, cropdata.bigIcon_, -1 );
				}



				//今回の出品情報の表示
				//------------
				int x4 = ret[WNDRET_BOX_LEFT]+74+74;
				x = ret[WNDRET_BOX_LEFT]+74;
				y = ret[WNDRET_BOX_TOP]+4;
				g.SetColor( AppData.COLOR_BLUE );
				g.DrawString( LF("10,,+1"), LT("今回"), x4, y, Graphics.HCENTER );
				g.SetColor( AppData.COLOR_BLACK );
				g.DrawString( LF("10,,+1"), LT("前回"), x4+36, y, Graphics.HCENTER );
				y = ret[WNDRET_BOX_TOP]+2+17;
				// Four taste rows, 17 px apart. Previous values come from lastTaste0_ to
				// lastTaste3_ only when a previous entry exists.
				for( int i = 0 ; i < 4 ; i++ ){
					int tasteIndex = i;
					//ここで適するメニュー画像を表示する
					apdat_.DrawParamIconCrop( g, x, y, 8+tasteIndex );

					apdat_.resCom_.seb[86].DrawFrame( g, x+16+2, y+2, apdat_.resCom_.img, tasteIndex, -1 );
					apdat_.DrawNumImage( g, 21, string.Empty, block.GetTaste(i), string.Empty, x4, y+3, 0, Graphics.HCENTER );
					//前回のランキングとの比較
					int n = 0;
					int last = 0;
					if( contest_.lastCropId_ != -1 ){
						if( tasteIndex == 0 ){
							last = contest_.lastTaste0_;
						}
						else if( tasteIndex == 1 ){
							last = contest_.lastTaste1_;
						}
						else if( tasteIndex == 2 ){
							last = contest_.lastTaste2_;
						}
						else if( tasteIndex == 3 ){
							last = contest_.lastTaste3_;
						}
						n = block.GetTaste(i) - last;
					}

					if( contest_.lastCropId_ == -1 ){
						// With no previous entry, lastCropId_ is -1 and the dim placeholder frame
						// 13 is drawn in place of a number.
						apdat_.resNum_.seb[20].DrawFrame( g, x4+36-4, y+3, apdat_.resNum_.img, 13, -1 );	
					}
					//前回表示
					else {
						apdat_.DrawNumImage( g, 20, string.Empty, last, string.Empty, x4+36, y+3, 0, Graphics.HCENTER );
					}
					y += 17;
				}

				//コンテスト情報---------------
				g.SetColor( AppData.COLOR_BLACK );
				// The history section adds 16 px and a message without history. With history it
				// adds 8 px, shows the previous crop icon and name, then 20 px lower the score and
				// placing.
				if( contest_.lastCropId_ == -1 ){
					y += 16;
					g.DrawString( LT( "出品履歴がありません" ), 120, y, Graphics.HCENTER );
				}
				else {
					y += 8;
					g.DrawString( LT( "前回" ), 100, y, Graphics.RIGHT );
					CropData contest_crop = apdat_.cropData_[contest_.lastCropId_];
					apdat_.DrawCropIcon2( g, 102, y-3, contest_crop );
					g.DrawString( contest_crop.name_, 124, y );
					y += 20;
					g.DrawString( StringUtil.Replace( LT( "<0>点  <1>位" ), contest_.lastScore_ + "\t" + contest_.lastJunni_ ), 120, y, Graphics.HCENTER );
				}

				y = GetBoxFooterY( ret[WNDRET_BOX_BOTTOM] );
				g.SetColor( AppData.COLOR_BLACK );

				string str = LT( "コンテストに参加" );
				int[] rc = DrawCommand( g, str, 120, y, Graphics.HCENTER, select_ == 0, 10, select_ == 0 );
				// The touch rectangle comes from the command's returned bounds, widened by a 40 px
				// margin on every side.
				GameView.AddTouch( g, 2, rc[0], rc[1], rc[2], rc[3], 0, TouchOption.Create( 2 ).Margin(40,40,40,40) );
				
			}
			else if( type_ == TYPE_DESTOY_ROBOT ){
				//ﾛﾎﾞｯﾄ爆発
				int flag = WNDFLAG_BOX;
				int[] ret = DrawWindow( g, 224, 140, LT( "ﾛﾎﾞｯﾄ爆発" ), 9, 4, 4, flag );
				// The scene setup matches the contest departure branch: event background, 180 px
				// clip and skyX_ scrolling.
				int event_id = eventIds_[0];
				int x2 = ret[WNDRET_BOX_LEFT] + 13;
				int y2 = ret[WNDRET_BOX_TOP] + 6;
				g.ClipRect( x2, 0, 180, y2+52, true );
				int x3 = x2 - (int)skyX_;
				for( int i = 0 ; i < 2 ; i++ ){
					resEvents_[event_id].seb[20].DrawFrame( g, x3+i*RACE_W, y2, resEvents_[event_id].img, 0, -1 );
				}
				int x4 = x2 + 112;
				int y4 = y2 + 46;
				int pattern = 0;
				if( frame_ >= 60 ){
					int max = apdat_.resCom_.seb[124].GetMaxFrame();
					pattern = ( frame_ - 20 ) % max;
					x4 -= Graph.Easing( 0, 20, 40, frame_ - 60, 40 ) * ( frame_ - 60 );
				}
				
				g.PopClip();
				// The person stands at x=120 until frame 34. This overlaps the first frames of the
				// explosion sprite, which starts at frame 30.
				if( frame_ < 34 ){
					//ｻｲﾚﾝ前に時間をもたせる
					apdat_.DrawCharacter( g, 120, y2 + 51, 25+136, 0, 0, human_.body_, human_.face_ );
				}

				g.SetColor( AppData.COLOR_EVENT_RECT );
				g.DrawRect( x2-1, y2-1, 181, 53 );

				if( frame_ >= 30 ){
					int fi = frame_ - 30;
					int ie_max = apdat_.resCom_.seb[154].GetMaxFrame();
					// Sprite 154 plays once, one pattern per frame, and disappears after its last
					// frame.
					if( fi < ie_max ){
						apdat_.resCom_.seb[154].DrawFrame( g, 120, y2+51, apdat_.resCom_.img, fi, -1 );
					}
				}

				int textTop = ret[WNDRET_BOX_TOP] + 63;
				// Reveals the message downward one pixel per frame, as in the departure branch.
				int clipHeight = frame_;
				if( clipHeight > textTop + 240 ){
					clipHeight = 240 - textTop;
				}
				g.SetClip( 0, textTop, 240, clipHeight );
				string str = StringUtil.Replace( LT( "<0>が\n<co=0,0,255>爆発しました…</co>" ), human_.GetName() );
				TextLayout.Draw( g, str,
					30, textTop, 180, 44, AppData.COLOR_BLACK, Graphics.RIGHT, 34 );
				// Sprite 8 appears at the box's bottom-right corner from frame 50.
				if( frame_ >= 50 ){
					apdat_.resCom_.seb[8].Draw( g, ret[WNDRET_BOX_RIGHT]-6, ret[WNDRET_BOX_BOTTOM]-4, apdat_.resCom_.img, -1 );
				}

				g.ClearClip();
				GameView.AddTouch( 2, TouchOption.Create( 2 ) );

			}
		}
    }
}
