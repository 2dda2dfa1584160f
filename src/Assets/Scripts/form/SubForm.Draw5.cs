/*
 * Draws the ranking screen for SubForm when type_ is TYPE_RANKING and hands every other type to
 * _draw6. page_ picks one of three layouts. Page 0 is a 2x2 grid of four animated ranking panels.
 * Page 1 is four stacked rows showing the entries behind each category's score. Page 2 is four
 * rows showing the reward each score earns. All pages read shared state: ary1_ (one RankingData
 * per slot 0..3), ary2_ (crops), ary3_ (buildings), list1_/list2_/list3_ (per-slot reveal frames
 * and new scores), and the frame counters frame_, frame2_ and draw_. Touch regions are registered
 * again on every draw through GameView.AddTouch.
 */
using game;
using java.util;
using bririlin.unity.graph;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;
namespace form
{
	public partial class SubForm : MyFormBase
	{
		private void _draw5(bririlin.unity.ui.Graphics g)
		{
			// When save slot 10 is nonzero, a third pass on page 0 darkens every panel whose
			// reveal frame list1_[no] has not yet been reached.
			bool isContest = (apdat_.save_.ints[10] != 0);
			
			if(type_ == TYPE_RANKING)
			{
				{
					// cy is always 0 here and is only passed as the last DrawWindow argument.
					int cy = 0;
					
					// The title defaults to the page 0 text; only pages 1 and 2 replace it.
					string title = LT("農園ランキング結果発表");
					if(page_ == 1)
					{
						title = LT("採点項目");
					}
					if(page_ == 2)
					{
						title = LT("豪華賞品");
					}
					
					// 画面枠
					int[] wdat = DrawWindow(g,  224, 195 , title, 9, 84, 4, cy);
					
					if(page_ == 0)
					{
						// Two 110-px columns with a 2-px gap span 222 px, starting one pixel
						// inside the window's left edge.
						int racew = 110;
						int raceh = 72;
						int racey = wdat[WNDRET_TOP] + 8;
						
						// Each colour table holds four entries indexed by panel number no (0..3),
						// so ary1_ must hold at least four RankingData entries.
						int[]clr0 = {
							Graphics.GetColorOfRGB(103,71,24),
							Graphics.GetColorOfRGB(0,79,200),
							Graphics.GetColorOfRGB(129,67,79),
							Graphics.GetColorOfRGB(39,89,0),
						};
						int[]clr1 = {
							Graphics.GetColorOfRGB(234,148,33),
							Graphics.GetColorOfRGB(110,180,255),
							Graphics.GetColorOfRGB(255,102,143),
							Graphics.GetColorOfRGB(93,176,0),
						};
						int[]clr2 = {
							Graphics.GetColorOfRGB(176,117,41),
							Graphics.GetColorOfRGB(0,101,254),
							Graphics.GetColorOfRGB(194,90,109),
							Graphics.GetColorOfRGB(62,139,0),
						};
						
						
						int[]clr5 = {
							Graphics.GetColorOfRGB(255,245,220),
							Graphics.GetColorOfRGB(220,246,255),
							Graphics.GetColorOfRGB(255,230,220),
							Graphics.GetColorOfRGB(220,255,229),
						};
						int[]clr3 = {
							Graphics.GetColorOfRGB(255,230,193),
							Graphics.GetColorOfRGB(193,239,255),
							Graphics.GetColorOfRGB(255,211,193),
							Graphics.GetColorOfRGB(180,249,199),
						};
						int[]clr6 = {
							Graphics.GetColorOfRGB(239,191,103),
							Graphics.GetColorOfRGB(81,206,239),
							Graphics.GetColorOfRGB(243,150,146),
							Graphics.GetColorOfRGB(96,220,84),
						};
						int[]clr7 = {
							Graphics.GetColorOfRGB(239,185,96),
							Graphics.GetColorOfRGB(71,204,239),
							Graphics.GetColorOfRGB(243,143,136),
							Graphics.GetColorOfRGB(81,217,73),
						};
						
						// First pass draws backgrounds, stripes, art and headers for all four
						// panels. no = j + i*2 runs row-major: 0 top-left, 1 top-right, 2
						// bottom-left, 3 bottom-right. Example: i=1, j=0 gives by = racey+72+4 =
						// racey+76 and bx = left+1.
						for(int i=0;i<2;i++)
						{
							int by = racey + (raceh * i)+i*4;
							for(int j=0;j<2;j++)
							{
								int bx = wdat[WNDRET_LEFT] + 1 + (racew * j) + j*2;
								
								int no = j+(i*2);
								
								// All four branches make the same call with colours indexed by no.
								if(no == 0)
								{
									AppData.FillRect4(g, bx, by , racew , raceh  ,clr0[no], clr1[no], clr2[no], clr5[no]);
								}
								else if(no == 1)
								{
									AppData.FillRect4(g, bx, by , racew , raceh  ,clr0[no], clr1[no], clr2[no], clr5[no]);
								}
								else if(no == 2)
								{
									AppData.FillRect4(g, bx, by , racew , raceh  ,clr0[no], clr1[no], clr2[no], clr5[no]);
								}
								else if(no == 3)
								{
									AppData.FillRect4(g, bx, by , racew , raceh  ,clr0[no], clr1[no], clr2[no], clr5[no]);
								}
								
								// clip
								g.SetClip(bx+3,by+3,racew-6, raceh - 6);
								
								// Eight 5-px stripes start at offsets 5, 15, ..., 75 from by; the
								// clip set just above trims whatever falls past raceh-3.
								for(int k=0;k<8;k++)
								{
									g.SetColor(clr3[no]);
									g.FillRect(bx+3 , by + (k*2 +1)*5, racew-6, 5);
								}

								g.ClearClip();

								data.RankingData dat = (data.RankingData)ary1_.ElementAt(no);
								
								// ii counts frames since this panel's reveal frame; dy is raceh
								// minus an eased value, so the art drawn at +dy rises into the
								// panel as ii grows.
								int ii = frame_ - list1_[no];
								
								int dy = raceh;
								dy -= Graph.Easing(0,raceh,10,ii,80);
								
								// 縦幅だけclip出来ない
								g.ClipRect(0,by,240,raceh-1,true);
								
								// Only the max-crop and weekly-chip types draw art. The crop uses
								// the first element of ary2_; the chip model comes from the first
								// building in ary3_ and is drawn only when ary3_ is non-empty.
								if(dat.type_ == data.RankingData.TYPE_MAXCROP_POINT)
								{
									data.CropData cdat = (data.CropData)ary2_.ElementAt(0);

									g.SetClip(bx+3,by+3,racew-6, raceh - 6);
									apdat_.resCrop_.seb[0].DrawFrame(g,bx + 36 - 30 , by+20-16+dy, apdat_.resCrop_.img, cdat.bigIcon_, -1);
									g.PopClip();
								}
								else if(dat.type_ == data.RankingData.TYPE_CHIPMODEL_WEEK && ary3_.Size() > 0 )
								{
									Building bdat = (Building)ary3_.ElementAt(0);
									data.ChipModel mdat = bdat.GetModel();
									
									g.ClipRect(bx+3,by+3,racew-6, raceh - 6,true);
									apdat_.DrawChipModel(g, mdat, bx +racew/2 - 30, by+15 + 14+dy ,false);
									g.PopClip();
								}
								
								
								g.ClearClip();
								
								// Header frame no is drawn for every panel. Weekly-chip panels add
								// badge 4, shifted 19 px left when Jp() is false, and farmer-point
								// panels add badge 5.
								apdat_.resCom_.seb[41].DrawFrame(g, bx + 3, by + 3, apdat_.resCom_.img, no, -1);
								
								if(dat.type_ == data.RankingData.TYPE_CHIPMODEL_WEEK)
								{
									apdat_.resCom_.seb[41].DrawFrame(g, bx + racew - 3 - 21 -(Jp() ? 0 :19), by + 2, apdat_.resCom_.img, 4, -1);
								}
								else if(dat.type_ == data.RankingData.TYPE_FARMERPOINT)
								{
									apdat_.resCom_.seb[41].DrawFrame(g, bx + racew - 3 - 41 , by + 2, apdat_.resCom_.img, 5, -1);
								}

								g.SetClip(bx+3,by+3,racew-6, raceh - 6);
								
								// Five 5-px bands from by+52 alternate clr7 (even k) and clr6 (odd
								// k), forming the backdrop of the score row drawn in the second
								// pass.
								for(int k=0;k<5;k++)
								{
									if(k%2==0)
									{
										g.SetColor(clr7[no]);
									}
									else
									{
										g.SetColor(clr6[no]);
									}
									g.FillRect(bx+3 , by+52 + k*5, racew-6, 5);
								}
								
								g.ClearClip();
							}
						}
						
						// Second pass runs after all four backgrounds exist, so values and score
						// rows sit on top. It uses the same grid math as the first pass.
						for(int i=0;i<2;i++)
						{
							int by = racey + (raceh * i)+i*4;
							for(int j=0;j<2;j++)
							{
								int bx = wdat[WNDRET_LEFT] + 1 + (racew * j) + j*2;
								
								int no = i*2 + j;
								
								data.RankingData dat = (data.RankingData)ary1_.ElementAt(no);
								
								g.SetColor(AppData.COLOR_BLACK);
								
								// The year-sales icon animates while value3_ is 1..29: it slides
								// left by an eased amount and cycles frames (value3_/4)%8, e.g.
								// value3_=13 gives frame 3. At value3_ 0 it rests at frame 0, and
								// from 30 on it is not drawn.
								if(dat.type_ == data.RankingData.TYPE_YEARSALES)
								{
									int valuex = bx + 54;
									int valuey = by + 56;

									int valueofsy = 0;
									if(value3_ > 0 && value3_ < 30)
									{
										valuex -= Graph.Easing(0,150,20,value3_,80);
										valueofsy = (value3_/4)%8;
									}
									if(value3_ < 30)
									{
										g.SetClip(bx+3,by+3,racew-6, raceh - 6);
										apdat_.resCom_.seb[124].DrawFrame(g, valuex, valuey, apdat_.resCom_.img, valueofsy,-1);
										g.ClearClip();
									}

									// Each panel's value stays hidden until frame_ reaches that
									// panel's reveal frame list1_[no].
									if(frame_ >= list1_[no])
									{
										apdat_.DrawNumConnmaImage(g, 21, "", dat.GetValue(), AppData.NUM_YEN, bx + racew - 6, by + 19, 0,4);
									}
								}
								// もっとも農園評価の高い農地
								else if(dat.type_ == data.RankingData.TYPE_MAXCROP_POINT)
								{
									if(frame_ >= list1_[no])
									{
										apdat_.DrawNumConnmaImage(g, 21, "", dat.GetValue(), AppData.NUM_KO, bx + racew - 6, by + 19, 0,4);
									}
								}
								// 週間人気チップ数
								else if(dat.type_ == data.RankingData.TYPE_CHIPMODEL_WEEK)
								{
									if(frame_ >= list1_[no])
									{
										apdat_.DrawNumImage(g, 6, dat.GetValue(), bx + racew - 6, by + 19, 0,4);
									}
								}
								// リラックスボーナス
								else if(dat.type_ == data.RankingData.TYPE_FARMERPOINT)
								{
									// Draws up to three humans, skipping non-TYPE_HUMAN entries
									// and those flagged FLAG_OUT. ary is one cursor shared across
									// jj, so each slot takes the next eligible human. Example:
									// humans [A(out), B, C] puts B at centre and C at -25, then
									// ary reaches the size and the loop stops.
									g.SetClip(bx+3,by+3,racew-6, raceh - 6);
									
									int ary = 0;
									for(int jj=0;jj<3;jj++)
									{
										for(int k=ary;k<apdat_.humans_.Size();k++)
										{
											Human hdat = (Human)apdat_.humans_.ElementAt(ary);ary++;
											
											if(hdat.type_ != Human.TYPE_HUMAN)continue;
											if(BitUtil.Check(hdat.flag_, Human.FLAG_OUT))continue;
											
											int an = Human.STD_STAND;
											int af = 0;
											
											// Characters stand still until 10 frames after the
											// reveal frame, then loop animation 67 using modulo
											// its frame count.
											int frame = frame_ - list1_[no] - 10;
											if(frame >= 0)
											{
												an = 67;
												af = frame % apdat_.resBody_.seb[an].GetMaxFrame();
											}
											
											int hx = bx + racew/2;
											
											if(jj == 1)
											{
												hx -= 25;
											}
											else if(jj == 2)
											{
												hx += 25;
											}
											
											apdat_.DrawCharacter(
												g,
												hx,
												by + 49 ,
												
												an , af,
												hdat.GetCharacter().height_,
												hdat.body_ , hdat.face_ , 2 );
											
											break;
										}
										
										if(ary >= apdat_.humans_.Size())
										{
											break;
										}
									}
									
									g.ClearClip();
									if(frame_ >= list1_[no])
									{
										apdat_.DrawNumImage(g, 6, dat.GetValue(), bx + racew - 6, by + 19, 0,4);
									}

								}
								
								// 下はここ共通
								if(frame_ >= list2_[no])
								{
									int hi = frame_ - list2_[no];
									
									int bestsy = by + 56;
									int newsy = by + 56 + 12;
									
									bestsy -= Graph.Easing(0,12,8,hi,80);
									newsy -= Graph.Easing(0,12,8,hi,80);
									
									g.SetClip(0,by+56,240,12);

									if(apdat_.save_.ints[0] > 0)
									{
										apdat_.DrawNumImage(g, 0, dat.best_, bx + 35 , bestsy, 0 ,2);
									}
									else
									{
										apdat_.resNum_.seb[20].DrawFrame(g, bx + 35 - 4 , bestsy + 1, apdat_.resNum_.img,13,-1);
									}
									apdat_.DrawNumImage(g, 0, list3_[no], bx + 35 , newsy, 0 ,2);
									
									g.ClearClip();
								}
								else
								{
									if(apdat_.save_.ints[0] > 0)
									{
										apdat_.DrawNumImage(g, 0, dat.best_, bx + 35 , by +56, 0 ,2);
									}else
									{
										apdat_.resNum_.seb[20].DrawFrame(g, bx + 35 - 4 , by +56 + 1, apdat_.resNum_.img,13,-1);
									}

								}
								// This icon is drawn at x offset 51, or at 12 under en-US.
								bool flg = true;
								if(Language.GetLanguageCode() == "en-US")
								{
									flg=false;
								}
								apdat_.resCom_.seb[54].DrawFrame(g, bx + (flg ? 51 : 12), by + 56, apdat_.resCom_.img, 3, -1);
								
								
								// 自己Best
								if(apdat_.save_.ints[0] > 0)
								{
									if(frame_ >= list2_[no])
									{
										int nnn = by + 57 + 12;
										
										int nee = by + 57 + 12 - Graph.Easing(0,12,8,frame_-list2_[no],POINT_DIV_QUANTITY);
										
										int diff = dat.best_ - list3_[no]; 
										
										int aa = 20;
										if(diff < 0){aa = 22;}
										
										if(diff != 0)
										{
											int bb = 0;
											if(diff < 0)
											{
												bb = 1;
											}

											g.SetClip(0,0,240,nnn);
											apdat_.resCom_.seb[123].DrawFrame(g, bx + 57 + 6, nee-3, apdat_.resCom_.img, bb, -1);
											apdat_.DrawNumImage(g, aa, "", diff, "", bx + 57 + 8 + 14, nee, 0, 1);
											g.ClearClip();
										}
									}

									// When the new score beats the best, sprite 135 blinks on
									// frame_/10 parity: 10 frames visible, then 10 hidden.
									if(frame_ > list2_[no])
									{
										if(list3_[no]<dat.best_)
										{
											if((frame_ / 10 %2) == 0)
											{
												apdat_.resCom_.seb[135].DrawFrame(g, bx , by + 56, apdat_.resCom_.img, 0, -1);
											}
										}
									}
								}
							}
						}
						
						if(isContest)
						{
						for(int i=0;i<2;i++)
						{
							int by = racey + (raceh * i)+i*4;
							
							for(int j=0;j<2;j++)
							{
								int bx = wdat[WNDRET_LEFT] + 1 + (racew * j) + j*2;
								
								
								int no = j+(i*2);
								
								if(frame_ < list1_[no])
								{
									// Render mode 1 darkens the unrevealed panel; the reset to
									// mode 0 must follow or later drawing keeps the blend.
									g.SetRenderMode(1, 180, 75);
									g.SetColor(AppData.COLOR_BLACK);
									g.FillRect(bx,by,racew,raceh);
									g.SetRenderMode(0,255 ,0);
								}
							}
						}
						}
						
						int fy = wdat[WNDRET_BOTTOM] - 16;
						g.SetColor(AppData.COLOR_BLACK);
						
						// The button appears once frame_ reaches 150 (20+120+10); before that a
						// static caption is drawn. The touch is registered in both cases.
						if(frame_ - 20 - 120 >= 10)
						{
							DrawCommand(g,LT("次へ"),120,fy,Graphics.HCENTER | Graphics.TOP,true, 10,true);
						}
						else
						{
							g.DrawString(LT("結果発表!!"),120,fy,Graphics.HCENTER | Graphics.TOP);
						}
						GameView.AddTouch(Graphics.HCENTER | Graphics.TOP, TouchOption.Create(Graphics.HCENTER | Graphics.TOP).Margin(40,40,40,40));
					}
					else if(page_ == 1)
					{
						// Four 38-px rows, one per category i. Each row's touch reports TT_MESSAGE
						// | i.
						int racew = 222;
						int raceh = 38;
						int racex = wdat[WNDRET_LEFT]+1;
						int racey = wdat[WNDRET_TOP] + 5;
						
						int[]clr0 = {
							Graphics.GetColorOfRGB(238,157,9),
							Graphics.GetColorOfRGB(9,135,238),
							Graphics.GetColorOfRGB(244,129,100),
							Graphics.GetColorOfRGB(78,190,99),
						};
						
						int[]clr10 = {
							Graphics.GetColorOfRGB(255,252,200),
							Graphics.GetColorOfRGB(212,249,251),
							Graphics.GetColorOfRGB(255,223,240),
							Graphics.GetColorOfRGB(232,254,207),
						};
						
						// Column positions are relative to racex: namex is racex+88 and shopx is
						// racex+86.
						int icox = racex + 68;
						int namex = icox + 16 + 4;
						int ratex = racex + 68;
						int iconx = racex + 68 + 9;
						int shopx = icox + 16 + 2;
						int ratenamex = racex + 68;
						
						for(int i=0;i<4;i++)
						{
							g.SetColor(AppData.COLOR_BLACK);
						
							AppData.FillRect2(g, racex , racey , racew , raceh, clr0[i], clr10[i]);
							
							// 評価アイコン
							apdat_.resCom_.seb[41].DrawFrame(g, racex+7 , racey+3, apdat_.resCom_.img, i, -1);
							
							// Under en-US the score sits at 30 with the point icon at 7, left of
							// it. Other non-Japanese locales shift both items 6 px left.
							bool ajisa = true;
							if(Language.GetLanguageCode() == "en-US")
							{
								ajisa=false;
							}
							
							int offx = 0;
							if(!Jp() && Language.GetLanguageCode() != "en-US")
							{
								offx = -6;
							}
							
							// 評価点数
							apdat_.DrawNumImage(g, 0, list3_[i], racex + (ajisa ? 28 + offx : 30) , racey+21, 0 ,2);
							
							// キセキポイント
							apdat_.resCom_.seb[54].DrawFrame(g, racex + (ajisa ? 44 + offx : 7) , racey +21, apdat_.resCom_.img, 3, -1);
							
							// 分野毎に表示
							if(i == 0)
							{
								// Insertion sort of open, non-null crops by yearSalesMoney_,
								// highest first. A crop goes before the first entry with strictly
								// lower sales, so ties keep array order. The top two are drawn.
								java.util.Vector tmpary = new java.util.Vector();
								
								for(int j=0;j<apdat_.cropData_.Length;j++)
								{
									if(apdat_.cropData_[j] == null)continue;
									if(apdat_.cropData_[j].state_ != data.CropData.STATE_OPEN)continue;
									
									bool inserted = false;
									
									for(int k=0;k<tmpary.Size();k++)
									{
										data.CropData cdat = (data.CropData)tmpary.ElementAt(k);
										
										if(apdat_.cropData_[j].yearSalesMoney_ > cdat.yearSalesMoney_)
										{
											tmpary.InsertElementAt(apdat_.cropData_[j],k);
											inserted = true;
											break;
										}
									}
									
									if(!inserted)
									{
										tmpary.AddElement(apdat_.cropData_[j]);
									}
								}
								
								int clipy = racey;
								for(int j = 0;j<tmpary.Size() && j < 2;j++)
								{
									data.CropData cdat = (data.CropData)tmpary.ElementAt(j);
									apdat_.DrawCropIcon2(g, icox -(Jp() ? 0 : 15), clipy + 1, cdat);
									
									g.SetColor(AppData.COLOR_BLACK);
									g.DrawString(LF("11,-15,"),cdat.name_, namex, clipy + 6);
									apdat_.DrawNumConnmaImage(g, 21, "", cdat.yearSalesMoney_, AppData.NUM_YEN, wdat[WNDRET_RIGHT] - 9, clipy + 7, 0,4);
									
									clipy += 18;
								}
							}
							else if(i == 1)
							{
								// Draws the first two crops of ary2_ in their stored order, with
								// yearly quantity.
								int clipy = racey;
								for(int j = 0;j<ary2_.Size() && j < 2;j++)
								{
									data.CropData cdat = (data.CropData)ary2_.ElementAt(j);
									apdat_.DrawCropIcon2(g, icox -(Jp() ? 0 : 15), clipy + 1, cdat);
									
									g.SetColor(AppData.COLOR_BLACK);
									g.DrawString(LF("11,-15,"),cdat.name_, namex, clipy + 6);
									apdat_.DrawNumConnmaImage(g, 21, "", cdat.yearQuantity_, AppData.NUM_KO, wdat[WNDRET_RIGHT] - 9, clipy + 7, 0,4);
									
									clipy += 18;
								}
							}
							else if(i == 2)
							{
								// Draws the first two buildings of ary3_ with their model name and
								// popularity.
								int clipy = racey;
								for(int j = 0;j<ary3_.Size() && j < 2;j++)
								{
									Building bdat = (Building)ary3_.ElementAt(j);
									data.ChipModel mdat = bdat.GetModel();
									
									g.SetColor(AppData.COLOR_BLACK);
									g.DrawString(LF("11,-15,"),mdat.name_, ratenamex, clipy + 6);

									apdat_.resCom_.seb[41].DrawFrame(g,ratex  + (Jp() ? 96 : 80) , clipy+3 , apdat_.resCom_.img, 4,-1);

									apdat_.DrawNumImage(g, 6, "", bdat.GetPopular(), "", wdat[WNDRET_RIGHT] - 17, clipy + 6, 0,4);
									
									clipy += 18;
								}
							}
							else if(i == 3)
							{
								// 4番目はお楽しみ度
								
								// 体力 世界力 頭脳／食堂料金平均 施設数
								// 重いけど最初だけだしまあいいか
								// 調和がいい人。。
								java.util.Vector tmpary = new java.util.Vector();
								
								// Same insertion sort as category 0, keyed on stamina limit +
								// power + brain and recomputed for each comparison. Only the first
								// human is drawn.
								for(int j=0;j<apdat_.humans_.Size();j++)
								{
									Human hdat = (Human)apdat_.humans_.ElementAt(j);
									if(hdat.type_ != Human.TYPE_HUMAN)continue;
									if(BitUtil.Check(hdat.flag_, Human.FLAG_OUT))continue;
									
									bool inserted = false;
									
									for(int k=0;k<tmpary.Size();k++)
									{
										Human cdat = (Human)tmpary.ElementAt(k);
										
										int current = hdat.GetStaminaLimit() + hdat.GetPower() + hdat.GetBrain();
										int bofore = cdat.GetStaminaLimit() + cdat.GetPower() + cdat.GetBrain();
										
										if(current > bofore)
										{
											tmpary.InsertElementAt(hdat,k);
											inserted = true;
											break;
										}
									}
									
									if(!inserted)
									{
										tmpary.AddElement(hdat);
									}
								}
								
								int clipy = racey;
								for(int j = 0;j<tmpary.Size() && j < 1 ;j++)
								{
									Human cdat = (Human)tmpary.ElementAt(j);
									
									g.SetColor(AppData.COLOR_BLACK);
									cdat.DrawHumanBustUp(g,iconx-(Jp() ? 0 : 15),clipy + 18,1);
									
									g.DrawString(LF("11,-15,"),cdat.GetName(), shopx, clipy + 6);
									
									// The three stat icons sit 50 px apart; non-Japanese layouts
									// pull the first two left by 15 and 7 px.
									apdat_.DrawParamIconChara(g, ratenamex-(Jp() ? 0 : 15),clipy+20,0);
									apdat_.DrawParamIconChara(g, ratenamex+50-(Jp() ? 0 : 7),clipy+20,1);
									apdat_.DrawParamIconChara(g, ratenamex+100,clipy+20,2);
									apdat_.DrawNumImage(g, 20, "", cdat.GetStaminaLimit(), "", ratenamex+26 - 8-(Jp() ? 0 : 15), clipy+24, 0 , 1);
									apdat_.DrawNumImage(g, 20, "", cdat.GetPower(), "", ratenamex+50+26- 8-(Jp() ? 0 : 7), clipy+24, 0, 1);
									apdat_.DrawNumImage(g, 20, "", cdat.GetBrain(), "", ratenamex+100+26- 8, clipy+24, 0, 1);
									
									clipy += 18;
								}
							}
							
							GameView.AddTouch(g, 2, racex, racey, racew , raceh , GameView.TT_MESSAGE | i, TouchOption.Create(2));
							
							
							// Row i's top is therefore wdat top + 5 + 38*i.
							racey += raceh;
							
							
						}
						
						// select_ 0..3 puts the marker at that row's middle, top + 2 + 19 +
						// 38*select_. A value of 4 means the footer button is selected, and no
						// marker is drawn.
						if(select_ != 4)
						{
							racey = wdat[WNDRET_TOP]+2 + raceh/2 + select_*raceh;
							apdat_.resCom_.seb[0].Draw(g, wdat[WNDRET_RIGHT]-8, racey , apdat_.resCom_.img,-1);
						}
						
						// Both scroll indicators blink on draw_/10 parity.
						if((draw_/10%2)==0)
						{
							apdat_.resCom_.seb[9].DrawFrame(g, wdat[WNDRET_RIGHT]-8 ,wdat[WNDRET_TOP]+1, apdat_.resCom_.img, 0,-1);
							apdat_.resCom_.seb[9].DrawFrame(g, wdat[WNDRET_RIGHT]-8 ,wdat[WNDRET_BOTTOM]-19, apdat_.resCom_.img, 2,-1);
						}
						
						int fy = wdat[WNDRET_BOTTOM] - 16;
						g.SetColor(AppData.COLOR_BLACK);

						// DrawCommand returns the button's rectangle, reused for its touch region.
						// The button is highlighted only when select_ is 4.
						int[] cmdwdat = DrawCommand(
							g,
							LT("次へ"),
							120,
							fy,
							Graphics.HCENTER | Graphics.TOP,
							select_==4 ,10,
							select_==4);
						
						GameView.AddTouch(g, Graphics.HCENTER | Graphics.TOP, cmdwdat[0],cmdwdat[1],cmdwdat[2],cmdwdat[3], GameView.TT_MESSAGE | 4, TouchOption.Create(Graphics.HCENTER | Graphics.TOP).Margin(60,60,40,40));
					}
					else if(page_ == 2)
					{
						// Same row geometry as page 1, but each row shows the reward earned by
						// score list3_[i].
						int racew = 222;
						int raceh = 38;
						int racex = wdat[WNDRET_LEFT]+1;
						int racey = wdat[WNDRET_TOP] + 5;
						
						int[]clr0 = {
							Graphics.GetColorOfRGB(238,157,9),
							Graphics.GetColorOfRGB(9,135,238),
							Graphics.GetColorOfRGB(244,129,100),
							Graphics.GetColorOfRGB(78,190,99),
						};
						
						int[]clr10 = {
							Graphics.GetColorOfRGB(255,252,200),
							Graphics.GetColorOfRGB(212,249,251),
							Graphics.GetColorOfRGB(255,223,240),
							Graphics.GetColorOfRGB(232,254,207),
						};

						int namex = racex + 68;

						int namex2 = namex;

						for(int i=0;i<4;i++)
						{
							g.SetColor(AppData.COLOR_BLACK);
						
							AppData.FillRect2(g, racex , racey , racew , raceh, clr0[i], clr10[i]);

							data.RankingData dat = (data.RankingData)ary1_.ElementAt(i);
							
							// 評価アイコン
							apdat_.resCom_.seb[41].DrawFrame(g, racex+7 , racey+3, apdat_.resCom_.img, i, -1);
							
							bool ajisa = true;
							if(Language.GetLanguageCode() == "en-US")
							{
								ajisa=false;
							}
							
							int offx = 0;
							if(!Jp() && Language.GetLanguageCode() != "en-US")
							{
								offx = -6;
							}
							
							// 評価点数
							apdat_.DrawNumImage(g, 0, list3_[i], racex + (ajisa ? 28 + offx : 30) , racey+21, 0 ,2);
							
							// キセキポイント
							apdat_.resCom_.seb[54].DrawFrame(g, racex + (ajisa ? 44 + offx : 7) , racey +21, apdat_.resCom_.img, 3, -1);
							
							// noy starts at -raceh and eases toward 0 with frame2_, clamped at 0,
							// so reward text slides down into each clipped row.
							int noy = -raceh;
							noy += Graph.Easing(0,raceh,15,frame2_,80);
							if(noy >= 0)noy = 0;
							
							g.SetColor(AppData.COLOR_BLACK);
							g.SetClip(racex,racey,racew,raceh);
							
							// The amount and reward item index both come from the category score.
							// bonusType_ 0 draws the amount as money; any other type draws icon 0
							// beside a plain number.
							long kakutokuKirise = dat.GetBonusValue(list3_[i]);
							int hoshuType = dat.GetSankasyou(list3_[i]);
							
							g.SetColor(AppData.COLOR_BLUE);
							
							if(dat.bonusType_ == 0)
							{
								apdat_.DrawNumConnmaImage(g, 21, "", kakutokuKirise, AppData.NUM_YEN, namex2 + 40 - 24, racey + 5 + noy, 0,1);
							
							
							}
							else
							{
								apdat_.DrawIcon00(g,namex2 + 36 - 24,racey + 4 - 3 + noy,0);
								apdat_.DrawNumImage(g, 21, "", kakutokuKirise, "", namex2 + 40 + 18 - 24 , racey + 5 + noy, 0,1);
							}

							// hoshuType indexes apdat_.itemData_ for both the item's icon and its
							// name.
							apdat_.resCom_.seb[43].DrawFrame(g, namex2 + 40-24, racey + 4 + 18 - 3 + noy, apdat_.resCom_.img, apdat_.itemData_[hoshuType].icon_, -1);
							g.SetColor(AppData.COLOR_BLACK);
							g.DrawString(LF("11,,") ,apdat_.itemData_[hoshuType].name_, namex2 + 18 + 40-24, racey + 4 + 18 + 1+ noy);
							
							g.ClearClip();
							
							racey += raceh;
							
							
						}
						
						int fy = wdat[WNDRET_BOTTOM] - 16;
						g.SetColor(AppData.COLOR_BLACK);

						// The receive button and its touch region exist only once frame2_ reaches
						// 20, after the slide-in.
						if(frame2_ >= 20)
						{
							DrawCommand(g,LT("受け取る"),120,fy,Graphics.HCENTER | Graphics.TOP,true, 10,true);
							GameView.AddTouch(Graphics.HCENTER | Graphics.TOP, TouchOption.Create(Graphics.HCENTER | Graphics.TOP).Margin(40,40,40,40));
						}
					}
				}
			}
			else {
				// Every type other than TYPE_RANKING is drawn by _draw6.
				_draw6(g);
			}
		}
	}
}
