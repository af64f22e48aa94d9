/*
 * Shows a grid of playlist media definitions and lets the user pick one. Init clears the label,
 * stores the playlist type and the video/picture filters, then PlaylistToGrid fetches the matching
 * definitions from GigaTouchGlobal.CurrentPackage.MMI and binds them as a DataTable. FormatGrid
 * then captions, hides and locks the columns. Finally the first row is activated. Activating a row
 * reads the hidden data column into ResultContent and raises EnablePopupCommand, which turns the
 * Positive popup command on or off. The initializing flag keeps row activation from being handled
 * while the grid is rebuilt.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using GigaTouch.Editors;
using static GigaTouch.Editors.editorPlaylists;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouch.PopupScreen;
using GigaTouch.Properties;
using GigaTouch.XmlConversion;


using VallaNex;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

#endregion

namespace GigaTouch.PopupScreen
{
    public partial class PlaylistFileGetPopup : UserControl
    {
        #region private const

        /// <summary>
        /// The column names are also the keys FormatGrid passes to LocalizationManager.GetString
        /// for the header captions, so renaming one also changes which localized text is looked up.
        /// </summary>
        private const string columnName_Type = "columnName_ContentType";
        private const string columnName_Icon = "columnName_ContentIcon";
        private const string columnName_Name = "columnName_ContentName";
        private const string columnName_Data = "columnName_ContentData";

        #endregion private const

        #region private var

        /// <summary>
        /// Set only in grd_AfterRowActivate; Clear and Init never reset it, so a choice made in an
        /// earlier Init survives until another row with data is activated.
        /// </summary>
        private XmlPlaylists_Media resultContent = null;
        
        private bool allowPictures = false;
        private bool allowVideos = false;
        private bool initializing = false;
        private PlaylistType playlistType;

        #endregion private var

        #region public prop

		/// <summary>
		/// Null until a row whose data cell holds a media object has been activated.
		/// </summary>
		public XmlPlaylists_Media ResultContent
        {
            get { return resultContent; }
        }

        #endregion public prop

        #region Construction/Initialization

        public PlaylistFileGetPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions, PlaylistType pPlaylistType, 
            bool pAllowVideos, bool pAllowPictures)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Raised before the grid is rebound so that row activations during DataBind do not
                // overwrite ResultContent or raise EnablePopupCommand.
                initializing = true;
                this.Clear();
                this.InitTextes();

                this.lblInstructions.Text = pInstructions;

                this.allowPictures = pAllowPictures;
                this.allowVideos = pAllowVideos;
                this.playlistType = pPlaylistType;

                // FormatGrid looks columns up by name, so it runs only if the table was built and
                // bound without error.
                retCode = this.PlaylistToGrid();
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = this.FormatGrid();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Reset outside the try so that an exception cannot leave activation handling switched
            // off.
            this.initializing = false;

            if (this.grdContent.Rows.Count > 0)
            {
                // Clearing the active row first means activating row 0 is a real change even if
                // row 0 was already active. Because initializing is false by now, the handler runs
                // and picks the first entry as the default result.
                if (this.grdContent.ActiveRow != null)
                {
                    this.grdContent.ActiveRow = null;
                }
                this.grdContent.Rows[0].Activate();
            }
            return retCode;
        }

        /// <summary>
        /// Clear
        /// </summary>
        internal void Clear()
        {
            // Only the label is reset. The grid rows and ResultContent are replaced when Init runs
            // next.
            this.lblInstructions.Text = "";
        }

        /// <summary>
        /// InitTextes
        /// </summary>
        internal void InitTextes()
        {
        }

        /// <summary>
        /// Close
        /// </summary>
        internal void Close()
        {
            this.Clear();
        }

        #endregion Construction/Initialization

        #region grid init

        private GigaTouchGlobal.RetCodes PlaylistToGrid()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            
            DataTable dt = null;
            DataRow dr = null;
            List<XmlPlaylists_Media> plList = null;

            try
            {
                //Create DataTable Structure
                dt = new DataTable("Contents");
                // The Type column holds the media type for sorting or grouping only. FormatGrid
                // hides it and shows the Icon column in its place.
                dt.Columns.Add(new DataColumn(columnName_Type, typeof(GigaTouchGlobal.MediaType)));
                dt.Columns.Add(new DataColumn(columnName_Icon, typeof(Image)));
                dt.Columns.Add(new DataColumn(columnName_Name, typeof(string)));
                dt.Columns.Add(new DataColumn(columnName_Data, typeof(XmlPlaylists_Media)));

                // A null list is treated like an empty one: the grid is bound to a table with no
                // rows, no row is activated, and the Positive command is never raised as enabled.
                plList = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistMediaDefinitions(this.playlistType, this.allowVideos, this.allowPictures);
                if(plList != null)
                {
                    for(int i=0; i<plList.Count; i++)
                    {
                        dr = dt.NewRow();
                        dr[columnName_Type] = plList[i].MediaType;
                        // Animation entries get the animation icon. Every other media type,
                        // including videos when they are allowed, gets the picture icon.
                        dr[columnName_Icon] = (plList[i].MediaType == GigaTouchGlobal.MediaType.Animation
                            ? Resources.Node_Animations : Resources.Node_Pictures);
                        dr[columnName_Name] = plList[i].Name_ext;
                        // The whole media object is stored in a hidden cell so the activation
                        // handler can return it directly, without searching by name.
                        dr[columnName_Data] = plList[i];

                        dt.Rows.Add(dr);
                    }
                }

                this.grdContent.DataSource = dt;
                this.grdContent.DataBind();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        #endregion grid init

        #region grid format

        private GigaTouchGlobal.RetCodes FormatGrid()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The shared grid setup runs first, and the per-column settings below are applied
                // on top of it.
                GigaTouchGlobal.StandardizeGrid(ref this.grdContent, true, true);

                //Specialize columns
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Type].Header.Caption = LocalizationManager.GetString(columnName_Type);
                // The Icon column takes the localized Type caption because it stands in for the
                // hidden Type column.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Icon].Header.Caption = LocalizationManager.GetString(columnName_Type);
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Name].Header.Caption = LocalizationManager.GetString(columnName_Name);
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Data].Header.Caption = "";
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Type].Hidden = true;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Icon].Hidden = false;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Data].Hidden = true;
                // Column-level RowSelect overrides the grid-wide EditAndSelectText from the
                // designer. Together with the Disabled activation below, a tap selects the row and
                // never opens a cell for editing.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Type].CellClickAction = CellClickAction.RowSelect;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Icon].CellClickAction = CellClickAction.RowSelect;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Name].CellClickAction = CellClickAction.RowSelect;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Data].CellClickAction = CellClickAction.RowSelect;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Type].CellActivation = Activation.Disabled;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Icon].CellActivation = Activation.Disabled;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.Disabled;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Data].CellActivation = Activation.Disabled;

                // With the OutlookGroupBy view style, this expands any group-by rows so every
                // entry stays visible.
                this.grdContent.Rows.ExpandAll(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion grid format

        private void grd_AfterRowActivate(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
        
            if (!this.initializing)
            {
                try
                {
                    // Set while handling so that any row activation caused by the
                    // EnablePopupCommand subscribers is ignored instead of re-entering.
                    this.initializing = true;

                    if (this.grdContent.ActiveRow != null)
                    {
                        this.resultContent = (XmlPlaylists_Media)this.grdContent.ActiveRow.Cells[columnName_Data].Value;
                        if (this.resultContent != null)
                        {
                            // The selected definition is marked editable before being handed out
                            // through ResultContent.
                            this.resultContent.ReadOnly = false;
                        }

                        if (this.EnablePopupCommand != null)
                        {
                            // retCode is never changed in this method, so in practice only a null
                            // data cell disables the Positive command.
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && this.resultContent != null)
                            {
                                this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
                            }
                            else
                            {
                                this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
                this.initializing = false;
            }
        }

        #region events

		/// <summary>
		/// Subscribers receive the Positive command type and whether it should be enabled, for each
		/// handled row activation.
		/// </summary>
		internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;

		internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                // Copying the delegate to a local first means an unsubscribe between the null
                // check and the call cannot cause a null invocation.
                EventHandler<EnablePopupCommandEventArgs> handler = this.EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion events
    }
}
