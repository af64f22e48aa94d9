/*
 * Applies single edits to the in-memory database tables and marks the matching XML cache as
 * edited, so that a later save writes only the changed files. It also relocates picture tables,
 * renames product and category codes across linked records, and builds a complete new product with
 * its messages, pictures, prices and price lines. Single-record save methods first choose a target
 * table by checking which table's MinId..MaxId range contains the record's Id. They then call that
 * table's setter and set the edited flag only if the setter returned Ok. The OnFile methods pass a
 * list of table types to the Save…Xml writers in Overwrite mode. Every public method catches
 * exceptions and turns them into a return code through GigaTouchGlobal.WriteException.
 */
using System;
using System.Collections.Generic;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Promotions;

namespace GigaTouch.Package
{
	public partial class Database
	{
		#region Save File Xml Methods
		/// <summary>
		/// Routes a message to the products, categories or promotions table by testing which
		/// table's MinId..MaxId range (inclusive at both ends) holds pMessage.Id. A null message
		/// returns Ok and changes nothing.
		/// </summary>
		public GigaTouchGlobal.RetCodes SaveMessage(
			XmlCommon_Message pMessage
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			GigaTouchGlobal.MessagesFiles file = GigaTouchGlobal.MessagesFiles.Unknown;

			try
			{
				if (pMessage != null)
				{
					// Tests run in a fixed order: products, then categories, then promotions.
					// Because each test also requires file to still be Unknown, the first table
					// whose range matches wins if ranges overlap. A table that is null is skipped
					// rather than dereferenced.
					if (file == GigaTouchGlobal.MessagesFiles.Unknown && MessagesProd != null && MessagesProd.MinId <= pMessage.Id && pMessage.Id <= MessagesProd.MaxId)
					{
						file = GigaTouchGlobal.MessagesFiles.Products;
					}

					if (file == GigaTouchGlobal.MessagesFiles.Unknown && MessagesCat != null && MessagesCat.MinId <= pMessage.Id && pMessage.Id <= MessagesCat.MaxId)
					{
						file = GigaTouchGlobal.MessagesFiles.Categories;
					}

					if (file == GigaTouchGlobal.MessagesFiles.Unknown && MessagesProm != null && MessagesProm.MinId <= pMessage.Id && pMessage.Id <= MessagesProm.MaxId)
					{
						file = GigaTouchGlobal.MessagesFiles.Promotions;
					}

					// If no range matched, file is still Unknown. The overload's switch has no
					// case for it, so the message is dropped and Ok is returned.
					retValue = SaveMessage(file, pMessage);
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveMessage

		/// <summary>
		/// Writes the message into the chosen table. The XML cache is flagged as edited only when
		/// SetMessage succeeded, so a failed write does not force that file to be rewritten. Any
		/// pFile value without a case, Unknown included, leaves retValue at Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes SaveMessage(
			GigaTouchGlobal.MessagesFiles pFile,
			XmlCommon_Message pMessage
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pMessage != null)
				{
					switch (pFile)
					{
						case GigaTouchGlobal.MessagesFiles.Products:
							retValue = MessagesProd.SetMessage(pMessage);

							// The edited flag is what the save-to-file path checks when
							// pForceIfNotEdited is false. Without it, this change would stay in
							// memory only.
							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = MessagesProdXml.SetEdited(true);
							}

							break;
						case GigaTouchGlobal.MessagesFiles.Categories:
							retValue = MessagesCat.SetMessage(pMessage);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = MessagesCatXml.SetEdited(true);
							}

							break;
						case GigaTouchGlobal.MessagesFiles.Promotions:
							retValue = MessagesProm.SetMessage(pMessage);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = MessagesPromXml.SetEdited(true);
							}

							break;
					}
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveMessage

