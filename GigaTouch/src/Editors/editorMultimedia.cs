/*
 * Loads the current package's pictures or animations into an editable media grid and prepares the
 * preview, zoom and playback-rate controls beside it. Init drives the whole sequence: it clears
 * the form, fills localized label texts and the zoom and rate combos, records the media type,
 * converts the package's XML media list into a DataSet through InitTable and one of the two
 * conversion methods, then binds, formats and filters the grid. Each step returns a RetCodes
 * value, and later steps run only while the result stays Ok. Exceptions are logged through
 * WriteException and turned into a return code instead of propagating. actualMediaType is shared
 * state that InitTable reads, so it must be set before conversion.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Controls;
using GigaTouch.Editors.ScreenPreviewer;
using UserControl = System.Windows.Forms.UserControl;
using System.Windows.Media;
using GigaTouch.GTGlobal;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace GigaTouch.Editors
{
    public partial class editorMultimedia : GigaTouch.Editors.editorGeneric
    {
        #region Constants

        /// <summary>
        /// Column names shared by InitTable, which creates the columns, and the two conversion
        /// methods, which fill them. The DataTables hold the string values, not the constant names,
        /// so columnName_TemporaryFile addresses a column called TempFile.
        /// </summary>
        private const string columnName_Id = "Id";
        private const string columnName_Name = "Name";
        private const string columnName_Path = "Path";
        private const string columnName_Group = "Group";
        private const string columnName_Image = "Image";
        private const string columnName_SourceType = "SourceType";
        private const string columnName_ReadOnly = "ReadOnly";
        private const string columnName_TemporaryFile = "TempFile";
        private const string columnName_Visible = "Visible";
        /// <summary>
        /// LanguageId and LanguageName exist only in the Language child table. Writing them into a
        /// Base row would throw because Base has no such columns.
        /// </summary>
        private const string columnName_LanguageId = "LanguageId";
        private const string columnName_LanguageName = "LanguageName";
        private const string columnName_DesignWidth = "DesignWidth";
        private const string columnName_DesignHeight = "DesignHeight";

        #endregion

        #region Constructors

        public editorMultimedia()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties

        public List<EditedMediaFile> ChangedItems
        {
            // Returns the list instance itself, so callers read and can alter the same collection
            // this editor holds. The field has no initializer, so it starts as null.
            get { return changedItems; }
        }


        private bool AnimationControlsEnabled
        {
            get { return animationControlsEnabled; }
            set
            {
                // Setting the flag also enables or disables the rate combo. The custom
                // frames-per-second box is enabled only when the flag is true and the last rate
                // row is selected. With the eight rows built by InitRateValues, Count - 1 is 7,
                // the Custom row. Choosing 2 x (index 4) leaves numAniFPS disabled, while choosing
                // Custom enables it. The null checks keep this working before the combo has rows
                // or a selection.
                animationControlsEnabled = value;
                cmbAniFrameRate.Enabled = value;
                numAniFPS.Enabled = (value && (cmbAniFrameRate.Rows != null) && (cmbAniFrameRate.SelectedRow != null) && (cmbAniFrameRate.SelectedRow.Index == cmbAniFrameRate.Rows.Count - 1));
            }
        }

        public bool Grouped
        {
            // Read-only views of editor flags that both start false.
            get { return grouped; }
        }

        public bool Filtered
        {
            get { return filtered; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Inizializzazione dei textes del form
        /// </summary>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            // Each text comes from LocalizationManager by key. An exception on any lookup stops
            // the remaining assignments and is returned as the RetCodes value from WriteException.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // labels dimensioni elementi
                lblPicSizeValue.Text = Localization.LocalizationManager.GetString("Unknown");
                // The picture, design and animation size values all start with the localized
                // Unknown text.
                lblPicDesignSizeValue.Text = Localization.LocalizationManager.GetString("Unknown");
                lblAniRightSizeValue.Text = Localization.LocalizationManager.GetString("Unknown");

                // labels animazioni
                lblAniFPSTitle.Text = Localization.LocalizationManager.GetString("StretchCSec");
                lblAniSpeedTitle.Text = Localization.LocalizationManager.GetString("Speed");
                // The duration unit label is two localized strings joined by a newline, so it
                // shows on two lines.
                lblAniDurationUm.Text = Localization.LocalizationManager.GetString("cSec") + Environment.NewLine + Localization.LocalizationManager.GetString("TimeFormat");
                lblAniRightFrameTitle.Text = Localization.LocalizationManager.GetString("Frames");
                lblAniRightSizeTitle.Text = Localization.LocalizationManager.GetString("Sizes");
                lblAniVolumeTitle.Text = Localization.LocalizationManager.GetString("Volume");
                lblAniZoomTitle.Text = Localization.LocalizationManager.GetString("Zoom");

                // labels immagini
                lblPicSizeTitle.Text = Localization.LocalizationManager.GetString("Sizes");
                lblPicDesignSizeTitle.Text = Localization.LocalizationManager.GetString("DesignSizes");
                lblPicZoomTitle.Text = Localization.LocalizationManager.GetString("Zoom");

                // altri labels
                grpAnimationRightControls.Text = Localization.LocalizationManager.GetString("PreviewControls");
                grpPictureRightControls.Text = Localization.LocalizationManager.GetString("PreviewControls");
                // The memory group title is the only text here that depends on state: Picture
                // selects the images wording, and any other media type selects the animations
                // wording.
                if (this.actualMediaType == GigaTouchGlobal.MediaType.Picture)
                    grpMemory.Text = Localization.LocalizationManager.GetString("ImagesMemoryUsage");
                else
                    grpMemory.Text = Localization.LocalizationManager.GetString("AnimationsMemoryUsage");
            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            return ret;
        }

        /// <summary>
        /// Inizializza i dati per allineare le immagini e gli screens
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes InitZoomValues()
        {
            // Builds one single-column table of 13 display strings: eleven fixed percentages from
            // 10% to 600%, then the localized Automatic and Custom entries, which sit at indexes
            // 11 and 12. Only the Description text is stored; the table keeps no numeric factor.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;
            DataRow row = null;

            try
            {
                dt = new DataTable();
                dt.Columns.Add("Description", typeof(string));

                row = dt.NewRow();
                row["Description"] = "10%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "20%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "25%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "50%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "75%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "100%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "125%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "150%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "200%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "400%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = "600%";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = Localization.LocalizationManager.GetString("Automatic");
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Description"] = Localization.LocalizationManager.GetString("Custom");
                dt.Rows.Add(row);

                // Both zoom combos are bound to this same DataTable instance, so any change to its
                // rows shows in both lists.
                this.cmbPicZoom.DataSource = dt;
                this.cmbAniZoom.DataSource = dt;

                // immagine -- combo
                this.cmbPicZoom.DisplayLayout.Bands[0].ColHeadersVisible = false;
                this.cmbPicZoom.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
                // DropDownList lets the user pick only listed rows rather than type a value, and
                // the RowSelect click action makes a click choose the whole row.
                this.cmbPicZoom.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
                this.cmbPicZoom.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                this.cmbPicZoom.DisplayLayout.Override.RowAppearance.ForeColor = System.Drawing.Color.MidnightBlue;
                this.cmbPicZoom.DisplayLayout.Override.RowAppearance.BackColor = System.Drawing.Color.Lavender;
                this.cmbPicZoom.DisplayLayout.Override.RowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
                this.cmbPicZoom.DisplayLayout.Override.ActiveRowAppearance.BackColor = System.Drawing.Color.SteelBlue;
                this.cmbPicZoom.DisplayLayout.Override.SelectedRowAppearance.BackColor = System.Drawing.Color.SteelBlue;
                this.cmbPicZoom.DisplayLayout.Override.HotTrackRowAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
                // immagini -- edit
                this.txtPicZoom.Text = "";
                // The zoom text boxes start empty and read-only, so they display a value but
                // cannot be typed into.
                this.txtPicZoom.ReadOnly = true;
                this.txtPicZoom.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
                this.txtPicZoom.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;

                // animazioni -- combo
                this.cmbAniZoom.DisplayLayout.Bands[0].ColHeadersVisible = false;
                // The animation zoom combo receives the same appearance settings as the picture
                // zoom combo above.
                this.cmbAniZoom.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
                this.cmbAniZoom.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
                this.cmbAniZoom.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                this.cmbAniZoom.DisplayLayout.Override.RowAppearance.ForeColor = System.Drawing.Color.MidnightBlue;
                this.cmbAniZoom.DisplayLayout.Override.RowAppearance.BackColor = System.Drawing.Color.Lavender;
                this.cmbAniZoom.DisplayLayout.Override.RowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
                this.cmbAniZoom.DisplayLayout.Override.ActiveRowAppearance.BackColor = System.Drawing.Color.SteelBlue;
                this.cmbAniZoom.DisplayLayout.Override.SelectedRowAppearance.BackColor = System.Drawing.Color.SteelBlue;
                this.cmbAniZoom.DisplayLayout.Override.HotTrackRowAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
                // animazioni -- edit
                this.txtAniZoom.Text = "";
                this.txtAniZoom.ReadOnly = true;
                this.txtAniZoom.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
                this.txtAniZoom.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;

            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            return ret;
        }

        /// <summary>
        /// Inizializza i dati per allineare le animations e gli screens
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes InitRateValues()
        {
            // Builds eight playback-rate rows: seven fixed multipliers from 1/8 x to 8 x, each
            // step doubling, then the localized Custom entry at index 7. AnimationControlsEnabled
            // treats the last index as the signal to enable the custom frames-per-second box, so a
            // new entry must go before Custom to keep that rule.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;
            DataRow row = null;

            try
            {
                dt = new DataTable();
                dt.Columns.Add("Description", typeof(string));

                row = dt.NewRow();
                row["Description"] = "1/8 x";
                dt.Rows.Add(row); //1/8 x

                row = dt.NewRow();
                row["Description"] = "1/4 x";
                dt.Rows.Add(row); //1/4 x

                row = dt.NewRow();
                row["Description"] = "1/2 x";
                dt.Rows.Add(row); // 1/2 x

                row = dt.NewRow();
                row["Description"] = "1 x";
                dt.Rows.Add(row); //normal speed

                row = dt.NewRow();
                row["Description"] = "2 x";
                dt.Rows.Add(row); //2x

                row = dt.NewRow();
                row["Description"] = "4 x";
                dt.Rows.Add(row); //4x

                row = dt.NewRow();
                row["Description"] = "8 x";
                dt.Rows.Add(row);  //8x

                row = dt.NewRow();
                row["Description"] = Localization.LocalizationManager.GetString("Custom");
                dt.Rows.Add(row);  //Custom

                // Unlike the zoom table, this one backs a single combo.
                this.cmbAniFrameRate.DataSource = dt;
                this.cmbAniFrameRate.DisplayLayout.Bands[0].ColHeadersVisible = false;
                this.cmbAniFrameRate.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
                this.cmbAniFrameRate.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
                this.cmbAniFrameRate.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                this.cmbAniFrameRate.DisplayLayout.Override.RowAppearance.ForeColor = System.Drawing.Color.MidnightBlue;
                this.cmbAniFrameRate.DisplayLayout.Override.RowAppearance.BackColor = System.Drawing.Color.Lavender;
                this.cmbAniFrameRate.DisplayLayout.Override.RowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
                this.cmbAniFrameRate.DisplayLayout.Override.ActiveRowAppearance.BackColor = System.Drawing.Color.SteelBlue;
                this.cmbAniFrameRate.DisplayLayout.Override.SelectedRowAppearance.BackColor = System.Drawing.Color.SteelBlue;
                this.cmbAniFrameRate.DisplayLayout.Override.HotTrackRowAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            return ret;
        }

        /// <summary>
        /// Inizializzazione del form
        /// </summary>
        /// <param name="pMediaType"></param>
        public GigaTouchGlobal.RetCodes Init(GigaTouchGlobal.MediaType pMediaType)
        {
            // Returns the first non-Ok code produced by the steps below. When no package is
            // loaded, dt stays null and the grid is bound to nothing.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataSet dt = null;

            try
            {
                // The flag stays raised for the whole load and is cleared in finally, so it
                // returns to false even when a step throws.
                this.initializing = true;
                this.Clear();
                this.InitTextes();

                // zoom
                this.InitZoomValues();
                // The zoom rows are created first, so the automatic zoom is selected in combos
                // that already hold data.
                this.SelectAniAutoZoom();
                this.SelectPicAutoZoom();

                // rate
                this.InitRateValues();

                // visibilita' controlli
                this.lblAniFrameValue.Visible = false;
                // Frame, rate and size controls start hidden. The WPF element host is shown
                // instead of the GIF picture box, and the play, stop and pause controls start
                // disabled on every load.
                this.lblAniRightFrameTitle.Visible = false;
                this.trkAniRightFrames.Visible = false;
                this.lblAniDurationUm.Visible = false;
                this.lblAniFPSTitle.Visible = false;
                this.numAniFPS.Visible = false;
                this.cmbAniFrameRate.Visible = false;
                this.lblAniRightSizeTitle.Visible = false;
                this.lblAniRightSizeValue.Visible = false;
                this.rightSplitter.Visible = true;
                this.rightGifHost.Visible = false;
                this.rightElementHost.Visible = true;
                this.cmdAniRightStop.Enabled = false;
                this.cmdAniRightPlay.Enabled = false;
                this.chkAniRightPause.Enabled = false;

                // Stored before conversion because InitTable reads actualMediaType to decide
                // whether the Language child table is created.
                this.actualMediaType = pMediaType;

                // Without a current package, neither conversion runs and dt remains null.
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    if (this.actualMediaType == GigaTouchGlobal.MediaType.Picture)
                    {
                        grpPictureRightControls.Visible = true;
                        // The design size labels are shown only when the package's MMI allows
                        // design sizes.
                        lblPicDesignSizeTitle.Visible = GigaTouchGlobal.CurrentPackage.MMI.AllowDesignSizes;
                        lblPicDesignSizeValue.Visible = GigaTouchGlobal.CurrentPackage.MMI.AllowDesignSizes;
                        ret = PicturesToDataTable(GigaTouchGlobal.CurrentPackage.MMI.Pictures, out dt);
                    }
                    else
                    {
                        grpAnimationRightControls.Visible = true;
                        ret = AnimationsToDataTable(GigaTouchGlobal.CurrentPackage.MMI.Animations, out dt);
                    }
                }

                // The grid is bound and formatted only after a successful conversion. The filter
                // row is activated only if formatting succeeded too.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.grdMedia.DataSource = dt;
                    ret = FormatGrid();
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                        this.grdMedia.Rows.FilterRow.Activate();
                }
                // The memory maps and the final Filter call run only while every earlier step
                // returned Ok.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = InitMemoryMaps();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    this.Filter(false);

            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            finally
            {
                this.initializing = false;
            }
            return ret;

        }

        /// <summary>
        /// Trasferimento immagini dall'xml al dataset
        /// </summary>
        /// <param name="pPictures"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes PicturesToDataTable(GigaTouch.XmlConversion.XmlCommon_Pictures pPictures, out DataSet dt)
        {
            // With a null pPictures, the method returns Ok and an empty DataSet that holds no
            // tables. Otherwise InitTable replaces that DataSet with one holding the Base table
            // and, when allowed, the Language table. If InitTable fails, no rows are added and its
            // code is returned.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            dt = new DataSet();

            if (pPictures != null)
            {
                try
                {
                    ret = InitTable(out dt);

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // ciclo immagini
                        foreach (GigaTouch.XmlConversion.XmlCommon_Picture pict in pPictures.Pictures)
                        {
                            // Each picture becomes one Base row, and TempFile starts empty.
                            // Visible is false for playlist or selection media, so such items are
                            // present in the data but marked hidden. For example, a picture with
                            // IsPlaylistMedia true and IsSelectionMedia false gets Visible = !true
                            // && !false = false.
                            row = dt.Tables["Base"].NewRow();
                            row[columnName_Group] = pict.Group;
                            row[columnName_Name] = pict.Name_ext;
                            row[columnName_Path] = pict.Path_Win;
                            // Picture Ids must be unique whenever the Language table exists,
                            // because the relation puts a unique constraint on Base.Id. A
                            // duplicate makes Rows.Add throw, and the catch returns
                            // WriteException's code while keeping the rows added so far.
                            row[columnName_Id] = pict.Id;
                            row[columnName_DesignWidth] = pict.DesignWidth;
                            row[columnName_DesignHeight] = pict.DesignHeight;
                            row[columnName_ReadOnly] = pict.ReadOnly;
                            row[columnName_TemporaryFile] = "";
                            row[columnName_Image] = pict.Thumb;
                            row[columnName_SourceType] = pict.FileLocation;
                            row[columnName_Visible] = !pict.IsPlaylistMedia && !pict.IsSelectionMedia;
                            // The parent row is added before its language rows because the
                            // foreign-key constraint from BaseLanguageRelation requires it. Adding
                            // a child first would throw, since its Id would have no parent yet.
                            dt.Tables["Base"].Rows.Add(row);

                            // language pictures
                            if (GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion) && (pict.LanguagePictures != null))
                            {
                                foreach (GigaTouch.XmlConversion.XmlCommon_LanguagePicture lngPict in pict.LanguagePictures)
                                {
                                    row = dt.Tables["Language"].NewRow();
                                    row[columnName_Name] = lngPict.Name_ext;
                                    row[columnName_Path] = lngPict.Path_Win;
                                    // The child row takes the parent picture's Id rather than an
                                    // id of its own, so the relation links every language variant
                                    // to its picture. LanguageName is resolved from the package at
                                    // load time, and every variant is marked visible.
                                    row[columnName_Id] = pict.Id;
                                    row[columnName_DesignWidth] = lngPict.DesignWidth;
                                    row[columnName_DesignHeight] = lngPict.DesignHeight;
                                    row[columnName_LanguageId] = lngPict.LanguageId;
                                    row[columnName_LanguageName] = GigaTouchGlobal.CurrentPackage.GetLanguageName(lngPict.LanguageId);
                                    row[columnName_ReadOnly] = lngPict.ReadOnly;
                                    row[columnName_TemporaryFile] = "";
                                    row[columnName_Image] = lngPict.Thumb;
                                    row[columnName_SourceType] = lngPict.FileLocation;
                                    row[columnName_Visible] = true;
                                    dt.Tables["Language"].Rows.Add(row);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            }
            return ret;
        }

        /// <summary>
        /// Trasferimento animazioni dall'xml al dataset
        /// </summary>
        /// <param name="pAnimations"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes AnimationsToDataTable(GigaTouch.XmlConversion.XmlCommon_Animations pAnimations, out DataSet dt)
        {
            // Handles animations the same way PicturesToDataTable handles pictures. A null
            // pAnimations yields Ok with a table-less DataSet; otherwise one Base row is added per
            // animation. No language rows are written here, and InitTable creates the Language
            // table only when actualMediaType is Picture.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            dt = new DataSet();

            if (pAnimations != null)
            {
                try
                {
                    ret = InitTable(out dt);

                    // ciclo animazioni
                    foreach (GigaTouch.XmlConversion.XmlCommon_Animation anim in pAnimations.Animations)
                    {
                        row = dt.Tables["Base"].NewRow();
                        row[columnName_Name] = anim.Name_ext;
                        row[columnName_Path] = anim.Path_Win;
                        row[columnName_Id] = anim.Id;
                        row[columnName_DesignWidth] = anim.DesignWidth;
                        row[columnName_DesignHeight] = anim.DesignHeight;
                        row[columnName_Group] = anim.Group;
                        row[columnName_ReadOnly] = anim.ReadOnly;
                        row[columnName_TemporaryFile] = "";
                        row[columnName_Image] = anim.Thumb;
                        row[columnName_SourceType] = anim.FileLocation;
                        // Visible follows the same rule as for pictures: it is false when the
                        // animation is playlist or selection media.
                        row[columnName_Visible] = !anim.IsPlaylistMedia && !anim.IsSelectionMedia;
                        dt.Tables["Base"].Rows.Add(row);
                    }
                }
                catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            }
            return ret;
        }

        /// <summary>
        /// Definizione dei campi dati del datatable relativo alle
        /// immagini o alle animations
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes InitTable(out DataSet ds)
        {
            // Builds the schema the conversion methods fill: a Base table with eleven columns and,
            // for pictures on an MMI structure version that manages language pictures, a Language
            // table with twelve columns tied to Base by Id. The DataSet and Base table are created
            // before the try, so ds is never null on return even if a later step throws.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            List<System.Data.DataColumn> cols = null;
            System.Data.DataTable dt = null;
            System.Data.DataTable childDt = null;
            ds = new DataSet();
            dt = new DataTable("Base");

            try
            {
                cols = new List<System.Data.DataColumn>();
                cols.Add(new System.Data.DataColumn(columnName_Group, typeof(string)));
                // SourceType stores the MediaLocation enum itself and Image stores a
                // System.Drawing.Image, so the grid receives typed values rather than strings.
                cols.Add(new System.Data.DataColumn(columnName_SourceType, typeof(GigaTouchGlobal.MediaLocation)));
                cols.Add(new System.Data.DataColumn(columnName_Name, typeof(string)));
                cols.Add(new System.Data.DataColumn(columnName_Path, typeof(string)));
                cols.Add(new System.Data.DataColumn(columnName_Id, typeof(Int32)));
                cols.Add(new System.Data.DataColumn(columnName_DesignWidth, typeof(Int32)));
                cols.Add(new System.Data.DataColumn(columnName_DesignHeight, typeof(Int32)));
                cols.Add(new System.Data.DataColumn(columnName_ReadOnly, typeof(System.Boolean)));
                cols.Add(new System.Data.DataColumn(columnName_Image, typeof(System.Drawing.Image)));
                cols.Add(new System.Data.DataColumn(columnName_TemporaryFile, typeof(string)));
                cols.Add(new System.Data.DataColumn(columnName_Visible, typeof(System.Boolean)));
                dt.Columns.AddRange(cols.ToArray());
                cols = null;
                // Base joins the DataSet before the child table and the relation are created. A
                // DataRelation needs both of its tables to belong to the same DataSet.
                ds.Tables.Add(dt);

                // language pictures
                if (GigaTouch.GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion) && (this.actualMediaType == GigaTouchGlobal.MediaType.Picture))
                {
                    // This block reads CurrentPackage.MMI, so the method expects a loaded package,
                    // which Init checks before converting.
                    childDt = new DataTable("Language");
                    cols = new List<DataColumn>();
                    cols.Add(new DataColumn(columnName_SourceType, typeof(GigaTouchGlobal.MediaLocation)));
                    cols.Add(new DataColumn(columnName_Name, typeof(string)));
                    cols.Add(new DataColumn(columnName_Path, typeof(string)));
                    cols.Add(new DataColumn(columnName_Id, typeof(Int32)));
                    cols.Add(new DataColumn(columnName_DesignWidth, typeof(Int32)));
                    cols.Add(new DataColumn(columnName_DesignHeight, typeof(Int32)));
                    cols.Add(new DataColumn(columnName_LanguageId, typeof(Int32)));
                    cols.Add(new DataColumn(columnName_LanguageName, typeof(string)));
                    cols.Add(new DataColumn(columnName_ReadOnly, typeof(bool)));
                    cols.Add(new DataColumn(columnName_Image, typeof(System.Drawing.Image)));
                    cols.Add(new DataColumn(columnName_TemporaryFile, typeof(string)));
                    cols.Add(new DataColumn(columnName_Visible, typeof(bool)));
                    childDt.Columns.AddRange(cols.ToArray());
                    cols = null;
                    ds.Tables.Add(childDt);
                    // Adding the relation also creates a unique constraint on Base.Id and a
                    // foreign-key constraint on Language.Id. Every language row must therefore
                    // reference an existing picture, and picture ids must not repeat.
                    ds.Relations.Add("BaseLanguageRelation", dt.Columns[columnName_Id], childDt.Columns[columnName_Id]);
                }
            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
            return ret;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Drag-and-drop state: the origin and destination enums, the last selected grid row, the
        /// target cell, and the dragged and target names and paths. The strings start empty and the
        /// grid references start null.
        /// </summary>
        GigaTouchGlobal.EditorOperation editorOperation;
        GigaTouchGlobal.DragOrigin dragOrigin;
        GigaTouchGlobal.MulDropDestination dropDestination;
        private UltraGridRow lastSelectedRow = null;
        private UltraGridCell destinationCell = null;

        /// <summary>
        /// Set by Init. It decides which conversion runs, whether InitTable creates the Language
        /// table, and which memory title InitTextes shows.
        /// </summary>
        private GigaTouchGlobal.MediaType actualMediaType;

        private string draggedItemName = "";
        private string draggedItemPath = "";
        private string dragTargetName = "";
        private string dragTargetPath = "";

        /// <summary>
        /// Current and last custom zoom factors for the picture and animation previews, all
        /// starting at 0.1.
        /// </summary>
        private decimal picZoom = 0.1M;
        private decimal lastPicCustomZoom = 0.1M;
        private decimal aniZoom = 0.1M;
        private decimal lastAniCustomZoom = 0.1M;

        /// <summary>
        /// Design size of the picture being shown; both values start at -1 until a size is stored.
        /// </summary>
        private int actualPictureDesignWidth = -1;
        private int actualPictureDesignHeight = -1;

        /// <summary>
        /// True only while Init runs, and the finally block in Init clears it.
        /// </summary>
        private bool initializing;

        private List<EditedMediaFile> changedItems;

        private string actualAnimation;
        /// <summary>
        /// Starts true. Write it through AnimationControlsEnabled so the rate combo and the FPS box
        /// follow the flag.
        /// </summary>
        private bool animationControlsEnabled = true;
        private string tmpGifFile;

        /// <summary>
        /// ScreenPreviewer elements for the picture and the animation shown in the preview area.
        /// </summary>
        private ScreenPreviewer.PictureElement pictureElement;
        private ScreenPreviewer.AnimationElement animationElement;

        private string actualPicture;

        private int currentScreenId = -1;

        private bool grouped = false;
        private bool filtered = false;
        private List<int> visibleMessageIds;

        private void grdMedia_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Exceptions from InitializeGridLayout are logged here so they do not escape the
            // grid's InitializeLayout event.
            try { this.InitializeGridLayout(); }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Controls used by this editor: an Infragistics grid, combos, labels, trackbars, group
        /// boxes and buttons, plus a WinForms ElementHost for WPF content and a PictureBox used as
        /// the GIF host.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraPanel previewRightPanel;
        private Infragistics.Win.Misc.UltraSplitter rightSplitter;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAniRightPause;
        private Infragistics.Win.Misc.UltraButton cmdAniRightStop;
        private Infragistics.Win.Misc.UltraButton cmdAniRightPlay;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar trkAniRightFrames;
        private Infragistics.Win.Misc.UltraGroupBox grpAnimationRightControls;
        private Infragistics.Win.Misc.UltraLabel lblAniFrameValue;
        private Infragistics.Win.Misc.UltraLabel lblAniRightFrameTitle;
        private System.Windows.Forms.NumericUpDown numAniFPS;
        private Infragistics.Win.Misc.UltraLabel lblAniFPSTitle;
        private Infragistics.Win.Misc.UltraGroupBox grpPictureRightControls;
        private Infragistics.Win.Misc.UltraLabel lblPicZoomTitle;
        private System.Windows.Forms.Panel grpRightPreviewer;
        private Infragistics.Win.Misc.UltraLabel lblPicSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPicSizeTitle;
        private Infragistics.Win.Misc.UltraLabel lblAniRightSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblAniRightSizeTitle;
        private Infragistics.Win.Misc.UltraLabel lblAniZoomTitle;
        private Infragistics.Win.Misc.UltraLabel lblAniVolumeValue;
        private Infragistics.Win.Misc.UltraLabel lblAniVolumeTitle;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar trkAniVolume;
        private Infragistics.Win.Misc.UltraLabel lblAniSpeedTitle;
        private Infragistics.Win.Misc.UltraLabel lblAniDurationUm;
        /// <summary>
        /// ElementHost embeds WPF content in this WinForms control; Init shows it and hides
        /// rightGifHost.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost rightElementHost;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbPicZoom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPicZoom;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbAniZoom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAniZoom;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbAniFrameRate;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdMedia;
        private Infragistics.Win.Misc.UltraGroupBox grpMemory;
        private MemoryMap memoryMapFlash;
        private Infragistics.Win.Misc.UltraSplitter splitMemory;
        private System.Windows.Forms.PictureBox rightGifHost;
        private Infragistics.Win.Misc.UltraLabel lblPicDesignSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPicDesignSizeTitle;

        #endregion
    }
}
