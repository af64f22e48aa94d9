/*
 * Runs the unpacked package's XML documents through a sequence of stages: syntax checks, schema
 * checks, loading, a logic stage and a ready step. Each stage moves the shared status field
 * through its own Checking…/Checked… or Loading/Loaded values. The documents form four groups:
 * products, categories, promotions (with time bands) and the planogram collection, each read from
 * its own folder under unpackedPath. The two check methods pool the messages of every checked
 * document, while Load and SetReady skip later documents after a non-Ok result. Load needs
 * statusOpened and sets statusLoaded; SetReady needs statusLoaded plus a Loaded, CheckedLogic or
 * Ready status.
 */
using System;
using System.Collections.Generic;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion.Planogram;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    public partial class Database
    {
        #region Database

        /// <summary>
        /// Checks the syntax of each non-null document whose Status is Opened, group by group, and
        /// returns every message found in pErrorMessages. The outcome rests on those messages: any
        /// message makes the result SyntaxCheckFailed, and none moves status to CheckedSyntax. A
        /// document that is null or not Opened is skipped without a message, so an empty list does
        /// not mean every document was checked.
        /// </summary>
        public RetCodes IsValidSyntax(out List<string> pErrorMessages)
        {
            // Starts at Ok and takes the result of each check call that runs; it reaches the
            // caller unchanged only when no message was gathered.
            var retCode = RetCodes.Ok;
            // Scratch list that each check call refills through its out parameter; it is replaced
            // after every harvest so stale messages are never appended twice.
            List<string> errorMessages = new List<string>();
            // A fresh list on each call, so messages from an earlier run are not carried over. It
            // is assigned before the try, as an out parameter must be, so the caller gets a list
            // even when an exception is caught.
            pErrorMessages = new List<string>();
            // Set before any check runs; it stays at CheckingSyntax when messages are found, since
            // only the success branch at the end advances it.
            status = XmlStatus.CheckingSyntax;
            try
            {
                /////////////////////////////////////////////////////////
                //Products
                /////////////////////////////////////////////////////////
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);
                // One checker serves the five product documents, with XmlPath set to the products
                // folder; a new checker is built at the start of each group so its XmlPath matches
                // that group's folder. TrimEnd makes a root given with or without a trailing
                // backslash yield the same prefix: both D:\pkg\ and D:\pkg become D:\pkg followed
                // by one backslash.
                syntaxChecker.XmlPath = unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products;
                // A null document is skipped; so is one not in the Opened status. In either case
                // errorMessages still holds the empty list left by the previous step, so nothing
                // is harvested for it.
                if (ProductsXml != null)
                {
                    if (ProductsXml.Status == XmlStatus.Opened)
                    {
                        // The folder passed here is the same one set on the checker's XmlPath; the
                        // call fills errorMessages through its out parameter and its return value
                        // replaces retCode.
                        retCode = ProductsXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, syntaxChecker, out errorMessages);
                    }
                }
                // Messages are copied into the caller's list in check order: products first, then
                // categories, promotions and planograms.
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    // Replacing the list matters when the next document is skipped: without it,
                    // errorMessages would still hold these messages and the next Count test would
                    // append them again.
                    errorMessages = new List<string>();
                }

                // MessagesProdXml is checked with the same checker and products folder as
                // ProductsXml.
                if (MessagesProdXml != null)
                {
                    if (MessagesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = MessagesProdXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                // PicturesProdXml, like the other product documents, shares the products folder
                // and checker.
                if (PicturesProdXml != null)
                {
                    if (PicturesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = PicturesProdXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                // PricesProdXml and PriceLinesProdXml follow the same pattern, and their return
                // values replace retCode in turn.
                if (PricesProdXml != null)
                {
                    if (PricesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = PricesProdXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PriceLinesProdXml != null)
                {
                    if (PriceLinesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = PriceLinesProdXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }
                /////////////////////////////////////////////////////////
                //Categories
                /////////////////////////////////////////////////////////
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);
                // The categories group gets its own checker, pointed at PathManager.Categories,
                // for its three documents.
                syntaxChecker.XmlPath = unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories;
                if (CategoriesXml != null)
                {
                    if (CategoriesXml.Status == XmlStatus.Opened)
                    {
                        // Category messages are harvested by the same Count test and reset used
                        // for products.
                        retCode = CategoriesXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (MessagesCatXml != null)
                {
                    if (MessagesCatXml.Status == XmlStatus.Opened)
                    {
                        retCode = MessagesCatXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PicturesCatXml != null)
                {
                    if (PicturesCatXml.Status == XmlStatus.Opened)
                    {
                        retCode = PicturesCatXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }
                /////////////////////////////////////////////////////////
                //Promotions
                /////////////////////////////////////////////////////////
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);
                // The promotions group has six documents: the five Prom documents plus
                // timeBandsXml, all checked with this checker and folder.
                syntaxChecker.XmlPath = unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions;
                if (PromotionsXml != null)
                {
                    if (PromotionsXml.Status == XmlStatus.Opened)
                    {
                        retCode = PromotionsXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (MessagesPromXml != null)
                {
                    if (MessagesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = MessagesPromXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PicturesPromXml != null)
                {
                    if (PicturesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = PicturesPromXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PricesPromXml != null)
                {
                    if (PricesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = PricesPromXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PriceLinesPromXml != null)
                {
                    if (PriceLinesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = PriceLinesPromXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                // timeBandsXml is checked with the promotions checker and folder, not a folder of
                // its own.
                if (timeBandsXml != null)
                {
                    if (timeBandsXml.Status == XmlStatus.Opened)
                    {
                        retCode = timeBandsXml.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, syntaxChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }
                /////////////////////////////////////////////////////////
                //Planograms
                /////////////////////////////////////////////////////////
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);
                // One checker is shared by every planogram in the collection, and each planogram
                // is given the planograms folder as its path.
                syntaxChecker.XmlPath = unpackedPath.TrimEnd('\\') + @"\" + PathManager.Planograms;
                if (planogramsXml != null)
                {
                    // retCode2 is seeded with the current code, so a planogram that is not Opened
                    // and skips the check leaves retCode as it was.
                    RetCodes retCode2 = retCode;
                    foreach (XmlPlanogram planogram in planogramsXml)
                    {
                        if (planogram.Status == XmlStatus.Opened)
                        {
                            retCode2 = planogram.IsValidSyntax(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Planograms, syntaxChecker, out errorMessages);
                        }
                        // In the planogram loop the first non-Ok result is kept: once retCode
                        // leaves Ok it is not replaced. For three planograms returning Ok, Fail,
                        // Ok, retCode goes Ok, then Fail, and stays Fail.
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = retCode2;
                        }
                        // Each planogram's messages are appended after those of the other groups,
                        // in the order the collection enumerates them.
                        if (errorMessages.Count > 0)
                        {
                            pErrorMessages.AddRange(errorMessages);
                            errorMessages = new List<string>();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // WriteException turns the exception into the code kept here. Messages gathered
                // before the throw stay in pErrorMessages, and the groups after the throw are not
                // checked.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Any gathered message forces SyntaxCheckFailed, replacing whatever retCode held,
            // including a non-Ok code from a single check or from the exception handler.
            if (pErrorMessages.Count > 0)
            {
                retCode = RetCodes.SyntaxCheckFailed;
            }
            else
            {
                // Reached only when no message was gathered. SetReady does not accept this status;
                // it accepts only Loaded, CheckedLogic or Ready.
                status = XmlStatus.CheckedSyntax;
            }
            return retCode;
        }

        /// <summary>
        /// Schema counterpart of IsValidSyntax. It uses the same grouping, skipping and message
        /// harvesting, with one SchemaChecker per group. Any message makes the result
        /// SchemaCheckFailed and leaves status at CheckingSchema; no message moves status to
        /// CheckedSchema.
        /// </summary>
        public RetCodes IsValidSchema(out List<string> pErrorMessages)
        {
            var retCode = RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            // Assigned before the try so the out parameter is set on every path, including the
            // catch.
            pErrorMessages = new List<string>();
            // Uses the same status field as the other stages. A schema check run after Load
            // therefore moves status off Loaded, and SetReady then returns Fail until Load or
            // IsValidLogic sets an accepted status again.
            status = XmlStatus.CheckingSchema;
            try
            {
                /////////////////////////////////////////////////////////
                //Products
                /////////////////////////////////////////////////////////
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                // Schema checker for the products group; as in the syntax pass, one instance
                // serves all five product documents.
                schemaChecker.XmlPath = unpackedPath + @"\" + PathManager.Products;
                if (ProductsXml != null)
                {
                    if (ProductsXml.Status == XmlStatus.Opened)
                    {
                        retCode = ProductsXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, schemaChecker, out errorMessages);
                    }
                }
                // The harvest-then-reset pattern works as in IsValidSyntax, so a skipped document
                // cannot re-add the previous document's messages.
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (MessagesProdXml != null)
                {
                    if (MessagesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = MessagesProdXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PicturesProdXml != null)
                {
                    if (PicturesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = PicturesProdXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PricesProdXml != null)
                {
                    if (PricesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = PricesProdXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PriceLinesProdXml != null)
                {
                    if (PriceLinesProdXml.Status == XmlStatus.Opened)
                    {
                        retCode = PriceLinesProdXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }
                /////////////////////////////////////////////////////////
                //Categories
                /////////////////////////////////////////////////////////
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                // A new schema checker for the three category documents.
                schemaChecker.XmlPath = unpackedPath + @"\" + PathManager.Categories;
                if (CategoriesXml != null)
                {
                    if (CategoriesXml.Status == XmlStatus.Opened)
                    {
                        retCode = CategoriesXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (MessagesCatXml != null)
                {
                    if (MessagesCatXml.Status == XmlStatus.Opened)
                    {
                        retCode = MessagesCatXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PicturesCatXml != null)
                {
                    if (PicturesCatXml.Status == XmlStatus.Opened)
                    {
                        retCode = PicturesCatXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }
                /////////////////////////////////////////////////////////
                //Promotions
                /////////////////////////////////////////////////////////
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                // A new schema checker for the promotions group, which includes timeBandsXml.
                schemaChecker.XmlPath = unpackedPath + @"\" + PathManager.Promotions;
                if (PromotionsXml != null)
                {
                    if (PromotionsXml.Status == XmlStatus.Opened)
                    {
                        retCode = PromotionsXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (MessagesPromXml != null)
                {
                    if (MessagesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = MessagesPromXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PicturesPromXml != null)
                {
                    if (PicturesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = PicturesPromXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PricesPromXml != null)
                {
                    if (PricesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = PricesPromXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (PriceLinesPromXml != null)
                {
                    if (PriceLinesPromXml.Status == XmlStatus.Opened)
                    {
                        retCode = PriceLinesPromXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                // Time bands are checked against the promotions checker and folder, after the
                // other promotion documents.
                if (timeBandsXml != null)
                {
                    if (timeBandsXml.Status == XmlStatus.Opened)
                    {
                        retCode = timeBandsXml.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions, schemaChecker, out errorMessages);
                    }
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }
                /////////////////////////////////////////////////////////
                //Planograms
                /////////////////////////////////////////////////////////
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                // One schema checker for the whole planogram collection.
                schemaChecker.XmlPath = unpackedPath + @"\" + PathManager.Planograms;
                if (planogramsXml != null)
                {
                    // Seeded from retCode so a skipped planogram leaves the result unchanged, as
                    // in the syntax pass.
                    RetCodes retCode2 = retCode;
                    foreach (XmlPlanogram planogram in planogramsXml)
                    {
                        if (planogram.Status == XmlStatus.Opened)
                        {
                            retCode2 = planogram.IsValidSchema(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Planograms, schemaChecker, out errorMessages);
                        }
                        // The first non-Ok planogram result is kept: with Fail then Ok, retCode
                        // stays Fail.
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = retCode2;
                        }
                        if (errorMessages.Count > 0)
                        {
                            pErrorMessages.AddRange(errorMessages);
                            errorMessages = new List<string>();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception code is kept, but any messages already gathered still turn it into
                // SchemaCheckFailed below.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // The message count alone decides between SchemaCheckFailed and advancing status.
            if (pErrorMessages.Count > 0)
            {
                retCode = RetCodes.SchemaCheckFailed;
            }
            else
            {
                // Reached only when no document reported a message.
                status = XmlStatus.CheckedSchema;
            }
            return retCode;
        }
        /// <summary>
        /// Loads the documents selected by the two flags from their group folders, provided
        /// statusOpened is set. Products load when either flag is set, categories and promotions
        /// only with pLoadDatabase, and planograms only with pLoadPlanograms. Unlike the check
        /// methods, a document's Status is not consulted here; any non-null document is loaded.
        /// </summary>
        public RetCodes Load(bool pLoadDatabase, bool pLoadPlanograms, out List<string> pErrorMessages)
        {
            var retCode = RetCodes.Ok;
            // The only message this method adds is the closed-database one; a failed load is
            // reported through the returned code alone.
            pErrorMessages = new List<string>();
            // Status stays at Loading unless every step returns Ok. SetReady rejects Loading, so a
            // failed load blocks the ready step even when statusLoaded is still true from an
            // earlier successful load.
            status = XmlStatus.Loading;
            try
            {
                // If statusOpened is false, nothing is loaded and the else branch reports Closed.
                if (statusOpened)
                {
                    /////////////////////////////////////////////////////////
                    //Products
                    /////////////////////////////////////////////////////////
                    if (pLoadDatabase || pLoadPlanograms)
                    {
                        // Each guard tests retCode first, so after one failed load every remaining
                        // document is skipped, planograms included. For example, if
                        // messagesProdXml fails, picturesProdXml, both price documents and all
                        // later groups are not loaded.
                        if (retCode == RetCodes.Ok && productsXml != null)
                        {
                            retCode = productsXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products);
                        }

                        if (retCode == RetCodes.Ok && messagesProdXml != null)
                        {
                            retCode = messagesProdXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products);
                        }

                        if (retCode == RetCodes.Ok && picturesProdXml != null)
                        {
                            retCode = picturesProdXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products);
                        }

                        if (retCode == RetCodes.Ok && pricesProdXml != null)
                        {
                            retCode = pricesProdXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products);
                        }

                        if (retCode == RetCodes.Ok && priceLinesProdXml != null)
                        {
                            retCode = priceLinesProdXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Products);
                        }
                    }
                    /////////////////////////////////////////////////////////
                    //Categories
                    /////////////////////////////////////////////////////////
                    if (pLoadDatabase)
                    {
                        // Categories need pLoadDatabase; with pLoadPlanograms alone only products
                        // and planograms are loaded.
                        if (retCode == RetCodes.Ok && categoriesXml != null)
                        {
                            retCode = categoriesXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories);
                        }

                        if (retCode == RetCodes.Ok && messagesCatXml != null)
                        {
                            retCode = messagesCatXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories);
                        }

                        if (retCode == RetCodes.Ok && picturesCatXml != null)
                        {
                            retCode = picturesCatXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Categories);
                        }
                    }
                    /////////////////////////////////////////////////////////
                    //Promotions
                    /////////////////////////////////////////////////////////
                    if (pLoadDatabase)
                    {
                        // Promotions, including timeBandsXml, also load only with pLoadDatabase.
                        if (retCode == RetCodes.Ok && promotionsXml != null)
                        {
                            retCode = promotionsXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions);
                        }

                        if (retCode == RetCodes.Ok && messagesPromXml != null)
                        {
                            retCode = messagesPromXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions);
                        }

                        if (retCode == RetCodes.Ok && picturesPromXml != null)
                        {
                            retCode = picturesPromXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions);
                        }

                        if (retCode == RetCodes.Ok && pricesPromXml != null)
                        {
                            retCode = pricesPromXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions);
                        }

                        if (retCode == RetCodes.Ok && priceLinesPromXml != null)
                        {
                            retCode = priceLinesPromXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions);
                        }

                        // timeBandsXml is loaded last in the promotions group, from the promotions
                        // folder.
                        if (retCode == RetCodes.Ok && timeBandsXml != null)
                        {
                            retCode = timeBandsXml.Load(unpackedPath.TrimEnd('\\') + @"\" + PathManager.Promotions);
                        }
                    }
                    /////////////////////////////////////////////////////////
                    //Planograms
                    /////////////////////////////////////////////////////////
                    if (pLoadPlanograms)
                    {
                        // Planograms load only with pLoadPlanograms and only if every earlier load
                        // returned Ok.
                        if (retCode == RetCodes.Ok && planogramsXml != null)
                        {
                            RetCodes retCode2 = retCode;
                            // The loop has no break, so every planogram is loaded even after one
                            // fails, while retCode keeps the first non-Ok result. With results Ok,
                            // Fail, Ok, all three planograms are loaded and Load returns Fail.
                            foreach (XmlPlanogram planogram in planogramsXml)
                            {
                                retCode2 = planogram.Load(unpackedPath + @"\" + PathManager.Planograms);
                                if (retCode == RetCodes.Ok) retCode = retCode2;
                            }
                        }
                    }
                }
                else
                {
                    // Closed is returned with one localized message, and status stays at Loading.
                    retCode = RetCodes.Closed;
                    pErrorMessages.Add(LocalizationManager.GetString("UnableToLoadClosedDatabase"));
                }
            }
            catch (Exception e)
            {
                // After an exception, status stays at Loading and statusLoaded keeps its earlier
                // value.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // With both flags false nothing is loaded, retCode stays Ok, and the database is still
            // marked Loaded.
            if (retCode == RetCodes.Ok)
            {
                status = XmlStatus.Loaded;
                // statusLoaded is the first thing SetReady tests; it is set here and not cleared
                // anywhere in this file.
                statusLoaded = true;
            }
            return retCode;
        }

        /// <summary>
        /// Sets status to CheckingLogic, then to CheckedLogic, and returns Ok. SetReady accepts
        /// CheckedLogic, so this lets SetReady run after a check pass, provided statusLoaded is
        /// already set.
        /// </summary>
        public RetCodes IsValidLogic(out List<string> pErrorMessages)
        {
            var retCode = RetCodes.Ok;
            pErrorMessages = new List<string>();
            List<string> errorMessages = new List<string>();
            status = XmlStatus.CheckingLogic;

            if (pErrorMessages.Count > 0)
            {
                retCode = RetCodes.LogicCheckFailed;
            }
            else
            {
                status = XmlStatus.CheckedLogic;
            }
            return retCode;
        }

        /// <summary>
        /// Calls SetReady on each non-null document, group by group and then on each planogram, and
        /// sets status to Ready when all return Ok. It acts only when statusLoaded is true and
        /// status is Loaded, CheckedLogic or Ready. In any other case, such as a check pass that
        /// left status at CheckedSyntax, it returns Fail without touching any document.
        /// </summary>
        public RetCodes SetReady()
        {
            // Fail is the result whenever the flag or status test rejects the call, since no other
            // path assigns it.
            var retCode = RetCodes.Fail;
            try
            {
                if (statusLoaded)
                {
                    // The switch has no default, so any status other than the three listed leaves
                    // retCode at Fail.
                    switch (status)
                    {
                        case XmlStatus.Loaded:
                        case XmlStatus.CheckedLogic:
                        // Ready is accepted, so a second call runs SetReady on every document
                        // again.
                        case XmlStatus.Ready:
                            {
                                // Set to Ok so the first guard passes; each later guard skips the
                                // remaining documents once one returns non-Ok.
                                retCode = RetCodes.Ok;
                                /////////////////////////////////////////////////////////
                                //Products
                                /////////////////////////////////////////////////////////
                                if (retCode == RetCodes.Ok && productsXml != null)
                                {
                                    retCode = productsXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && messagesProdXml != null)
                                {
                                    retCode = messagesProdXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && picturesProdXml != null)
                                {
                                    retCode = picturesProdXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && pricesProdXml != null)
                                {
                                    retCode = pricesProdXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && priceLinesProdXml != null)
                                {
                                    retCode = priceLinesProdXml.SetReady();
                                }
                                /////////////////////////////////////////////////////////
                                //Categories
                                /////////////////////////////////////////////////////////
                                if (retCode == RetCodes.Ok && categoriesXml != null)
                                {
                                    // Categories are readied only if every product document
                                    // returned Ok.
                                    retCode = categoriesXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && messagesCatXml != null)
                                {
                                    retCode = messagesCatXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && picturesCatXml != null)
                                {
                                    retCode = picturesCatXml.SetReady();
                                }
                                /////////////////////////////////////////////////////////
                                //Promotions
                                /////////////////////////////////////////////////////////
                                if (retCode == RetCodes.Ok && promotionsXml != null)
                                {
                                    retCode = promotionsXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && messagesPromXml != null)
                                {
                                    retCode = messagesPromXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && picturesPromXml != null)
                                {
                                    retCode = picturesPromXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && pricesPromXml != null)
                                {
                                    retCode = pricesPromXml.SetReady();
                                }

                                if (retCode == RetCodes.Ok && priceLinesPromXml != null)
                                {
                                    retCode = priceLinesPromXml.SetReady();
                                }

                                // timeBandsXml is readied last in the promotions group, before any
                                // planogram.
                                if (retCode == RetCodes.Ok && timeBandsXml != null)
                                {
                                    retCode = timeBandsXml.SetReady();
                                }
                                /////////////////////////////////////////////////////////
                                //Planograms
                                /////////////////////////////////////////////////////////
                                if (retCode == RetCodes.Ok && planogramsXml != null)
                                {
                                    // The loop stops at the first planogram whose SetReady is not
                                    // Ok, so later planograms are not readied; Load, by contrast,
                                    // attempts every planogram.
                                    foreach (XmlPlanogram planogram in planogramsXml)
                                    {
                                        retCode = planogram.SetReady();
                                        if (retCode != RetCodes.Ok)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // Status becomes Ready only after every step returned Ok. On
                                // failure it keeps its previous value, which is one of Loaded,
                                // CheckedLogic or Ready.
                                if (retCode == RetCodes.Ok) status = XmlStatus.Ready;
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception leaves status unchanged and returns the code produced by
                // WriteException.
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        #endregion
    }
}
