/*
 * Advances the game clock kept in apdat_.save_.ints and runs each scheduled rule that the advance
 * crosses. ProgressTime adds the elapsed amount to the time counter and rolls whole weeks into
 * week, month and year. It then compares values saved beforehand with the new ones to pick which
 * sections run, in this order: season change, hourly work, weekly work, month-end accounting at
 * 23:50 of the last week, month change and year change. Every section reads and writes the shared
 * save arrays, map, humans and data tables on apdat_, so later sections see what earlier ones
 * changed. The night counter and the deferred autosave are updated on every call.
 */
using System;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.util;
using main;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// add is the amount added to the time counter; frameCount is not read. errFunc_ and
		/// errLine_ get a stage marker before each section and are set back to -1 only at the very
		/// end, so after an exception they still hold the last stage that was started.
		/// </summary>
		public void ProgressTime( int add , int frameCount )
		{
			errFunc_ = 3;
			errLine_ = 0;

			// [3]時刻[4]年[5]月[6]週 ///////////////////////////////////////////////////////////////
			int oldTime = apdat_.save_.ints[ 3 ];
			int oldDay = (apdat_.save_.ints[ 3 ] / 21600);	// 24時間で4週間なのでこの値では1日6時間で1週間となる
			// Year, month and week are copied before the advance so each section below can detect
			// its own boundary by comparing old and new values.
			int oldYear = apdat_.save_.ints[ 0 ];
			int oldMonth = apdat_.save_.ints[ 1 ];
			int oldWeek = apdat_.save_.ints[ 2 ];
			int oldSeason = apdat_.GetSeason();
			
			// Each 86400 units of the time counter make one week, four weeks make a month and
			// twelve months make a year. For example, time 86000 plus an add of 1000 gives 87000.
			// One loop pass moves the week up by one and leaves 600. An add larger than 86400 is
			// handled by further passes.
			apdat_.save_.ints[ 3 ] += add;
			while( apdat_.save_.ints[ 3 ] >= 86400 )
			{
				apdat_.save_.ints[ 2 ]++;
				apdat_.save_.ints[ 3 ] -= 86400;
				
				// Week and month wrap in a cascade. Week 3 of month 11 with one more rollover
				// becomes week 0, month 0, and the year goes up by one.
				if( apdat_.save_.ints[ 2 ] >= 4 )
				{
					apdat_.save_.ints[ 2 ] = 0;
					apdat_.save_.ints[ 1 ]++;
					
					if( apdat_.save_.ints[ 1 ] >= 12 )
					{
						apdat_.save_.ints[ 1 ] = 0;
						apdat_.save_.ints[ 0 ]++;
					}
				}
			}
			
			int oldClockTime = apdat_.GetTime( oldTime );
			int clockTime = apdat_.GetTime();

			// 時間を求める
			int oldClockTimeHour = oldClockTime / 3600;
			// Hours come from dividing the clock value by 3600. For example, 86100 / 3600 gives
			// hour 23.
			int clockTimeHour = clockTime / 3600;

			// 分を求める(10分ごと = 00 ～ 50)
			int oldMin = (oldClockTime / 60 % 60) / 10 * 10;
			// Minutes are rounded down to a ten-minute bucket. 86100 / 60 = 1435, 1435 % 60 = 55,
			// and 55 / 10 * 10 = 50. So min changes only when a new ten-minute bucket is entered.
			int min = (clockTime / 60 % 60) / 10 * 10;
			
			errLine_ = DLGID_TESTLIMIT;
			
			// A month change requests an autosave. The request is handled at the end of the
			// method.
			if( oldMonth != apdat_.save_.ints[ 1 ] )
			{
				autoSave_ = true;
			}
			
			// A save deferred by an earlier call, because another form was on top then, is
			// requested again here.
			if( nextFrameAutoSave_ == true )
			{
				nextFrameAutoSave_ = false;
				autoSave_ = true;
			}
			
			// 季節が変わったとき
			if( oldSeason != apdat_.GetSeason() )
			{
				// On a season change the season animation frame restarts, the background is
				// redrawn, and map bonuses and help requests are recalculated for the new season.
				seasonFrame_ = 0;
				ResetOffscreen();
				apdat_.map_.UpdateSeasonBonus();
				apdat_.map_.UpdateAllRequestHelpMe();
			}
			
			errLine_ = 200;
			
			// [7]日[8]時[9]分 //////////////////////////////////////////////////////////////////////
			if( oldClockTimeHour != clockTimeHour )
			{
				// The hourly section runs once per call whenever the hour value differs. This
				// holds however many hours the add crossed. Every block is first told the new
				// hour.
				for( int i = 0; i < apdat_.map_.blocks_.Size(); i++ )
				{
					game.Block block = ( game.Block )apdat_.map_.blocks_.ElementAt( i );
					block.ProgressHour( clockTimeHour );
				}
				
				errLine_ = 210;
				
				//正午なら
				if( clockTimeHour == 12 )
				{
					//お昼フラグを調べ
					for( int i = 0; i < apdat_.humans_.Size(); i++ )
					{
						game.Human human = ( game.Human )apdat_.humans_.ElementAt( i );
						
						// Only type 0 humans that have a home and do not have flag bit 512 set are
						// checked for lunch.
						if( human.type_ != 0 )
						{
							continue;
						}
						
						if( human.home_ == null )
						{
							continue;
						}
						
						//出稼ぎに出てないなら
						if( BitUtil.Check( human.flag_ , 512 ) == true )
						{
							continue;
						}
						
						//新しく立てているなら
						bool check = human.CheckNewLunch();
						// The loop stops at the first human whose CheckNewLunch returns true, so
						// at most one new lunch starts each noon.
						if( check == true )
						{
							break;
						}
					}
				}
				
				errLine_ = 220;
				
				//契約
				for( int i = 0; i < apdat_.requestData_.Length; i++ )
				{
					// Each hour, every entered contract is checked. A contract that meets its
					// quota succeeds at once. One that misses its quota fails only when
					// GetRestMonthCount, given the current year and month, reports zero months
					// left.
					if( apdat_.requestData_[ i ] == null )
					{
						continue;
					}

					data.RequestData requestData = apdat_.requestData_[ i ];

					if( requestData.enter_ == false )
					{
						continue;
					}

					bool isNormaOK = requestData.IsNormaOK();

					//成功
					if( isNormaOK == true )
					{
						// On success the contract moves to state 2, its script runs, and it is
						// cancelled. Then each crop listed in the contract gains 1 boom score
						// before the boom is recalculated with 20.
						requestData.ChangeState( 2 );
						apdat_.ExecuteScript( requestData.execScript_ , true , null , null , 0 );
						requestData.Cancel();

						for (int j = 0; j < requestData.crops_.Length; j++)
						{
							data.CropData crdata = apdat_.cropData_[ requestData.crops_[ j ] ];
							crdata.AddBoomScore( 1 );
						}

						apdat_.ReCalcBoom( 20 );
					}
					//失敗
					else
					{
						int restCount = requestData.GetRestMonthCount( apdat_.save_.ints[0] , apdat_.save_.ints[1] );
						
						if( restCount == 0 )
						{
							// On failure event 15 runs with the contract name, followed by event
							// 81 or 82 depending on the parity of ints[29].
							apdat_.ExecEvent( 15 , requestData.name_ , null );
							
							if( ( apdat_.save_.ints[ 29 ] % 2 ) == 0 )
							{
								apdat_.ExecEvent( 81 , null , null );
							}
							else
							{
								apdat_.ExecEvent( 82 , null , null );
							}
							// (x + 1 + 2) % 2 flips the parity. 0 becomes 1 and 1 becomes 0, so
							// events 81 and 82 alternate between failures.
							apdat_.save_.ints[ 29 ] = ( apdat_.save_.ints[ 29 ] + 1 + 2 ) % 2;
							
							requestData.Cancel();

							// A failed contract adds 4 boom score to each of its crops, compared
							// with 1 on success.
							for (int j = 0; j < requestData.crops_.Length; j++)
							{
								data.CropData crdata = apdat_.cropData_[ requestData.crops_[ j ] ];
								crdata.AddBoomScore( 4 );
							}
						}
					}
				}
				
				errLine_ = 230;
				
				//催促
				if( clockTimeHour == 15 )
				{
					// At 15:00 the first state-0 request whose find-term script passes and whose
					// find script has not yet run gets that script run and marked. The break
					// limits this to one request per day.
					for (int i = 0; i < apdat_.requestData_.Length; i++)
					{
						if( apdat_.requestData_[ i ] == null )
						{
							continue;
						}

						if( apdat_.requestData_[ i ].state_ != 0 )
						{
							continue;
						}
						
						bool bCheckTermResult = apdat_.CheckTermScript( apdat_.requestData_[ i ].findTermScript_ , null );
						if( bCheckTermResult == false )
						{
							continue;
						}

						if( apdat_.requestData_[ i ].alreadyExecFindScript_ == true )
						{
							continue;
						}
						
						apdat_.ExecuteScript( apdat_.requestData_[ i ].findExecScript_ , true , null , null , 0 );

						apdat_.requestData_[ i ].alreadyExecFindScript_ = true;
						break;
					}
				}
				
				errLine_ = 240;
				
				//投資の開始
				bool bNewInvest = false;
				// At hour 0 of the first week of month 0 in year 1, every investment passing
				// Check(8) that is still in state 0 has its find script run and moves to state 1.
				if( apdat_.save_.ints[0] == 1
				&&  apdat_.save_.ints[1] == 0
				&&  apdat_.save_.ints[2] == 0
				&&  clockTimeHour == 0 )
				{
					for( int i = 0; i < apdat_.investData_.Length; i++ )
					{
						if( apdat_.investData_[ i ] == null )
						{
							continue;
						}
	
						if( apdat_.investData_[ i ].Check( 8 ) == false )
						{
							continue;
						}
						
						if( apdat_.investData_[ i ].state_ == 0 )
						{
							apdat_.ExecuteScript( apdat_.investData_[ i ].findScript_ , true , null , null , 0 );
							apdat_.investData_[ i ].ChangeState( 1 );
							
							// Bit 8 of ints[6] is set here. The new-investment popup below
							// requires this bit, so no popup appears before this start has
							// happened.
							apdat_.save_.ints[ 6 ] = BitUtil.On( apdat_.save_.ints[ 6 ] , 8 );
						}
					}
				}
					
				errLine_ = 250;

				//投資の追加発生
				for( int i = 0; i < apdat_.investData_.Length; i++ )
				{
					// Any state-0 investment whose term script now passes opens (state 1) and runs
					// its find script. alreadyExecFindScript_ stops this from repeating for the
					// same investment.
					if( apdat_.investData_[ i ] == null )
					{
						continue;
					}
					
					if( apdat_.investData_[ i ].state_ != 0 )
					{
						continue;
					}

					bool bCheckTermScriptResult = apdat_.CheckTermScript( apdat_.investData_[ i ].termsScript_ , null );
					if( bCheckTermScriptResult == false )
					{
						continue;
					}
					
					if( apdat_.investData_[ i ].alreadyExecFindScript_ == true )
					{
						continue;
					}
					
					apdat_.investData_[ i ].ChangeState( 1 );
					apdat_.ExecuteScript( apdat_.investData_[ i ].findScript_ , true , null , null , 0 );
					bNewInvest = true;

					apdat_.investData_[ i ].alreadyExecFindScript_ = true;
				}
				
				errLine_ = 260;
				// The popup needs both the start bit in ints[6] and at least one investment opened
				// by the loop just above during this call. Investments opened by the year-1 start
				// loop do not set bNewInvest.
				if( BitUtil.Check( apdat_.save_.ints[ 6 ] , 8 ) == true
				&&  bNewInvest == true )
				{
					apdat_.AddPopupMessage( 0  ,  LT(( "新しい投資が増えました" )) );
				}

				errLine_ = 270;
				
				//聖書
				if( clockTimeHour == 9 )
				{
					// Entry ints[28] + 1 of bibleData_ is read as well, so ints[28] must stay
					// below the last index. Both names are passed to the script joined by a tab.
					data.BibleData bibleData = apdat_.bibleData_[ apdat_.save_.ints[ 28 ] ];
					if( bibleData.termsScript_.Length > 0 )
					{
						bool bCheckTermScriptResult = apdat_.CheckTermScript( bibleData.termsScript_ , null );
						if( bCheckTermScriptResult == true )
						{
							data.BibleData bibleData2 = apdat_.bibleData_[ apdat_.save_.ints[ 28 ] + 1 ];
							// The 09:00 script runs only when entry ints[28] has a non-empty term
							// script and that script passes.
							apdat_.ExecuteScript( bibleData.execsScript_ , true , bibleData.name_ + "\t" + bibleData2.name_ , null , 0 );
						}
					}
				}
				
				errLine_ = 280;

				//建物
				for( int i = 0; i < apdat_.map_.buildings_.Size(); i++ )
				{
					// Each hour, water buildings adjust the water of growing crop blocks around
					// them.
					game.Building building = ( game.Building )apdat_.map_.buildings_.ElementAt( i );
					
					//建設中なら
					if( building.IsConstructing() == true )
					{
						continue;
					}
					
					// Buildings under construction or without a model are skipped. The value
					// 12582912 tested below equals 4194304 + 8388608, the two values that select
					// the supplier and fountain branches.
					data.ChipModel model = building.GetModel();
					if( model == null )
					{
						continue;
					}
					
					//給水機か噴水
					if( model.Check( 12582912 ) == false )
					{
						continue;
					}
					
					// rect holds the bounds from GetAroundRect(2). x runs from rect[1] to rect[3]
					// and y from rect[0] to rect[2], both inclusive, and mapchips_ is indexed
					// [x][y].
					int[] rect = building.GetAroundRect( 2 );
					bool bUpdateFlag = false;
					for( int x = rect[ 1 ]; x <= rect[ 3 ]; x++ )
					{
						for( int y = rect[ 0 ]; y <= rect[ 2 ]; y++ )
						{
							//建物と同じ場所なら
							if( y == building.xi_ && x == building.yi_ )
							{
								// The cell where y equals the building's xi_ and x equals its yi_
								// is skipped.
								continue;
							}
							
							game.MapChip mapChip = apdat_.map_.mapchips_[ x ][ y ];

							//畑でないなら
							if( mapChip.block_ == null )
							{
								continue;
							}
							
							if( mapChip.block_.crop_ == null )
							{
								continue;
							}
							
							data.CropData crop = mapChip.block_.crop_;

							//栽培中なら
							if( crop.Check( 2 ) == false )
							{
								// Only chips whose block has a crop passing Check(2) are adjusted.
								continue;
							}

							//給水機
							if( model.Check( 4194304 ) == true )
							{
								// Block flag bit 1 marks a refill in progress. While the bit is
								// set, water is added each hour until it reaches 120, then the bit
								// is cleared. A block without the bit starts a new refill only
								// when its water is below DLGID_TESTLIMIT.
								int waterFillQuantity = 120;

								//給水中なら
								if( BitUtil.Check( mapChip.block_.flag_ , 1 ) == true )
								{
									bUpdateFlag = true;

									mapChip.block_.AddWater( 1 , waterFillQuantity );

									//水が満ちようとしているなら
									if( mapChip.block_.GetWater() >= waterFillQuantity )
									{
										//給水中を解除
										mapChip.block_.flag_ = BitUtil.Off( mapChip.block_.flag_ , 1 );
									}
								}
								//給水中でないなら
								else
								{
									//満タンでないなら
									if( mapChip.block_.GetWater() < DLGID_TESTLIMIT )
									{
										bUpdateFlag = true;

										mapChip.block_.AddWater( 1 , waterFillQuantity );
										
										//給水中にする
										mapChip.block_.flag_ = BitUtil.On( mapChip.block_.flag_ , 1 );
									}
								}
							}
							//噴水
							else if( model.Check( 8388608 ) == true )
							{
								int waterRange = building.GetWater( true );
								if( crop.waterRangeMin_ > waterRange )
								{
									waterRange = crop.waterRangeMin_;
								}
								
								// The fountain works the same way in reverse. A block above the
								// crop's waterRangeMax_ gets the bit set and loses water each
								// hour, and the bit is cleared once water drops to 120 or less.
								int waterMinusQuantity = 120;
								
								//給水中なら
								if( BitUtil.Check( mapChip.block_.flag_ , 1 ) == true )
								{
									bUpdateFlag = true;

									mapChip.block_.SubWater( 1 , waterMinusQuantity );
									
									//最低レベルになりそうなら
									if( mapChip.block_.GetWater() <= waterMinusQuantity )
									{
										//給水中を解除
										mapChip.block_.flag_ = BitUtil.Off( mapChip.block_.flag_ , 1 );
									}
								}
								//給水中でないなら
								else
								{
									//適正水位より高いなら
									if( mapChip.block_.GetWater() > crop.waterRangeMax_ )
									{
										bUpdateFlag = true;

										mapChip.block_.SubWater( 1 , waterMinusQuantity );
										
										//給水中にする
										mapChip.block_.flag_ = BitUtil.On( mapChip.block_.flag_ , 1 );
									}
								}
							}
						}
					}
					
					// Building flag bit 1 records whether this building changed any block during
					// this hour. It is cleared again on an hour with no change.
					if( bUpdateFlag == true )
					{
						building.flag_ = BitUtil.On( building.flag_ , 1 );
					}
					else
					{
						building.flag_ = BitUtil.Off( building.flag_ , 1 );
					}
				}
				
				errLine_ = 290;

				// Event 67 fires at most once per game. It is raised by the first crop-land block
				// (hidden_ == -1) in state 2 that OnSeason reports as out of season, and the
				// block's crop name is passed to it.
				if( apdat_.CheckAlreadyEvent( 67 ) == false )
				{
					for( int i = 0; i < apdat_.map_.blocks_.Size(); i++ )
					{
						game.Block block = ( game.Block )apdat_.map_.blocks_.ElementAt( i );
						
						//作物地でないなら
						if( block.mapchip_.hidden_ != -1 )
						{
							continue;
						}

						if( block.state_ == 2 )
						{
							if( block.OnSeason( apdat_.GetSeason() ) == false )
							{
								apdat_.ExecEvent( 67 , block.crop_.name_ , null );
								break;
							}
						}
					}
				}
			}
			
			errLine_ = 300;
			
			//週が変わったたき
			if( oldWeek != apdat_.save_.ints[ 2 ] )
			{
				// The weekly section compares the weather of the old month and week with the
				// current one. When the weather changes, the background is redrawn and the weather
				// animation restarts.
				int oldWeather = apdat_.GetWeather( oldMonth , oldWeek );
				int newWeather = apdat_.GetWeather();
				if( oldWeather != newWeather )
				{
					//天気が変わるなら背景を再描画
					ResetOffscreen();
					weatherFrame_ = 0;
				}
				
				
				errLine_ = 310;
				
				//荒天系に変わるとき
				if( ( newWeather == 4 || newWeather == 5 ) )
				{
					// Weather 4 runs event 2 and weather 5 runs event 3. Each also runs a one-time
					// event (76 or 77) the first time it occurs.
					if( newWeather == 4 )
					{
						apdat_.ExecEvent( 2 , null , null );
						if( apdat_.CheckAlreadyEvent( 76 ) == false )
						{
							apdat_.ExecEvent( 76 , null , null );
						}
					}
					if( newWeather == 5 )
					{
						apdat_.ExecEvent( 3 , null , null );
						if( apdat_.CheckAlreadyEvent( 77 ) == false )
						{
							apdat_.ExecEvent( 77 , null , null );
						}
					}

					//損壊額
					long damage = 0;
					// Damage is counted only while ints[38] is positive. It sums price times
					// quantity of blocks in states 3 to 7, and it is computed before
					// NaturalDisasters changes the map.
					if( apdat_.save_.ints[ 38 ] > 0 )
					{
						//現在収穫中の畑の損害額を調べ
						for( int i = 0; i < apdat_.map_.blocks_.Size(); i++ )
						{
							game.Block block = ( game.Block )apdat_.map_.blocks_.ElementAt( i );
							if( block.state_ >= 3 && block.state_ <= 7 )
							{
								damage += block.GetPrice() * block.GetQuantity();
							}
						}
					}

					//反応変更
					apdat_.map_.NaturalDisasters();

					//損壊額が出たなら
					if( damage > 0 && apdat_.save_.ints[ 38 ] > 0 )
					{
						// Damage clears the ints[38] countdown early and returns every type-2
						// investment to state 1, the same reset the monthly countdown performs
						// when it reaches zero.
						apdat_.save_.ints[ 38 ] = 0;

						//投資の値動きを正常にもどす
						for( int i = 0; i < apdat_.investData_.Length; i++ )
						{
							if( apdat_.investData_[ i ] == null )
							{
								continue;
							}

							if( apdat_.investData_[ i ].type_ != 2 )
							{
								continue;
							}

							apdat_.investData_[ i ].ChangeState( 1 );
						}
						
						//なんかイベントを発生させる
						apdat_.ExecEvent( 131 , YEN( damage ) , null );
						// Event 131 gets the formatted amount, and the same amount is passed to
						// AddMoney with category 4.
						apdat_.AddMoney( damage , 4 );
					}

					//連作ペナルティをロック
					apdat_.AllBlockUruoiUp();
				}

				errLine_ = 320;
				
				//週が変わる前に天気予報を出す
				int newWeek = apdat_.save_.ints[ 2 ] + 1;
				// The forecast looks one week ahead with its own wrap. Week 3 of month 11 gives
				// week 0 of month 0. The year is not needed because GetWeather takes only month
				// and week.
				int newMonth = apdat_.save_.ints[ 1 ];
				if( newWeek >= 4 )
				{
					//オーバーフローしたなら
					newWeek = 0;
					newMonth++;
					if( newMonth >= 12 )
					{
						newMonth = 0;
					}
				}

				int changeWeather = apdat_.GetWeather( newMonth , newWeek );
				if( changeWeather == 4 )
				{
					apdat_.weatherTexts_ = new string[ 3 ];
					apdat_.weatherTexts_[ 0 ] = LT(( "気象情報" ));
					apdat_.weatherTexts_[ 1 ] = LT(( "発達した低気圧前線が" ));
					apdat_.weatherTexts_[ 2 ] = LT(( "こちらに向かっています……" ));
					// weatherNewsFrame_ = 200 starts the forecast message display. For other
					// weather the previous weatherTexts_ are left as they are.
					apdat_.weatherNewsFrame_ = 200;
				}
				else if( changeWeather == 5 )
				{
					apdat_.weatherTexts_ = new string[ 3 ];
					apdat_.weatherTexts_[ 0 ] = LT(( "気象情報" ));
					apdat_.weatherTexts_[ 1 ] = LT(( "冷たい空気を伴った気圧が" ));
					apdat_.weatherTexts_[ 2 ] = LT(( "こちらに向かっています……" ));
					apdat_.weatherNewsFrame_ = 200;
				}
				
				errLine_ = 330;
				
				//年の最終週なら
				if( apdat_.save_.ints[ 2 ] == 3
				&&  apdat_.save_.ints[ 1 ] == 11 )
				{
					// This runs when the week changes into week 3 of month 11. Event 119 runs the
					// first time and event 58 every later year.
					if( apdat_.CheckAlreadyEvent( 119 ) == false )
					{
						apdat_.ExecEvent( 119 , null , null );
					}
					else
					{
						apdat_.ExecEvent( 58 , null , null );
					}
					// Popularity and appeal are cached before the ranking form is pushed.
					apdat_.cachePopular_ = apdat_.GetPopular();
					apdat_.cacheAppeal_ = apdat_.GetAppeal();
					Push( new SubForm( SubForm.TYPE_RANKING ) );
				}
				
				errLine_ = 340;

				//投資の成功
				bool bInvestOK = false;
				bool bInvestOKExecEvent = false;
				// Each week, every investment in state 2 that is not type 1 counts one more week.
				// When restWeek_ reaches week_, its script runs and it moves to state 3.
				for( int i = 0; i < apdat_.investData_.Length; i++ )
				{
					if( apdat_.investData_[ i ] == null )
					{
						continue;
					}

					if( apdat_.investData_[ i ].state_ != 2 )
					{
						continue;
					}
					
					if( apdat_.investData_[ i ].type_ == 1 )
					{
						continue;
					}
					
					apdat_.investData_[ i ].restWeek_++;
					
					if( apdat_.investData_[ i ].restWeek_ >= apdat_.investData_[ i ].week_ )
					{
						// Event 64 fires once per call, naming only the first investment that
						// completes, while the popup below covers all of them.
						if( bInvestOKExecEvent == false )
						{
							apdat_.ExecEvent( 64 , apdat_.investData_[ i ].name_ , null );
							bInvestOKExecEvent = true;
						}

						bInvestOK = true;
						
						apdat_.ExecuteScript( apdat_.investData_[ i ].execsScript_ , true , null , null , 0 );
						apdat_.investData_[ i ].ChangeState( 3 );
						
						//60番の投資が成功したなら
						if( i == 60
						&&  apdat_.CheckAlreadyEvent( 104 ) == false )
						{
							// Completion of the investment at index 60 also triggers one-time
							// event 104.
							apdat_.ExecEvent( 104 , null , null );
						}
					}
				}

				errLine_ = 350;
				
				//投資成功のポップアップ
				if( bInvestOK == true )
				{
					apdat_.AddPopupMessage( 0  ,  LT(( "投資が完了しました" )) );
				}
			}
			
			// Month-end accounting runs once, when the ten-minute bucket first becomes 23:50 in
			// week 3. The month rollover that follows is handled by a later call.
			errLine_ = 400;

			//月末の23時50分なら
			if( oldMin != min && apdat_.save_.ints[ 2 ] == 3 && clockTimeHour == 23 && min == 50 )
			{
				//人件費を求める
				int salary = 0;
				for( int i = 0; i < apdat_.humans_.Size(); i++ )
				{
					game.Human human = ( game.Human )apdat_.humans_.ElementAt( i );
					
					if( human.type_ != 0 )
					{
						continue;
					}
					
					salary += human.GetSalary();
				}

				//維持費
				int total = apdat_.GetTotalUpkeep();
				total += salary;
				
				// Upkeep and salaries are charged separately, upkeep under category 1 and salaries
				// under category 2. The popup shows the combined total. When the total is not
				// above zero, nothing is charged.
				if( total > 0 )
				{
					apdat_.SubMoney( total - salary , 1 );
					apdat_.SubMoney( salary , 2 );
					
					string keepText = LT(( "維持費が <0> ひかれました" ));
					keepText = StringUtil.Replace( keepText , YEN( total ) );
					
					apdat_.AddPopupMessage( 0 , keepText );
				}
				
				//リセット
				for( int i = 0; i < apdat_.recordReports_[ 0 ].Length; i++ )
				{
					// The monthly report table recordReports_[0] is zeroed, and the yearly table
					// recordReports_[1] is zeroed on year change.
					for( int j = 0; j < apdat_.recordReports_[ 0 ][ i ].Length; j++ )
					{
						apdat_.recordReports_[ 0 ][ i ][ j ] = 0;
					}
				}

				long quantity = 0;
				long monthSalesQuantity = 0;
				for( int i = 0; i < apdat_.cropData_.Length; i++ )
				{
					if( apdat_.cropData_[ i ] == null )
					{
						continue;
					}

					//記録更新
					data.CropData crop = apdat_.cropData_[ i ];
					// quantity collects money from monthSalesMoney_, and monthSalesQuantity
					// collects units. Both are read before crop.Monthly() is called for each crop.
					quantity += crop.monthSalesMoney_;
					monthSalesQuantity += crop.monthSalesQuantity_;
					crop.Monthly();
				}
				
				//今月の売上のレポート
				if( quantity > 0 )
				{
					// Popup type 6 receives units and formatted yen separated by a tab. lngs[2]
					// and lngs[3] keep the best monthly money and units.
					apdat_.AddPopupMessage( 6 , monthSalesQuantity + "\t" + YEN( quantity ) );
					
					//記録の更新
					if( quantity > apdat_.save_.lngs[ 2 ] )
					{
						apdat_.save_.lngs[ 2 ] = quantity;
					}
					if( monthSalesQuantity > apdat_.save_.lngs[ 3 ] )
					{
						apdat_.save_.lngs[ 3 ] = monthSalesQuantity;
					}
				}
				
				//ランキングベストを計算
				for( int i = 0; i < apdat_.rankingCropData_.Length; i++ )
				{
					if( apdat_.rankingCropData_[ i ] == null )
					{
						continue;
					}

					apdat_.rankingCropData_[ i ].SetBest( apdat_.rankingCropData_[ i ].GetRanking() );
				}
			}
			
			errLine_ = 500;

			//月が変わった時
			if( oldMonth != apdat_.save_.ints[ 1 ] )
			{
				// Weather is calculated four months ahead. The + 12 keeps the value non-negative
				// before the modulo. For example, month 10 gives (10 + 4 + 12) % 12 = 2.
				apdat_.CalcWeather( ( apdat_.save_.ints[ 1 ] + 4 + 12 ) % 12 );
				
				//配送ロック中なら
				if( apdat_.save_.ints[ 38 ] > 0 )
				{
					// ints[38] is a countdown of months. When it reaches zero, type-2 investments
					// return to state 1. The weekly damage path can also clear it.
					apdat_.save_.ints[ 38 ]--;
					if( apdat_.save_.ints[ 38 ] == 0 )
					{
						//投資の値動きを正常にもどす
						for( int i = 0; i < apdat_.investData_.Length; i++ )
						{
							if( apdat_.investData_[ i ] == null )
							{
								continue;
							}

							if( apdat_.investData_[ i ].type_ != 2 )
							{
								continue;
							}

							apdat_.investData_[ i ].ChangeState( 1 );
						}
					}
				}
				
				//三角投資(投資回数無限)の再出資
				for( int i = 0; i < apdat_.investData_.Length; i++ )
				{
					// Completed investments (state 3) count down waitCount_ once a month. When it
					// reaches zero, one that passes Check(2) reopens (state 1) if limit_ is -1 or
					// execNum_ is still below limit_.
					if( apdat_.investData_[ i ] == null )
					{
						continue;
					}

					if( apdat_.investData_[ i ].state_ != 3 )
					{
						continue;
					}

					//wait値があるなら
					if( apdat_.investData_[ i ].waitCount_ > 0 )
					{
						apdat_.investData_[ i ].waitCount_--;
					}

					//投じる回数がリミット以上なら再度投資可能にする
					if( apdat_.investData_[ i ].waitCount_ <= 0 && apdat_.investData_[ i ].Check( 2 ) == true )
					{
						//回数無制限か回数内なら
						if( apdat_.investData_[ i ].limit_ == -1 || apdat_.investData_[ i ].execNum_ < apdat_.investData_[ i ].limit_ )
						{
							apdat_.investData_[ i ].ChangeState( 1 );
						}
					}
				}

				//害虫発生
				bool bGenerateInsact = false;

				// Insect schedule by year: none before year 3, none in year 3 before month 8,
				// always in year 3 month 8, none in years 4 and 5. From year 6 on, an insect
				// appears when AppData.Random(6) returns 0 and the number of type-3 humans is
				// below a cap.
				if( apdat_.save_.ints[ 0 ] < 3 )
				{
				}
				else if( apdat_.save_.ints[ 0 ] == 3 && apdat_.save_.ints[ 1 ] < 8 )
				{
				}
				else if( apdat_.save_.ints[ 0 ] == 3 && apdat_.save_.ints[ 1 ] == 8 )//たくさんインセクト発生
				{
					bGenerateInsact = true;
				}
				else if( apdat_.save_.ints[ 0 ] > 5 )
				{
					int rand = AppData.Random( 6 );

					if( rand == 0 )
					{
						//限度値
						int total = 0;
						for( int i = 0; i < apdat_.humans_.Size(); i++ )
						{
							game.Human human = ( game.Human )apdat_.humans_.ElementAt( i );
							
							if( human.type_ != 3 )
							{
								continue;
							}

							total++;
						}

						// The cap is 2 up to year 8, 3 up to year 12 and 4 after that.
						int max = 4;
						if( apdat_.save_.ints[ 0 ] <= 8 )
						{
							max = 2;
						}
						else if( apdat_.save_.ints[ 0 ] <= 12 )
						{
							max = 3;
						}
						else
						{
							max = 4;
						}

						if( total < max )
						{
							bGenerateInsact = true;
						}
					}
				}

				//ok
				if( bGenerateInsact == true )
				{
					// The first entry of GetInsectList is used, so the list must not be empty. The
					// insect is placed at the center of the first crop-land block. When no such
					// block exists, it is never added.
					Vector insects = apdat_.GetInsectList();
					data.Character character = ( data.Character )insects.ElementAt( 0 );

					game.Human human = new game.Human( 3 , character.id_ );
					human.ChangeState( 0 );
					for( int i = 0; i < apdat_.map_.blocks_.Size(); i++ )
					{
						game.Block block = ( game.Block )apdat_.map_.blocks_.ElementAt( i );
						
						//作物地でないなら
						if( block.mapchip_.hidden_ != -1 )
						{
							continue;
						}

						human.x_ = block.mapchip_.GetCenter()[ 0 ];
						human.y_ = block.mapchip_.GetCenter()[ 1 ];

						apdat_.humans_.AddElement( human );
						
						//ポップアップメッセージを追加
						apdat_.AddPopupMessage( 0 , LT( "<co=0,0,255>害虫</co>が発生しました。" ) );
						
						// Bit 8192 of ints[6] is set when an insect is added.
						apdat_.save_.ints[ 6 ] = BitUtil.On( apdat_.save_.ints[ 6 ] , 8192 );
						break;
					}
				}
				
				//新土地の警告
				if( apdat_.save_.ints[ 37 ] < 3 )
				{
					// At most 3 land warnings are given, counted in ints[37]. A warning is
					// possible in a month when any place other than index 1 in state 1 costs no
					// more than lngs[0].
					bool buyLand = false;
					for( int i = 0; i < apdat_.placeData_.Length; i++ )
					{
						if( apdat_.placeData_[ i ] == null )
						{
							continue;
						}

						//プロの小屋の二階
						if( i == 1 )
						{
							continue;
						}

						if( apdat_.placeData_[ i ].state_ != 1 )
						{
							continue;
						}

						if( apdat_.save_.lngs[ 0 ] >= apdat_.placeData_[ i ].cost_ )
						{
							buyLand = true;
							break;
						}
					}

					if( buyLand == true )
					{
						// ints[36] counts down only in affordable months. From 0 it reaches -1 and
						// fires event 126 at once, then restarts at 5, so six more affordable
						// months pass before the next warning. Any unaffordable month resets it to
						// 0.
						apdat_.save_.ints[ 36 ]--;
						if( apdat_.save_.ints[ 36 ] < 0 )
						{
							apdat_.save_.ints[ 36 ] = 5;
							apdat_.save_.ints[ 37 ]++;
							
							apdat_.ExecEvent( 126 , null , null );
						}
					}
					else
					{
						apdat_.save_.ints[ 36 ] = 0;
					}
				}
				
				//次のブームの種類を決める
				if( apdat_.save_.ints[ 41 ] > 0 )
				{
					apdat_.save_.ints[ 41]--;
					if( apdat_.save_.ints[ 41 ] <= 0 )
					{
						// When the ints[41] countdown ends, the next boom type is drawn from
						// AppData.Random(3).
						int type = AppData.Random( 3 );
						Vector total = new Vector();
						
						for( int i = 0; i < apdat_.cropData_.Length; i++ )
						{
							if( apdat_.cropData_[ i ] == null )
							{
								continue;
							}
							
							if( apdat_.cropData_[ i ].state_ == 1 )
							{
								continue;
							}

							if( apdat_.cropData_[ i ].animalType_ != -1 )
							{
								continue;
							}

							total.AddElement( apdat_.cropData_[ i ] );
						}
						
						if( type == 2 )
						{
							// The candidate list, made of crops not in state 1 and with
							// animalType_ of -1, only matters here: type 2 is changed to type 1
							// when no crop qualifies.
							if( total.Size() == 0 )
							{
								type = 1;
							}
						}
						
						// If the previous type stored in ints[40] was 1, type 0 is forced.
						if( apdat_.save_.ints[ 40 ] == 1 )
						{
							type = 0;	//上昇ブーム
						}
						
						// ints[45] counts repeats of the type held in ints[44]. Four repeats of
						// type 0 switch the draw to 1, and three repeats of type 2 switch it to 0.
						// In both cases the count restarts.
						if( apdat_.save_.ints[ 44 ] == type )
						{
							apdat_.save_.ints[ 45 ]++;
							
							//上昇ブーム
							if( type == 0 && apdat_.save_.ints[ 45 ] >= 4 )
							{
								type = 1;
								apdat_.save_.ints[ 45 ] = 0;
							}
							//ランダムブーム
							else if( type == 2 && apdat_.save_.ints[ 45 ] >= 3 )
							{
								type = 0;
								apdat_.save_.ints[ 45 ] = 0;
							}
						}
						else
						{
							apdat_.save_.ints[ 45 ] = 0;
						}
						
						// The chosen type is stored in ints[40], which the preview below and later
						// draws read.
						apdat_.save_.ints[ 40 ] = type;

						if( Config.PRINT == true )
						{
							Log.Info( "次のブーム " + type , null );
						}
					}
				}

				// ints[42] counts down to the boom itself. When it reaches 0, RaiseBoom runs. At
				// 1, a one-month preview shows the crop from GetBoomAtariCrop for type 0 or from
				// GetBoomHazureCrop for type 1.
				if( apdat_.save_.ints[ 42 ] > 0 )
				{
					apdat_.save_.ints[ 42 ]--;
					if( apdat_.save_.ints[ 42 ] <= 0 )
					{
						apdat_.RaiseBoom();
					}
					else if( apdat_.save_.ints[ 42 ] == 1 )
					{
						data.CropData crop = null;
						string boomInfo = null;
						if( apdat_.save_.ints[ 40 ] == 0 )
						{
							crop = apdat_.GetBoomAtariCrop();
							boomInfo = crop != null ? crop.GetBoomInfoAtari() : null;
						}
						else if( apdat_.save_.ints[ 40 ] == 1 )
						{
							crop = apdat_.GetBoomHazureCrop();
							boomInfo = crop != null ? crop.GetBoomInfoHazure() : null;
						}

						if( crop != null )
						{
							apdat_.AddPopupMessage( 0  ,  boomInfo );
						}
						else
						{
							// For type 2, or when no crop is found, a generic notice is shown
							// instead.
							apdat_.AddPopupMessage( 0  ,  LT(( "<co=0,0,255>近々ﾌﾞｰﾑが起きそうです…</co>" )) );
						}
					}
				}
				
				//住み込み者の雇用月確認
				for( int i = 0; i < apdat_.humans_.Size(); i++ )
				{
					// Live-in workers are type 0 humans with a home and without flag bit 512. Each
					// month adds one to their employment count, capped at 9999.
					game.Human human = ( game.Human )apdat_.humans_.ElementAt( i );
					if( human.type_ != 0 )
					{
						continue;
					}
					
					if( human.home_ == null )
					{
						continue;
					}
					
					//出稼ぎに出てないなら
					if( BitUtil.Check( human.flag_ , 512 ) == true )
					{
						continue;
					}
					
					data.Character character = human.GetCharacter();
					character.employMonthCount_ = AppData.ClampMax( character.employMonthCount_ + 1 , 9999 );
					
					int power = human.GetPower();
					int brain = human.GetBrain();
					int staminaLimit = human.GetStaminaLimit();
					
					bool bUpgrade = false;
					
					// The else-if chain allows at most one home upgrade per month. Frame 0 becomes
					// 1 at 12 months. Frame 1 becomes 2, 3 or 4 at 24 months, by whichever of
					// stamina limit, power or brain is at least 200 and largest. Frames 2 to 4
					// become 5 or 6 at 36 months when the three stats sum to 600 or more.
					if( character.employMonthCount_ >= 12 && human.home_.GetFrame() == 0 )
					{
						human.home_.SetFrame( 1 );
						bUpgrade = true;
					}
					else if( character.employMonthCount_ >= 24 && human.home_.GetFrame() == 1 )
					{
						// Ties go to stamina limit first, then power. For example, 250/250/100 for
						// stamina limit, power and brain gives frame 2. When none of the three
						// reaches 200, the home stays at frame 1.
						if( staminaLimit >= 200 && staminaLimit >= power && staminaLimit >= brain )
						{
							human.home_.SetFrame( 2 );
							bUpgrade = true;
						}
						else if( power >= 200 && power >= staminaLimit && power >= brain )
						{
							human.home_.SetFrame( 3 );
							bUpgrade = true;
						}
						else if( brain >= 200 && brain >= staminaLimit && brain >= power )
						{
							human.home_.SetFrame( 4 );
							bUpgrade = true;
						}
					}
					else if( character.employMonthCount_ >= 36 && human.home_.GetFrame() >= 2 && human.home_.GetFrame() < 5 && power + brain + staminaLimit >= 600 )
					{
						// gender_ 0 gets frame 6 and any other value gets frame 5.
						if( character.gender_ == 0 )
						{
							human.home_.SetFrame( 6 );
						}
						else
						{
							human.home_.SetFrame( 5 );
						}
						
						bUpgrade = true;
					}
					
					if( bUpgrade == true )
					{
						// An upgrade restarts the home's build wait from its model's buildWait_
						// and sets flag bit 8.
						human.home_.buildMaxWait_ = human.home_.GetModel().buildWait_;
						human.home_.buildWait_ = human.home_.GetModel().buildWait_;
						human.home_.flag_ = BitUtil.On( human.home_.flag_ , 8 );
					}
				}
				
				//ポップアップの確認
				for( int i = 0; i < apdat_.humans_.Size(); i++ )
				{
					game.Human human = ( game.Human )apdat_.humans_.ElementAt( i );
					if( human.type_ != 5 )
					{
						continue;
					}
					
					if( human.home_ == null )
					{
						continue;
					}

					data.Character character = human.GetCharacter();
					character.employMonthCount_ = AppData.ClampMax( character.employMonthCount_ + 1 , 9999 );
					
					// Type-5 humans with a home also count months. Once the count reaches 24, the
					// form is pushed every month, because the count keeps rising.
					if( character.employMonthCount_ >= 24 )
					{
						SubForm form = new SubForm( SubForm.TYPE_DESTOY_ROBOT );
						form.human_ = human;
						Push( form );
					}
				}
				
				//偶数回目(2ヶ月おき)に処理する
				if( ( apdat_.save_.ints[ 1 ] % 2 ) == 0 )
				{
					// Item make counts drop by one in even-numbered months (0, 2, 4 and so on),
					// and the clamp keeps them at 0 or above.
					for( int i = 0; i < apdat_.itemData_.Length; i++ )
					{
						if( apdat_.itemData_[ i ] == null )
						{
							continue;
						}

						if( apdat_.itemData_[ i ].makeCount_ > 0 )
						{
							apdat_.itemData_[ i ].makeCount_ = AppData.Clamp( apdat_.itemData_[ i ].makeCount_ - 1 , 0 , DLGID_TESTLIMIT );
						}
					}
				}
				
				//2年目以降なら
				if( apdat_.save_.ints[ 0 ] > 1 )
				{
					// From year 2 on, ints[46] counts months. On the ninth month it exceeds 8 and
					// resets. Event 129 then runs with a random resident's id, at most 3 times in
					// total as counted by ints[47].
					apdat_.save_.ints[ 46 ]++;
					if( apdat_.save_.ints[ 46 ] > 8 )
					{
						apdat_.save_.ints[ 46 ] = 0;

						//イベントが上限に行ってないなら
						if( apdat_.save_.ints[ 47 ] < 3 )
						{
							apdat_.save_.ints[ 47 ]++;

							Vector result = apdat_.GetResidentList( false );
							if( result.Size() > 0 )
							{
								int r = AppData.Random( result.Size() );
								game.Human temp = ( game.Human )result.ElementAt( r );
															
								//ランキングを確認してくださいイベントを起こす
								apdat_.ExecEvent( 129 , null , new int[]{ temp.id_ } );
							}

						}
					}
				}
				
				//季節またぎの記録チェック
				if( apdat_.GetSeason() != apdat_.GetSeason( oldMonth ) )
				{
					// On a season change the old season's totals are summed across every crop. For
					// this the monthlyQuantity_ and monthlySales_ indexes are treated as months.
					// lngs[6] keeps the best units and lngs[5] the best yen.
					long quantity = 0;
					long yenQuantity = 0;

					int season = apdat_.GetSeason( oldMonth );
					for( int i = 0; i < apdat_.cropData_.Length; i++ )
					{
						if( apdat_.cropData_[ i ] == null )
						{
							continue;
						}
						
						for( int j = 0; j < apdat_.cropData_[ i ].monthlyQuantity_.Length; j++ )
						{
							if( apdat_.GetSeason( j ) == season )
							{
								quantity += apdat_.cropData_[ i ].monthlyQuantity_[ j ];
								yenQuantity += apdat_.cropData_[ i ].monthlySales_[ j ];
							}
						}
					}

					if( quantity > apdat_.save_.lngs[ 6 ] )
					{
						apdat_.save_.lngs[ 6 ] = quantity;
					}
					if( yenQuantity > apdat_.save_.lngs[ 5 ] )
					{
						apdat_.save_.lngs[ 5 ] = yenQuantity;
					}
				}
				
				//引退期間カウント
				if( BitUtil.Check( apdat_.save_.ints[ 6 ] , 16 ) == true
				&&  apdat_.CheckAlreadyEvent( 83 ) == false )
				{
					// While bit 16 of ints[6] is set, ints[51] drops by one each month. Event 83
					// fires when it goes below zero, and after that the check stops the countdown.
					apdat_.save_.ints[ 51]--;
					if( apdat_.save_.ints[ 51 ] < 0 )
					{
						apdat_.ExecEvent( 83 , null , null );
					}
				}
			}
			
			errLine_ = 600;
			
			//年が変わった時
			if( oldYear != apdat_.save_.ints[ 0 ] )
			{
				// On year change the background is redrawn and the ranking bests are recorded
				// again.
				ResetOffscreen();
				
				//ランキングベストを計算
				for( int j = 0; j < apdat_.rankingCropData_.Length; j++ )
				{
					if( apdat_.rankingCropData_[ j ] == null )
					{
						continue;
					}

					apdat_.rankingCropData_[ j ].SetBest( apdat_.rankingCropData_[ j ].GetRanking() );
				}

				// The yearly history arrays shift one place toward index 0. For example,
				// [a,b,c,d,e] becomes [b,c,d,e,0]. The other two arrays must be at least as long
				// as oldQuantity_.
				for( int j = 0; j < apdat_.oldQuantity_.Length - 1; j++ )
				{
					apdat_.oldQuantity_[ j ] = apdat_.oldQuantity_[ j + 1 ];
					apdat_.oldSalesMoeny_[ j ] = apdat_.oldSalesMoeny_[ j + 1 ];
					apdat_.oldSalesQuantity_[ j ] = apdat_.oldSalesQuantity_[ j + 1 ];
				}
				
				apdat_.oldQuantity_[ apdat_.oldQuantity_.Length - 1 ] = 0;
				apdat_.oldSalesMoeny_[ apdat_.oldSalesMoeny_.Length - 1 ] = 0;
				apdat_.oldSalesQuantity_[ apdat_.oldSalesQuantity_.Length - 1 ] = 0;

				for( int j = 0; j < apdat_.cropData_.Length; j++ )
				{
					if( apdat_.cropData_[ j ] == null )
					{
						continue;
					}
					
					// Per-crop and per-block yearly totals start again from zero.
					apdat_.cropData_[ j ].yearQuantity_ = 0;
					apdat_.cropData_[ j ].yearSalesMoney_ = 0;
					apdat_.cropData_[ j ].yearSalesQuantity_ = 0;
				}
				
				for( int i = 0; i < apdat_.recordReports_[ 1 ].Length; i++ )
				{
					for( int j = 0; j < apdat_.recordReports_[ 1 ][ i ].Length; j++ )
					{
						apdat_.recordReports_[ 1 ][ i ][ j ] = 0;
					}
				}

				for( int i = 0; i < apdat_.map_.blocks_.Size(); i++ )
				{
					game.Block block = ( game.Block )apdat_.map_.blocks_.ElementAt( i );

					block.yearQuantity_ = 0;
					block.yearSales_ = 0;
				}

				// Reaching year 1 clears the ints[46] month counter.
				if( apdat_.save_.ints[ 0 ] == 1 )
				{
					apdat_.save_.ints[ 46 ] = 0;
				}
			}
			
			errLine_ = 700;

			//深夜か
			if( apdat_.CheckNightTime() == true )
			{
				// ints[15] moves by one per call, kept in 0 to 40. It goes up during night time
				// and down otherwise, so it tracks calls rather than elapsed time.
				apdat_.save_.ints[ 15 ] = AppData.Clamp( apdat_.save_.ints[ 15 ] + 1 , 0 , 40 );
			}
			else
			{
				apdat_.save_.ints[ 15 ] = AppData.Clamp( apdat_.save_.ints[ 15 ] - 1 , 0 , 40 );
			}
			
			//オートセーブ
			if( autoSave_ == true && formMan_.GetTopForm() != this )
			{
				// While another form is on top, the save request is carried over through
				// nextFrameAutoSave_. The next call turns it back into autoSave_, so it stays
				// pending until this form is on top again.
				autoSave_ = false;
				nextFrameAutoSave_ = true;
			}
			
			errLine_ = 800;
			errFunc_ = -1;
			errLine_ = -1;
		}
	}
}
