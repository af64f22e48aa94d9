using System;
using System.Drawing;
using System.Collections.Generic;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Promotions;

namespace GigaTouch.Package
{
    /// <summary>
    /// Represents a set of function to access to the XML database. 
    /// </summary>
    public partial class Database
    {
        //----------------------------------------------------------------------------------------
        //----------------------------------------  PUBLIC METHODS
        //----------------------------------------------------------------------------------------

        #region Messages
        #region GetMessags
        /// <summary>
        /// Collects all messages of all known file.
        /// </summary>
        /// <param name="pMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetMessages(out XmlCommon_Messages pMessages)
        {
            // Builds the full list of message files. Only the ones handled by the switch of the
            // overload below add messages.
            List<GigaTouchGlobal.MessagesFiles> files = null;

            files = new List<GigaTouchGlobal.MessagesFiles>();
            // Vm and Ts have no case in the switch of GetMessages(pFiles, ...). They reach the
            // default branch and add no messages, so only Products, Categories and Promotions
            // contribute to the result.
            files.Add(GigaTouchGlobal.MessagesFiles.Vm);
            files.Add(GigaTouchGlobal.MessagesFiles.Ts);
            files.Add(GigaTouchGlobal.MessagesFiles.Products);
            files.Add(GigaTouchGlobal.MessagesFiles.Categories);
            files.Add(GigaTouchGlobal.MessagesFiles.Promotions);

            return GetMessages(files, out pMessages);
        }

        /// <summary>
        /// Collects all messages of all files in pFiles list.
        /// </summary>
        /// <param name="pFiles"></param>
        /// <param name="pMessages"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetMessages(List<GigaTouchGlobal.MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            //Return value, may be modified by Exception Management routine.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            List<XmlCommon_Message> xmlMsgs = null;

            pMessages = null;

