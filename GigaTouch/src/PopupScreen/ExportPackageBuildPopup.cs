/*
 * Lets the user pick an export package format based on the format of an imported package, and
 * shows which content modules each side carries. Init resets the popup, fills in localized texts
 * and styles, and shows the import format and its module pictures. It then builds a DataTable of
 * allowed export formats, binds it to the combo, and preselects a row. Each combo value change
 * copies the chosen format into ResultPackageType and redraws the export-side pictures. The
 * databaseUnallowed flag saved by Init is reused on every change, so Init must run before the
 * combo is used.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.Properties;
using GigaTouch.Localization;
using System;
using GigaTouch.GigaTouchEventArgs;
using static GigaTouch.GigaTouchGlobal;


namespace GigaTouch.PopupScreen
{
    public partial class ExportPackageBuildPopup : UserControl
	{
		/// <summary>
		/// Column keys are shared by ExportFormatToDataTable, FormatCombo and the value-changed
		/// handler, so all three must use the same names.
		/// </summary>
		private const string columnName_Name = "Name";
		private const string columnName_Format = "Format";
		private const string columnName_Content = "Content";
		/// <summary>
		/// Saved by Init so that later combo changes can draw the database picture in its error
		/// state.
		/// </summary>
		private bool databaseUnallowed;
		
		/// <summary>
		/// Holds the export format of the active combo row; it keeps the enum default until the
		/// value-changed handler first runs.
		/// </summary>
		public PackageFormat ResultPackageType;
		

		
		#region Event declaration
		internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
		#endregion

		#region Event methods OnEnablePopupCommand
		/// <summary>
		/// Virtual event method that calls subscribers.
		/// </summary>
		/// <param name="e">GigaTouch EventArgs.</param>
		internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
		{
			try
			{
				// Copying the delegate to a local means that a subscriber removed after the null
				// check cannot cause a null call; exceptions thrown by subscribers are written out
				// and not rethrown.
				EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
				if (handler != null)
				{
					handler(this, e);        //call subscribers
				}
			}
			catch (Exception ex) { WriteException(ex); }
		}
		#endregion
	
		public ExportPackageBuildPopup()
		{
			InitializeComponent();
		}
		
		
		internal RetCodes Init(bool pDatabaseUnallowed, Package.SubPackages pSubPackages, MachinePackageManagementType pManagement)
		{
			RetCodes retCode = RetCodes.Ok;
			List<PackageFormatInfo> inputFormats = null;
			DataTable dtCombo = null;


			try
			{
				databaseUnallowed = pDatabaseUnallowed;
				Clear();

				InitTextes();
				InitColors();

				// The import side never changes after Init, so its label and pictures are set only
				// here.
				this.lblImportFormat.Text = new PackageFormatInfo(pSubPackages.PackageFormat).FormatName;
				
				
				HighlightContentPictures(pSubPackages.PackageFormat, pDatabaseUnallowed, picImportFormat, picImportMMI, picImportPlaylist,
					picImportSetup, picImportDatabase, picImportPlanogram, picImportFirmware);


				// Unshown helper that yields the formats reachable from the import format under
				// this management type; its list feeds the table built next.
				ExportAvailableFormatsFromInputFormat(pSubPackages.PackageFormat, pManagement, out inputFormats);
				retCode = ExportFormatToDataTable(pDatabaseUnallowed, inputFormats, out dtCombo);
				if (retCode == RetCodes.Ok && dtCombo != null)
				{
					this.cmbExportFormat.DataSource = dtCombo;
					this.cmbExportFormat.DataBind();
					// The table always has at least one row, because a None row is added when
					// filtering removes every format.
					if (this.cmbExportFormat.Rows.Count > 0)
					{
						// Starts on the first row, then the loop below moves the selection to the
						// row with the same format as the import, if there is one.
						this.cmbExportFormat.ActiveRow = this.cmbExportFormat.Rows[0];

						// The warning is shown whenever the database is disallowed, even if some
						// formats remain.
						this.lblNoExportFormat.Visible = pDatabaseUnallowed;
						this.cmbExportFormat.Enabled = true;

						for (int i = 0; i < this.cmbExportFormat.Rows.Count; i++)
						{
							if ((PackageFormat)this.cmbExportFormat.Rows[i].Cells[columnName_Format].Value == pSubPackages.PackageFormat)
							{
								this.cmbExportFormat.ActiveRow = this.cmbExportFormat.Rows[i];
								break;
							}
						}
					}
					// Runs after binding because FormatCombo looks up the bound columns by key in
					// Bands[0].
					this.FormatCombo(this.cmbExportFormat, pDatabaseUnallowed);
				}
			}
			catch (System.Exception ex) { retCode = WriteException(ex); }
			return retCode;
		}
		
		internal void Clear()
		{
			this.lblInstructions.Text = "";
			this.lblImportFormatTitle.Text = "";
			this.lblImportFormat.Text = "";
			this.lblExportFormatTitle.Text = "";
			
			// Detaching the source empties the combo before Init binds a new table.
			this.cmbExportFormat.DataSource = null;
		}

		internal void InitTextes()
		{
			this.lblInstructions.Text = LocalizationManager.GetString("ExportPackageBuildPopupInstructions");
			this.lblImportFormatTitle.Text = LocalizationManager.GetString("ImportFormat") + ": ";
			this.lblExportFormatTitle.Text = LocalizationManager.GetString("ExportFormat") + ": ";
			this.lblImportContentTitle.Text = LocalizationManager.GetString("ImportContent") + ": ";
			this.lblExportContentTitle.Text = LocalizationManager.GetString("ExportContent") + ": ";
			
			this.lblNoExportFormat.Text = LocalizationManager.GetString("NoDatabaseModules_BadDB");
			
			
		}

		internal void InitColors()
		{
			// Alignment is set after each Standardize call so that these values win over whatever
			// the shared style applies.
			StandardizeTitleLabel(ref this.lblInstructions);

			StandardizeTitleLabel(ref this.lblNoExportFormat);
			this.lblNoExportFormat.Appearance.ForeColor = colorFore_Edit_Invalid;
			this.lblNoExportFormat.Appearance.TextHAlign = HAlign.Center;


			StandardizeLabel(ref this.lblImportFormatTitle);
			this.lblImportFormatTitle.Appearance.TextHAlign = HAlign.Center;
			this.lblImportFormatTitle.Appearance.TextVAlign = VAlign.Bottom;

			StandardizeLabel(ref this.lblImportFormat);
			this.lblImportFormat.Appearance.TextHAlign = HAlign.Left;


			StandardizeLabel(ref this.lblExportFormatTitle);
			this.lblExportFormatTitle.Appearance.TextHAlign = HAlign.Center;
			this.lblExportFormatTitle.Appearance.TextVAlign = VAlign.Bottom;
			

			StandardizeLabel(ref this.lblImportContentTitle);
			this.lblImportContentTitle.Appearance.TextHAlign = HAlign.Center;
			this.lblImportContentTitle.Appearance.TextVAlign = VAlign.Bottom;

			StandardizeLabel(ref this.lblExportContentTitle);
			this.lblExportContentTitle.Appearance.TextHAlign = HAlign.Center;
			this.lblExportContentTitle.Appearance.TextVAlign = VAlign.Bottom;
		}

		
		/// <summary>
		/// The table is created before the try, so the out value is never null. Errors are written
		/// by WriteException, and ret stays Ok.
		/// </summary>
		public static RetCodes ExportFormatToDataTable(bool pDatabaseUnallowed, List<PackageFormatInfo> pAllowedFormats, out DataTable dt)
		{
			RetCodes ret = RetCodes.Ok;
			DataRow dr = null;
			List<DataColumn> dtColumns = null;

			dt = new DataTable();


            try
            {
				dtColumns = new List<DataColumn>();

				dtColumns.Add(new DataColumn(columnName_Name, typeof(String)));
				dtColumns.Add(new DataColumn(columnName_Format, typeof(PackageFormat)));
				dtColumns.Add(new DataColumn(columnName_Content, typeof(String)));
				dt.Columns.AddRange(dtColumns.ToArray());
				dtColumns = null;


				for (int i = 0; i < pAllowedFormats.Count; i++)
				{
					// When the database is disallowed, the four listed formats are skipped.
					// Example: given DB and MMI, only an MMI row is added. Given only DB, the
					// table ends up with the single None row.
					if (!pDatabaseUnallowed ||
						(pAllowedFormats[i].Format != PackageFormat.Backup_MMIPllStpDB &&
						pAllowedFormats[i].Format != PackageFormat.DB &&
						pAllowedFormats[i].Format != PackageFormat.FWUpdate_MMIPllDBFW &&
						pAllowedFormats[i].Format != PackageFormat.MMIPllDb))
					{
						dr = dt.NewRow();

						dr[columnName_Name] = pAllowedFormats[i].FormatName;
						dr[columnName_Format] = pAllowedFormats[i].Format;
						dr[columnName_Content] = pAllowedFormats[i].FormatContent;

						dt.Rows.Add(dr);
					}
				}

				if (dt.Rows.Count == 0)
				{
					dr = dt.NewRow();

					// The None row's display name is looked up in the localization table by the
					// enum name.
					dr[columnName_Name] = LocalizationManager.GetString(PackageFormat.None.ToString());
					dr[columnName_Format] = PackageFormat.None;
					dr[columnName_Content] = "";

					dt.Rows.Add(dr);
				}
			}
			catch (System.Exception ex) { WriteException(ex); }

			return ret;
		}
		public RetCodes FormatCombo(UltraCombo pCombo, bool pDatabaseUnallowed)
		{
			RetCodes ret = RetCodes.Ok;

			try
			{
				ret = StandardizeCombo(ref pCombo, false, false);

				pCombo.Dock = DockStyle.None;


				pCombo.Appearance.FontData.Bold = DefaultableBoolean.True;



				// Disabling every cell prevents editing inside the dropdown grid while rows can
				// still be chosen.
				for (int i = 0; i < pCombo.DisplayLayout.Bands.Count; i++)
				{
					for (int z = 0; z < pCombo.DisplayLayout.Bands[i].Columns.Count; z++)
					{
						pCombo.DisplayLayout.Bands[i].Columns[z].CellActivation = Activation.Disabled;
					}
				}

				for (int i = 0; i < pCombo.DisplayLayout.Bands.Count; i++)
                {
					for (int z = 0; z < pCombo.DisplayLayout.Bands[i].Columns.Count; z++)
                    {
						// Each header caption is the localized string keyed by the column key, for
						// example "Content".
						pCombo.DisplayLayout.Bands[i].Columns[z].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[i].Columns[z].Key);
					}
                }

				pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
				// The Format column carries the enum value read by the value-changed handler, so
				// it is kept but hidden.
				pCombo.DisplayLayout.Bands[0].Columns[columnName_Format].Hidden = true;
				pCombo.DisplayLayout.Bands[0].Columns[columnName_Content].Hidden = false;

				pCombo.DisplayMember = columnName_Name;
				pCombo.DropDownWidth = 250;

				pCombo.Visible = true;
			}
			catch (System.Exception ex) { WriteException(ex); }

			return ret;
		}

		#region internal void Close()
		internal void Close()
		{
			this.Clear();
		}
		#endregion


		private void cmbExportFormat_ValueChanged(object sender, EventArgs e)
		{
			// ActiveRow can be null, for example while the data source is being cleared, so
			// nothing is updated then.
			if (this.cmbExportFormat.ActiveRow != null)
			{
				this.ResultPackageType = (PackageFormat)this.cmbExportFormat.ActiveRow.Cells[columnName_Format].Value;
				HighlightContentPictures(ResultPackageType, this.databaseUnallowed, picExportFormat, picExportMMI, picExportPlaylist,
					picExportSetup, picExportDatabase, picExportPlanogram, picExportFirmware);
			}
		}


		private void HighlightContentPictures(PackageFormat pValue, bool pDatabaseUnallowed, UltraPictureBox pFormat, UltraPictureBox pMMI, UltraPictureBox pPlaylist, 
			UltraPictureBox pSetup, UltraPictureBox pDatabase, UltraPictureBox pPlanogram, UltraPictureBox pFirmware)
        {
			PackageFormatInfo pi = null;

			// The module flags of the format decide each picture: a full image when the module is
			// included, a "Not" image when it is not.
			pi = new PackageFormatInfo(pValue);

			pMMI.Image = pi.MMIModule ? Resources.nodeMMI32 : Resources.nodeMMI32Not;
			pPlaylist.Image = pi.PllModule ? Resources.nodePlaylist32 : Resources.nodePlaylist32Not;
			pSetup.Image = pi.StpModule ? Resources.nodeSetup32 : Resources.nodeSetup32Not;
			// The database picture has three states. Not included shows the "Not" image, included
			// shows the normal image, and included while the database is disallowed shows the
			// error image.
			pDatabase.Image = pi.DbModule ? (pDatabaseUnallowed ? Resources.nodeDatabaseERR32 : Resources.nodeDatabase32) : Resources.nodeDatabase32Not;
			pPlanogram.Image = pi.PlanModule ? Resources.nodePlanogram32 : Resources.nodePlanogram32Not;
			pFirmware.Image = pi.FwModule ? Resources.nodeFirmware32 : Resources.nodeFirmware32Not;

			switch (pValue)
			{
				// Formats not listed in this switch leave pFormat's current image unchanged.
				default:
					break;

				case PackageFormat.None:
					pFormat.Image = Resources.formatUnknown;
					break;
				case PackageFormat.Setup:
					pFormat.Image = Resources.formatSetup;
					break;
				case PackageFormat.MMI:
					pFormat.Image = Resources.formatMMI;
					break;
				case PackageFormat.MMIPll:
					pFormat.Image = Resources.formatMMIPll;
					break;
				case PackageFormat.MMIPllDb:
					pFormat.Image = Resources.formatMMIDb;
					break;
				case PackageFormat.Pll:
					pFormat.Image = Resources.formatPlaylist;
					break;
				case PackageFormat.DB:
					pFormat.Image = Resources.formatDatabase;
					break;
				case PackageFormat.Backup_MMIStp:
					pFormat.Image = Resources.formatBackup_MMIStp;
					break;
				case PackageFormat.Backup_MMIPllStp:
					pFormat.Image = Resources.formatBackup_MMIPllStp;
					break;
				case PackageFormat.Backup_MMIPllStpDB:
					pFormat.Image = Resources.formatBackup_MMIPllStpDbPlan;
					break;
				case PackageFormat.FWUpdate_MMIFW:
					pFormat.Image = Resources.formatFirmware_MMIFw;
					break;
				case PackageFormat.FWUpdate_MMIPllFW:
					pFormat.Image = Resources.formatFirmware_MMIPllFw;
					break;
				case PackageFormat.FWUpdate_MMIPllDBFW:
					pFormat.Image = Resources.formatFirmware_MMIPllDbPlanFw;
					break;
			}
		}
	}
}
