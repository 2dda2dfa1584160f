/*
 * Restores a saved game from one record of the record store into AppData's fields, then repairs
 * and normalizes the loaded state, and also provides helpers that draw framed windows, boxes and
 * rounded rectangles. LoadGame first records and persists the chosen slot, then loads a Property
 * whose binary sections are read one after another into the data arrays, humans, map and
 * operations. Each section gets its own ByteArrayInputStream and its bin is set to null once read.
 * After all sections are in, it finalizes the map, rebuilds crop buildings whose model crop
 * disagrees with their block, clamps crop values, renumbers combination ids and applies
 * version-dependent updates. The drawing methods only use the Graphics passed in and the sprites
 * in resCom_.
 */
namespace main
{

    using data;
    using game;
	using bririlin.common.cfg;
    using bririlin.unity.io;
	using bririlin.unity.ui;
	using bririlin.unity.util;
    using java.util;
    using java.lang;
    using JSystem = java.lang.JSystem;
    using JTool = java.util.JTool;
	using java.io;
	using res.doa;
    using MSystem = bririlin.unity.io.JBAIO;


    using DataInputStream = java.io.DataInputStream;

    public partial class AppData
	{
		/// <summary>
		/// Reads manual saves from record 1 + slot and auto saves from record 3 + slot. There is no
		/// catch around the main body, so a failing read propagates to the caller after the finally
		/// block has closed streams and logged progress. In that case destructSmokes_ is not
		/// cleared, because that step comes after the finally block.
		/// </summary>
		public void LoadGame(int slot, bool auto)
		{
			//-- @@DTRACE
			if (Config.PRINT)
			{
                Log.Info("loadGame");
			}
			//-- @@DTRACE

			loadLine_ = 0;
			RecordStore rs = null;
			ByteArrayInputStream bis = null;

			loadLine_ = 10;

			// The slot is stored both in the field and in the system save, and SaveSystem runs
			// before any game data is read, so the chosen slot is persisted even if the load below
			// throws.
			currentSaveSlot_ = slot;
			sysSave_.ints[AppData.SYSTEM_CURRENT_SAVESLOT] = slot;

			SaveSystem();

			loadLine_ = 20;

			// Popups queued by the session being replaced are dropped before the new state is
			// built.
			popupMessages_.RemoveAllElements();

			try
			{
				loadLine_ = 25;
				// rs is the only handle the finally block closes with CloseRecordStore; the record
				// itself is read through the static ReadRecord call.
				rs = RecordStore.OpenRecordStore(0);

				int num = 0;

				// Record number traced: a manual load of slot 0 reads record 1, an auto load of
				// slot 2 reads record 5.
				byte[] data = RecordStore.ReadRecord(0, ((!auto)?1:3) + currentSaveSlot_);

				// A fresh Property built from the default templates replaces any previous save_;
				// Load fills it from the bytes, and every later section reads save_.bins,
				// save_.ints or save_.pros from it.
				save_ = new bririlin.unity.util.Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				save_.Load(data);

				if (Config.PRINT)
				{
					Log.Info(
						"save_.ints[AppData.SAVEI_SAVEDATA_VERSION]:" + save_.ints[AppData.SAVEI_SAVEDATA_VERSION]);
				}
				loadLine_ = 30;

				// Clearing rs here means the finally block skips CloseRecordStore for it; clearing
				// data drops the raw record bytes once they are parsed.
				rs = null;
				data = null;

				// The map is created empty here and only filled later, from SAVEB_MAP_INFO and
				// then by DeserializeFinal.
				map_ = new game.Map(false);

				loadLine_ = 40;

				// NewData and NewVariable run before any section is read; the loops below fill
				// existing array entries in place and skip entries that are null.
				NewData();
				NewVariable();

				loadLine_ = 50;
                strTable_ = new java.util.Vector();
				// The string table is optional: an empty bin leaves strTable_ empty. Otherwise the
				// layout is an int count followed by that many strings.
				if (save_.bins[AppData.SAVEB_STR_TABLE].Length > 0)
				{
					bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_STR_TABLE]);

					num = StreamUtil.ReadInt(bis);

					for (int i = 0; i < num; i++)
					{
						strTable_.AddElement(StreamUtil.ReadString(bis));
					}
					bis.Close();
					save_.bins[AppData.SAVEB_STR_TABLE] = null;
				}

				loadLine_ = 60;