            try
            {
                xmlMsgs = new List<XmlCommon_Message>();

                if (pFiles != null)
                {
                    for (int i = 0; i < pFiles.Count; i++)
                    {
                        switch (pFiles[i])
                        {
                            #region Products
                            case GigaTouchGlobal.MessagesFiles.Products:
                                if (ret == GigaTouchGlobal.RetCodes.Ok && MessagesProd != null)
                                {
                                    xmlMsgs.AddRange(MessagesProd.Messages);
                                }
                                break;
                            #endregion

                            #region Categories
                            case GigaTouchGlobal.MessagesFiles.Categories:
                                if (ret == GigaTouchGlobal.RetCodes.Ok && MessagesCat != null)
                                {
                                    xmlMsgs.AddRange(MessagesCat.Messages);
                                }
                                break;
                            #endregion

                            #region Promotions
                            case GigaTouchGlobal.MessagesFiles.Promotions:
                                if (ret == GigaTouchGlobal.RetCodes.Ok && MessagesProm != null)
                                {
                                    xmlMsgs.AddRange(MessagesProm.Messages);
                                }
                                break;
                            #endregion
                            default: break;
                        }


                    }
                }

                // An empty result is reported as a null pMessages with Ok, the same as a null
                // pFiles. A file listed twice adds its messages twice, because AddRange does not
                // remove duplicates.
                if (xmlMsgs.Count == 0)
                {
                    xmlMsgs = null;
                }

                if (xmlMsgs != null)
                {
                    pMessages = new XmlCommon_Messages(xmlMsgs);
                }
            }
            catch (Exception ex)
            {
                // pMessages is assigned only after the loop. After an exception it stays null, and
                // the return code is whatever WriteException reports.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        #endregion GetMessags

        #region GetMessage
        /// <summary>
        /// Gets a single XmlCommon_Message from the database identified by pId.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_Message GetMessage(int pId)
        {
            XmlCommon_Message pMessage = null;
            GigaTouchGlobal.MessagesFiles pFile = GigaTouchGlobal.MessagesFiles.Unknown;

            // Any non-Ok code turns the result into null, so this overload cannot tell a failure
            // from a missing message.
            if (GetMessage(pId, out pFile, out pMessage) != GigaTouchGlobal.RetCodes.Ok)
            {
                pMessage = null;
            }
            return pMessage;
        }

        public GigaTouchGlobal.RetCodes GetMessage(int pId, out XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.MessagesFiles pFile = GigaTouchGlobal.MessagesFiles.Unknown;
            return GetMessage(pId, out pFile, out pMessage);
        }
        /// <summary>
        /// Gets a single XmlCommon_Message from the database identified by pId. pFile gives is which file pId belongs.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pFile"></param>
        /// <param name="pMessage"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetMessage(int pId, out GigaTouchGlobal.MessagesFiles pFile, out XmlCommon_Message pMessage)
        {
            //Return value, may be modified by Exception Management routine.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            bool found = false;

            pFile = GigaTouchGlobal.MessagesFiles.Unknown;
            // This placeholder is replaced or set to null below. If an exception escapes a lookup,
            // the caller can receive this placeholder together with the error code.
            pMessage = new XmlCommon_Message();

            try
            {
                if (pMessage != null)
                {
                    // Files are tried in the order Products, Categories, Promotions. A file is
                    // consulted only when pId lies in its MinId..MaxId range. If that file lacks
                    // the id, the search goes on, so overlapping ranges resolve to the first file
                    // that actually holds the message.
                    if (!found && MessagesProd != null && MessagesProd.MinId <= pId && pId <= MessagesProd.MaxId)
                    {
                        pMessage = MessagesProd.GetMessage(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pMessage != null)
                        {
                            pFile = GigaTouchGlobal.MessagesFiles.Products;
                            found = true;
                        }
                    }

                    if (!found && MessagesCat != null && MessagesCat.MinId <= pId && pId <= MessagesCat.MaxId)
                    {
                        pMessage = MessagesCat.GetMessage(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pMessage != null)
                        {
                            pFile = GigaTouchGlobal.MessagesFiles.Categories;
                            found = true;
                        }
                    }

                    if (!found && MessagesProm != null && MessagesProm.MinId <= pId && pId <= MessagesProm.MaxId)
                    {
                        pMessage = MessagesProm.GetMessage(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pMessage != null)
                        {
                            pFile = GigaTouchGlobal.MessagesFiles.Promotions;
                            found = true;
                        }
                    }

                    //No Message found in any files.
                    if (!found)
                    {
                        pFile = GigaTouchGlobal.MessagesFiles.Unknown;
                        pMessage = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // A message that is not found still returns Ok, with pMessage null and pFile Unknown.
            // Callers must test pMessage, not only the return code.
            return ret;
        }
        #endregion GetMessage

        #region GetText
        /// <summary>
        /// Gets a single text from the database identified by pId.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetText(int pId)
        {
            string text = "";

            // An empty result triggers a second pass with language id 0. GetText(pId, pLanguageId)
            // already falls back through current, default and first text, so "" here means the
            // message was not found or the chosen text is empty.
            text = GetText(pId, currentLanguageId);
            if (text == "")
            {
                text = GetText(pId, 0);
            }

            return text;
        }

        public string GetText(int pId, int pLanguageId)
        {
            GigaTouchGlobal.MessagesFiles file = GigaTouchGlobal.MessagesFiles.Unknown;
            XmlCommon_Message msg = null;
            XmlCommon_MessageText txt = null;
            string text = "";

            if (GetMessage(pId, out file, out msg) == GigaTouchGlobal.RetCodes.Ok && msg != null)
            {
                // Fallback order: the requested language, then currentLanguageId, then
                // DefaultLanguageId, then the first text of the message. A step is skipped when
                // its id is language_none or when an earlier step already found a text.
                if (pLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none && txt == null)
                {
                    //Localized Text
                    txt = msg.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                    if (txt != null) { text = txt.Text; }
                }

                if (currentLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none && txt == null)
                {
                    //Localized Text
                    txt = msg.MessageTextList.Find(temp => temp.LanguageId == currentLanguageId);
                    if (txt != null) { text = txt.Text; }
                }

                if (DefaultLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none && txt == null)
                {
                    //Localized text for Defaut language
                    txt = msg.MessageTextList.Find(temp => temp.LanguageId == DefaultLanguageId);
                    if (txt != null) { text = txt.Text; }
                }

                // Requires at least one entry in MessageTextList; index 0 of an empty list throws
                // ArgumentOutOfRangeException.
                if (txt == null)
                {
                    //First message, no matter what language
                    txt = msg.MessageTextList[0];
                }


                // A text found in some language but holding an empty Text still yields "".
                // GetText(pId) treats that the same as a missing message.
                if (txt != null)
                {
                    text = txt.Text;
                }
            }

            return text;
        }
        /// <summary>
        /// Gets a list of texts from the database identified by pFirstId and pLastId.
        /// </summary>
        /// <param name="pFirstId"></param>
        /// <param name="pLastId"></param>
        /// <returns></returns>
        public List<string> GetTextes(int pFirstId, int pLastId)
        {
            return GetTextes(pFirstId, pLastId, currentLanguageId);
        }
        /// <summary>
        /// Gets a list of texts from the database identified by pFirstId and pLastId.
        /// </summary>
        /// <param name="pFirstId"></param>
        /// <param name="pLastId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public List<string> GetTextes(int pFirstId, int pLastId, int pLanguageId)
        {
            List<string> list = null;
            string text = "";

            // Only a range of at least two ids builds a list: pFirstId equal to pLastId, or a
            // reversed range, returns null. Bounds are inclusive, so ids 10 to 12 give three
            // entries. An unresolved id still adds its text ("" when none), so list index i always
            // holds the text of id pFirstId + i.
            if (pLastId - pFirstId > 0)
            {
                list = new List<string>();
                for (; pFirstId <= pLastId; pFirstId++)
                {
                    // Same two-pass rule as GetText(pId), applied with pLanguageId as the first
                    // choice.
                    text = GetText(pFirstId, pLanguageId);
                    if (text == "")
                    {
                        text = GetText(pFirstId, 0);
                    }
                    list.Add(text);
                }
            }

            return list;
        }
        #endregion GetText

        #region GetText through mmi
        /// <summary>
        /// Gets the 'Message/Text[0]' in current mmi from its Id. 
        /// Nothing is returned if message is not found or if message has no Text.
        /// </summary>
        /// <param name="mmi"></param>
        /// <param name="targetTextId"></param>
        /// <returns></returns>
        public static string GetText(MMI mmi, int targetTextId)
        {
            string text = "";
            XmlCommon_Message msg = null;
            XmlCommon_MessageText txt = null;

            // -1 means no text; it returns "" without a lookup.
            if (targetTextId != -1)
            {
                // MMI.GetMessage returns null for a null mmi, so mmi.DefaultLanguageId is read
                // only after a message was found.
                msg = MMI.GetMessage(mmi, targetTextId);
                if (msg != null)
                {
                    //Gets Message/Text with appropriate LanguageId or first Text if language not found
                    txt = msg.MessageTextList.Find(temp => temp.LanguageId == mmi.DefaultLanguageId);
                    if (txt != null)
                    {
                        text = txt.Text;
                    }
                    else
                    {
                        // Requires at least one entry in MessageTextList; index 0 of an empty list
                        // throws.
                        text = msg.MessageTextList[0].Text;
                    }
                }
            }

            return text;
        }
        /// <summary>
        /// Gets the 'Message/Text[pLanguageId]' in current mmi from its Id. 
        /// Nothing is returned if message is not found or if message has no Text.
        /// </summary>
        /// <param name="mmi"></param>
        /// <param name="targetTextId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public static string GetText(MMI mmi, int targetTextId, int pLanguageId)
        {
            string text = "";
            XmlCommon_Message msg = null;
            XmlCommon_MessageText txt = null;

            if (targetTextId != -1)
            {
                // Order: pLanguageId, then mmi.DefaultLanguageId, then the first text. The
                // instance fields currentLanguageId and DefaultLanguageId play no part in this
                // static overload.
                msg = MMI.GetMessage(mmi, targetTextId);
                if (msg != null)
                {
                    //Gets Message/Text with appropriate LanguageId or first Text if language not found or prefereed langage or first text if language not found
                    txt = msg.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                    if (txt != null)
                    {
                        text = txt.Text;
                    }
                    else
                    {
                        txt = msg.MessageTextList.Find(temp => temp.LanguageId == mmi.DefaultLanguageId);
                        if (txt != null)
                        {
                            text = txt.Text;
                        }
                        else
                        {
                            // Requires at least one entry in MessageTextList; index 0 of an empty
                            // list throws.
                            text = msg.MessageTextList[0].Text;
                        }
                    }
                }
            }

            return text;
        }
        #endregion GetText through mmi

        #region Message manipulation
        /// <summary>
        /// Looks for pMessage in Messages files from which there is pMessagesTS and pMessagesVm. 
        /// If it finds message, loos for text in appropriate language. Otherwize, return LanguageNotFound (1)
        /// If it does not Find message,returns MessageNotFoundError (2).
        /// </summary>
        /// <param name="pMessagesTS"></param>
        /// <param name="pMessagesVM"></param>
        /// <param name="pMessageId"></param>
        /// <param name="pMessage"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.RetCodes GetMessage(XmlMessagesTS pMessagesTS, XmlMessagesVM pMessagesVM, int pMessageId, int pLanguageId, out string pMessage)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Message msg = null;
            XmlCommon_MessageText msgTxt = null;


            pMessage = "";
            // No language fallback happens here. A missing message gives MessageNotFound. A
            // message with no text in pLanguageId gives MessageNotFoundForLanguage. In both cases
            // pMessage stays "".
            ret = GetMessage(pMessagesTS, pMessagesVM, pMessageId, out msg);
            if (ret == GigaTouchGlobal.RetCodes.Ok && msg != null)
            {
                //message found
                msgTxt = msg.MessageTextList.Find(txt => txt.LanguageId == pLanguageId);
            }
            else
            {
                //Message not found
                ret = GigaTouchGlobal.RetCodes.MessageNotFound;
            }

            if (msgTxt != null)
            {
                //Language found
                pMessage = msgTxt.Text;
            }
            else if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                //language not found
                ret = GigaTouchGlobal.RetCodes.MessageNotFoundForLanguage;
            }


            return ret;
        }

        /// <summary>
        /// Gets an XmlCommon_Message from files identified by their id.
        /// </summary>
        /// <param name="mmi"></param>
        /// <param name="targetTextId"></param>
        /// <returns></returns>
        public static XmlCommon_Message GetMessage(MMI mmi, int targetTextId)
        {
            XmlCommon_Message msg = null;
            if (mmi != null)
            {
                //Text in TS
                if (mmi.MessagesTSXml != null && mmi.MessagesTSXml.Body != null && mmi.MessagesTS != null && mmi.MessagesTS.Messages != null)
                {
                    // TS is searched before VM, so an id present in both resolves to the TS
                    // message. Each source is used only when its Xml object, its Body and its
                    // parsed Messages list are all present.
                    msg = mmi.MessagesTS.Messages.Find(temp => (temp.Id == targetTextId));
                }

                if (msg == null &&
                    mmi.MessagesVMXml != null && mmi.MessagesVMXml.Body != null && mmi.MessagesVM != null && mmi.MessagesVM.Messages != null)
                {
                    msg = mmi.MessagesVM.Messages.Find(temp => (temp.Id == targetTextId));
                }
            }

            return msg;

        }

        public static GigaTouchGlobal.RetCodes GetMessage(XmlMessagesTS pMessagesTS, XmlMessagesVM pMessagesVM, int pMessageId, out XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            pMessage = null;

            if (pMessagesTS != null)
            {
                // A non-null pMessagesTS or pMessagesVM must have Body.Messages.Messages
                // populated; only the outer object is tested for null.
                pMessage = pMessagesTS.Body.Messages.Messages.Find(msg => msg.Id == pMessageId);
            }

            if (pMessage == null && pMessagesVM != null)
            {
                pMessage = pMessagesVM.Body.Messages.Messages.Find(msg => msg.Id == pMessageId);
            }

            // Always Ok. A missing message is signalled only by a null pMessage.
            return ret;
        }
        #endregion Message manipulation
        #endregion

        #region Picture
        #region GetPictureDefinition
        //Pictures
        /// <summary>
        /// Gets XmlCommon_Picture from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_Picture GetPictureDefinition(int pId)
        {
            int usedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;
            return GetPictureDefinition(pId, out usedLanguageId);
        }

        /// <summary>
        /// Gets XmlCommon_Picture from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pUsedLanguageId"></param>
        /// <returns></returns>
        public XmlCommon_Picture GetPictureDefinition(int pId, out int pUsedLanguageId)
        {
            // The first file whose MinId..MaxId range holds pId is chosen, tested in the order
            // Products, Categories, Promotions. The lookup then stays in that file even if it
            // lacks the item; unlike GetMessage, a miss does not move on to the next file. When no
            // range matches, pFile stays Unknown and the result is null.
            GigaTouchGlobal.PicturesFiles pFile = GigaTouchGlobal.PicturesFiles.Unknown;
            pUsedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;

            //What is the file to read in
            if (
                pFile == GigaTouchGlobal.PicturesFiles.Unknown &&
                PicturesProd != null && PicturesProd.MinId <= pId && pId <= PicturesProd.MaxId)
            {
                pFile = GigaTouchGlobal.PicturesFiles.Products;
            }
            if (
                pFile == GigaTouchGlobal.PicturesFiles.Unknown &&
                PicturesCat != null && PicturesCat.MinId <= pId && pId <= PicturesCat.MaxId)
            {
                pFile = GigaTouchGlobal.PicturesFiles.Categories;
            }

            if (
                pFile == GigaTouchGlobal.PicturesFiles.Unknown &&
                PicturesProm != null && PicturesProm.MinId <= pId && pId <= PicturesProm.MaxId)
            {
                pFile = GigaTouchGlobal.PicturesFiles.Promotions;
            }

            // This path always returns language_none in pUsedLanguageId, because
            // GetPictureDefinition(pFile, ...) only initializes it.
            return GetPictureDefinition(pFile, pId, out pUsedLanguageId);
        }
        #endregion GetPictureDefinition

        #region GetLanguagePictureDefinition
        /// <summary>
        /// Gets XmlCommon_LanguagePicture from single Id. 
        /// Bypasses file attributions.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId)
        {
            return GetLanguagePictureDefinition(pId, currentLanguageId);
        }

        /// <summary>
        /// Gets XmlCommon_LanguagePicture from single Id and language are known
        /// Bypasses file attributions.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, int pLanguageId)
        {
            int dummyId = GigaTouch.XmlConversion.XmlCommon.language_none;
            return GetLanguagePictureDefinition(pId, pLanguageId, out dummyId);
        }

        /// <summary>
        /// Gets XmlCommon_LanguagePicture from single Id and language are known
        /// Bypasses file attributions.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pLanguageId"></param>
        /// <param name="pUsedLanguageId"></param>
        /// <returns></returns>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            // Same routing as GetPictureDefinition: the first file whose range holds pId is the
            // only file searched, and no match gives Unknown and a null result.
            GigaTouchGlobal.PicturesFiles pFile = GigaTouchGlobal.PicturesFiles.Unknown;
            pUsedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;

            //What is the file to read in
            if (
                pFile == GigaTouchGlobal.PicturesFiles.Unknown &&
                PicturesProd != null && PicturesProd.MinId <= pId && pId <= PicturesProd.MaxId)
            {
                pFile = GigaTouchGlobal.PicturesFiles.Products;
            }

            if (
                pFile == GigaTouchGlobal.PicturesFiles.Unknown &&
                PicturesCat != null && PicturesCat.MinId <= pId && pId <= PicturesCat.MaxId)
            {
                pFile = GigaTouchGlobal.PicturesFiles.Categories;
            }

            if (
                pFile == GigaTouchGlobal.PicturesFiles.Unknown &&
                PicturesProm != null && PicturesProm.MinId <= pId && pId <= PicturesProm.MaxId)
            {
                pFile = GigaTouchGlobal.PicturesFiles.Promotions;
            }


            return GetLanguagePictureDefinition(pFile, pId, pLanguageId, out pUsedLanguageId);
        }
        #endregion GetLanguagePictureDefinition

        #region GetPictureDefinition(pFile)
        /// <summary>
        /// Get XmlCommon_Picture from single Id and pFile
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_Picture GetPictureDefinition(GigaTouchGlobal.PicturesFiles pFile, int pId)
        {
            XmlCommon_Picture pPicture = null;
            switch (pFile)
            {
                case GigaTouchGlobal.PicturesFiles.Products:
                    // The collection for pFile must be loaded, since no null check is made here.
                    // Unknown returns null.
                    pPicture = PicturesProd.GetItem(pId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Categories:
                    pPicture = PicturesCat.GetItem(pId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Promotions:
                    pPicture = PicturesProm.GetItem(pId);
                    break;
                default: break;
            }

            return pPicture;
        }
        /// <summary>
        /// Gets XmlCommon_Picture from single Id
        /// </summary>
        /// <param name="pFile"></param>
        /// <param name="pId"></param>
        /// <param name="pUsedLanguageId"></param>
        /// <returns></returns>
        public XmlCommon_Picture GetPictureDefinition(GigaTouchGlobal.PicturesFiles pFile, int pId, out int pUsedLanguageId)
        {
            XmlCommon_Picture pPicture = null;
            pUsedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;

            switch (pFile)
            {
                case GigaTouchGlobal.PicturesFiles.Products:
                    // The collection for pFile must be loaded. pUsedLanguageId is always
                    // language_none, whatever is found.
                    pPicture = PicturesProd.GetItem(pId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Categories:
                    pPicture = PicturesCat.GetItem(pId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Promotions:
                    pPicture = PicturesProm.GetItem(pId);
                    break;
                default: break;
            }

            return pPicture;
        }
        #endregion GetPictureDefinition(pFile)

        #region GetLanguagePictureDefinition(pFile)
        /// <summary>
        /// Gets XmlCommon_LanguagePicture from File, Id and language are known
        /// </summary>
        /// <param name="pFile"></param>
        /// <param name="pId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(GigaTouchGlobal.PicturesFiles pFile, int pId, int pLanguageId)
        {
            XmlCommon_LanguagePicture pPictureLang = null;

            switch (pFile)
            {
                case GigaTouchGlobal.PicturesFiles.Products:
                    // The collection for pFile must be loaded; Unknown returns null.
                    pPictureLang = PicturesProd.GetLanguageItem(pId, pLanguageId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Categories:
                    pPictureLang = PicturesCat.GetLanguageItem(pId, pLanguageId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Promotions:
                    pPictureLang = PicturesProm.GetLanguageItem(pId, pLanguageId);
                    break;
                default: break;
            }

            return pPictureLang;
        }

        /// <summary>
        /// Gets XmlCommon_LanguagePicture from File, Id and language are known
        /// </summary>
        /// <param name="pFile"></param>
        /// <param name="pId"></param>
        /// <param name="pLanguageId"></param>
        /// <param name="pUsedLanguageId"></param>
        /// <returns></returns>
        public XmlCommon_LanguagePicture GetLanguagePictureDefinition(GigaTouchGlobal.PicturesFiles pFile, int pId, int pLanguageId, out int pUsedLanguageId)
        {
            XmlCommon_LanguagePicture pPictureLang = null;

            pUsedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;

            switch (pFile)
            {
                case GigaTouchGlobal.PicturesFiles.Products:
                    pPictureLang = PicturesProd.GetLanguageItem(pId, pLanguageId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Categories:
                    pPictureLang = PicturesCat.GetLanguageItem(pId, pLanguageId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Promotions:
                    pPictureLang = PicturesProm.GetLanguageItem(pId, pLanguageId);
                    break;
                default: break;
            }

            if (pPictureLang != null)
            {
                // pUsedLanguageId reports pLanguageId only when a language entry exists, and
                // language_none otherwise.
                pUsedLanguageId = pLanguageId;
            }

            return pPictureLang;
        }
        #endregion GetLanguagePictureDefinition(pFile)

        #region Index
        public int GetPictureDefinitionIndex(GigaTouchGlobal.PicturesFiles pFile, int pId)
        {
            // Unknown gives -1. For the other files the value is whatever GetIndex returns.
            int index = -1;
            switch (pFile)
            {
                case GigaTouchGlobal.PicturesFiles.Products:
                    index = PicturesProd.GetIndex(pId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Categories:
                    index = PicturesCat.GetIndex(pId);
                    break;
                case GigaTouchGlobal.PicturesFiles.Promotions:
                    index = PicturesProm.GetIndex(pId);
                    break;
                default:
                    break;
            }


            return index;
        }
        #endregion Index

        #region Thumb
        //Specific
        /// <summary>
        /// Gets Picture object from gicen indentifier and the current language (preferred or default).
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public Image GetPictureThumb(int pId)
        {
            return GetPictureThumb(pId, currentLanguageId);
        }

        public Image GetPictureThumb(int pId, out int pUsedLanguageId)
        {
            return GetPictureThumb(pId, currentLanguageId, out pUsedLanguageId);
        }

        /// <summary>
        /// Gets Picture object from gicen indentifier and the comands specified language.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public Image GetPictureThumb(int pId, int pLanguageId)
        {
            int dummyId = GigaTouch.XmlConversion.XmlCommon.language_none;
            return GetPictureThumb(pId, pLanguageId, out dummyId);
        }

        /// <summary>
        /// Gets Picture object from gicen indentifier and the comands specified language.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pLanguageId"></param>
        /// <returns></returns>
        public Image GetPictureThumb(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            Image img = null;
            pUsedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;

            // language_none skips the language entry and goes straight to the picture-level thumb.
            if (pLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none)
            {
                XmlCommon_LanguagePicture lang;
                lang = GetLanguagePictureDefinition(pId, pLanguageId);
                if (lang != null)
                {
                    //Gets Thumb association - Default if not found
                    img = lang.Thumb;
                    // pUsedLanguageId names the language entry that was found even when its Thumb
                    // is null and the picture-level thumb is returned below.
                    pUsedLanguageId = pLanguageId;
                }
            }

            if (img == null)
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                {
                    //No language has provided a resultant thumb.
                    //Uses default thumb declared in "Picture/Thumb"
                    img = pic.Thumb;
                }
            }

            return img;
        }

        //Generic. Does not migh with language dependencies
        /// <summary>
        /// Gets an Image object from a predefinded Thumb image object, Grayscale flag and an image size
        /// </summary>
        /// <param name="pPic"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Image GetPictureThumb(XmlCommon_Picture pPic, bool pGrayScale, int pWidth, int pHeight)
        {
            Image thumb = null;
            if (pPic != null)
            {
                // Language entries are not consulted. Resizing and grayscale are left to
                // XmlCommon_Picture.GetThumb, and a null picture gives null.
                thumb = pPic.GetThumb(pGrayScale, pWidth, pHeight);
            }

            return thumb;
        }

        /// <summary>
        /// Gets a picture from its Id in the 'Picture/Thumb' property, then returns the picture in a preferred format.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pGrayScale"></param>
        /// <param name="pWidth"></param>
        /// <param name="pHeight"></param>
        /// <returns></returns>
        public Image GetPictureThumb(int pId, bool pGrayScale, int pWidth, int pHeight)
        {
            Image thumb = null;

            // The thumb always comes from Picture/Thumb through the id routing of
            // GetPictureDefinition, never from a language entry.
            XmlCommon_Picture pic = GetPictureDefinition(pId);
            if (pic != null)
            {
                thumb = pic.GetThumb(pGrayScale, pWidth, pHeight);
            }

            return thumb;
        }

        /// <summary>
        /// Gets an Image object from a predefinded Thumb image object
        /// </summary>
        /// <param name="pPic"></param>
        /// <returns></returns>
        public Image GetPictureThumb(XmlCommon_Picture pPic)
        {
            Image thumb = null;
            if (pPic != null)
            {
                thumb = pPic.Thumb;
            }

            return thumb;
        }
        #endregion Thumb

        #region Names/Paths
        /// <summary>
        /// Gets image DisplayName from given Id and curret language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that is FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPictureName(int pId)
        {
            return GetPictureName(pId, currentLanguageId);
        }
        /// <summary>
        /// Gets image DisplayName from given Id and current language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that if FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPictureName(int pId, int pLanguageId)
        {
            string name = null;
            // null marks that nothing has been found yet. An empty Name_ext from the language
            // entry is returned as is; only a null one falls back to the picture name. The method
            // returns null when the id resolves to no picture.
            if (pLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none)
            {
                XmlCommon_LanguagePicture lang;
                lang = GetLanguagePictureDefinition(pId, pLanguageId);
                if (lang != null)
                {
                    name = lang.Name_ext;
                }
            }

            if (name == null)
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                {
                    //No language has provided a name.
                    //Uses default name declared in "Picture/Name"
                    name = pic.Name_ext;
                }
            }

            return name;
        }

        /// <summary>
        /// Gets image Path from given Id and curret language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that is FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPicturePath(int pId)
        {
            return GetPicturePath(pId, currentLanguageId);
        }
        /// <summary>
        /// Gets image Path from given Id and current language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that if FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPicturePath(int pId, int pLanguageId)
        {
            string path = "";

            if (pLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none)
            {
                XmlCommon_LanguagePicture lang;
                lang = GetLanguagePictureDefinition(pId, pLanguageId);
                if (lang != null)
                {
                    path = lang.Path_Win;
                }
            }

            // Fallback happens only when path is exactly "". An empty language Path_Win falls
            // back, while a null one is returned as null.
            if (path == "")
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                {
                    //No language has provided a path.
                    //Uses default path declared in "Picture/Path"
                    path = pic.Path_Win;
                }
            }

            return path;
        }
        /// <summary>
        /// Gets image FullFileName from given Id and curret language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that is FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPictureFullName(int pId)
        {
            return GetPictureFullName(pId, currentLanguageId);
        }
        /// <summary>
        /// Gets image FullFileName from given Id and current language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that if FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPictureFullName(int pId, int pLanguageId)
        {
            int dummyId = GigaTouch.XmlConversion.XmlCommon.language_none;
            return GetPictureFullName(pId, pLanguageId, out dummyId);
        }
        /// <summary>
        /// Gets image FullFileName from given Id and current language. 
        /// Will serach for 'Picture', then for associated 'Current LanguagePicture'. 
        /// Note that if FileType is not image, it is impossible to return thumbnail.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string GetPictureFullName(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            string FullName = "";
            pUsedLanguageId = GigaTouch.XmlConversion.XmlCommon.language_none;

            //Gets FullFileName inbetween Picture.LanguagePicture association
            if (pLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none)
            {
                XmlCommon_LanguagePicture lang;
                lang = GetLanguagePictureDefinition(pId, pLanguageId);
                if (lang != null)
                {
                    FullName = lang.FullFileName;
                    // pUsedLanguageId names the language entry even when its FullFileName is ""
                    // and the picture-level name is used below.
                    pUsedLanguageId = pLanguageId;
                }
            }


            // Fallback happens only on "". A null FullFileName from the language entry is returned
            // as null.
            if (FullName == "")
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                {
                    //No language has provided a name.
                    //Uses default name declared in "Picture/Name"
                    FullName = pic.FullFileName;
                }
            }

            return FullName;
        }

        //Get FileLocation - Single target language
        public GigaTouchGlobal.MediaLocation GetPictureLocation(int pId)
        {
            return GetPictureLocation(pId, currentLanguageId);
        }

        public GigaTouchGlobal.MediaLocation GetPictureLocation(int pId, int pLanguageId)
        {
            // Repository is returned when neither a language entry nor a picture is found.
            GigaTouchGlobal.MediaLocation location = GigaTouchGlobal.MediaLocation.Repository;
            bool location_found = false;
            if (pLanguageId != GigaTouch.XmlConversion.XmlCommon.language_none)
            {
                //First looks for language specific location
                XmlCommon_LanguagePicture lang;
                lang = GetLanguagePictureDefinition(pId, pLanguageId);
                if (lang != null)
                {
                    // The language entry wins as soon as it exists, whatever its FileLocation
                    // value, because the fallback is keyed on location_found and not on the value.
                    location = lang.FileLocation;
                    location_found = true;
                }
            }

            if (!location_found)
            {
                XmlCommon_Picture pic = GetPictureDefinition(pId);
                if (pic != null)
                {
                    //No language has provided a location.
                    //Uses default location declared in "Picture/FileLocation"
                    location = pic.FileLocation;
                }
            }

            return location;
        }
        #endregion Names/Paths

        #region Size
        //Returns Natural Picture Size from given Id
        public void GetDefaultDesignSizes(GigaTouchGlobal.PicturesFiles pFile, int pDefaultPictureId, out int pWidth, out int pHeight)
        {
            XmlCommon_Picture pPicture = null;

            //Sets null case values
            pWidth = -1;
            pHeight = -1;

            pPicture = GetPictureDefinition(pFile, pDefaultPictureId);
            if (pPicture != null)
            {
                //Gets picture size 
                pWidth = pPicture.DesignWidth;
                pHeight = pPicture.DesignHeight;
            }
        }
        #endregion Size
        #endregion Picture

        #region Price
        /// <summary>
        /// Gets XmlCommon_Price from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_Price GetPrice(int pId)
        {
            XmlCommon_Price pPrice = null;
            GigaTouchGlobal.PricesFiles pFile;

            // Any non-Ok code turns the result into null, so a failure and a missing price look
            // the same here.
            if (GetPrice(pId, out pFile, out pPrice) != GigaTouchGlobal.RetCodes.Ok)
            {
                pPrice = null;
            }
            return pPrice;
        }

        public GigaTouchGlobal.RetCodes GetPrice(int pId, out XmlCommon_Price pPrice)
        {
            GigaTouchGlobal.PricesFiles pFile = GigaTouchGlobal.PricesFiles.Unknown;
            return GetPrice(pId, out pFile, out pPrice);
        }

        /// <summary>
        /// Gets XmlCommon_Price from single Id. pFile gives is which file pId belongs.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pFile"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetPrice(int pId, out GigaTouchGlobal.PricesFiles pFile, out XmlCommon_Price pPrice)
        {
            //Return value, may be modified by Exception Management routine.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            bool found = false;

            pFile = GigaTouchGlobal.PricesFiles.Unknown;
            // This placeholder is replaced or set to null below. After an exception it can reach
            // the caller with the error code.
            pPrice = new XmlCommon_Price();

            try
            {
                if (pPrice != null)
                {
                    // Only Products and Promotions hold prices; Categories are never searched. As
                    // with messages, a file is consulted only when pId is inside its range, and a
                    // miss moves on to the next file.
                    if (!found && PricesProd != null && PricesProd.MinId <= pId && pId <= PricesProd.MaxId)
                    {
                        pPrice = PricesProd.GetPrice(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pPrice != null)
                        {
                            pFile = GigaTouchGlobal.PricesFiles.Products;
                            found = true;
                        }
                    }

                    if (!found && PricesProm != null && PricesProm.MinId <= pId && pId <= PricesProm.MaxId)
                    {
                        pPrice = PricesProm.GetPrice(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pPrice != null)
                        {
                            pFile = GigaTouchGlobal.PricesFiles.Promotions;
                            found = true;
                        }
                    }
                    //No Price found in any files.
                    if (!found)
                    {
                        pFile = GigaTouchGlobal.PricesFiles.Unknown;
                        pPrice = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // A missing price returns Ok, with pPrice null and pFile Unknown.
            return ret;
        }


        /// <summary>
        /// Gets decimal Price Value from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public decimal GetPriceValue(int pId)
        {
            GigaTouchGlobal.PricesFiles pFile = GigaTouchGlobal.PricesFiles.Unknown;
            XmlCommon_Price pPrice = null;
            // 0 is returned both for a missing price and for a price of zero. Use GetPrice to tell
            // them apart.
            decimal pPriceValue = 0.0M;

            if (GetPrice(pId, out pFile, out pPrice) != GigaTouchGlobal.RetCodes.Ok)
            {
                pPrice = null;
            }

            if (pPrice != null)
            {
                pPriceValue = pPrice.PriceValue;
            }
            return pPriceValue;
        }
        #endregion Price

        #region PriceLine
        /// <summary>
        /// Gets XmlCommon_PriceLine from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_PriceLine GetPriceLine(int pId)
        {
            XmlCommon_PriceLine pPriceLine = null;
            GigaTouchGlobal.PriceLinesFiles pFile;

            if (GetPriceLine(pId, out pFile, out pPriceLine) != GigaTouchGlobal.RetCodes.Ok)
            {
                pPriceLine = null;
            }
            return pPriceLine;
        }

        public GigaTouchGlobal.RetCodes GetPriceLine(int pId, out XmlCommon_PriceLine pPriceLine)
        {
            GigaTouchGlobal.PriceLinesFiles pFile = GigaTouchGlobal.PriceLinesFiles.Unknown;
            return GetPriceLine(pId, out pFile, out pPriceLine);
        }


        /// <summary>
        /// Gets XmlCommon_PriceLine from single Id. pFile gives is which file pId belongs.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pFile"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetPriceLine(int pId, out GigaTouchGlobal.PriceLinesFiles pFile, out XmlCommon_PriceLine pPriceLine)
        {
            //Return value, may be modified by Exception Management routine.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            bool found = false;

            pFile = GigaTouchGlobal.PriceLinesFiles.Unknown;
            pPriceLine = new XmlCommon_PriceLine();

            try
            {
                if (pPriceLine != null)
                {
                    // Only Products and Promotions hold price lines. A file is used only when pId
                    // is inside its range, and a miss moves on to the next file.
                    if (!found && PriceLinesProd != null && PriceLinesProd.MinId <= pId && pId <= PriceLinesProd.MaxId)
                    {
                        pPriceLine = PriceLinesProd.GetPriceLine(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pPriceLine != null)
                        {
                            pFile = GigaTouchGlobal.PriceLinesFiles.Products;
                            found = true;
                        }
                    }

                    if (!found && PriceLinesProm != null && PriceLinesProm.MinId <= pId && pId <= PriceLinesProm.MaxId)
                    {
                        pPriceLine = PriceLinesProm.GetPriceLine(pId);
                        if (ret == GigaTouchGlobal.RetCodes.Ok && pPriceLine != null)
                        {
                            pFile = GigaTouchGlobal.PriceLinesFiles.Promotions;
                            found = true;
                        }
                    }
                    //No PriceLine found in any files.
                    if (!found)
                    {
                        pFile = GigaTouchGlobal.PriceLinesFiles.Unknown;
                        pPriceLine = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // A missing price line returns Ok, with pPriceLine null and pFile Unknown.
            return ret;
        }


        /// <summary>
        /// Gets int PriceLine Value from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public int GetPriceLineValue(int pId)
        {
            GigaTouchGlobal.PriceLinesFiles pFile = GigaTouchGlobal.PriceLinesFiles.Unknown;
            XmlCommon_PriceLine pPriceLine = null;
            // 0 is returned both for a missing price line and for a value of zero.
            int pPriceLineValue = 0;

            if (GetPriceLine(pId, out pFile, out pPriceLine) != GigaTouchGlobal.RetCodes.Ok)
            {
                pPriceLine = null;
            }

            if (pPriceLine != null)
            {
                pPriceLineValue = pPriceLine.PriceLineValue;
            }
            return pPriceLineValue;
        }
        #endregion PriceLine

        #region TimeBand
        public XmlPromotions_TimeBand GetTimeBand(int pId)
        {
            XmlPromotions_TimeBand pTimeBand = null;

            if (GetTimeBand(pId, out pTimeBand) != GigaTouchGlobal.RetCodes.Ok)
            {
                pTimeBand = null;
            }

            return pTimeBand;
        }

        /// <summary>
        /// Gets XmlPromotions_TimeBand from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pTimeBand"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetTimeBand(int pId, out XmlPromotions_TimeBand pTimeBand)
        {
            //Return value, may be modified by Exception Management routine.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // When TimeBands is null, the out value stays this empty XmlPromotions_TimeBand, not
            // null, and the code is Ok. GetTimeBand(pId) then returns that empty object too.
            pTimeBand = new XmlPromotions_TimeBand();

            try
            {
                if (pTimeBand != null && TimeBands != null)
                {
                    pTimeBand = TimeBandsXml.GetTimeBand(pId);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        public string GetTimeBandLocalizedString(int pId)
        {
            XmlPromotions_TimeBand pTimeBand = null;
            // "" is returned when the time band cannot be resolved, and also when its
            // LocalizedString is empty.
            string text = "";
            if (GetTimeBand(pId, out pTimeBand) != GigaTouchGlobal.RetCodes.Ok)
            {
                pTimeBand = null;
            }

            if (pTimeBand != null)
            {
                text = pTimeBand.LocalizedString;
            }

            return text;
        }
        #endregion TimeBand

        #region Product
        /// <summary>
        /// Gets XmlCommon_Product from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public XmlCommon_Product GetProduct(int pId)
        {
            XmlCommon_Product pProduct = null;

            if (GetProduct(pId, out pProduct) != GigaTouchGlobal.RetCodes.Ok)
            {
                pProduct = null;
            }
            return pProduct;
        }

        /// <summary>
        /// Gets XmlCommon_Product from single Id
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetProduct(int pId, out XmlCommon_Product pProduct)
        {
            //Return value, may be modified by Exception Management routine.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // When Products is null, the out value stays this empty XmlCommon_Product, not null,
            // with Ok. GetProduct(pId) therefore returns a non-null empty product in that case.
            pProduct = new XmlCommon_Product();

            try
            {
                if (pProduct != null && Products != null)
                {
                    pProduct = productsXml.GetProduct(pId);
                }
            }
            catch (Exception ex)
            {
                // If productsXml.GetProduct throws, pProduct keeps the empty placeholder. The
                // single-argument overload replaces it with null only when this code is not Ok.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        #endregion Product
    }
}
