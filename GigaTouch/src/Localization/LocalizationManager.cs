/*
 * Keeps the application's current language and culture in static state and serves translated
 * strings from an embedded resource set. Init records the starting culture, fixes English as the
 * fallback, creates the ResourceManager and then assigns ActualLanguage. That assignment flips the
 * Active flags in the GigaTouchLanguages array, switches the current thread's culture through
 * SetCulture and reloads the shared GigaTouchGlobal strings through InitGeneralMessages. GetString
 * reads from the active culture and falls back to English. The other helpers map a numeric
 * language id to a display name, flag bitmaps or a culture name, and GigaTouchLanguageReference
 * holds one language's id, name, images and selection state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Win;


namespace GigaTouch.Localization
{
    public static class LocalizationManager
    {
        /// <summary>
        /// Ids are plain integers, not positions in GigaTouchLanguages: German has id 5 but sits at
        /// index 3 of that array. The value -1 means no language: ActualLanguage returns it when no
        /// entry is active, and the copy constructor uses it for a null source.
        /// </summary>
        public const int LanguageId_nn = -1;
        public const int LanguageId_EN = 0;
        public const int LanguageId_IT = 1;
        public const int LanguageId_FR = 2;
        public const int LanguageId_ES = 3;
        public const int LanguageId_PT = 4;
        public const int LanguageId_DE = 5;

        /// <summary>
        /// The language ids under the names RegistrationModule casts to int.
        /// </summary>
        public enum Languages
        {
            /// <summary>
            /// Only English has a name here. Its value 0 equals LanguageId_EN, so a cast to int
            /// yields an id that the ActualLanguage setter and the lookup methods accept.
            /// </summary>
            LG_ENG = LanguageId_EN
        }
        
        // inizializzo l'array delle lingue supportate nell'ordine in cui verranno mostrate nella GUI
        private static GigaTouchLanguageReference[] GigaTouchLanguages = new GigaTouchLanguageReference[]{new GigaTouchLanguageReference(LocalizationManager.LanguageId_EN),
                                                                                                          new GigaTouchLanguageReference(LocalizationManager.LanguageId_IT),
                                                                                                          new GigaTouchLanguageReference(LocalizationManager.LanguageId_FR),
                                                                                                          new GigaTouchLanguageReference(LocalizationManager.LanguageId_DE),
                                                                                                          new GigaTouchLanguageReference(LocalizationManager.LanguageId_ES),
                                                                                                          new GigaTouchLanguageReference(LocalizationManager.LanguageId_PT)};
        
        private static CultureInfo originalCulture = null;
        /// <summary>
        /// Culture passed explicitly to every resource lookup and read by GetDecimalSeparator;
        /// SetCulture replaces it. Like resManager, it stays null until Init runs, so Init must
        /// come before any GetString call.
        /// </summary>
        private static CultureInfo actualCulture = null;
        /// <summary>
        /// English culture that GetString retries with when a lookup in actualCulture throws.
        /// </summary>
        private static CultureInfo defaultCulture = null;
        private static ResourceManager resManager = null;

        /// <summary>
        /// The getter scans every entry without stopping, so if more than one is Active the last
        /// one in array order wins. With none active it returns LanguageId_nn.
        /// </summary>
        public static int ActualLanguage
        {
            get
            {
                int nRetLanguage = LanguageId_nn;
                if (GigaTouchLanguages != null)
                {
                    for (int nIndex = 0; nIndex < GigaTouchLanguages.Length; nIndex++)
                    {
                        if (GigaTouchLanguages[nIndex].Active)
                        {
                            nRetLanguage = GigaTouchLanguages[nIndex].Id;
                        }
                    }
                }

                return nRetLanguage;
            }
            // Marks the entry whose id matches as Active and clears all others, then switches
            // culture and reloads the shared strings. An id not in the array leaves every entry
            // inactive and passes an empty culture name to SetCulture.
            set
            {
                if (GigaTouchLanguages != null)
                {
                    for (int nIndex = 0; nIndex < GigaTouchLanguages.Length; nIndex++)
                    {
                        if (GigaTouchLanguages[nIndex].Id == value)
                        {
                            GigaTouchLanguages[nIndex].Active = true;
                        }
                        else
                        {
                            GigaTouchLanguages[nIndex].Active = false;
                        }
                    }
                }

                SetCulture(LocalizationManager.GetCultureNameFromLanguageId(value));

                // Must follow SetCulture, since InitGeneralMessages looks its strings up through
                // the actualCulture that SetCulture has just replaced.
                InitGeneralMessages();
            }
        }

        public static List<GigaTouchLanguageReference> ActualLanguages
        {
            get
            {
                List<GigaTouchLanguageReference> pRetListOfLanguages = null;
                if (GigaTouchLanguages != null)
                {
                    // Array.Clone is shallow, so the new list holds the same
                    // GigaTouchLanguageReference objects as the internal array. Changing an item's
                    // Active through it alters the stored flag directly, without the culture
                    // switch that only the setters perform.
                    pRetListOfLanguages = new List<GigaTouchLanguageReference>((GigaTouchLanguageReference[])GigaTouchLanguages.Clone());
                }
                return pRetListOfLanguages;
            }
            set
            {
                // Applied only when the list has exactly as many items as the array. Items are
                // matched by position, and an item whose Id differs from the entry at the same
                // index is skipped.
                if (GigaTouchLanguages != null && value != null && GigaTouchLanguages.Length == value.Count)
                {
                    for (int nIndex = 0; nIndex < GigaTouchLanguages.Length; nIndex++)
                    {
                        if (GigaTouchLanguages[nIndex].Id == value[nIndex].Id)
                        {
                            GigaTouchLanguages[nIndex].Active = value[nIndex].Active;
                            // Every active item switches the culture in turn, so with several
                            // active items the last one in array order decides the culture.
                            if (value[nIndex].Active)
                            {
                                SetCulture(LocalizationManager.GetCultureNameFromLanguageId(value[nIndex].Id));
                            }
                            // Runs once per matched item, reloading the shared strings in whatever
                            // culture is current at that point.
                            InitGeneralMessages();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting this replaces only the culture used for lookups. It changes neither the thread
        /// cultures nor any Active flag, so ActualLanguage can afterwards name a different
        /// language.
        /// </summary>
        public static CultureInfo ActualCulture
        {
            set {
                actualCulture = value;
            }
            get {
                return actualCulture;
            }
        }

        public static string ExportAsImageFilter
        {
            get
            {
                // Builds a file dialog filter in description|pattern form: the text before the bar
                // is the translated label shown to the user, and the part after it is the pattern
                // that selects files.
                return GetString("JpgFiles") + " (*.Jpg; *.Jpeg)|*.jpg";
            }
        }

        /// <summary>
        /// Returns Ok on success. If any step throws, the exception is logged, its code from
        /// WriteException is returned, and the steps after it are skipped.
        /// </summary>
        public static GigaTouchGlobal.RetCodes Init(Assembly AssemblyRef, int targetLanguage)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
 
            try
            {
                //Inizializza le variabili
                originalCulture = Application.CurrentCulture;

                // la cultura di Default dell'applicazione è l'inglese
                defaultCulture = new CultureInfo(LocalizationManager.GetCultureNameFromLanguageId(LocalizationManager.LanguageId_EN));

                // Base name under which the ResourceManager looks up the neutral and per-culture
                // resource sets of AssemblyRef.
                resManager = new ResourceManager("GigaTouch.Localization.Resources", AssemblyRef);

                // Assigned last because the setter calls InitGeneralMessages, whose GetString
                // calls need resManager and defaultCulture to be set already.
                ActualLanguage = targetLanguage;

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }




        /// <summary>
        /// Funzione che inizializza alcune stringhe di uso generico utili alla visualizzazione dei messaggi di errore, etc...
        /// Da inizializzare ad ogni variazione della lingua
        /// </summary>
        private static void InitGeneralMessages()
        {
            // These globals must be filled before the loop below, because
            // GetLanguageNameFromLanguageId returns them as the language names.
            GigaTouchGlobal.DefaultString_Problem = GetString("DefaultString_Problem");
            GigaTouchGlobal.DefaultString_Solution = GetString("DefaultString_Solution");
            GigaTouchGlobal.DefaultString_None = GetString("DefaultString_None");

            GigaTouchGlobal.DefaultString_English = GetString("DefaultString_English");
            GigaTouchGlobal.DefaultString_Italian = GetString("DefaultString_Italian");
            GigaTouchGlobal.DefaultString_French = GetString("DefaultString_French");
            GigaTouchGlobal.DefaultString_Spanish = GetString("DefaultString_Spanish");
            GigaTouchGlobal.DefaultString_Portoguese = GetString("DefaultString_Portoguese");
            GigaTouchGlobal.DefaultString_Deutch = GetString("DefaultString_Deutch");

            if (GigaTouchLanguages != null)
            {
                for (int nIndex = 0; nIndex < GigaTouchLanguages.Length; nIndex++)
                {
                    // Refreshes each entry's Name. The constructor took it from the globals as
                    // they stood when the static array was built.
                    GigaTouchLanguages[nIndex].Name = LocalizationManager.GetLanguageNameFromLanguageId(GigaTouchLanguages[nIndex].Id);
                }
            }
        }



        /// <summary>
        /// Funzione che attiva una determinata lingua fornita la sua stringa di riferimento.
        /// </summary>
        /// <param name="strCultureName">Nome della cultura da utilizzare.</param>
        private static void SetCulture(string strCultureName)
        {
            // CreateSpecificCulture yields a culture with regional formats, such as it-IT for
            // Italian, which GetDecimalSeparator then reads.
            actualCulture = CultureInfo.CreateSpecificCulture(strCultureName);

            // Both thread cultures are set: the UI culture for resource lookups and the culture
            // for number and date formatting. Only the calling thread changes; other threads keep
            // theirs.
            Thread.CurrentThread.CurrentUICulture = actualCulture;
            Thread.CurrentThread.CurrentCulture = actualCulture;
        }




        /// <summary>
        /// Funzione che ritorna la stringa corrispondente ad un determinato identificatore nella lingua attiva. No caching
        /// </summary>
        /// <param name="strName">Identificatore della stringa.</param>
        /// <returns>Stringa corrispondente.</returns>
        public static string GetString(string strName)
        {
            string strRet = "";
            // Tries actualCulture first. If that throws, it logs and retries with English, and if
            // that throws too it returns the key itself, so "Aborting" would come back as
            // "Aborting". A key absent from every resource set does not throw:
            // ResourceManager.GetString then returns null, and so does this method.
            try
            {
                strRet = resManager.GetString(strName, actualCulture);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteLog("No translation for " + strName + " using culture " + actualCulture.Name);
                GigaTouchGlobal.WriteException(ex);
                try
                {
                    strRet = resManager.GetString(strName, defaultCulture);
                }
                catch (Exception ex1)
                {
                    GigaTouchGlobal.WriteLog("No translation for " + strName + " using culture " + defaultCulture.Name);
                    GigaTouchGlobal.WriteException(ex1);
                    strRet = strName;
                }

            }
            return strRet;
        }

        public static string GetString(string strName, int language)
        {
            // Unlike the one-argument overload, this has no English fallback: any exception leaves
            // the result as an empty string.
            string strRet = "";
            try
            {
                strRet = resManager.GetString(strName, new CultureInfo(LocalizationManager.GetCultureNameFromLanguageId(language)));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteLog("No translation for " + strName + " using language " + language.ToString());
                GigaTouchGlobal.WriteException(ex);
            }
            return strRet;
        }



        public static string GetDecimalSeparator()
        {
            // Returns the separator of actualCulture, for example "," under it-IT and "." under
            // en-US. If reading it throws, as before Init when actualCulture is null, the error is
            // logged and an empty string is returned.
            string ret = "";
            try
            {
                ret = actualCulture.NumberFormat.NumberDecimalSeparator;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }



        public static string GetLanguageNameFromLanguageId(int languageId)
        {
            // Names come from the GigaTouchGlobal strings last loaded by InitGeneralMessages, so
            // they follow the current language. Any id outside 0..5, including LanguageId_nn,
            // yields DefaultString_None.
            string strRet = GigaTouchGlobal.DefaultString_None;
            switch (languageId)
            {
                case LocalizationManager.LanguageId_IT: { strRet = GigaTouchGlobal.DefaultString_Italian; break; }
                case LocalizationManager.LanguageId_EN: { strRet = GigaTouchGlobal.DefaultString_English; break; }
                case LocalizationManager.LanguageId_FR: { strRet = GigaTouchGlobal.DefaultString_French; break; }
                case LocalizationManager.LanguageId_ES: { strRet = GigaTouchGlobal.DefaultString_Spanish; break; }
                case LocalizationManager.LanguageId_PT: { strRet = GigaTouchGlobal.DefaultString_Portoguese; break; }
                case LocalizationManager.LanguageId_DE: { strRet = GigaTouchGlobal.DefaultString_Deutch; break; }

            }
            return strRet;
        }



        public static Bitmap GetLanguageFlagFromLanguageId(int languageId)
        {
            // Returns null for an id with no flag, including LanguageId_nn.
            Bitmap pRetImage = null;
            switch (languageId)
            {
                case LocalizationManager.LanguageId_IT: { pRetImage = Properties.Resources.Flag_IT; break; }
                case LocalizationManager.LanguageId_EN: { pRetImage = Properties.Resources.Flag_EN; break; }
                case LocalizationManager.LanguageId_FR: { pRetImage = Properties.Resources.Flag_FR; break; }
                case LocalizationManager.LanguageId_DE: { pRetImage = Properties.Resources.Flag_DE; break; }
                case LocalizationManager.LanguageId_ES: { pRetImage = Properties.Resources.Flag_ES; break; }
                case LocalizationManager.LanguageId_PT: { pRetImage = Properties.Resources.Flag_PT; break; }
            }
            return pRetImage;
        }



        public static Bitmap GetPressedLanguageFlagFromLanguageId(int languageId)
        {
            // Selected-state counterpart of GetLanguageFlagFromLanguageId, with the same ids and
            // the same null for unknown ones.
            Bitmap pRetImage = null;
            switch (languageId)
            {
                case LocalizationManager.LanguageId_IT: { pRetImage = Properties.Resources.FlagSelected_IT; break; }
                case LocalizationManager.LanguageId_EN: { pRetImage = Properties.Resources.FlagSelected_EN; break; }
                case LocalizationManager.LanguageId_FR: { pRetImage = Properties.Resources.FlagSelected_FR; break; }
                case LocalizationManager.LanguageId_DE: { pRetImage = Properties.Resources.FlagSelected_DE; break; }
                case LocalizationManager.LanguageId_ES: { pRetImage = Properties.Resources.FlagSelected_ES; break; }
                case LocalizationManager.LanguageId_PT: { pRetImage = Properties.Resources.FlagSelected_PT; break; }

            }
            return pRetImage;
        }




        public static string GetCultureNameFromLanguageId(int languageId)
        {
            // Unknown ids map to an empty string, which the ActualLanguage setter passes on to
            // SetCulture unchanged.
            string retculture = "";
            switch (languageId)
            {
                case LocalizationManager.LanguageId_EN: { retculture = "en-US"; break; }
                case LocalizationManager.LanguageId_IT: { retculture = "it-IT"; break; }
                case LocalizationManager.LanguageId_FR: { retculture = "fr-FR"; break; }
                case LocalizationManager.LanguageId_DE: { retculture = "de-DE"; break; }
                case LocalizationManager.LanguageId_ES: { retculture = "es-ES"; break; }
                case LocalizationManager.LanguageId_PT: { retculture = "pt-PT"; break; }
            }
            return retculture;
        }
    }

    /// <summary>
    /// One selectable language: its id, display name, Active and Visible flags and the normal and
    /// pressed flag images. Id and the images have no setters, but the public InitLanguageReference
    /// can overwrite every field.
    /// </summary>
    public class GigaTouchLanguageReference
    {
        private int id = -1;
        private string name = "";
        private bool active;
        private bool visible;
        private Image baseFlag;
        private Image pressedFlag;

        public int Id { get { return id; } }
        public string Name { get {  return name; } set { name = value; } }
        public bool Active { get { return active; } set { active = value; } }
        public bool Visible { get { return visible; } set { visible = value; } }
        public Image BaseFlag { get { return baseFlag; } }
        public Image PressedFlag { get { return pressedFlag; } }

        public GigaTouchLanguageReference(int pId)
        {
            // Name and flags are derived from the id, and the name reflects the GigaTouchGlobal
            // strings at construction time. New entries start neither active nor visible.
            InitLanguageReference(pId, LocalizationManager.GetLanguageNameFromLanguageId(pId), false, false, 
                                       LocalizationManager.GetLanguageFlagFromLanguageId(pId), 
                                       LocalizationManager.GetPressedLanguageFlagFromLanguageId(pId));
        }

        public GigaTouchLanguageReference(int pId, string pName)
        {
            InitLanguageReference(pId, pName, false, false, LocalizationManager.GetLanguageFlagFromLanguageId(pId),
                                       LocalizationManager.GetPressedLanguageFlagFromLanguageId(pId));
        }
        public GigaTouchLanguageReference(int pId, string pName, bool pActive, bool pVisible, Image pBaseFlag, Image pPressedFlag)
        {
            InitLanguageReference(pId, pName, pActive, pVisible, pBaseFlag, pPressedFlag);
        }

        public void InitLanguageReference(int pId, string pName, bool pActive, bool pVisible, Image pBaseFlag, Image pPressedFlag)
        {
            id = pId;
            name = pName;
            visible = pVisible;
            active = pActive;
            baseFlag = pBaseFlag;
            pressedFlag = pPressedFlag;
        }

        // copy constructor
        public GigaTouchLanguageReference(GigaTouchLanguageReference pCopy)
        {
            // Copies field by field; the flag images are shared with the source, not duplicated. A
            // null source gives an entry with LanguageId_nn, an empty name and no images.
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.name = pCopy.Name;
                this.active = pCopy.Active;
                this.visible = pCopy.Visible;
                this.baseFlag = pCopy.BaseFlag;
                this.pressedFlag = pCopy.pressedFlag;
            }
            else
            {
                InitLanguageReference(LocalizationManager.LanguageId_nn, "", false, false, null, null);
            }
        }
    }

    /// <summary>
    /// Adds no members to the Infragistics ValueListItem it derives from; LanguageValues below does
    /// the same for ValueList.
    /// </summary>
    public class LanguageValue : ValueListItem
    {
        public LanguageValue()
        {
        }
    }

    public class LanguageValues : ValueList
    {
        public LanguageValues()
        {
        }
    }


}
