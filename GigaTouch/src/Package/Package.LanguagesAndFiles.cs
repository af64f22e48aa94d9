/*
 * Routes message saves and picture or animation location changes to the languages, database and
 * mmi objects, and reads language entries for display. Also relocates package media and keeps a
 * list of files to delete on save. The language helpers look an entry up through Languages and
 * turn its text or picture ids into strings or images, with fallbacks for unset ids. Many methods
 * log caught exceptions through GigaTouchGlobal.WriteException and return its code, and multi-step
 * methods stop at the first result that is not Ok.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch;
using GigaTouch.XmlConversion;
using GigaTouch.ReviewPanel;
using GigaTouch.Localization;

namespace GigaTouch.Package
{
    public partial class Package
    {
        /// <summary>
        /// Passes the package's current default language, so DefaultLanguageId stays as it is.
        /// </summary>
        public RetCodes SaveMessages(XmlCommon_Messages pMessages, bool pForceIfNotEdited)
        {
            return SaveMessages(pMessages, this.DefaultLanguageId, pForceIfNotEdited);
        }

        /// <summary>
        /// Stores pDefaultLanguageId first, then saves each message that was edited or, when
        /// pForceIfNotEdited is set, each one that is not read-only. The loop stops at the first
        /// failing save and leaves later messages unsaved. A null message collection only updates
        /// the default language.
        /// </summary>
        public RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId, bool pForceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && this.DefaultLanguageId != pDefaultLanguageId)
                {
                    this.DefaultLanguageId = pDefaultLanguageId;
                }

                if (ret == RetCodes.Ok && pMessages != null && pMessages.Messages != null)
                {
                    for (int i = 0; i < pMessages.Messages.Count; i++)
                    {
                        if (pMessages.Messages[i].Edited || (pForceIfNotEdited && !pMessages.Messages[i].ReadOnly))
                        {
                            ret = SaveMessage(pMessages.Messages[i]);
                        }

                        if (ret != RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Tests the id against each Min/Max range in a fixed order (languages, products,
        /// categories, promotions, then TS), and the first range that contains it wins. An id in
        /// none of them goes to the VM file when the mmi has one, and otherwise stays Unknown. For
        /// example, if languages span 0 to 999 and products 1000 to 1999, id 1500 goes to Products.
        /// </summary>
        private RetCodes SaveMessage(XmlCommon_Message pMessage)
        {
            RetCodes ret = RetCodes.Ok;
            MessagesFiles file = MessagesFiles.Unknown;

            try
            {
                if (pMessage != null)
                {
                    if (file == MessagesFiles.Unknown && this.languages != null && this.languages.MessagesLang != null && this.languages.MessagesLang.MinId <= pMessage.Id && pMessage.Id <= this.languages.MessagesLang.MaxId) file = MessagesFiles.Languages;
                    if (file == MessagesFiles.Unknown && this.database != null && this.database.MessagesProd != null && this.database.MessagesProd.MinId <= pMessage.Id && pMessage.Id <= this.database.MessagesProd.MaxId) file = MessagesFiles.Products;
                    if (file == MessagesFiles.Unknown && this.database != null && this.database.MessagesCat != null && this.database.MessagesCat.MinId <= pMessage.Id && pMessage.Id <= this.database.MessagesCat.MaxId) file = MessagesFiles.Categories;
                    if (file == MessagesFiles.Unknown && this.database != null && this.database.MessagesProm != null && this.database.MessagesProm.MinId <= pMessage.Id && pMessage.Id <= this.database.MessagesProm.MaxId) file = MessagesFiles.Promotions;
                    if (file == MessagesFiles.Unknown && this.mmi != null && this.mmi.MessagesTS != null && this.mmi.MessagesTS.MinId <= pMessage.Id && pMessage.Id <= this.mmi.MessagesTS.MaxId) file = MessagesFiles.Ts;
                    if (file == MessagesFiles.Unknown && this.mmi != null && this.mmi.MessagesVM != null) file = MessagesFiles.Vm;
                    ret = this.SaveMessage(file, pMessage);
                }
            }
            catch(Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Unknown is sent to the mmi along with Ts and Vm. Each target also receives pFile, and a
        /// null message returns Ok without saving.
        /// </summary>
        private RetCodes SaveMessage(MessagesFiles pFile, XmlCommon_Message pMessage)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (pMessage != null)
                {
                    switch (pFile)
                    {
                        case MessagesFiles.Languages:
                            ret = this.languages.SaveMessage(pFile, pMessage);
                            break;

                        case MessagesFiles.Products:
                        case MessagesFiles.Categories:
                        case MessagesFiles.Promotions:
                            ret = this.database.SaveMessage(pFile, pMessage);
                            break;

                        case MessagesFiles.Unknown:
                        case MessagesFiles.Ts:
                        case MessagesFiles.Vm:
                            ret = this.mmi.SaveMessage(pFile, pMessage);
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
     
        public int GetLanguagenIdex(int pLanguageId)
        {
            return this.Languages.GetLanguageIndex(pLanguageId);
        }

        public XmlCommon_Language GetLanguage(int pLanguageId)
        {
            return this.Languages.GetLanguage(pLanguageId);
        }
        /// <summary>
        /// Gets the button definition from the mmi and looks up its LanguageId. Returns null when
        /// there is no mmi or the button is not found.
        /// </summary>
        public XmlCommon_Language GetLanguage(StateMachineObjectDefinition pButton)
        {
            XmlStateMachine_Button xmlButton = null;
            XmlCommon_Language xmlLanguage = null;

            if (this.mmi != null)
            {
                xmlButton = this.mmi.GetButton(pButton);
            }

            if (xmlButton != null)
            {
                xmlLanguage = this.GetLanguage(xmlButton.LanguageId);
            }

            return xmlLanguage;
        }

        /// <summary>
        /// An id of -1 is read as language 0. A language with a TextId gets its name from GetText,
        /// otherwise from its Description. An unknown language gives null.
        /// </summary>
        public string GetLanguageName(int pLanguageId)
        {
            string ret = null;
            if (pLanguageId == -1) pLanguageId = 0;

            XmlCommon_Language xmlLanguage = GetLanguage(pLanguageId);
            
            if (xmlLanguage != null)
            {
                if (xmlLanguage.TextId != -1)
                {
                    ret = this.GetText(xmlLanguage.TextId);
                }
                else
                {
                    ret = xmlLanguage.Description;
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps -1 to 0 as GetLanguageName does. A language without a picture gets the built-in
        /// NoPicture image, while an unknown language gives null, so the two cases stay
        /// distinguishable.
        /// </summary>
        public Image GetLanguageFlag(int pLanguageId)
        {
            Image ret = null;
            if (pLanguageId == -1) pLanguageId = 0;

            XmlCommon_Language xmlLanguage = GetLanguage(pLanguageId);

            if (xmlLanguage != null)
            {
                if (xmlLanguage.PictureId != -1)
                {
                    ret = this.GetPictureThumb(xmlLanguage.PictureId);
                }
                else 
                {
                    ret = Properties.Resources.NoPicture;
                }
            }

            return ret;
        }

        /// <summary>
        /// Unlike the overload above, this one does not map -1 to language 0. pMissingFlag is true
        /// when the placeholder is used and otherwise takes whatever GetPictureThumb reports. It
        /// stays false when the language is not found.
        /// </summary>
        public Image GetLanguageFlag(int pLanguageId, out bool pMissingFlag)
        {
            Image ret = null;
            pMissingFlag = false;

            XmlCommon_Language xmlLanguage = GetLanguage(pLanguageId);

            if (xmlLanguage != null)
            {
                if (xmlLanguage.PictureId != -1)
                {
                    ret = this.GetPictureThumb(xmlLanguage.PictureId, out pMissingFlag);
                }
                else
                {
                    ret = Properties.Resources.NoPicture;
                    pMissingFlag = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses the pressed-state picture, with NoPicture when PressedPictureId is unset. Here -1
        /// is not mapped to 0.
        /// </summary>
        public Image GetLanguagePressedFlag(int pLanguageId)
        {
            Image ret = null;

            XmlCommon_Language xmlLanguage = GetLanguage(pLanguageId);

            if (xmlLanguage != null)
            {
                if (xmlLanguage.PressedPictureId != -1)
                {
                    ret = this.GetPictureThumb(xmlLanguage.PressedPictureId);
                }
                else
                {
                    ret = Properties.Resources.NoPicture;
                }
            }

            return ret;
        }

        /// <summary>
        /// An unknown language counts as inactive, and GetLanguageVisible likewise treats it as
        /// hidden.
        /// </summary>
        public bool GetLanguageActive(int pLanguageId)
        {
            bool ret = false;

            XmlCommon_Language xmlLanguage = GetLanguage(pLanguageId);

            if (xmlLanguage != null)
            {
                ret = xmlLanguage.Active;
            }

            return ret;
        }

        public bool GetLanguageVisible(int pLanguageId)
        {
            bool ret = false;

            XmlCommon_Language xmlLanguage = GetLanguage(pLanguageId);

            if (xmlLanguage != null)
            {
                ret = xmlLanguage.Visible;
            }

            return ret;
        }

        /// <summary>
        /// Reads languages from a settings folder without a loaded package. Languages.xml is tried
        /// first; if it yields no languages because it is absent, fails to open or load, or is
        /// empty, Global.xml is read and its Body.Languages used, and the return code then reflects
        /// that attempt. FileDoesNotExist comes only when Global.xml is needed and absent, and a
        /// missing folder gives FolderDoesNotExist.
        /// </summary>
        public static RetCodes ForceRead_Languages(string pSettingsPath, out XmlCommon_Languages pLanguages)
        {
            RetCodes ret = RetCodes.Ok;
            List<string> missingFiles = null;

            pLanguages = null;

            if (Directory.Exists(pSettingsPath))
            {
                // Trailing backslashes are trimmed first, so exactly one separator joins the
                // folder and the file name.
                if (File.Exists(pSettingsPath.TrimEnd(new char[] { '\\' }) + "\\Languages.xml"))
                {
                    XmlLanguages xmlLanguages = new XmlLanguages();

                    ret = xmlLanguages.Open(pSettingsPath, "Languages.xml", out missingFiles);

                    if (ret == RetCodes.Ok)
                    {
                        ret = xmlLanguages.Load(pSettingsPath);

                        if (ret == RetCodes.Ok && xmlLanguages != null)
                        {
                            if (xmlLanguages.Languages != null)
                            {
                                pLanguages = new XmlCommon_Languages(xmlLanguages.Languages);
                            }

                            xmlLanguages.Close();
                        }
                    }
                    else
                    {
                        ret = RetCodes.Fail;
                    }
                }

                if (pLanguages == null)
                {
                    if (File.Exists(pSettingsPath.TrimEnd(new char[] { '\\' }) + "\\Global.xml"))
                    {
                        XmlGlobal xmlGlobalLanguages = new XmlGlobal();

                        ret = xmlGlobalLanguages.Open(pSettingsPath, "Global.xml", out missingFiles);

                        if (ret == RetCodes.Ok)
                        {
                            ret = xmlGlobalLanguages.Load(pSettingsPath);

                            if (ret == RetCodes.Ok && xmlGlobalLanguages != null)
                            {
                                if (xmlGlobalLanguages.Body != null && xmlGlobalLanguages.Body.Languages != null)
                                {
                                    pLanguages = new XmlCommon_Languages(xmlGlobalLanguages.Body.Languages);
                                }

                                xmlGlobalLanguages.Close();
                            }
                        }
                        else
                        {
                            ret = RetCodes.Fail;
                        }
                    }
                    else 
                    {
                        ret = RetCodes.FileDoesNotExist;
                    }
                }
            }
            else
            {
                ret = RetCodes.FolderDoesNotExist;
            }

            return ret;
        }

        /// <summary>
        /// Stores the new relative path and name before FullRepositoryPath and FullUnpackedPath are
        /// read. It then moves mmi, database and review media in that order, stopping at the first
        /// failure. Null members are skipped.
        /// </summary>
        internal RetCodes Move(string pNewRelativePath, string pNewName)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                this.relativePath = pNewRelativePath;
                this.name = pNewName;

                if (ret == RetCodes.Ok && this.mmi != null)
                {
                    ret = this.mmi.Move(this.FullRepositoryPath, this.FullUnpackedPath);
                }
                if (ret == RetCodes.Ok && this.database != null)
                {
                    ret = this.database.Move(this.FullRepositoryPath, this.FullUnpackedPath);
                }
                if (ret == RetCodes.Ok && this.packageReview != null)
                {
                    ret = this.packageReview.Move(this.FullRepositoryPath, this.FullUnpackedPath);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Marks only mmi and database media as held in the repository; unlike Move, the review
        /// object is not included.
        /// </summary>
        internal RetCodes MoveToRepository()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && this.mmi != null)
                {
                    ret = this.mmi.MoveToRepository();
                }
                if (ret == RetCodes.Ok && this.database != null)
                {
                    ret = this.database.MoveToRepository();
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// MMI and Languages each go to their own object, while products, categories and promotions
        /// share the database, which also receives pFile. A value that matches no case returns Ok
        /// without changing anything.
        /// </summary>
        public RetCodes UpdatePictureLocation(string pTargetPictureName, MediaLocation pNewLocation, PicturesFiles pFile)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                switch (pFile)
                {
                    case PicturesFiles.MMI:
                        ret = this.mmi.UpdatePictureLocation(pTargetPictureName, pNewLocation);
                        break;

                    case PicturesFiles.Languages:
                        ret = this.languages.UpdatePictureLocation(pTargetPictureName, pNewLocation);
                        break;

                    case PicturesFiles.Products:
                    case PicturesFiles.Categories:
                    case PicturesFiles.Promotions:
                        ret = this.database.UpdatePictureLocation(pTargetPictureName, pNewLocation, pFile);
                        break;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Animation locations are updated in the mmi object only, so no file kind is passed.
        /// </summary>
        public RetCodes UpdateAnimationLocation(string pTargetPictureName, MediaLocation pNewLocation)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = this.mmi.UpdateAnimationLocation(pTargetPictureName, pNewLocation);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Builds one list item per language, with its id as the data value, its name as the text
        /// and its flag as the image. With no languages it returns null. If an exception occurs, it
        /// is logged and the items built so far are returned.
        /// </summary>
        private LanguageValues XmlLanguagesToLanguageValues()
        {
            LanguageValues values = null;
            LanguageValue value = null;

            try
            {
                if (this.Languages != null && this.Languages.Languages != null)
                {
                    values = new LanguageValues();
                    for (int i = 0; i < this.Languages.Languages.Count; i++)
                    {
                        value = new LanguageValue();
                        value.DataValue = this.Languages.Languages[i].Id;
                        value.DisplayText = this.GetLanguageName(this.Languages.Languages[i].Id);
                        value.Appearance.Image = this.GetLanguageFlag(this.Languages.Languages[i].Id);

                        values.ValueListItems.Add(value);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return values;
        }

        /// <summary>
        /// Builds an Id, Flag and Name table and drops the Flag column when at least half the
        /// languages lack a picture. "Half" uses integer division: with 5 languages, 2 missing
        /// flags are enough, and with 0 or 1 language the column is always dropped.
        /// </summary>
        private System.Data.DataTable XmlLanguagesToLanguageTable()
        {
            System.Data.DataTable table = null;
            System.Data.DataRow row = null;

            int missingImagesCount = 0;
            bool missingFlag = false;

            try
            {
                if (this.Languages != null && this.Languages.Languages != null)
                {
                    table = new System.Data.DataTable();
                    table.Columns.Add(new System.Data.DataColumn("Id", typeof(int)));
                    table.Columns.Add(new System.Data.DataColumn("Flag", typeof(Image)));
                    table.Columns.Add(new System.Data.DataColumn("Name", typeof(string)));

                    for (int i = 0; i < this.Languages.Languages.Count; i++)
                    {
                        row = table.NewRow();
                        row["Id"] = this.Languages.Languages[i].Id;
                        row["Flag"] = this.GetLanguageFlag(this.Languages.Languages[i].Id, out missingFlag);
                        if (missingFlag) missingImagesCount++;
                        row["Name"] = this.GetLanguageName(this.Languages.Languages[i].Id);

                        table.Rows.Add(row);
                    }

                    if (missingImagesCount >= (this.Languages.Languages.Count / 2))
                    {
                        table.Columns.RemoveAt(1);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return table;
        }

        /// <summary>
        /// Adds each path in order, stops at the first failure, and ignores a null list.
        /// </summary>
        public RetCodes AddFileToDeleteOnSave(List<string> pFiles)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (pFiles != null)
                {
                    foreach (string fi in pFiles)
                    {
                        ret = this.AddFileToDeleteOnSave(fi);
                        if (ret != RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Creates the list on first use and records the path only if the file exists at the time
        /// of the call. The same path added twice is stored twice.
        /// </summary>
        public RetCodes AddFileToDeleteOnSave(string pFullFileName)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (this.filesToDeleteOnSave == null) this.filesToDeleteOnSave = new List<string>();

                if (SystemUtil.FileExists(pFullFileName))
                {
                    this.filesToDeleteOnSave.Add(pFullFileName);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Removes every entry equal to the path, compared exactly and case-sensitively. After
        /// RemoveAt the next entry shifts into position i, so i steps back to test it; without
        /// that, adjacent duplicates would be missed.
        /// </summary>
        public RetCodes RemoveFileToDeleteOnSave(string pFullFileName)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (filesToDeleteOnSave != null)
                {
                    for (int i = 0; i < this.filesToDeleteOnSave.Count; i++)
                    {
                        if (this.filesToDeleteOnSave[i] == pFullFileName)
                        {
                            this.filesToDeleteOnSave.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

    }
}