				// This section has no count prefix: the loop stops at the end of characters_ or
				// when the stream runs out, so shorter data leaves the trailing characters as they
				// were before the load.
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_CHARACTERS]);

				for (int i = 0; i < characters_.Length && bis.Available() > 0; i++)
				{
					if (characters_[i] != null)
						characters_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_CHARACTERS] = null;

				loadLine_ = 70;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_DETAIL_CHIP]);

				// Unlike the neighbouring sections, this loop has no Available check and calls
				// Deserialize on every non-null entry of chipItemData_.
				for (int i = 0; i < chipItemData_.Length; i++)
				{
					if (chipItemData_[i] != null)
						chipItemData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_DETAIL_CHIP] = null;

				loadLine_ = 80;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_CHIP]);

				// Same pattern as the characters: no count, stop at array end or stream end.
				for (int i = 0; i < chipModels_.Length && bis.Available() > 0; i++)
				{
					if (chipModels_[i] != null)
						chipModels_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_CHIP] = null;

				loadLine_ = 90;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_COMBINATION]);

				for (int i = 0; i < combinations_.Length && bis.Available() > 0; i++)
				{
					if (combinations_[i] != null)
						combinations_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_COMBINATION] = null;

				loadLine_ = 100;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_COMPANY]);

				// Like the detail chips, company data is read for every non-null entry with no
				// stream-length check.
				for (int i = 0; i < companyData_.Length; i++)
				{
					if (companyData_[i] != null)
						companyData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_COMPANY] = null;

				loadLine_ = 110;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_CONTEST]);

				for (int i = 0; i < contestData_.Length && bis.Available() > 0; i++)
				{
					if (contestData_[i] != null)
					{
						contestData_[i].Deserialize(bis);
					}
				}
				bis.Close();
				save_.bins[AppData.SAVEB_CONTEST] = null;

				loadLine_ = 120;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_CROP]);

				for (int i = 0; i < cropData_.Length && bis.Available() > 0; i++)
				{
					if (cropData_[i] != null)
						cropData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_CROP] = null;

				loadLine_ = 140;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_ITEM]);
				// Count-prefixed sections read an int n and then min(n, array length) entries. For
				// example, n = 5 with an array of length 3 reads three entries; the remaining
				// bytes are never read, which does not matter because each section has its own
				// stream.
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < itemData_.Length; i++)
				{
					if (itemData_[i] != null)
						itemData_[i].Deserialize(bis);
				}
				bis.Close();

				loadLine_ = 150;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_LICENSE]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < licenseData_.Length; i++)
				{
					if (licenseData_[i] != null)
						licenseData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_LICENSE] = null;

				loadLine_ = 160;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_LUNCH]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < lunchData_.Length; i++)
				{
					if (lunchData_[i] != null)
						lunchData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_LUNCH] = null;

				loadLine_ = 170;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_MAP]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < placeData_.Length; i++)
				{
					if (placeData_[i] != null)
						placeData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_MAP] = null;

				loadLine_ = 180;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_RANK_COMPANY]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < rankingData_.Length; i++)
				{
					if (rankingData_[i] != null)
						rankingData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_RANK_COMPANY] = null;
					
				loadLine_ = 190;
				
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_RANK_CROP]);
				// The crop ranking section may be empty: the Available check means an empty bin
				// reads no count and leaves rankingCropData_ untouched.
				if (bis.Available() > 0)
				{
					num = StreamUtil.ReadInt(bis);
					for (int i = 0; i < num && i < rankingCropData_.Length; i++)
					{
						if (rankingCropData_[i] != null)
							rankingCropData_[i].Deserialize(bis);
					}
				}
				bis.Close();
				save_.bins[AppData.SAVEB_RANK_CROP] = null;

				loadLine_ = 195;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_REQUEST]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < requestData_.Length; i++)
				{
					if (requestData_[i] != null)
						requestData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_REQUEST] = null;

				loadLine_ = 196;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_TOUR_TARGET]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < tourData_.Length; i++)
				{
					if (tourData_[i] != null)
						tourData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_TOUR_TARGET] = null;

				loadLine_ = 200;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_INVEST]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < investData_.Length; i++)
				{
					if (investData_[i] != null)
						investData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_INVEST] = null;

				loadLine_ = 210;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_VEHICLE]);
				num = StreamUtil.ReadInt(bis);
				for (int i = 0; i < num && i < vehicleData_.Length; i++)
				{
					if (vehicleData_[i] != null)
						vehicleData_[i].Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_VEHICLE] = null;

				loadLine_ = 215;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_MAP_INFO]);
				// Only the map's own section is read here; linking it to buildings, blocks and
				// humans waits for DeserializeFinal, after everything else has been loaded.
				map_.Deserialize(bis);
				bis.Close();
				save_.bins[AppData.SAVEB_MAP_INFO] = null;

				loadLine_ = 220;
				
				//---- human ----//
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_HUMAN]);
				// humans_ is replaced by the list DeserializeHumans returns, not filled in place.
				humans_ = DeserializeHumans(bis);
				bis.Close();
				save_.bins[AppData.SAVEB_HUMAN] = null;

				loadLine_ = 230;
				//---- tour operation ----//
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_TOUR_OPERATION]);
				// A tour operation is created only when its bin holds bytes; with an empty bin
				// this method leaves tourOperation_ unassigned.
				if (bis.Available() > 0)
				{
					tourOperation_ = new TourOperation();
					tourOperation_.Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_TOUR_OPERATION] = null;
				
				loadLine_ = 240;
				
				//---- imporovement proposal ----//
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_IMPROVEMENT]);
				if (bis.Available() > 0)
				{
					// Same rule as the tour operation: an empty bin leaves improvement_ unassigned
					// here.
					improvement_ = new Improvement();
					improvement_.Deserialize(bis);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_IMPROVEMENT] = null;
				
				loadLine_ = 250;

				//---- factory ----//
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_FACTORY]);
				// The factory, unlike the optional operations, is always recreated and read.
				factory_ = new Factory();
				factory_.Deserialize(bis);
				bis.Close();
				save_.bins[AppData.SAVEB_FACTORY] = null;

				loadLine_ = 255;

				//--- contest operation ---//
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_BLOCK_OPERATION]);
				if(bis.Available() > 0)
				{
					contestOperation_ = new ContestOperation();
					contestOperation_.Deserialize(bis);			
					// A contest operation that restored neither a block nor a contest is treated
					// as absent and set to null.
					if(contestOperation_.block_ == null && contestOperation_.contest_ == null)
					{
						contestOperation_ = null;
					}
				}
				bis.Close();
				save_.bins[AppData.SAVEB_BLOCK_OPERATION] = null;
				
				loadLine_ = 260;
				//---- event ----//
				eventNum_ = new int[eventData_.Length];
				JSystem.Arraycopy(save_.pros[AppData.SAVEP_EVENT_NUM].ints, 0, eventNum_, 0, save_.pros[AppData.SAVEP_EVENT_NUM].ints.Length);
				loadLine_ = 265;
				eventYM_ = new int[eventData_.Length];
				JSystem.Arraycopy(save_.pros[AppData.SAVEP_EVENT_YM].ints, 0, eventYM_, 0, save_.pros[AppData.SAVEP_EVENT_YM].ints.Length);
				loadLine_ = 266;
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_STOCK]);
				stock_ = DeserializeStock(bis);
				bis.Close();
				save_.bins[AppData.SAVEB_STOCK] = null;

				loadLine_ = 270;

				loadLine_ = 280;
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_WEATHER]);
				weathers_ = DeserializeWeather(bis);
				save_.bins[AppData.SAVEB_WEATHER] = null;

				loadLine_ = 290;

				// Delay events are count-prefixed but have no upper bound: every saved event is
				// created and appended.
				delayEvents_ = new Vector();

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_DELAY_EVENT]);
				num = StreamUtil.ReadInt(bis);

				for (int i = 0; i < num; i++)
				{
					DelayEvent de = new DelayEvent();
					de.Deserialize(bis);
					delayEvents_.AddElement(de);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_DELAY_EVENT] = null;

				loadLine_ = 300;

				// The have-chip bytes are converted with chipModels_.Length as the target size.
				haveChipModels_ = SbyteArrayToInt(save_.bins[AppData.SAVEB_HAVE_CHIP], chipModels_.Length);
				save_.bins[AppData.SAVEB_HAVE_CHIP] = null;

				loadLine_ = 310;
				enterRequests_ = new Vector();
				// Each entry is a short index into requestData_, so the vector holds references to
				// the same request objects loaded in the SAVEB_REQUEST section; that section must
				// be read first, and null entries are skipped.
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_ENTER_REQUESTS]);
				num = StreamUtil.ReadInt(bis);
				for (int j = 0; j < num; j++)
				{
					int idx = StreamUtil.ReadShort(bis);

					if (requestData_[idx] == null)
					{
						continue;
					}
					enterRequests_.AddElement(requestData_[idx]);
				}
				bis.Close();
				save_.bins[AppData.SAVEB_ENTER_REQUESTS] = null;

				loadLine_ = 300;
				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_RECORD_REPORTS]);
				try
				{
					// Reads 2 × 2 × 7 = 28 longs in i, j, k order. Any exception is swallowed, so
					// a short or empty bin leaves the unread entries as MakeArray created them and
					// the load continues.
					recordReports_ = JTool.MakeArray<long[][][]>(new int[] { 2, 2, 7 });
					for (int i = 0; i < recordReports_.Length; i++)
					{
						for (int j = 0; j < recordReports_[i].Length; j++)
						{
							for (int k = 0; k < recordReports_[i][j].Length; k++)
							{
								recordReports_[i][j][k] = StreamUtil.ReadLong(bis);
							}
						}
					}
				}
				catch (System.Exception)
				{
				}
				bis.Close();
				save_.bins[AppData.SAVEB_RECORD_REPORTS] = null;

				loadLine_ = 320;

				bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_LICENSE_STOCK]);
				licenseStock_ = DeserializeLicenseStock(bis);
				bis.Close();
				save_.bins[AppData.SAVEB_LICENSE_STOCK] = null;

				loadLine_ = 325;
				
				// Runs only after every data section, the humans and the operations are loaded,
				// since the map is finalized against them.
				map_.DeserializeFinal();

				loadLine_ = 330;

				// 人フラグ更新
				for (int i = 0; i < humans_.Size(); i++)
				{
					Human h = (Human)humans_.ElementAt(i);
					h.Deserialize2();
				}

				loadLine_ = 340;

				// building - combination 連結
				map_.setup_ = true;
				map_.UpdateAroundCombination();
				map_.setup_ = false;

				loadLine_ = 350;
				
				{
					loadLine_ = 351;
					// Saves of version 0 do not carry the three old-figure sections; for them
					// oldQuantity_, oldSalesMoeny_ and oldSalesQuantity_ are left as they were.
					// Each section is count-prefixed and capped at the array length.
					if(save_.ints[AppData.SAVEI_SAVEDATA_VERSION] > 0)
					{
						bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_OLD_QUANTITY]);
						num = StreamUtil.ReadInt(bis);
						for(int i = 0; i < oldQuantity_.Length && i < num; i++)
						{
							oldQuantity_[i] = StreamUtil.ReadLong(bis);
						}
						bis.Close();
						save_.bins[AppData.SAVEB_OLD_QUANTITY] = null;
						loadLine_ = 352;
						
						bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_OLD_SALES_MONEY]);
						num = StreamUtil.ReadInt(bis);
						for(int i = 0; i < oldSalesMoeny_.Length && i < num; i++)
						{
							oldSalesMoeny_[i] = StreamUtil.ReadLong(bis);
						}
						bis.Close();
						save_.bins[AppData.SAVEB_OLD_SALES_MONEY] = null;
						loadLine_ = 353;
						
						bis = new ByteArrayInputStream(save_.bins[AppData.SAVEB_OLD_SALES_QUANTITY]);
						num = StreamUtil.ReadInt(bis);
						for(int i = 0; i < oldSalesQuantity_.Length && i < num; i++)
						{
							oldSalesQuantity_[i] = StreamUtil.ReadLong(bis);
						}
						bis.Close();
						save_.bins[AppData.SAVEB_OLD_SALES_QUANTITY] = null;
						loadLine_ = 354;
					}
					
					// newCrop and newCrops are parallel lists: index j holds a building and its
					// model. A building is queued when its model has a crop (not -1) and the first
					// block on the same tile has a different crop id; that block gets the model's
					// crop right away.
					Vector newCrop = new Vector();
					Vector newCrops = new Vector();

					for (int i = 0; i < map_.buildings_.Size(); i++)
					{
						Building build = (Building)map_.buildings_.ElementAt(i);

						if (build == null)
						{
							continue;
						}
						ChipModel cm = build.GetModel();
						if (cm == null)
						{
							continue;
						}
						if (cm.crop_ == -1)
						{
							continue;
						}
						for (int j = 0; j < map_.blocks_.Size(); j++)
						{
							Block block = (Block)map_.blocks_.ElementAt(j);
							if (build.xi_ == block.mapchip_.xi_ && build.yi_ == block.mapchip_.yi_)
							{
								if (cm.crop_ != block.crop_.id_)
								{
									block.SetCrop(cropData_[cm.crop_]);
									newCrop.AddElement(build);
									newCrops.AddElement(cm);
								}
								break;
							}
						}
					}
					// Each queued building's tile is rebuilt: humans visiting that tile are reset,
					// combinations of buildings there are removed, block chips are destructed and
					// the blocks removed, the buildings destructed, and the model is built again
					// with a new block set to state 2.
					for (int j = 0; j < newCrop.Size(); j++)
					{
						Building build2 = (Building)newCrop.ElementAt(j);

						for (int k = 0; k < humans_.Size(); k++)
						{
							Human h = (Human)humans_.ElementAt(k);
							if (h.visit_ == null)
							{
								continue;
							}
							// Humans whose visit target is this tile lose their queue, script,
							// visit, block link, the two improvement flags, effects and carry
							// info, and are put in state 0.
							if (h.visit_.xi_ == build2.xi_ && h.visit_.yi_ == build2.yi_)
							{
								h.ClearQueue();
								h.ClearScript();
								h.visit_ = null;
								h.ChangeState(0);

								if (h.block_ != null)
								{
									h.block_.DetachHuman(h);
								}
								h.flag_ = BitUtil.Off(h.flag_, Human.FLAG_IMPR_POWER_UP | Human.FLAG_IMPR_ADVERTISE);
								if (h.effects_ != null)
								{
									h.effects_.RemoveAllElements();
								}
								h.ClearCarryInfo();
							}
						}
						// The map loops walk backwards so that elements removed from a vector
						// during the loop do not shift the indexes still to be visited.
						for (int l = map_.buildings_.Size() - 1; l >= 0; l--)
						{
							Building build3 = (Building)map_.buildings_.ElementAt(l);
							if (build2.xi_ == build3.xi_ && build2.yi_ == build3.yi_)
							{
								build3.RemoveCombinations();
							}
						}

						for (int m = map_.blocks_.Size() - 1; m >= 0; m--)
						{
							Block block2 = (Block)map_.blocks_.ElementAt(m);
							if (build2.xi_ == block2.mapchip_.xi_ && build2.yi_ == block2.mapchip_.yi_)
							{
								map_.DestructBlockChip(block2.mapchip_);
							}
						}
						// Destruction and removal of blocks are separate passes; this second pass
						// deletes from blocks_ every block still on the tile.
						for (int m = map_.blocks_.Size() - 1; m >= 0; m--)
						{
							Block block2 = (Block)map_.blocks_.ElementAt(m);
							if (build2.xi_ == block2.mapchip_.xi_ && build2.yi_ == block2.mapchip_.yi_)
							{
								map_.blocks_.RemoveElementAt(m);
							}
						}
						for (int m = map_.buildings_.Size() - 1; m >= 0; m--)
						{
							Building build3 = (Building)map_.buildings_.ElementAt(m);
							if (build2.xi_ == build3.xi_ && build2.yi_ == build3.yi_)
							{
								map_.Destruct(build3.GetMapChip());
							}
						}
						ChipModel cm2 = (ChipModel)newCrops.ElementAt(j);
						// The same model is built again at the same tile, and its building's
						// combinations are cleared and recalculated for rect and connection
						// blocks.
						MapChip mc = map_.Build(cm2.id_, build2.xi_, build2.yi_, false);
						Block block3 = map_.CalcBlocks2(cm2.id_, mc);
						block3.ChangeState(2);

						if (mc.GetBuilding() != null)
						{
							mc.GetBuilding().RemoveCombinations(false);
							mc.GetBuilding().UpdateCombinationsRectBlock(true, false);
							mc.GetBuilding().UpdateCombinationsConnectionBlock(true);
						}
					}
					if (newCrop.Size() > 0)
					{
						// The model table is updated once, and only if at least one building was
						// rebuilt.
						map_.UpdateModelTable();
					}
				}

				for (int i = 0; i < factory_.elements_.Length; i++)
				{
					// Negative factory elements are turned positive, e.g. -3 becomes 3.
					if (factory_.elements_[i] < 0)
					{
						factory_.elements_[i] *= -1;
					}
				}
				for (int i = 0; i < cropData_.Length; i++)
				{
					if (cropData_[i] == null)
					{
						continue;
					}
					for (int j = 0; j < cropData_[i].elements_.Length; j++)
					{
						// Crop elements are capped at 25, and quantity and price are capped at
						// their maxima. The up values are then recomputed from the clamped
						// figures: price 130, max 120, init 100 gives price 120 and upPrice_ 20.
						if (cropData_[i].elements_[j] >= 25)
						{
							cropData_[i].elements_[j] = 25;
						}
					}
					if (cropData_[i].quantity_ > cropData_[i].maxQuantity_)
					{
						cropData_[i].quantity_ = cropData_[i].maxQuantity_;
					}
					if (cropData_[i].price_ > cropData_[i].maxPrice_)
					{
						cropData_[i].price_ = cropData_[i].maxPrice_;
					}
					cropData_[i].upPrice_ = cropData_[i].price_ - cropData_[i].initPrice_;
					cropData_[i].upQuantity_ = cropData_[i].quantity_ - cropData_[i].initQuantity_;
				}
            
				// Collects every combination array of length 7 or more from all buildings into
				// vCombine, kept sorted ascending by cs[6]. Each array is inserted before the
				// first entry with a larger key, so equal keys keep their insertion order.
				Vector vCombine = new Vector();
				for (int i = 0; i < map_.buildings_.Size(); i++)
				{
					Building build = (Building)map_.buildings_.ElementAt(i);
	            
					for (int j = 0; j < build.combinations_.Size(); j++)
					{
						int[] cs = (int[])build.combinations_.ElementAt(j);
						
						if (cs.Length < 7)
						{
							continue;
						}
						
						bool find = false;
						for (int k = 0; k < vCombine.Size(); k++)
						{
							int[] cs2 = (int[])vCombine.ElementAt(k);
							if (cs[6] < cs2[6])
							{
								vCombine.InsertElementAt(cs, k);
								find = true;
								break;
							}
						}
						if (!find)
						{
							vCombine.AddElement(cs);
						}
					}
				}
				// Renumbers cs[6] by position: ids is the 1-based position, and when a key is
				// larger than ids, every cs[6] and cs[7] in vCombine equal to that key is set to
				// ids. Keys 2, 2, 5 become 1, 1, 3. The arrays are the ones held in the buildings'
				// combinations_, so their data changes directly.
				int ids = 1;
				for (int i = 0; i < vCombine.Size(); i++)
				{
					int[] cs = (int[])vCombine.ElementAt(i);
					if (cs[6] - ids > 0)
					{
						int p = cs[6];

						for (int j = 0; j < vCombine.Size(); j++)
						{
							int[] cs2 = (int[])vCombine.ElementAt(j);
							if (cs2[6] == p)
							{
								cs2[6] = ids;
							}
							if (cs2[7] == p)
							{
								cs2[7] = ids;
							}
						}
					}
					ids++;
				}
				// ids ends one past the number of collected entries, e.g. 4 for the three entries
				// above, and that value is stored in save_.ints[49].
				save_.ints[49] = ids;
				loadLine_ = 360;
				
				// For version 0 saves, combinations that exist but are still in STATE_NONE are
				// moved to STATE_UPDATE.
				if (save_.ints[AppData.SAVEI_SAVEDATA_VERSION] == 0)
				{
					for (int i = 0; i < combinations_.Length; i++)
					{
						if (combinations_[i] == null)
						{
							continue;
						}
						if (combinations_[i].Check(CombinationData.DATA_GET_EXIST) &&
						    combinations_[i].state_ == CombinationData.STATE_NONE)
						{
							combinations_[i].ChangeState(CombinationData.STATE_UPDATE);
						}
					}
				}
				// For any version other than 1, combinations are recalculated for every building.
				// The exceptions are mitigation-power buildings that already hold a mitigation
				// combination and no-be-mitigated buildings that already have any combination;
				// cidx[0] indexes combinations_.
				if (save_.ints[AppData.SAVEI_SAVEDATA_VERSION] != 1)
				{
					for (int i = 0; i < map_.buildings_.Size(); i++)
					{
						Building build = (Building)map_.buildings_.ElementAt(i);
			
						if (build.Check(Building.FLAG_2_MITIGATION_POWER))
						{
							bool find = false;
							for (int j = 0; j < build.combinations_.Size(); j++)
							{
								int[] cidx = (int[])build.combinations_.ElementAt(j);
								CombinationData cm = combinations_[cidx[0]];
								if (cm.Check(CombinationData.DATA_GET_MITIGATION))
								{
									find = true;
									break;
								}
							}
							if (find)
							{
								continue;
							}
							build.UpdateCombinations(false, false, true, true);
						}
						else if (build.Check(Building.FLAG_3_NO_BE_MITIGATED))
						{
							if (build.combinations_.Size() > 0)
							{
								continue;
							}
							build.UpdateCombinations(false, false, true, true);
						}
						else
						{
							ChipModel cm = build.GetModel();
							
							if (cm != null && cm.type_ == ChipModel.TYPE_PARK)
							{
								build.UpdateCombinations(false, false, true, true);
							}
							else
							{
								build.UpdateCombinations(false, false, true, true);
							}
						}
					}
				}

				{
					// If the saved tile is not on the map, the tile moves to the home center of
					// the first president whose FLAG_IMPR_POWER_UP is off. If there is no such
					// president, or the president has no home, the tile is left unchanged.
					MapChip mc = map_.GetMapChip(save_.ints[AppData.SAVEI_TILE_X], save_.ints[AppData.SAVEI_TILE_Y]);

					if (mc == null)
					{
						Human human = null;

						for (int i = 0; i < humans_.Size(); i++)
						{
							Human h = (Human)humans_.ElementAt(i);
							if (h == null)
							{
								continue;
							}
							if (h.type_ == Human.TYPE_PRESIDENT &&
							    !BitUtil.Check(h.flag_, Human.FLAG_IMPR_POWER_UP))
							{
								human = h;
								break;
							}
						}
						if (human != null && human.home_ != null)
						{
							save_.ints[AppData.SAVEI_TILE_X] = human.home_.GetCenter()[0];
							save_.ints[AppData.SAVEI_TILE_Y] = human.home_.GetCenter()[1];
						}
					}
				}
			}
			finally
			{
				// Runs on success and on failure: closes the last open section stream and the
				// record store if still held, then logs how far the load got.
				if (bis != null)
				{
					bis.Close();
				}
				bis = null;
				if (rs != null)
				{
					rs.CloseRecordStore();
				}
				rs = null;

				//-- @@DTRACE
				if (Config.PRINT)
				{
                    Log.Info("loadLine_" + loadLine_);
				}
				//-- @@DTRACE
			}
			destructSmokes_.RemoveAllElements();
		}

		/// <summary>
		/// 枠の表示
		/// </summary>
		/// <param name="g">Graphicsクラスを指定します</param>
		/// <param name="GWidth">横幅を指定します</param>
		/// <param name="GHeight">縦幅を指定します</param>
		/// <param name="GTop">縦描き開始位置を指定します</param>
		/// <param name="T_S">枠のヘッダーに表示する文字を指定します</param>
		public void DrawWindow(bririlin.unity.ui.Graphics g, int GWidth, int GHeight, int GTop, string T_S)
		{
			// Places the header text centered on x = 120.
			DrawWindow(g, GWidth, GHeight, GTop, T_S, 120);
		}

		/// <summary>
		/// 枠の表示
		/// </summary>
		/// <param name="g">Graphicsクラスを指定します</param>
		/// <param name="GWidth">横幅を指定します</param>
		/// <param name="GHeight">縦幅を指定します</param>
		/// <param name="GTop">縦描き開始位置を指定します</param>
		/// <param name="T_S">枠のヘッダーに表示する文字を指定します</param>
		/// <param name="center">ヘッダー文字の中心X位置を指定します</param>
		public void DrawWindow(bririlin.unity.ui.Graphics g, int GWidth, int GHeight, int GTop, string T_S, int center)
		{
			// Both display dimensions come from FRAME_TIME, so the window is centered in a
			// FRAME_TIME-sized square and GTop shifts it down. Each ClipRect is paired with a
			// PopClip so the sprites draw only inside the window.
			Font font = g.GetFont();
			int dispWidth = FRAME_TIME;

			int dispHeight = FRAME_TIME;
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(34, 34, 34));
			// The dark outline starts one pixel left of and above the fill and is GWidth + 1 wide,
			// framing the fill drawn next.
			g.DrawRect(dispWidth / 2 - GWidth / 2 - 1, dispHeight / 2 - GHeight / 2 - 1 + GTop - 1, GWidth + 1, GHeight + 2);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(179, 179, 179));
			g.FillRect(dispWidth / 2 - GWidth / 2, dispHeight / 2 - GHeight / 2 - 1 + GTop, GWidth, GHeight + 1);
			g.ClipRect(dispWidth / 2 - GWidth / 2 + 1, dispHeight / 2 - GHeight / 2 + GTop, GWidth - 2, GHeight - 1, true);
			// Sprite 89 is drawn at the origin but appears only within the clip, inset one pixel
			// from each side of the window.
			resCom_.seb[89].Draw(g, 0.0f, 0.0f, resCom_.img, -1);
			g.PopClip();
			
			// Index 3 of the bounding rect is used as the header height, so the header sprite is
			// clipped to that many rows from the window top.
			int rh = resCom_.seb[10].GetBoundingRect()[3];
			
			g.ClipRect(dispWidth / 2 - GWidth / 2 + 2, dispHeight / 2 - GHeight / 2 + GTop, GWidth - 4, rh, true);
			resCom_.seb[10].Draw(g, (float)(dispWidth / 2 + 1), (float)(dispHeight / 2 - GHeight / 2 + GTop), resCom_.img, -1);
			g.PopClip();

			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(84, 39, 40));
			// The title is centered on center: a 40-pixel-wide title with center 120 starts at x =
			// 100, four pixels below the window top.
			g.DrawString(T_S, center - font.StringWidth(T_S) / 2, dispHeight / 2 - GHeight / 2 - 1 + GTop + 4);
		}

		/// <summary>
		/// 枠の表示
		/// </summary>
		/// <param name="g">Graphicsクラスを指定します</param>
		/// <param name="BoxX1">開始輪郭点のX位置を指定します</param>
		/// <param name="BoxY1">開始輪郭点のY位置を指定します</param>
		/// <param name="BoxX2">終了輪郭点のX位置を指定します</param>
		/// <param name="BoxY2">終了輪郭点のY位置を指定します</param>
		public void DrawBox(bririlin.unity.ui.Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2)
		{
			// Uses the first four frames of the corner sprite.
			DrawBox(g, BoxX1, BoxY1, BoxX2, BoxY2, 0);
		}

		/// <summary>
		/// 枠の表示
		/// </summary>
		/// <param name="g">Graphicsクラスを指定します</param>
		/// <param name="BoxX1">開始輪郭点のX位置を指定します</param>
		/// <param name="BoxY1">開始輪郭点のY位置を指定します</param>
		/// <param name="BoxX2">終了輪郭点のX位置を指定します</param>
		/// <param name="BoxY2">終了輪郭点のY位置を指定します</param>
		/// <param name="head">角に描くフレームの先頭番号を指定します</param>
		public void DrawBox(bririlin.unity.ui.Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2, int head)
		{
			// Fills the box, then draws two one-pixel border lines on each side, starting 4 pixels
			// in and ending 5 pixels in, leaving the corners to the sprite frames. With BoxX1 = 10
			// and BoxX2 = 110 the lines span x 14 to 105, 92 pixels.
			int w = BoxX2 - BoxX1;
			int h = BoxY2 - BoxY1;

			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(247, 253, 247));
			g.FillRect(BoxX1, BoxY1, w, h);
			int table = (BoxX1 + 4);
			int table2 = (BoxX2 - 5);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(206, 181, 214));
			g.FillRect(table, BoxY1, table2 - table + 1, 1f);
			g.FillRect(table, BoxY2 - 1, table2 - table + 1, 1f);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(222, 234, 225));
			g.FillRect(table, BoxY1 + 1, table2 - table + 1, 1f);
			g.FillRect(table, BoxY2 - 2, table2 - table + 1, 1f);

			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(206, 181, 214));
			int table3 = (BoxY1 + 4);
			int table4 = (BoxY2 - 5);
			g.FillRect(BoxX1, table3, 1f, table4 - table3 + 1);
			g.FillRect(BoxX2 - 1, table3, 1f, table4 - table3 + 1);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(222, 234, 225));
			g.FillRect(BoxX1 + 1, table3, 1f, table4 - table3 + 1);
			g.FillRect(BoxX2 - 2, table3, 1f, table4 - table3 + 1);
			
			// Frames head to head + 3 go clockwise from top-left: top-left, top-right,
			// bottom-right, bottom-left.
			resCom_.seb[ResCommon.SEB_BODY_002].DrawFrame(g, BoxX1, BoxY1, resCom_.img, head);
			resCom_.seb[ResCommon.SEB_BODY_002].DrawFrame(g, BoxX2, BoxY1, resCom_.img, head + 1);
			resCom_.seb[ResCommon.SEB_BODY_002].DrawFrame(g, BoxX2, BoxY2, resCom_.img, head + 2);
			resCom_.seb[ResCommon.SEB_BODY_002].DrawFrame(g, BoxX1, BoxY2, resCom_.img, head + 3);
		}

		/// <summary>
		/// 枠の表示
		/// </summary>
		/// <param name="g">Graphicsクラスを指定します</param>
		/// <param name="BoxX1">開始輪郭点のX位置を指定します</param>
		/// <param name="BoxY1">開始輪郭点のY位置を指定します</param>
		/// <param name="BoxX2">終了輪郭点のX位置を指定します</param>
		/// <param name="BoxY2">終了輪郭点のY位置を指定します</param>
		public void DrawBox2(bririlin.unity.ui.Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2)
		{
			// Uses the first four frames of the corner sprites.
			DrawBox2(g, BoxX1, BoxY1, BoxX2, BoxY2, 0);
		}

		/// <summary>
		/// 枠の表示
		/// </summary>
		/// <param name="g">Graphicsクラスを指定します</param>
		/// <param name="BoxX1">開始輪郭点のX位置を指定します</param>
		/// <param name="BoxY1">開始輪郭点のY位置を指定します</param>
		/// <param name="BoxX2">終了輪郭点のX位置を指定します</param>
		/// <param name="BoxY2">終了輪郭点のY位置を指定します</param>
		/// <param name="head">角に描くフレームの先頭番号を指定します</param>
		public void DrawBox2(bririlin.unity.ui.Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2, int head)
		{
			// Same fill and border layout as DrawBox; only the corner sprites differ.
			int w = BoxX2 - BoxX1;
			int h = BoxY2 - BoxY1;

			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(247, 253, 247));
			g.FillRect(BoxX1, BoxY1, w, h);
			int table = (BoxX1 + 4);
			int table2 = (BoxX2 - 5);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(206, 181, 214));
			g.FillRect(table, BoxY1, table2 - table + 1, 1f);
			g.FillRect(table, BoxY2 - 1, table2 - table + 1, 1f);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(222, 234, 225));
			g.FillRect(table, BoxY1 + 1, table2 - table + 1, 1f);
			g.FillRect(table, BoxY2 - 2, table2 - table + 1, 1f);

			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(206, 181, 214));
			int table3 = (BoxY1 + 4);
			int table4 = (BoxY2 - 5);
			g.FillRect(BoxX1, table3, 1f, table4 - table3 + 1);
			g.FillRect(BoxX2 - 1, table3, 1f, table4 - table3 + 1);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(222, 234, 225));
			g.FillRect(BoxX1 + 1, table3, 1f, table4 - table3 + 1);
			g.FillRect(BoxX2 - 2, table3, 1f, table4 - table3 + 1);
			
			// The top-left, top-right and bottom-right corners come from SEB_BODY_002_2, while the
			// bottom-left corner uses SEB_BODY_002 with frame head + 3.
			resCom_.seb[ResCommon.SEB_BODY_002_2].DrawFrame( g, BoxX1, BoxY1, resCom_.img, head );
			resCom_.seb[ResCommon.SEB_BODY_002_2].DrawFrame( g, BoxX2, BoxY1, resCom_.img, head + 1 );
			resCom_.seb[ResCommon.SEB_BODY_002_2].DrawFrame( g, BoxX2, BoxY2, resCom_.img, head + 2 );
			resCom_.seb[ResCommon.SEB_BODY_002].DrawFrame( g, BoxX1, BoxY2, resCom_.img, head + 3 );
		}
		
		/// <summary>
		/// Outlines a rounded rectangle: each straight edge is shortened by r at both ends, and
		/// each corner is a 90-degree arc in a 2r square. With w = 100 and r = 10 the top edge runs
		/// from x + 10 to x + 90.
		/// </summary>
		public void DrawArcRect(bririlin.unity.ui.Graphics g, int x, int y, int w, int h, int r)
		{
			g.DrawLine(x      , y + r    , x      , y + h - r, 1f);
			g.DrawLine(x + w  , y + r    , x + w  , y + h - r, 1f);
			g.DrawLine(x + r  , y        , x + w - r, y       , 1f);
			g.DrawLine(x + r  , y + h    , x + w - r, y + h   , 1f);
			
			// Start angles place the arcs: 90 for top-left, 180 for bottom-left, 0 for top-right,
			// 270 for bottom-right.
			g.DrawArc( x        , y            , r * 2, r * 2, 90, 90, 1f);
			g.DrawArc( x        , y + h - r * 2, r * 2, r * 2, 180, 90, 1f);
			g.DrawArc( x + w - r * 2, y               , r * 2, r * 2, 0   , 90, 1f);
			g.DrawArc( x + w - r * 2, y + h - r * 2, r * 2, r * 2, 270 , 90, 1f);
		}
		/// <summary>
		/// Fills a rounded rectangle with five rectangles forming a cross, plus four quarter pies
		/// at the corners. hh is the corner diameter; w and h are expected to be at least 2r so the
		/// rectangle sizes stay non-negative.
		/// </summary>
		public void FillArcRect(bririlin.unity.ui.Graphics g, int x, int y, int w, int h, int r)
		{
			int hh = r * 2;

			g.FillRect(x          , y + r    , r        , h - hh);
			g.FillRect(x + w - r  , y + r    , r        , h - hh);
			g.FillRect(x + r      , y        , w - hh   , r      );
			g.FillRect(x + r      , y + h - r, w - hh   , r      );
			g.FillRect(x + r      , y + r    , w - hh   , h - hh);
			g.FillArc( x                , y            , r * 2, r * 2, 90, 90);
			g.FillArc( x                , y + h - r * 2, r * 2, r * 2, 180, 90);
			g.FillArc( x + w - r * 2    , y            , r * 2, r * 2, 0   , 90);
			g.FillArc( x + w - r * 2    , y + h - r * 2, r * 2, r * 2, 270 , 90);
		}

		/// <summary>
		/// The fill is inset by one pixel on each side and the outline is drawn with w - 1 and h -
		/// 1, so both stay within x to x + w - 1 and y to y + h - 1. With x = 0 and w = 50, the
		/// fill covers 1 to 48 and the outline lies on 0 and 49.
		/// </summary>
		public void DrawFillArcRect(bririlin.unity.ui.Graphics g, int x, int y, int w, int h, int r,
		                       int r0, int g0, int b0, int r1, int g1, int b1)
		{
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(r0, g0, b0));
			FillArcRect(g, x + 1, y + 1, w - 2, h - 2, r);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(r1, g1, b1));
			DrawArcRect(g, x    , y    , w - 1, h - 1, r);
		}
	}
}
