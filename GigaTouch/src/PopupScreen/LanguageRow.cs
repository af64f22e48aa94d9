/*
 * Binds one language entry to a row that shows its flag as the background, its name, an active
 * check and a visible check. Init picks the backing store: a passed GigaTouchLanguageReference
 * wins; otherwise languageIndex points into the language list of either
 * GigaTouchGlobal.LocalDatabase or GigaTouchGlobal.CurrentPackage. Every language property
 * resolves through that same choice, so Init must run before any of them is read. A user click on
 * a check writes the new state back to the store and raises LanguageCheckedChanged. The
 * initializing flag stops programmatic check changes from doing either.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;

#endregion

namespace GigaTouch.PopupScreen
{
    public partial class LanguageRow : UserControl
    {
        #region ... Variables ...

        /// <summary>
        /// True while code, not the user, is changing the check editors; the CheckedChanged
        /// handlers then skip the write-back and the LanguageCheckedChanged event.
        /// </summary>
        private bool                   initializing                     = false;
        /// <summary>
        /// Position in the chosen language list. It stays -1 until Init sets it, so Init must run
        /// before any property that reads the list.
        /// </summary>
        private int                    languageIndex                    = -1;
        /// <summary>
        /// False reads from GigaTouchGlobal.CurrentPackage, true from
        /// GigaTouchGlobal.LocalDatabase; ignored when gigaLanguage is set.
        /// </summary>
        private bool                   isDatabaseGT                     = false;
        /// <summary>
        /// When not null, this reference is the source for every language property, and neither the
        /// index nor the database flag is consulted.
        /// </summary>
        private GigaTouchLanguageReference gigaLanguage                 = null;

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkOption;
        private Infragistics.Win.Misc.UltraLabel lblLanguageName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCheck;
        private Infragistics.Win.Misc.UltraPanel grpBorder;

        #endregion

        #region ... Constructors ...

        /// <summary>
        /// Only builds the controls; the row shows the designer placeholder text until Init binds a
        /// language.
        /// </summary>
        public LanguageRow()
        {
            #region Initialize

            InitializeComponent();

            #endregion
        }

        #endregion

        #region ... Properties

        /// <summary>
        /// Returns the index passed to Init, or -1 before that; it is returned as given even when
        /// gigaLanguage is the source.
        /// </summary>
        public int LanguageIndex
        {
            get { return this.languageIndex; }
        }

        /// <summary>
        /// Takes the id from the reference if present, else from the entry at languageIndex in the
        /// chosen list; the name and flag properties look themselves up in the store by this id.
        /// </summary>
        public int LanguageId
        {
            get
            {
                if (this.gigaLanguage != null)
                    return this.gigaLanguage.Id;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.Languages.Languages[this.languageIndex].Id;
                else
                    return GigaTouchGlobal.LocalDatabase.Languages.Languages[this.languageIndex].Id;
            }
        }

        public string LanguageName
        {
            get
            {
                if (this.gigaLanguage != null)
                    return this.gigaLanguage.Name;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.GetLanguageName(this.LanguageId);
                else
                    return GigaTouchGlobal.LocalDatabase.GetLanguageName(this.LanguageId);
            }
        }

        /// <summary>
        /// Returns null when the row is backed by a reference, so callers such as the
        /// LanguageIsActive setter must branch on gigaLanguage before using it.
        /// </summary>
        public GigaTouch.XmlConversion.XmlCommon_Language Language
        {
            get
            {
                if (this.gigaLanguage != null)
                    return null;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.Languages.Languages[this.languageIndex];
                else
                    return GigaTouchGlobal.LocalDatabase.Languages.Languages[this.languageIndex];
            }
        }

        /// <summary>
        /// Normal flag image, used as the row background while the language is not active.
        /// </summary>
        public Image LanguageFlag
        {
            get
            {
                if (this.gigaLanguage != null)
                    return this.gigaLanguage.BaseFlag;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.GetLanguageFlag(this.LanguageId);
                else
                    return GigaTouchGlobal.LocalDatabase.GetLanguageFlag(this.LanguageId);
            }
        }

        /// <summary>
        /// Flag shown as the background while the language is active.
        /// </summary>
        public Image LanguagePressedFlag
        {
            get
            {
                if (this.gigaLanguage != null)
                    return this.gigaLanguage.PressedFlag;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.GetLanguagePressedFlag(this.LanguageId);
                else
                    return GigaTouchGlobal.LocalDatabase.GetLanguagePressedFlag(this.LanguageId);
            }
        }

        /// <summary>
        /// Reads and writes the stored active state directly, unlike LanguageIsActive, whose getter
        /// reads the check editor.
        /// </summary>
        public bool LanguageActive
        {
            get
            {
                if (this.gigaLanguage != null)
                    return this.gigaLanguage.Active;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.Languages.Languages[this.languageIndex].Active;
                else
                    return GigaTouchGlobal.LocalDatabase.Languages.Languages[this.languageIndex].Active;
            }

            // Writes into the reference or into the list entry in place; nothing here refreshes
            // the check or the background.
            set
            {
                if (this.gigaLanguage != null)
                {
                    this.gigaLanguage.Active = value;
                    return;
                }

                if (this.isDatabaseGT == false)
                    GigaTouchGlobal.CurrentPackage.Languages.Languages[this.languageIndex].Active = value;
                else
                    GigaTouchGlobal.LocalDatabase.Languages.Languages[this.languageIndex].Active = value;
            }
        }

        public bool LanguageVisible
        {
            get
            {
                if (this.gigaLanguage != null)
                    return this.gigaLanguage.Visible;

                if (this.isDatabaseGT == false)
                    return GigaTouchGlobal.CurrentPackage.Languages.Languages[this.languageIndex].Visible;
                else
                    return GigaTouchGlobal.LocalDatabase.Languages.Languages[this.languageIndex].Visible;
            }

            set
            {
                if (this.gigaLanguage != null)
                {
                    this.gigaLanguage.Visible = value;
                    return;
                }

                if (this.isDatabaseGT == false)
                    GigaTouchGlobal.CurrentPackage.Languages.Languages[this.languageIndex].Visible = value;
                else
                    GigaTouchGlobal.LocalDatabase.Languages.Languages[this.languageIndex].Visible = value;
            }
        }

        /// <summary>
        /// The getter reports the check editor's state rather than the store.
        /// </summary>
        public bool LanguageIsActive
        {
            get
            {
                return this.chkOption.Checked;
            }

            set
            {
                // Sets the store and the check together. The flag is raised so that the resulting
                // CheckedChanged neither writes back again nor raises LanguageCheckedChanged.
                this.initializing = true;

                if (this.gigaLanguage != null)
                    this.gigaLanguage.Active = value;
                else
                    this.Language.Active = value;

                // The store is written first so that chkActive_CheckedChanged, which still runs
                // its background step, reads the new LanguageActive and shows the matching flag.
                this.chkOption.Checked = value;

                this.initializing = false;
            }
        }

        public bool LanguageIsVisible
        {
            get
            {
                return this.chkCheck.Checked;
            }

            set
            {
                // Same pattern as LanguageIsActive for the visible check; its handler has no
                // background step.
                this.initializing = true;

                if (this.gigaLanguage != null)
                    this.gigaLanguage.Visible = value;
                else
                    this.Language.Visible = value;

                this.chkCheck.Checked = value;

                this.initializing = false;
            }
        }
        #endregion

        #region ... Methods ...

        /// <summary>
        /// Binds the row to one language and sets up both checks. pShowOption and pShowCheck decide
        /// which checks are visible; a hidden check is not loaded from the store. The whole body
        /// runs with initializing true, so loading the check values does not echo back into the
        /// store or raise LanguageCheckedChanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(int pLanguageIndex, bool pIsDatabaseGT, bool pShowOption, bool pShowCheck, GigaTouchLanguageReference pGigaLanguage)
        {
            #region ... Variables ...

            // This value is never reassigned, so Init always returns RetCodes cast from 0;
            // exceptions from the lookups propagate to the caller.
            int  result = 0;

            #endregion

            #region ... Code ...

            this.initializing   = true;

            // All three source fields must be set before any property below is read, since each
            // property resolves through them.
            this.languageIndex  = pLanguageIndex;
            this.gigaLanguage   = pGigaLanguage;
            this.isDatabaseGT   = pIsDatabaseGT;

            // The normal flag is set first and is replaced by the pressed flag below only when the
            // option check is shown and the language is active. For example, active with the
            // option shown gives the pressed flag, but active with the option hidden keeps the
            // normal flag.
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.BackgroundImage       = this.LanguageFlag;

            this.lblLanguageName.Text  = this.LanguageName;


            if (pShowOption == true)
            {
                this.chkOption.CheckedValue = this.LanguageActive;

                if(this.LanguageActive == true)
                    this.BackgroundImage = this.LanguagePressedFlag;

                this.chkOption.Visible = true;
            }
            else
            {
                this.chkOption.Visible = false;
                this.chkCheck.Left = 0;
            }

            if (pShowCheck == true)
            {
                this.chkCheck.CheckedValue = this.LanguageVisible;
                this.chkCheck.Visible = true;
            }
            else
            {
                this.chkCheck.Visible = false;
            }

            GigaTouchGlobal.StandardizeCheckBox(ref this.chkOption, ContentAlignment.MiddleCenter);
            GigaTouchGlobal.StandardizeCheckBox(ref this.chkCheck, ContentAlignment.MiddleCenter);
            GigaTouchGlobal.StandardizeLabel(ref this.lblLanguageName);

            // Applied after StandardizeLabel so the name stays left-aligned whatever alignment
            // that helper leaves on the label.
            this.lblLanguageName.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;

            // Lowered only at the end, after every programmatic check change in Init.
            this.initializing = false;

            return (GigaTouchGlobal.RetCodes)result;

            #endregion
        }

        #endregion

        #region ---------------------------------- Events Code ---------------------------------------

        #region ---------- Controls Events -----------

        /// <summary>
        /// Handles the active check. A user click stores the new state and raises
        /// LanguageCheckedChanged with CheckedValueType.Option and the row's id. The background is
        /// refreshed on every call, including programmatic ones.
        /// </summary>
        private void chkActive_CheckedChanged(object sender, EventArgs e)
        {
            #region >>> Code <<<

            try
            {
                if (this.initializing == false)
                {
                    this.LanguageActive = this.chkOption.Checked;
                    this.OnLanguageCheckedChanged(new LanguageCheckedChangedEventArgs(LanguageCheckedChangedEventArgs.CheckedValueType.Option, this.LanguageId));
                }

                // Reads the store, not chkOption, so the flag follows the stored value even while
                // initializing.
                if (this.LanguageActive == true)
                    this.BackgroundImage = this.LanguagePressedFlag;
                else
                    this.BackgroundImage = this.LanguageFlag;
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown, so a failing lookup does not escape the
                // control's event.
                GigaTouchGlobal.WriteException(ex);
            }

            #endregion <<<<….>>>>
        }

        /// <summary>
        /// Visible-check counterpart of chkActive_CheckedChanged; it raises the event with
        /// CheckedValueType.Check and does not change the background.
        /// </summary>
        private void chkVisible_CheckedChanged(object sender, EventArgs e)
        {
            #region >>> Code <<<

            try
            {
                if (this.initializing == false)
                {
                    this.LanguageVisible = this.chkCheck.Checked;
                    this.OnLanguageCheckedChanged(new LanguageCheckedChangedEventArgs(LanguageCheckedChangedEventArgs.CheckedValueType.Check, this.LanguageId));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            #endregion <<<<….>>>>
        }

        #endregion

        #region ---------- Events Definitions -----------



        #region ... LanguageCheckedChanged ...

        /// <summary>
        /// Raised once for each user change on either check; the args say which check changed and
        /// for which language id.
        /// </summary>
        public event EventHandler<LanguageCheckedChangedEventArgs> LanguageCheckedChanged;

        public virtual void OnLanguageCheckedChanged(LanguageCheckedChangedEventArgs e)
        {
            #region >>> Code <<<

            try
            {
                // The delegate is copied to a local before the null test, so an unsubscribe
                // between the test and the call cannot null it. Subscriber exceptions are logged
                // and not passed back to the check handlers.
                EventHandler<LanguageCheckedChangedEventArgs> handler = this.LanguageCheckedChanged;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            #endregion <<<<….>>>>
        }
        #endregion

        #endregion

        #endregion Events Code
    }
}