		/// <summary>
		/// Salva i messaggi a DB su file .xml se qualcuno fra di essi è stato editato
		/// </summary>
		/// <param name="pForceIfNotEdited"></param>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes SaveMessagesOnFile (bool pForceIfNotEdited)
		{
			// Saves all three message tables in one call. Whether an unedited table is still
			// written depends on pForceIfNotEdited, which is passed straight through to
			// SaveMessagesXml.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			List<GigaTouchGlobal.MessagesFiles> types = null;

			try
			{
				types = new List<GigaTouchGlobal.MessagesFiles>();
				types.Add(GigaTouchGlobal.MessagesFiles.Products);
				types.Add(GigaTouchGlobal.MessagesFiles.Categories);
				types.Add(GigaTouchGlobal.MessagesFiles.Promotions);

				// Overwrite mode is fixed here. Callers of these wrappers cannot choose another
				// SaveMode.
				retValue = SaveMessagesXml (types, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveMessagesOnFile

		/// <summary>
		/// Same as the parameterless-list overload, but the caller chooses which message tables to
		/// write. The list is handed to SaveMessagesXml unchanged.
		/// </summary>
		public GigaTouchGlobal.RetCodes SaveMessagesOnFile(List<GigaTouchGlobal.MessagesFiles> pTypes, bool pForceIfNotEdited)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				retValue = SaveMessagesXml(pTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveMessagesOnFile

		/// <summary>
		/// Picks the picture table from the Id in the same way SaveMessage does: products first,
		/// then categories, then promotions, with the first inclusive range match winning. An Id
		/// outside every range leaves Unknown, and nothing is stored.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePicture(
			XmlCommon_Picture pPicture
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			GigaTouchGlobal.PicturesFiles file = GigaTouchGlobal.PicturesFiles.Unknown;

			try
			{
				if (pPicture != null)
				{
					if (file == GigaTouchGlobal.PicturesFiles.Unknown && PicturesProd != null && PicturesProd.MinId <= pPicture.Id && pPicture.Id <= PicturesProd.MaxId)
					{
						file = GigaTouchGlobal.PicturesFiles.Products;
					}

					if (file == GigaTouchGlobal.PicturesFiles.Unknown && PicturesCat != null && PicturesCat.MinId <= pPicture.Id && pPicture.Id <= PicturesCat.MaxId)
					{
						file = GigaTouchGlobal.PicturesFiles.Categories;
					}

					if (file == GigaTouchGlobal.PicturesFiles.Unknown && PicturesProm != null && PicturesProm.MinId <= pPicture.Id && pPicture.Id <= PicturesProm.MaxId)
					{
						file = GigaTouchGlobal.PicturesFiles.Promotions;
					}

					// Delegates to the explicit overload, which performs the actual set and cache
					// flagging.
					retValue = SavePicture(file, pPicture);
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePicture

		/// <summary>
		/// Stores the picture in the selected table and flags that table's XML cache as edited only
		/// after SetPicture returns Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePicture(
			GigaTouchGlobal.PicturesFiles pFile,
			XmlCommon_Picture pPicture
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pPicture != null)
				{
					switch (pFile)
					{
						case GigaTouchGlobal.PicturesFiles.Products:
							retValue = PicturesProd.SetPicture(pPicture);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PicturesProdXml.SetEdited(true);
							}

							break;
						case GigaTouchGlobal.PicturesFiles.Categories:
							retValue = PicturesCat.SetPicture(pPicture);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PicturesCatXml.SetEdited(true);
							}

							break;
						case GigaTouchGlobal.PicturesFiles.Promotions:
							retValue = PicturesProm.SetPicture(pPicture);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PicturesPromXml.SetEdited(true);
							}

							break;
					}
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePicture

		/// <summary>
		/// Save pictures if edited
		/// </summary>
		/// <param name="pForceIfNotEdited"></param>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes SavePicturesOnFile (bool pForceIfNotEdited)
		{
			// Writes every picture table, products, categories and promotions, through
			// SavePicturesXml in Overwrite mode.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			List<GigaTouchGlobal.PicturesFiles> types = null;

			try
			{
				types = new List<GigaTouchGlobal.PicturesFiles>();
				types.Add(GigaTouchGlobal.PicturesFiles.Products);
				types.Add(GigaTouchGlobal.PicturesFiles.Categories);
				types.Add(GigaTouchGlobal.PicturesFiles.Promotions);

				retValue = SavePicturesXml (types, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePicturesOnFile

		/// <summary>
		/// Caller-selected variant. Only the picture tables in pTypes are passed to
		/// SavePicturesXml.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePicturesOnFile(List<GigaTouchGlobal.PicturesFiles> pTypes, bool pForceIfNotEdited)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				retValue = SavePicturesXml(pTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePicturesOnFile

		/// <summary>
		/// Prices exist only for products and promotions. There is no categories range to test
		/// here, so an Id that falls in neither range stays Unknown and is silently ignored.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePrice(
			XmlCommon_Price pPrice
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			GigaTouchGlobal.PricesFiles file = GigaTouchGlobal.PricesFiles.Unknown;

			try
			{
				if (pPrice != null)
				{
					if (file == GigaTouchGlobal.PricesFiles.Unknown && PricesProd != null && PricesProd.MinId <= pPrice.Id && pPrice.Id <= PricesProd.MaxId)
					{
						file = GigaTouchGlobal.PricesFiles.Products;
					}

					if (file == GigaTouchGlobal.PricesFiles.Unknown && PricesProm != null && PricesProm.MinId <= pPrice.Id && pPrice.Id <= PricesProm.MaxId)
					{
						file = GigaTouchGlobal.PricesFiles.Promotions;
					}

					// Products is checked before promotions, so an Id inside both ranges goes to
					// the products table.
					retValue = SavePrice(file, pPrice);
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePrice

		/// <summary>
		/// Sets the price in the chosen table, then flags the matching XML cache as edited on
		/// success.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePrice(
			GigaTouchGlobal.PricesFiles pFile,
			XmlCommon_Price pPrice
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pPrice != null)
				{
					switch (pFile)
					{
						case GigaTouchGlobal.PricesFiles.Products:
							retValue = PricesProd.SetPrice(pPrice);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PricesProdXml.SetEdited(true);
							}

							break;
						case GigaTouchGlobal.PricesFiles.Promotions:
							retValue = PricesProm.SetPrice(pPrice);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PricesPromXml.SetEdited(true);
							}

							break;
					}
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePrice

		/// <summary>
		/// Same Id-range routing as SavePrice, over the products and promotions price-line tables
		/// only.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePriceLine(
			XmlCommon_PriceLine pPriceLine
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			GigaTouchGlobal.PriceLinesFiles file = GigaTouchGlobal.PriceLinesFiles.Unknown;

			try
			{
				if (pPriceLine != null)
				{
					if (file == GigaTouchGlobal.PriceLinesFiles.Unknown && PriceLinesProd != null && PriceLinesProd.MinId <= pPriceLine.Id && pPriceLine.Id <= PriceLinesProd.MaxId)
					{
						file = GigaTouchGlobal.PriceLinesFiles.Products;
					}

					if (file == GigaTouchGlobal.PriceLinesFiles.Unknown && PriceLinesProm != null && PriceLinesProm.MinId <= pPriceLine.Id && pPriceLine.Id <= PriceLinesProm.MaxId)
					{
						file = GigaTouchGlobal.PriceLinesFiles.Promotions;
					}

					retValue = SavePriceLine(file, pPriceLine);
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePriceLine

		/// <summary>
		/// Stores the price line and marks its XML cache as edited when SetPriceLine succeeds.
		/// Unknown falls through the switch and returns Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePriceLine(
			GigaTouchGlobal.PriceLinesFiles pFile,
			XmlCommon_PriceLine pPriceLine
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pPriceLine != null)
				{
					switch (pFile)
					{
						case GigaTouchGlobal.PriceLinesFiles.Products:
							retValue = PriceLinesProd.SetPriceLine(pPriceLine);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PriceLinesProdXml.SetEdited(true);
							}

							break;
						case GigaTouchGlobal.PriceLinesFiles.Promotions:
							retValue = PriceLinesProm.SetPriceLine(pPriceLine);

							if (retValue == GigaTouchGlobal.RetCodes.Ok)
							{
								//Update Cache
								retValue = PriceLinesPromXml.SetEdited(true);
							}

							break;
					}
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePriceLine

		/// <summary>
		/// Salva i prezzi a DB su file .xml se qualcuno fra di essi è stato editato
		/// </summary>
		/// <param name="pForceIfNotEdited"></param>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes SavePricesOnFile (bool pForceIfNotEdited)
		{
			// Writes both price tables. The list built below holds exactly Products and
			// Promotions, matching the tables this class keeps for prices.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			List<GigaTouchGlobal.PricesFiles> types = null;

			try
			{
				types = new List<GigaTouchGlobal.PricesFiles>();
				types.Add(GigaTouchGlobal.PricesFiles.Products);
				types.Add(GigaTouchGlobal.PricesFiles.Promotions);
				
				retValue = SavePricesXml (types, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePricesOnFile

		public GigaTouchGlobal.RetCodes SavePricesOnFile(List<GigaTouchGlobal.PricesFiles> pTypes, bool pForceIfNotEdited)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// Passes the caller's list of price tables to SavePricesXml in Overwrite mode.
				retValue = SavePricesXml(pTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePricesOnFile

		/// <summary>
		/// Salva le price linee a DB su file .xml se qualcuno fra di esse è stato editato
		/// </summary>
		/// <param name="pForceIfNotEdited"></param>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes SavePriceLinesOnFile (bool pForceIfNotEdited)
		{
			// Writes both price-line tables, products and promotions, through SavePriceLinesXml.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			List<GigaTouchGlobal.PriceLinesFiles> types = null;

			try
			{
				types = new List<GigaTouchGlobal.PriceLinesFiles>();
				types.Add(GigaTouchGlobal.PriceLinesFiles.Products);
				types.Add(GigaTouchGlobal.PriceLinesFiles.Promotions);
				
				retValue = SavePriceLinesXml (types, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePriceLinesOnFile

		public GigaTouchGlobal.RetCodes SavePriceLinesOnFile(List<GigaTouchGlobal.PriceLinesFiles> pTypes, bool pForceIfNotEdited)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// Caller-selected variant for price lines. The list is handed through unchanged.
				retValue = SavePriceLinesXml(pTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SavePriceLinesOnFile

		public GigaTouchGlobal.RetCodes SaveTimeBand(
			XmlPromotions_TimeBand pTimeBand
			)
		{
			// Time bands have a single table, so no Id routing is needed. The band is set and the
			// cache flagged only on success. A null band returns Ok with no effect.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pTimeBand != null)
				{
					retValue = TimeBands.SetTimeBand(pTimeBand, true);

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
					{
						//Update Cache
						retValue = TimeBandsXml.SetEdited(true);
					}
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveTimeBand

		public GigaTouchGlobal.RetCodes SaveTimeBands(
			XmlPromotions_TimeBand pTimeBandA,
			XmlPromotions_TimeBand pTimeBandB,
			XmlPromotions_TimeBand pTimeBandC
			)
		{
			// Applies up to three bands in the order A, B, C and skips any that are null. After
			// the first failure the remaining bands are not attempted. Bands already set before
			// that failure stay set, because this method does not undo them.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pTimeBandA != null)
				{
					retValue = TimeBands.SetTimeBand(pTimeBandA, true);
				}

				if (retValue == GigaTouchGlobal.RetCodes.Ok && pTimeBandB != null)
				{
					retValue = TimeBands.SetTimeBand(pTimeBandB, true);
				}

				if (retValue == GigaTouchGlobal.RetCodes.Ok && pTimeBandC != null)
				{
					retValue = TimeBands.SetTimeBand(pTimeBandC, true);
				}

				// Reached with Ok even when all three bands are null. In that case the cache is
				// flagged as edited although nothing changed.
				if (retValue == GigaTouchGlobal.RetCodes.Ok)
				{
					//Update Cache
					retValue = TimeBandsXml.SetEdited(true);
				}
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveTimeBands

		/// <summary>
		/// Salva le timebands a DB su file .xml se qualcuno fra di essi è stato editato
		/// </summary>
		/// <param name="pForceIfNotEdited"></param>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes SaveTimeBandsOnFile (bool pForceIfNotEdited)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// Time bands go to a single file, so there is no type list. Only the save mode and
				// the force flag are passed.
				retValue = SaveTimeBandsXml (GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
			}
			catch (Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End SaveTimeBandsOnFile

		#endregion Save File Xml Methods

        #region Move Database
        /// <summary>
		/// Esegue il trasferimento delle immagini dal repository nelle cartelle per la pubblicazione.
		/// 
		/// Non comprende il trasferimento dell'UI (e quindi delle immagini dell'UI)
		/// </summary>
		/// <param name="pNewRepositoyPath">Percorso da considerare come Repository</param>
		/// <param name="pNewUnpackedPath">Percorso da considerare come Unpacked</param>
        public GigaTouchGlobal.RetCodes Move(string pNewRepositoyPath, string pNewUnpackedPath)
		{
			// Reinitialises the database on the new repository and unpacked paths, then moves each
			// picture table in turn.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// This must run before the picture moves, because it is the step that points the
				// database at the new paths.
				Init_Database (pNewRepositoyPath, pNewUnpackedPath);

				// Each move runs only while every earlier one returned Ok, in the order products,
				// categories, promotions. A null table is skipped without counting as a failure.
				if ((retValue == GigaTouchGlobal.RetCodes.Ok) && (PicturesProd != null))
				{
					retValue = PicturesProd.Move(pNewRepositoyPath, pNewUnpackedPath);
				}

				if ((retValue == GigaTouchGlobal.RetCodes.Ok) && (PicturesCat != null))
				{
					retValue = PicturesCat.Move(pNewRepositoyPath, pNewUnpackedPath);
				}

				if (retValue == GigaTouchGlobal.RetCodes.Ok && PicturesProm != null)
				{
					retValue = PicturesProm.Move(pNewRepositoyPath, pNewUnpackedPath);
				}
			}
			catch(Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End Move

		/// <summary>
		/// Toglie i riferimenti ai percorsi temporanei dei media
		/// </summary>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes MoveToRepository()
		{
			// Calls MoveToRepository on each picture table in the order products, categories,
			// promotions. The chain stops at the first non-Ok result, and null tables are skipped.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if (retValue == GigaTouchGlobal.RetCodes.Ok && PicturesProd != null)
				{
					retValue = PicturesProd.MoveToRepository();
				}

				if (retValue == GigaTouchGlobal.RetCodes.Ok && PicturesCat != null)
				{
					retValue = PicturesCat.MoveToRepository();
				}

				if (retValue == GigaTouchGlobal.RetCodes.Ok && PicturesProm != null)
				{
					retValue = PicturesProm.MoveToRepository();
				}
			}
			catch(Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End MoveToRepository
		#endregion Move Database

		public GigaTouchGlobal.RetCodes UpdatePictureLocation (
			string pTargetPictureName,
			GigaTouchGlobal.MediaLocation pNewLocation,
			GigaTouchGlobal.PicturesFiles pFile
			)
		{
			// Changes the stored location of one named picture in the table chosen by pFile.
			// Unknown, and any value without a case, returns Ok without touching a table.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				switch (pFile)
				{
					default:
					case GigaTouchGlobal.PicturesFiles.Unknown:
						break;
					case GigaTouchGlobal.PicturesFiles.Products:
						retValue = PicturesProd.UpdateLocation (pTargetPictureName, pNewLocation);

						break;
					case GigaTouchGlobal.PicturesFiles.Categories:
						retValue = PicturesCat.UpdateLocation (pTargetPictureName, pNewLocation);

						break;
					case GigaTouchGlobal.PicturesFiles.Promotions:
						retValue = PicturesProm.UpdateLocation (pTargetPictureName, pNewLocation);

						break;
				}
			}
			catch(Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End UpdatePictureLocation

		public GigaTouchGlobal.RetCodes UpdateProductCode (
			string pOldCode,
			string pNewCode,
			out bool pEditedCategories,
			out bool pEditedPromotions,
			out bool pEditedPlanograms
			)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			
			// The out flags are set before the try block, so they always have a value, false
			// unless a match is found, even if an exception is caught below.
			pEditedCategories = false;
			pEditedPromotions = false;
			pEditedPlanograms = false;

			try
			{
				// Scans every link to a product in every category and replaces exact matches of
				// pOldCode. The comparison is ordinal and case-sensitive, so "a01" does not match
				// "A01". Every matching link is rewritten, not just the first.
				if (Categories != null)
				{
					foreach (XmlCommon_Category c in Categories.Categories)
					{
						if (c.Links != null)
						{
							foreach (XmlCommon_LinkToProduct l in c.Links)
							{
								if (l.Code == pOldCode)
								{
									l.Code = pNewCode;

									// The categories cache is flagged on every match, not once per
									// call. The out flag tells the caller that category data
									// changed.
									pEditedCategories = true;

									//Update cache

									categoriesXml.SetEdited(true);
								}
							} //End foreach (l)
						}
					} //End foreach (c)
				}

				// In promotions, only elements whose type is P are renamed. An element of type C
				// with the same code text is left unchanged.
				if (Promotions != null)
				{
					foreach (XmlPromotions_Promotion p in Promotions.Promotions)
					{
						if (p.Elements != null)
						{
							foreach (XmlPromotions_PromotionElement e in p.Elements)
							{
								if (e.Code == pOldCode && e.ElementType == GigaTouchGlobal.PromotionElementType.P)
								{
									e.Code = pNewCode;

									pEditedPromotions = true;

									//Update cache

									promotionsXml.SetEdited(true);
								}
							} //End foreach (e)
						}
					} //End foreach (p)
				}

				// Planograms are kept as separate XML objects. Each planogram containing a match
				// is flagged as edited on its own, so only the affected planogram files are
				// marked. A planogram whose Planogram object is null is skipped.
				if (PlanogramsXml != null)
				{
					foreach (XmlPlanogram pl in PlanogramsXml)
					{
						if (pl.Planogram != null)
						{
							foreach (XmlPlanogram_Position pos in pl.Planogram.Positions)
							{
								if (pos.ProductCode == pOldCode)
								{
									pos.ProductCode = pNewCode;

									pEditedPlanograms = true;

									//Update cache

									pl.SetEdited(true);
								}
							} //End foreach (pos)
						}
					} //End foreach (pl)
				}
			}
			catch(Exception e)
			{
				// A rename interrupted by an exception leaves the records changed up to that point
				// in place. The out flags still show which areas had already been edited.
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End UpdateProductCode

		public GigaTouchGlobal.RetCodes UpdateCategoryCode (
			string pOldCode,
			string pNewCode,
			out bool pEditedPromotions
			)
		{
			// Handles a renamed category code. Product links are rebuilt from the current category
			// list rather than searched for pOldCode, so the new code must already be in
			// Categories.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			
			pEditedPromotions = false;

			try
			{
				if (Products != null)
				{
					// The result of UpdateLinks is kept in retValue. The promotion loop below does
					// not overwrite it, so a failure here is still returned even though promotions
					// are updated afterwards.
					retValue = Products.UpdateLinks (Categories.Categories);
				}

				if (Promotions != null)
				{
					foreach (XmlPromotions_Promotion p in Promotions.Promotions)
					{
						if (p.Elements != null)
						{
							foreach (XmlPromotions_PromotionElement e in p.Elements)
							{
								// Only promotion elements of type C are renamed, mirroring the
								// type P filter used for products in UpdateProductCode.
								if (e.Code == pOldCode && e.ElementType == GigaTouchGlobal.PromotionElementType.C)
								{
									e.Code = pNewCode;

									pEditedPromotions = true;

									//Aggiornamento cache
									promotionsXml.SetEdited(true);
								}
							} //End foreach (e)
						}
					} //End foreach (p)
				}
			}
			catch(Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}

			return retValue;
		} //End UpdateCategoryCode

		public GigaTouchGlobal.RetCodes AddFullProduct(
			XmlCommon_Languages pLanguages,
			string pFlashPath,
			string pSDCardPath,
			string pHddPath,
            string pUsbPath,
			out string pNewCode,
			out string pSelPictureFullName,
			out string pInfoPictureFullName)
		{
			// nextId starts at -1, and -1 is also the sentinel that FreeId is compared with. If
			// Products is null, the id stays -1 and the method reports ProductLimitReached.
			GigaTouchGlobal.RetCodes	retValue = GigaTouchGlobal.RetCodes.Ok;
			int			nextId = -1;
			int			width = -1; 
			int			height = -1;

			// The out strings are set to empty first, so a caller always gets non-null values even
			// when creation fails or an exception is caught.
			pNewCode = "";
			pSelPictureFullName = "";
			pInfoPictureFullName = "";
				
			try
			{
				if (Products != null)
				{
					nextId = Products.FreeId;
				}
                
				// Every record of the new product uses nextId plus a per-kind base id taken from
				// Products. For example, with nextId 5 and a NamesFirstId of 1000, the name
				// message gets Id 1005. Each message, picture, price and price line is seeded from
				// the record stored at its base id.
				if (nextId != -1)
				{
					//-------------
					// PRODUCTS
					retValue = Products.CreateProduct(nextId, Products.DefaultProduct, out pNewCode);

					// MESSAGES
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = MessagesProd.CreateMessage(nextId + Products.NamesFirstId, "Product name", pLanguages, GetMessage(Products.NamesFirstId));
					
					// Each step runs only if every previous step returned Ok. After the first
					// failure the later records are not created, but records already created are
					// not removed.
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = MessagesProd.CreateMessage(nextId + Products.Descriptions1FirstId, "Product description 1", pLanguages, GetMessage(Products.Descriptions1FirstId));
					
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = MessagesProd.CreateMessage(nextId + Products.Descriptions2FirstId, "Product description 2", pLanguages, GetMessage(Products.Descriptions2FirstId));

					// PICTURES
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						GetDefaultDesignSizes(GigaTouchGlobal.PicturesFiles.Products, Products.SelectionPicturesFirstId, out width, out height);

					// The JPG name pads nextId to at least three digits: 5 becomes
					// "ProdSel005.jpg", while 1234 stays "ProdSel1234.jpg". TrimEnd('\\') ensures
					// exactly one backslash between the root path and the subfolder, whether or
					// not RepositoryPath ends with one.
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PicturesProd.CreatePicture(
							nextId + Products.SelectionPicturesFirstId,
							"/app/app/Products/ProductSelectionPictures/ProdSel" + nextId.ToString("000") + ".jpg",
							"Product selection",
							RepositoryPath.TrimEnd('\\') + "\\" + GTGlobal.PathManager.ProductSelectionPictures,
							UnpackedPath.TrimEnd('\\') + "\\" + GTGlobal.PathManager.ProductSelectionPictures,
							"",
							pFlashPath,
							pSDCardPath,
							pHddPath,
                            pUsbPath,
							GetPictureDefinition(Products.SelectionPicturesFirstId),
							nextId,
							width,
							height,
							out pSelPictureFullName);

					// The width and height must be fetched again before the info picture. The
					// selection picture's size came from a different base id and may differ.
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						GetDefaultDesignSizes(GigaTouchGlobal.PicturesFiles.Products, Products.InfoPicturesFirstId, out width, out height);

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PicturesProd.CreatePicture(
							nextId + Products.InfoPicturesFirstId,
							"/app/app/Products/ProductInfoPictures/ProdInfo" + nextId.ToString("000") + ".jpg",
							"Product nutritional info",
							RepositoryPath.TrimEnd('\\') + "\\" + GTGlobal.PathManager.ProductInfoPictures,
							UnpackedPath.TrimEnd('\\') + "\\" + GTGlobal.PathManager.ProductInfoPictures,
							"",
							pFlashPath,
							pSDCardPath,
							pHddPath,
                            pUsbPath,
							GetPictureDefinition(Products.InfoPicturesFirstId),
							nextId,
							width,
							height,
							out pInfoPictureFullName);

					// PRICES
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices1FirstId,		GetPrice(Products.Prices1FirstId));

					// Twelve product prices are created, one per price base id, each copied from
					// the price stored at that base id.
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices2FirstId,		GetPrice(Products.Prices2FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices3FirstId,		GetPrice(Products.Prices3FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices4FirstId,		GetPrice(Products.Prices4FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices5FirstId,		GetPrice(Products.Prices5FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices6FirstId,		GetPrice(Products.Prices6FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices7FirstId,		GetPrice(Products.Prices7FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices8FirstId,		GetPrice(Products.Prices8FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices9FirstId,		GetPrice(Products.Prices9FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices10FirstId,	GetPrice(Products.Prices10FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices11FirstId,	GetPrice(Products.Prices11FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PricesProd.CreatePrice(nextId + Products.Prices12FirstId,	GetPrice(Products.Prices12FirstId));

					// PRICELINES
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PriceLinesProd.CreatePriceLine(nextId + Products.PriceLines1FirstId,	GetPriceLine(Products.PriceLines1FirstId));

					// Five price lines follow the same pattern as the prices: nextId plus each
					// PriceLinesNFirstId, seeded from the price line at that base id.
					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PriceLinesProd.CreatePriceLine(nextId + Products.PriceLines2FirstId,	GetPriceLine(Products.PriceLines2FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PriceLinesProd.CreatePriceLine(nextId + Products.PriceLines3FirstId,	GetPriceLine(Products.PriceLines3FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PriceLinesProd.CreatePriceLine(nextId + Products.PriceLines4FirstId,	GetPriceLine(Products.PriceLines4FirstId));

					if (retValue == GigaTouchGlobal.RetCodes.Ok)
						retValue = PriceLinesProd.CreatePriceLine(nextId + Products.PriceLines5FirstId,	GetPriceLine(Products.PriceLines5FirstId));

					//Update Cache
					productsXml.SetEdited (true);
					// These flags are set whenever a free id was found, whatever retValue is at
					// this point. The next save-to-file call will therefore write all five
					// product-related files.
					messagesProdXml.SetEdited (true);
					picturesProdXml.SetEdited (true);
					pricesProdXml.SetEdited (true);
					priceLinesProdXml.SetEdited (true);
				}
				else
				{
					// FreeId returned -1, or Products is null, so no product is created and
					// nothing is flagged as edited.
					retValue = GigaTouchGlobal.RetCodes.ProductLimitReached;
				}
			}
			catch(Exception e)
			{
				retValue = GigaTouchGlobal.WriteException(e);
			}
			
			return retValue;
		} //End AddFullProduct

	} //End class
} //End namespace
