/*
 * Shows one screen of the current package in a WPF preview and keeps that preview, the content
 * tree and the properties pane in step. A host calls Init once, and later SetScreen or
 * ReloadPreview to switch screens. Each of these clears the view, picks a zoom row and builds one
 * variable stripe per screen variable; drawing then goes through MMI.DrawScreen with the current
 * zoom and stripe values. Edits made elsewhere reach the preview through the Update..., Change...,
 * Remove... and Swap... methods, which push new and old values to the previewer without a full
 * redraw; several of them first find every object on this screen that uses the changed item.
 * Selection, hover, click and creation reports from the previewer and the panes are mirrored
 * between the three views and passed to the host through the On... raisers. The initializing and
 * cleared flags and the zoom fields are shared by all of these, and they decide whether a call
 * draws, resizes or only stores a value.
 */
using GigaTouch;
using GigaTouch.ConfigurationFile;
using GigaTouch.Editors.ContentViewer;
using GigaTouch.Editors.PropertiesViewer;
using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouch.Properties;
using GigaTouch.XmlConversion;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace GigaTouch.Editors
{
	/// <summary>
	/// Screen editor control. The preview is a WPF ScreenElement inside an ElementHost, with one
	/// stripe per screen variable docked below it and an info bar holding zoom and size readouts.
	/// Two dock panes hold the content tree and the properties. The placement passed to Init (main
	/// preview, object/playlist editor, or screen-list thumbnail) decides most of the branching
	/// below.
	/// </summary>
	public class editorScreens : editorGeneric
	{
		private const string columnName_Id = "Id";

		private const string columnName_DescriptionId = "DescriptionId";

		private const string columnName_Name = "Name";

		private const string columnName_Group = "Group";

		private const string columnName_Image = "Image";

		/// <summary>
		/// True whenever no screen is loaded. DrawScreen draws nothing while it is set, so clear it
		/// only after currentScreen is non-null.
		/// </summary>
		private bool cleared = true;

		/// <summary>
		/// Set by Init to the package's unpacked folder, or to an empty string when no package is
		/// loaded at that moment.
		/// </summary>
		private string basePath = "";

		/// <summary>
		/// Holds the sum of the stripe heights plus 15 for the shrunk info bar. It is used only to
		/// size a list thumbnail as ScreenHeight * zoom + variableHeight + 10.
		/// </summary>
		private int variableHeight = 0;

		/// <summary>
		/// new decimal(10, 0, 0, false, 1) is 10 with one decimal place, i.e. a zoom of 1.0 until
		/// Init sets the real factor; lastCustomZoom starts the same way.
		/// </summary>
		private decimal scrZoom = new decimal(10, 0, 0, false, 1);

		/// <summary>
		/// Backing field for Selected. Only the setter below changes it, together with the colors
		/// that show the state.
		/// </summary>
		private bool selected = false;

		/// <summary>
		/// The object that the preview, the content tree and the properties pane treat as selected.
		/// Main preview starts it as the screen background. The two selection handlers replace it
		/// only when a different Item or Container is reported with NewValue true.
		/// </summary>
		private StateMachineObjectDefinition selectedObject;

		/// <summary>
		/// The innermost object the hover readout currently shows. Only the previewer's MouseOver
		/// branch sets and clears it; it is compared by Equals, not by reference.
		/// </summary>
		private StateMachineObjectDefinition lastHoveredObject;

		/// <summary>
		/// Null while nothing is loaded. Init, SetScreen and ReloadPreview set it from the package
		/// by id, and Clear resets it. Many public members read currentScreen.Id directly, so call
		/// them only with a screen loaded.
		/// </summary>
		private XmlStateMachine_Screen currentScreen;

		/// <summary>
		/// Set by Init from the package's screen width and height.
		/// </summary>
		private Size currentScreenSize;

		/// <summary>
		/// While set, the next resize of the preview area does not redraw. The handler then clears
		/// it.
		/// </summary>
		public bool lockFirstResize = true;

		/// <summary>
		/// Page index fed by the "Page" stripe; it stays 0 until that stripe changes. The
		/// PageHas... properties read it.
		/// </summary>
		private int currentPage;

		/// <summary>
		/// Scratch slot for the page variable, which GetScreenPages returns in Init and
		/// ReloadPreview finds by name before it adds a stripe for it.
		/// </summary>
		private ScreenVariable tempVariable;

		/// <summary>
		/// The variables the preview is drawn with. It is passed to MMI.DrawScreen, HasContent and
		/// GetScreenDrawingBitmap, and each entry gets one stripe in currentScreenVariables when a
		/// screen is set up.
		/// </summary>
		private ScreenVariables screenVariables;

		/// <summary>
		/// Copied from Init's argument. It is also handed to every stripe and to MMI.DrawScreen, so
		/// all parts of the view agree on the placement.
		/// </summary>
		private ScreenElement.PreviewElementPlacement interactionMode;

		/// <summary>
		/// While true, ResizeScreenPreviewer and cmbZoom_ValueChanged do nothing and
		/// IsAutoZoomSelected returns false. UpdateZoomFactor then only stores the automatic
		/// factor. It starts true so none of these run before Init.
		/// </summary>
		private bool initializing = true;

		/// <summary>
		/// The last value typed in txtZoom, stored as a factor (2.5 for 250%). It is applied only
		/// while the Custom row is selected.
		/// </summary>
		private decimal lastCustomZoom = new decimal(10, 0, 0, false, 1);

		/// <summary>
		/// Stripes in the order they were created, one per entry of screenVariables. Host snapshots
		/// are rebuilt from each stripe's Variable, so they carry the values currently picked in
		/// the stripes.
		/// </summary>
		private List<ScreenVariableStripe> currentScreenVariables;

		/// <summary>
		/// Holds only the stripe being built in the current loop pass; the list above keeps the
		/// others.
		/// </summary>
		private ScreenVariableStripe varStripe;

		/// <summary>
		/// Owns the dock manager and the tooltip manager created in InitializeComponent, and is
		/// disposed in Dispose.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// WinForms host for the WPF previewer. Its pixel size is what PrintScreen captures and
		/// what UpdateZoomFactor first fits the screen against.
		/// </summary>
		private ElementHost elementHostPreviewer;

		/// <summary>
		/// MMI.DrawScreen fills this element with the drawn objects (it is passed by ref), and all
		/// in-place value edits are applied to it.
		/// </summary>
		private ScreenElement screenPreviewer;

		/// <summary>
		/// Info bar docked at the bottom of the control. Selected recolors it, and thumbnails
		/// shrink it to 15 px.
		/// </summary>
		private UltraPanel grpScreenInfo;

		private Label lblScrNameValue;

		private Label lblScrNameTitle;

		private Label lblScrIdValue;

		private Label lblScrIdTitle;

		private UltraLabel lblScrZoomTitle;

		/// <summary>
		/// Fill-docked area that holds the element host. Its size drives the automatic zoom and the
		/// 10 px draw threshold in DrawScreen.
		/// </summary>
		private Panel grpPreviewArea;

		/// <summary>
		/// Holds the zoom title, the combo and the text box; thumbnails hide it.
		/// </summary>
		private Panel grpScreenZoom;

		private UltraDockManager ultraDockManager1;

		private AutoHideControl _GenericMMIEditorAutoHideControl;

		private UnpinnedTabArea _GenericMMIEditorUnpinnedTabAreaTop;

		private UnpinnedTabArea _GenericMMIEditorUnpinnedTabAreaBottom;

		private UnpinnedTabArea _GenericMMIEditorUnpinnedTabAreaLeft;

		private UnpinnedTabArea _GenericMMIEditorUnpinnedTabAreaRight;

		private GigaTouch.Editors.ContentViewer.ContentViewer contentViewer1;

		private GigaTouch.Editors.PropertiesViewer.PropertiesViewer propertiesViewer1;

		private DockableWindow dockableWindow2;

		private DockableWindow dockableWindow3;

		private Panel grpObjectSize;

		private UltraLabel lblSelectedSizeValue;

		/// <summary>
		/// Zoom rows built by InitZoomValues. The active row's Description text is what
		/// UpdateZoomFactor, IsAutoZoomSelected and SelectCustomZoom compare.
		/// </summary>
		private UltraCombo cmbZoom;

		/// <summary>
		/// Shows the applied zoom as a percentage. It is editable only while the Custom row is
		/// active.
		/// </summary>
		private UltraTextEditor txtZoom;

		private UltraButton cmdRefresh;

		private UltraToolTipManager ultraToolTipManager1;

		private WindowDockingArea windowDockingArea3;

		private WindowDockingArea windowDockingArea2;

		private UltraPanel grpSelectedObj;

		private UltraLabel lblMousePositionValue;

		private UltraPictureBox picMousePosition;

		private UltraLabel lblHoverSizeValue;

		private UltraPictureBox picHover;

		private UltraPictureBox picSelected;

		/// <summary>
		/// Returns -1 when no screen is loaded; ExportJpeg checks for that value.
		/// </summary>
		public int ScreenId
		{
			get
			{
				int result = -1;
				if (currentScreen != null)
				{
					result = currentScreen.Id;
				}

				return result;
			}
		}

		/// <summary>
		/// A screen counts as branded if it has a brand itself, or if any of its selection
		/// keyboards, parameter keyboards or containers uses a layout whose package type has a
		/// brand. The package-level HasBrand flag is checked first, so the nested scans run only
		/// when some type in that family has a brand. The search stops at the first hit.
		/// </summary>
		public bool ScreenHasBrand
		{
			get
			{
				// Starts from the screen's own flag; each block below runs only while no match has
				// been found yet.
				bool hasBrand = false;

				if (currentScreen != null)
				{
					hasBrand = currentScreen.HasBrand;
				}

				// Layouts are matched by equality; the scan costs types × instances, e.g. 4 types
				// and 6 keyboards give at most 24 comparisons.
				if (!hasBrand && GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.HasBrand && currentScreen.SelectionKeyboards != null)
				{
					int selectionTypeIndex = 0;
					while (selectionTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].HasBrand)
						{
							// The screen's selection keyboards are scanned only for a type that
							// itself has a brand.
							int selectionKeyboardIndex = 0;
							while (selectionKeyboardIndex < currentScreen.SelectionKeyboards.Count)
							{
								if (currentScreen.SelectionKeyboards[selectionKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].Layout)
								{
									hasBrand = true;
									break;
								}

								selectionKeyboardIndex++;
							}
						}

						// Leaves the type loop as soon as the inner scan has matched, so no
						// further types are examined.
						if (hasBrand)
						{
							break;
						}

						selectionTypeIndex++;
					}
				}

				// Parameter keyboards are checked the same way as the selection keyboards, against
				// the parameter keyboard types.
				if (!hasBrand && GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.HasBrand && currentScreen.ParameterKeyboards != null)
				{
					int parameterTypeIndex = 0;
					while (parameterTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].HasBrand)
						{
							int parameterKeyboardIndex = 0;
							while (parameterKeyboardIndex < currentScreen.ParameterKeyboards.Count)
							{
								if (currentScreen.ParameterKeyboards[parameterKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].Layout)
								{
									hasBrand = true;
									break;
								}

								parameterKeyboardIndex++;
							}
						}

						if (hasBrand)
						{
							break;
						}

						parameterTypeIndex++;
					}
				}

				// Containers are the last family; a match here is the only way left to return
				// true.
				if (!hasBrand && GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.HasBrand && currentScreen.Containers != null)
				{
					int containerTypeIndex = 0;
					while (containerTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].HasBrand)
						{
							int containerIndex = 0;
							while (containerIndex < currentScreen.Containers.Count)
							{
								if (currentScreen.Containers[containerIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].Layout)
								{
									hasBrand = true;
									break;
								}

								containerIndex++;
							}
						}

						if (hasBrand)
						{
							break;
						}

						containerTypeIndex++;
					}
				}

				return hasBrand;
			}
		}

		/// <summary>
		/// Same search as ScreenHasBrand, but for categories.
		/// </summary>
		public bool ScreenHasCategory
		{
			get
			{
				bool hasCategory = false;

				if (currentScreen != null)
				{
					hasCategory = currentScreen.HasCategory;
				}

				// Runs only if the screen itself has no category and at least one selection
				// keyboard type has one.
				if (!hasCategory && GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.HasCategory && currentScreen.SelectionKeyboards != null)
				{
					int selectionTypeIndex = 0;
					while (selectionTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].HasCategory)
						{
							int selectionKeyboardIndex = 0;
							while (selectionKeyboardIndex < currentScreen.SelectionKeyboards.Count)
							{
								if (currentScreen.SelectionKeyboards[selectionKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].Layout)
								{
									hasCategory = true;
									break;
								}

								selectionKeyboardIndex++;
							}
						}

						if (hasCategory)
						{
							break;
						}

						selectionTypeIndex++;
					}
				}

				if (!hasCategory && GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.HasCategory && currentScreen.ParameterKeyboards != null)
				{
					int parameterTypeIndex = 0;
					while (parameterTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].HasCategory)
						{
							int parameterKeyboardIndex = 0;
							while (parameterKeyboardIndex < currentScreen.ParameterKeyboards.Count)
							{
								if (currentScreen.ParameterKeyboards[parameterKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].Layout)
								{
									hasCategory = true;
									break;
								}

								parameterKeyboardIndex++;
							}
						}

						if (hasCategory)
						{
							break;
						}

						parameterTypeIndex++;
					}
				}

				// Containers are checked last, the same way as the two keyboard families.
				if (!hasCategory && GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.HasCategory && currentScreen.Containers != null)
				{
					int containerTypeIndex = 0;
					while (containerTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].HasCategory)
						{
							int containerIndex = 0;
							while (containerIndex < currentScreen.Containers.Count)
							{
								if (currentScreen.Containers[containerIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].Layout)
								{
									hasCategory = true;
									break;
								}

								containerIndex++;
							}
						}

						if (hasCategory)
						{
							break;
						}

						containerTypeIndex++;
					}
				}

				return hasCategory;
			}
		}

		/// <summary>
		/// Same search as ScreenHasBrand, limited to currentPage, so the answer changes when the
		/// page stripe moves.
		/// </summary>
		public bool PageHasBatteryPromo
		{
			get
			{
				bool hasBatteryPromo = false;

				if (currentScreen != null)
				{
					// Asks the screen about currentPage only; the type-level checks below pass the
					// same page index.
					hasBatteryPromo = currentScreen.HasBatteryPromoInPage(currentPage);
				}

				if (!hasBatteryPromo && GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.HasBatteryPromoInPage(currentPage) && currentScreen.SelectionKeyboards != null)
				{
					int selectionTypeIndex = 0;
					while (selectionTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].HasBatteryPromoInPage(currentPage))
						{
							int selectionKeyboardIndex = 0;
							while (selectionKeyboardIndex < currentScreen.SelectionKeyboards.Count)
							{
								if (currentScreen.SelectionKeyboards[selectionKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].Layout)
								{
									hasBatteryPromo = true;
									break;
								}

								selectionKeyboardIndex++;
							}
						}

						if (hasBatteryPromo)
						{
							break;
						}

						selectionTypeIndex++;
					}
				}

				if (!hasBatteryPromo && GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.HasBatteryPromoInPage(currentPage) && currentScreen.ParameterKeyboards != null)
				{
					int parameterTypeIndex = 0;
					while (parameterTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].HasBatteryPromoInPage(currentPage))
						{
							int parameterKeyboardIndex = 0;
							while (parameterKeyboardIndex < currentScreen.ParameterKeyboards.Count)
							{
								if (currentScreen.ParameterKeyboards[parameterKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].Layout)
								{
									hasBatteryPromo = true;
									break;
								}

								parameterKeyboardIndex++;
							}
						}

						if (hasBatteryPromo)
						{
							break;
						}

						parameterTypeIndex++;
					}
				}

				if (!hasBatteryPromo && GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.HasBatteryPromoInPage(currentPage) && currentScreen.Containers != null)
				{
					int containerTypeIndex = 0;
					while (containerTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].HasBatteryPromoInPage(currentPage))
						{
							int containerIndex = 0;
							while (containerIndex < currentScreen.Containers.Count)
							{
								if (currentScreen.Containers[containerIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].Layout)
								{
									hasBatteryPromo = true;
									break;
								}

								containerIndex++;
							}
						}

						if (hasBatteryPromo)
						{
							break;
						}

						containerTypeIndex++;
					}
				}

				return hasBatteryPromo;
			}
		}

		/// <summary>
		/// Same as PageHasBatteryPromo, but for categories.
		/// </summary>
		public bool PageHasCategory
		{
			get
			{
				bool hasCategory = false;

				if (currentScreen != null)
				{
					// Page-limited like PageHasBatteryPromo, so a category on another page of the
					// same screen does not count.
					hasCategory = currentScreen.HasCategoryInPage(currentPage);
				}

				if (!hasCategory && GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.HasCategoryInPage(currentPage) && currentScreen.SelectionKeyboards != null)
				{
					int selectionTypeIndex = 0;
					while (selectionTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].HasCategoryInPage(currentPage))
						{
							int selectionKeyboardIndex = 0;
							while (selectionKeyboardIndex < currentScreen.SelectionKeyboards.Count)
							{
								if (currentScreen.SelectionKeyboards[selectionKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes[selectionTypeIndex].Layout)
								{
									hasCategory = true;
									break;
								}

								selectionKeyboardIndex++;
							}
						}

						if (hasCategory)
						{
							break;
						}

						selectionTypeIndex++;
					}
				}

				if (!hasCategory && GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.HasCategoryInPage(currentPage) && currentScreen.ParameterKeyboards != null)
				{
					int parameterTypeIndex = 0;
					while (parameterTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].HasCategoryInPage(currentPage))
						{
							int parameterKeyboardIndex = 0;
							while (parameterKeyboardIndex < currentScreen.ParameterKeyboards.Count)
							{
								if (currentScreen.ParameterKeyboards[parameterKeyboardIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes.ParameterKeyboardTypes[parameterTypeIndex].Layout)
								{
									hasCategory = true;
									break;
								}

								parameterKeyboardIndex++;
							}
						}

						if (hasCategory)
						{
							break;
						}

						parameterTypeIndex++;
					}
				}

				if (!hasCategory && GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.HasCategoryInPage(currentPage) && currentScreen.Containers != null)
				{
					int containerTypeIndex = 0;
					while (containerTypeIndex < GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes.Count)
					{
						if (GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].HasCategoryInPage(currentPage))
						{
							int containerIndex = 0;
							while (containerIndex < currentScreen.Containers.Count)
							{
								if (currentScreen.Containers[containerIndex].Layout == GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes.ContainerTypes[containerTypeIndex].Layout)
								{
									hasCategory = true;
									break;
								}

								containerIndex++;
							}
						}

						if (hasCategory)
						{
							break;
						}

						containerTypeIndex++;
					}
				}

				return hasCategory;
			}
		}

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				// The field is set first; the colors below only show the new state.
				selected = value;
				if (value)
				{
					// Alpha 128 gives a half-transparent tint of the selection color behind the
					// thumbnail.
					BackColor = Color.FromArgb(128, GigaTouchGlobal.SelectedColor);
					grpScreenInfo.Appearance.BackColor = GigaTouchGlobal.SelectedColor;
					grpScreenInfo.Appearance.BackColor2 = GigaTouchGlobal.SelectedColor2;
					grpScreenInfo.Appearance.BackGradientStyle = GradientStyle.VerticalWithGlassTop50;
				}
				else
				{
					// Deselected look: the control returns to lavender and the info bar to the
					// standard colors with a plain vertical gradient.
					BackColor = Color.Lavender;
					grpScreenInfo.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
					grpScreenInfo.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
					grpScreenInfo.Appearance.BackGradientStyle = GradientStyle.Vertical;
				}
			}
		}

		public decimal CurrentZoom
		{
			get
			{
				// ResizeScreenPreviewer reads the zoom through this property, so the host size
				// follows scrZoom.
				return scrZoom;
			}
			set
			{
				scrZoom = value;
				DrawScreen();
			}
		}

		public ScreenVariables ScreenVariables
		{
			get
			{
				return screenVariables;
			}
		}

		public GigaTouch.Package.Package MMI
		{
			get
			{
				// Returns the global package rather than a field of this control, so it follows
				// any package swap made by ReloadPreview.
				return GigaTouchGlobal.CurrentPackage;
			}
		}

		public event EventHandler<EventArgs> RequestEditMode;
		/// <summary>
		/// Every On... raiser below copies the delegate to a local first. A handler removed between
		/// the null check and the call therefore cannot cause a NullReferenceException. Exceptions
		/// thrown by subscribers are logged and never reach the caller.
		/// </summary>
		public virtual void OnRequestEditMode(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> requestEditMode = RequestEditMode;
				if (requestEditMode != null)
				{
					requestEditMode(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public event EventHandler<EventArgs> RequestChangePicture_DoubleClick;
		public virtual void OnRequestChangePicture_DoubleClick(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> requestChangePicture_DoubleClick = RequestChangePicture_DoubleClick;
				if (requestChangePicture_DoubleClick != null)
				{
					requestChangePicture_DoubleClick(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public event EventHandler<ChangeItemsEventArgs> RequestChangePicture;
		public virtual void OnRequestChangePicture(ChangeItemsEventArgs e)
		{
			try
			{
				EventHandler<ChangeItemsEventArgs> requestChangePicture = RequestChangePicture;
				if (requestChangePicture != null)
				{
					requestChangePicture(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public event EventHandler<EventArgs> RequestChangeAnimation_DoubleClick;
		public virtual void OnRequestChangeAnimation_DoubleClick(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> requestChangeAnimation_DoubleClick = RequestChangeAnimation_DoubleClick;
				if (requestChangeAnimation_DoubleClick != null)
				{
					requestChangeAnimation_DoubleClick(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public event EventHandler<ChangeItemsEventArgs> RequestChangeAnimation;
		public virtual void OnRequestChangeAnimation(ChangeItemsEventArgs e)
		{
			try
			{
				EventHandler<ChangeItemsEventArgs> requestChangeAnimation = RequestChangeAnimation;
				if (requestChangeAnimation != null)
				{
					requestChangeAnimation(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Raised only for list thumbnails: on a click, when a stripe value changes, and when the
		/// previewer reports a screen selection.
		/// </summary>
		public event EventHandler<ScreenSelectedOrUpdatedEventArgs> ScreenSelectedOrUpdated;
		public virtual void OnScreenSelectedOrUpdated(ScreenSelectedOrUpdatedEventArgs e)
		{
			try
			{
				EventHandler<ScreenSelectedOrUpdatedEventArgs> screenSelectedOrUpdated = ScreenSelectedOrUpdated;
				if (screenSelectedOrUpdated != null)
				{
					screenSelectedOrUpdated(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Raised after the right-clicked object has already been made the selection in all three
		/// views.
		/// </summary>
		public event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
		public virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectClickedEventArgs> previewObjectRightClick = PreviewObjectRightClick;
				if (previewObjectRightClick != null)
				{
					previewObjectRightClick(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// The previewer's drop report is passed on unchanged.
		/// </summary>
		public event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;
		public virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectDroppedEventArgs> previewObjectDrop = PreviewObjectDrop;
				if (previewObjectDrop != null)
				{
					previewObjectDrop(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Raised for double clicks from the previewer, the content tree and the properties pane
		/// alike, so the host cannot tell the source from the event alone.
		/// </summary>
		public event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClick;
		public virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectClickedEventArgs> previewObjectDoubleClick = PreviewObjectDoubleClick;
				if (previewObjectDoubleClick != null)
				{
					previewObjectDoubleClick(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// The two selection handlers raise this event directly, not through
		/// OnPreviewObjectValueChanged, and pass the sender of the pane that reported the change.
		/// </summary>
		public event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
		public virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectValueChangedEventArgs> previewObjectValueChanged = PreviewObjectValueChanged;
				if (previewObjectValueChanged != null)
				{
					previewObjectValueChanged(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Fed only by the properties pane; this control does not edit properties itself.
		/// </summary>
		public event EventHandler<RequestPropertyEditEventArgs> RequestPropertyEdit;
		public virtual void OnRequestPropertyEdit(RequestPropertyEditEventArgs e)
		{
			try
			{
				EventHandler<RequestPropertyEditEventArgs> requestPropertyEdit = RequestPropertyEdit;
				if (requestPropertyEdit != null)
				{
					requestPropertyEdit(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Forwarded only in main preview, so thumbnails and editors never start RSS feeding for
		/// their labels.
		/// </summary>
		public event EventHandler<RssLabelCreatedEventArgs> RssLabelCreated;
		public virtual void OnRssLabelCreated(RssLabelCreatedEventArgs e)
		{
			try
			{
				EventHandler<RssLabelCreatedEventArgs> rssLabelCreated = RssLabelCreated;
				if (rssLabelCreated != null)
				{
					rssLabelCreated(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Like RssLabelCreated, this is forwarded only in main preview.
		/// </summary>
		public event EventHandler<DateTimeCreatedEventArgs> DateTimeCreated;
		public virtual void OnDateTimeCreated(DateTimeCreatedEventArgs e)
		{
			try
			{
				EventHandler<DateTimeCreatedEventArgs> dateTimeCreated = DateTimeCreated;
				if (dateTimeCreated != null)
				{
					dateTimeCreated(this, e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// The out values are set to 0, 0 and 1 before the try. With no screen loaded, callers get
		/// these defaults together with the failure code.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetScreenInfo(out int pScreenId, out int pPage, out decimal pZoomFactor)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

			pScreenId = 0;
			pPage = 0;
			pZoomFactor = 1m;
			try
			{
				pScreenId = currentScreen.Id;
				pPage = currentPage;
				pZoomFactor = scrZoom;

				result = GigaTouchGlobal.RetCodes.Ok;
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Builds the controls only. Nothing is shown until Init runs.
		/// </summary>
		public editorScreens()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Resets the view before a new screen: clears the previewer and labels, reapplies
		/// localized texts and rebuilds the zoom rows. In main preview it also suspends RSS feeding
		/// and timing. Init(int, ...) restarts them only for screens that contain RSS labels or
		/// date-times.
		/// </summary>
		private void Init()
		{
			// Clear runs before InitMessages, so the previewer is already empty when the zoom rows
			// are rebuilt.
			Clear();
			InitMessages();

			// Resets the thumbnail highlight; Init(int, ...) sets it again for the package's start
			// screen.
			Selected = false;

			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
			{
				GigaTouchGlobal.SuspendeFeeding();
				GigaTouchGlobal.SuspendeTiming();
			}
		}

		private GigaTouchGlobal.RetCodes InitMessages()
		{
			// Returns the result of InitZoomValues when the texts are set without error, or the
			// logged code when an exception is thrown.
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				lblScrZoomTitle.Text = LocalizationManager.GetString("Zoom");
				lblScrIdTitle.Text = LocalizationManager.GetString("Id") + ":";
				lblScrNameTitle.Text = LocalizationManager.GetString("Name") + ":";

				// The refresh button's tooltip is localized together with the titles above.
				ultraToolTipManager1.SetUltraToolTip(cmdRefresh, new UltraToolTipInfo(LocalizationManager.GetString("cmdName_Refresh"), ToolTipImage.Info, "", DefaultableBoolean.True));

				// Pane 0 is the content viewer and pane 1 the properties viewer, in the order
				// InitializeComponent adds them. The count checks stop a loaded layout with fewer
				// panes from throwing.
				if (ultraDockManager1.ControlPanes.Count > 0)
				{
					ultraDockManager1.ControlPanes[0].Text = LocalizationManager.GetString("SreenContent");
				}
				if (ultraDockManager1.ControlPanes.Count > 1)
				{
					ultraDockManager1.ControlPanes[1].Text = LocalizationManager.GetString("ObjectProperties");
				}

				// Replaces the combo's data source, so callers must select a zoom row again
				// afterwards, as Init(int, ...) and SetScreen do.
				result = InitZoomValues();
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Full setup for one screen, and the order matters. Init() runs first because it clears
		/// the view and rebuilds the zoom rows. Then a zoom row is selected, the stripes are built,
		/// and the previewer handlers are attached last. initializing stays true throughout, so
		/// zoom and resize events raised by these steps are ignored; it is reset even on failure.
		/// </summary>
		public GigaTouchGlobal.RetCodes Init(int pScreenId, decimal pInitialZoomFactor, ScreenElement.PreviewElementPlacement pInteractionMode)
		{
			// Stays Ok unless the layout repair, a package call or an exception sets another code.
			// The later steps in main preview run only while it is Ok.
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				Init();

				// Init() does not set this flag, because its Clear only restores the value it
				// found, so it is set here before any zoom row is selected.
				initializing = true;

				// Needs a loaded package: the size is read from the package's MMI without a null
				// check.
				currentScreenSize = new Size(GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth, GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight);

				basePath = ((GigaTouchGlobal.CurrentPackage != null) ? GigaTouchGlobal.CurrentPackage.FullUnpackedPath : "");
				interactionMode = pInteractionMode;
				// In thumbnail mode this value is still in place when the height is computed
				// below, because SelectAutoZoom does not call UpdateZoomFactor. In main preview
				// SelectCustomZoom may replace it with the fit against the host.
				scrZoom = pInitialZoomFactor;

				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					// If a saved layout exists, load it. If it cannot be read, delete it and write
					// the current in-memory layout so the next start finds a readable file.
					if (File.Exists(ConfigurationManager.ScrEditorDockConfigFullName))
					{
						try
						{
							ultraDockManager1.LoadFromXML(ConfigurationManager.ScrEditorDockConfigFullName);
						}
						catch(Exception ex)
						{
							GigaTouchGlobal.WriteException(ex);

							GigaTouchGlobal.WriteLog("ScreenEditor panels configuration file is corrupted. Attempting to recreate a working file:");

							try
							{
								SystemUtil.DeleteFile(ConfigurationManager.ScrEditorDockConfigFullName);

								ultraDockManager1.SaveAsXML(ConfigurationManager.ScrEditorDockConfigFullName);
								ultraDockManager1.LoadFromXML(ConfigurationManager.ScrEditorDockConfigFullName);
							}
							catch(Exception ex2)
							{
								// A failed repair leaves result non-Ok, which skips loading the
								// screen below.
								result = GigaTouchGlobal.WriteException(ex2);
								GigaTouchGlobal.WriteLog(" - FAILED");
							}
							finally
							{
								GigaTouchGlobal.WriteLog(" - OK");
							}
						}
					}
					else
					{
						// Without a saved layout, the designer layout is written as the default
						// file, which ReloadDefaultDockConfig reads. If a user layout already
						// existed, this branch never runs and that method returns
						// FileDoesNotExist.
						ultraDockManager1.SaveAsXML(ConfigurationManager.ScrEditorDefaultDockConfigFullName);
					}
				}

				// Only a failed layout repair can make result non-Ok at this point, and in that
				// case no screen is loaded.
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					if (GigaTouchGlobal.CurrentPackage != null)
					{
						// If GetScreen returns null, currentScreen stays null and cleared stays
						// true (both were reset by Clear), so DrawScreen will draw nothing.
						currentScreen = GigaTouchGlobal.CurrentPackage.MMI.GetScreen(pScreenId);
					}

					if (currentScreen != null)
					{
						cleared = false;

						lblScrIdValue.Text = currentScreen.Id.ToString();
						lblScrNameValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetText(currentScreen.DescriptionId);
					}

					if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						// A positive factor selects a preset row or Custom; zero or a negative
						// value means automatic fit.
						if (pInitialZoomFactor > 0m)
						{
							SelectCustomZoom(pInitialZoomFactor);
						}
						else
						{
							SelectAutoZoom();
						}
					}
					else
					{
						// The object editor, the playlist editor and thumbnails always start on
						// Automatic, whatever factor was passed in.
						SelectAutoZoom();
					}

					if (currentScreen != null)
					{
						// A fresh list, so stripes from a previous screen are not carried over.
						currentScreenVariables = new List<ScreenVariableStripe>();
						RemoveVariableStripes();

						// The out parameter overwrites screenVariables. It may come back null,
						// which every use below checks for.
						result = GigaTouchGlobal.CurrentPackage.MMI.GetScreenVariables(currentScreen.Id, out screenVariables);

						if (result == GigaTouchGlobal.RetCodes.Ok)
						{
							result = GigaTouchGlobal.CurrentPackage.MMI.GetScreenPages(currentScreen.Id, out tempVariable);
							// The page selector is added only for screens with more than one page,
							// so a single-page screen gets no Page stripe.
							if (result == GigaTouchGlobal.RetCodes.Ok && tempVariable != null && tempVariable.Count > 1)
							{
								if (screenVariables == null)
								{
									// Created when the screen has no other variables, so the page
									// stripe is then its only stripe.
									screenVariables = new ScreenVariables();
								}
								screenVariables.Add(tempVariable);
							}

							if (screenVariables != null)
							{
								foreach (ScreenVariable variable in screenVariables)
								{
									varStripe = new ScreenVariableStripe();
									varStripe.Init(variable);
									// Every stripe, not only Page, redraws through this handler
									// when its value changes.
									varStripe.ChangeVariableValue += pageStripe_ChangeVariableValue;
									currentScreenVariables.Add(varStripe);

									varStripe.InteractionMode = interactionMode;

									// The sum is used only for the thumbnail height; main preview
									// does not read it.
									variableHeight += varStripe.Height;
									Controls.Add(varStripe);
									// WinForms docks in reverse z-order. Index 2 places the stripe
									// just after grpPreviewArea (Fill) and before grpScreenInfo.
									// As a result the info bar docks at the very bottom, the
									// stripes stack above it, and the preview fills the rest. Each
									// new stripe inserted at index 2 docks above the ones added
									// before it.
									Controls.SetChildIndex(varStripe, 2);

									varStripe.Dock = DockStyle.Bottom;
								}
							}
						}
					}

					// Does nothing yet, because initializing is still true. The previewer gets its
					// size later through UpdateZoomFactor or a resize event.
					ResizeScreenPreviewer();

					// These nine handlers are the same ones Unload removes.
					screenPreviewer.PreviewObjectValueChanged += screenPreviewer_PreviewObjectValueChanged;
					screenPreviewer.PreviewObjectDoubleClicked += screenPreviewer_PreviewObjectDoubleClicked;
					screenPreviewer.PreviewObjectRightClick += screenPreviewer_PreviewObjectRightClicked;
					screenPreviewer.ScreenSelectedOrUpdated += screenPreviewer_ScreenSelectedOrUpdated;
					screenPreviewer.PreviewObjectDrop += screenPreviewer_PreviewObjectDropped;
					screenPreviewer.RssLabelCreated += screenPreviewer_RssLabelCreated;
					screenPreviewer.DateTimeCreated += screenPreviewer_DateTimeCreated;
					screenPreviewer.ScreenMouseMove += screenPreviewer_ScreenMouseMove;
					screenPreviewer.ScreenMouseExit += screenPreviewer_ScreenMouseExit;

					switch (interactionMode)
					{
						case ScreenElement.PreviewElementPlacement.ObjectEditor:
						case ScreenElement.PreviewElementPlacement.PlaylistEditor:
							if (currentScreen != null)
							{
								// Tells the properties pane to show selectedObject as selected,
								// with the same arguments the main-preview branch uses.
								propertiesViewer1.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(true, false, "ObjectSelected", selectedObject));
							}
							break;

						case ScreenElement.PreviewElementPlacement.ScreenListPreviews:
							grpScreenZoom.Visible = false;
							grpObjectSize.Visible = false;
							// Thumbnails hide the zoom controls, size readouts and dock panes, and
							// shrink the info bar to 15 px. That 15 is added to variableHeight for
							// the height computed below.
							ultraDockManager1.HideAll();

							grpScreenInfo.Height = 15;
							cmdRefresh.Width = 15;
							cmdRefresh.ImageSize = new Size(12, 12);

							variableHeight += 15;

							// 6 pt fonts and the narrow widths below let the id and name labels
							// fit into the 15 px bar.
							lblScrIdTitle.Font = new Font(lblScrIdTitle.Font.FontFamily, 6f);
							lblScrIdValue.Font = new Font(lblScrIdValue.Font.FontFamily, 6f);
							lblScrNameTitle.Font = new Font(lblScrNameTitle.Font.FontFamily, 6f);
							lblScrNameValue.Font = new Font(lblScrNameValue.Font.FontFamily, 6f);

							lblScrIdTitle.Width = 20;
							lblScrIdValue.Width = 25;
							lblScrNameTitle.Width = 35;

							if (GigaTouchGlobal.CurrentPackage != null)
							{
								// Example: screen height 1920 at zoom 0.1, with stripes totalling
								// 50 px, gives 192 + 65 + 10 = 267 px.
								Height = Convert.ToInt32((decimal)GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight * scrZoom) + variableHeight + 10;

								// The start screen's thumbnail is highlighted through Selected.
								if (GigaTouchGlobal.CurrentPackage.MMI.StartScreen == currentScreen.Id)
								{
									Selected = true;
								}
							}
							break;

						case ScreenElement.PreviewElementPlacement.MainScreenPreview:
							// The mouse readout starts untracked until the previewer reports a
							// move.
							lblMousePositionValue.Text = "";
							picMousePosition.Image = Resources.MousePosition_Untracked;

							// Until an object is picked, the selected size shown is the whole
							// screen.
							lblSelectedSizeValue.Text = GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth + " px" + Environment.NewLine + GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight + " px";
							lblHoverSizeValue.Text = "";

							picSelected.Image = GigaTouchGlobal.GetSelectedObjectImage(GigaTouchGlobal.PreviewableScreenObject.ScreenBackground);

							if (currentScreen != null)
							{
								// With nothing picked yet, the selection is the screen background
								// with item id -1, matching the size labels set just above.
								selectedObject = new StateMachineObjectDefinition(currentScreen.Id, new StateMachineItemDefinition(-1, GigaTouchGlobal.PreviewableScreenObject.ScreenBackground));
							}
							if (result == GigaTouchGlobal.RetCodes.Ok && currentScreen != null && currentScreen.HasRssLabel)
							{
								result = GigaTouchGlobal.BeginFeeding();
							}
							if (result == GigaTouchGlobal.RetCodes.Ok && currentScreen != null && currentScreen.HasDateTime)
							{
								result = GigaTouchGlobal.BeginTiming();
							}
							if (result == GigaTouchGlobal.RetCodes.Ok)
							{
								// The content tree and the properties pane are initialized, and
								// their handlers attached, only in main preview.
								result = InitContentTree();
							}
							if (result == GigaTouchGlobal.RetCodes.Ok)
							{
								result = InitPropertiesContainer();
							}
							if (result == GigaTouchGlobal.RetCodes.Ok && currentScreen != null)
							{
								propertiesViewer1.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(true, false, "ObjectSelected", selectedObject));
							}
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// An exception stops the remaining steps; the flag below is still reset.
				result = GigaTouchGlobal.WriteException(ex);
			}

			// Only thumbnails draw here. Other modes draw later, through SetScreen, RefreshPreview
			// or a zoom change.
			if (result == GigaTouchGlobal.RetCodes.Ok && interactionMode == ScreenElement.PreviewElementPlacement.ScreenListPreviews)
			{
				DrawScreen();
			}

			// Reached on success and on failure, so later zoom and resize events are handled
			// normally.
			initializing = false;

			return result;
		}

		private void screenPreviewer_ScreenMouseExit(object sender, EventArgs e)
		{
			// When the pointer leaves the screen, both readouts go blank and show their neutral
			// icons.
			lblMousePositionValue.Text = "";
			picMousePosition.Image = Resources.MousePosition_Untracked;

			lblHoverSizeValue.Text = "";
			picHover.Image = GigaTouchGlobal.GetHoverObjectImage(GigaTouchGlobal.PreviewableScreenObject.Unknown);
		}

		private void screenPreviewer_ScreenMouseMove(object sender, MousePositionEventArgs e)
		{
			// Coordinates come from the previewer and are shown as given, X above Y.
			lblMousePositionValue.Text = e.Position.X + " px" + Environment.NewLine + e.Position.Y + " px";
			picMousePosition.Image = Resources.MousePosition_Tracked;
		}

		/// <summary>
		/// UpdateZoomFactor and SelectCustomZoom match these row texts literally, so a new row
		/// needs a case in both. "Automatic" and "Custom" are compared against the localized
		/// strings at run time.
		/// </summary>
		public GigaTouchGlobal.RetCodes InitZoomValues()
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			DataTable dataTable = null;
			DataRow dataRow = null;

			try
			{
				// A new table on each call, so rows never pile up across repeated Inits.
				dataTable = new DataTable();
				// A single column; every lookup by cell name in this control uses "Description".
				dataTable.Columns.Add("Description", typeof(string));

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "10%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "20%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "25%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "50%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "75%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "100%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "125%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "150%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "200%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "400%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = "600%";
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				// The Automatic and Custom rows carry localized text, so every comparison
				// elsewhere calls GetString again instead of using a fixed word.
				dataRow["Description"] = LocalizationManager.GetString("Automatic");
				dataTable.Rows.Add(dataRow);

				dataRow = dataTable.NewRow();
				dataRow["Description"] = LocalizationManager.GetString("Custom");
				dataTable.Rows.Add(dataRow);

				// Assigning the table replaces any rows from an earlier call.
				cmbZoom.DataSource = dataTable;
				cmbZoom.DisplayLayout.Bands[0].ColHeadersVisible = false;

				cmbZoom.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
				cmbZoom.DropDownStyle = UltraComboStyle.DropDown;
				// Overrides the EditAndSelectText action set in InitializeComponent, so a click
				// selects a whole row.
				cmbZoom.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
				cmbZoom.DisplayLayout.Override.RowAppearance.ForeColor = Color.MidnightBlue;
				cmbZoom.DisplayLayout.Override.RowAppearance.BackColor = Color.Lavender;
				cmbZoom.DisplayLayout.Override.RowAppearance.BackGradientStyle = GradientStyle.GlassBottom37;
				cmbZoom.DisplayLayout.Override.ActiveRowAppearance.BackColor = Color.SteelBlue;
				cmbZoom.DisplayLayout.Override.SelectedRowAppearance.BackColor = Color.SteelBlue;
				cmbZoom.DisplayLayout.Override.HotTrackRowAppearance.BackColor = Color.LightSteelBlue;

				txtZoom.Text = "";
				// Stays read-only until UpdateZoomFactor sees the Custom row.
				txtZoom.ReadOnly = true;
				txtZoom.DisplayStyle = EmbeddableElementDisplayStyle.Office2010;
				txtZoom.Appearance.ForeColor = Color.MidnightBlue;
				txtZoom.Appearance.BackColor = Color.Lavender;
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes InitContentTree()
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// Returns the tree's own code; on failure its events stay unhandled by this
				// control.
				result = contentViewer1.Init(GigaTouchGlobal.CurrentPackage);
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					contentViewer1.PreviewObjectValueChanged += contentViewer1_PreviewObjectValueChanged;
					contentViewer1.PreviewObjectDoubleClicked += contentViewer1_PreviewObjectDoubleClicked;
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes InitPropertiesContainer()
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// Same pattern as InitContentTree, with a third handler for property edit
				// requests.
				result = propertiesViewer1.Init(GigaTouchGlobal.CurrentPackage);
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					propertiesViewer1.PreviewObjectValueChanged += propertiesViewer1_PreviewObjectValueChanged;
					propertiesViewer1.PreviewObjectDoubleClicked += propertiesViewerr1_PreviewObjectDoubleClicked;
					propertiesViewer1.RequestPropertyEdit += propertiesViewer1_RequestPropertyEdit;
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		private void explorerViewer_ItemDoubleClicked(object sender, FileSelectedEventArgs e)
		{
		}

		/// <summary>
		/// Empty override; size changes are handled by the two Resize handlers instead.
		/// </summary>
		public override void AdaptToNewSize()
		{
		}

		/// <summary>
		/// In main preview with Automatic selected, redraw only when the fit factor for the new
		/// client size (minus 1 px each way) differs from the current zoom. Resizes that change
		/// nothing therefore do not regenerate the screen.
		/// </summary>
		private void grpPreviewArea_Resize(object sender, EventArgs e)
		{
			try
			{
				// Only main preview with Automatic active redraws on a resize. Fixed zoom rows
				// keep their size, and the panel scrolls because AutoScroll is on.
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview && !initializing && !lockFirstResize && IsAutoZoomSelected())
				{
					if (scrZoom != GetAutoZoomFactor(GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth, GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight, grpPreviewArea.ClientSize.Width - 1, grpPreviewArea.ClientSize.Height - 1))
					{
						// DrawScreen computes the factor again through UpdateZoomFactor, from the
						// panel's Width and Height.
						DrawScreen();
					}
				}
				// Cleared after the check, so only the one resize that finds the flag set is
				// skipped.
				lockFirstResize = false;
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// A click on a list thumbnail selects that screen and passes a snapshot of the stripes'
		/// current values. The snapshot is null when the screen has no variables.
		/// </summary>
		private void grpPreviewArea_MouseClick(object sender, MouseEventArgs e)
		{
			// A local of the same name as the field; the field is read below through this.
			ScreenVariables screenVariables = null;

			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.ScreenListPreviews)
				{
					if (this.screenVariables != null)
					{
						screenVariables = new ScreenVariables();
						// Each stripe's Variable is added, so the snapshot holds the values
						// currently picked.
						foreach (ScreenVariableStripe currentScreenVariable in currentScreenVariables)
						{
							screenVariables.Add(currentScreenVariable.Variable);
						}
					}
					// The last argument true marks a selection of the screen, unlike the value
					// update raised from a stripe, which passes false.
					OnScreenSelectedOrUpdated(new ScreenSelectedOrUpdatedEventArgs(currentScreen.Id, screenVariables, true));
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grpPreviewArea_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// The index does not advance after a removal, because the next control shifts into the
		/// same slot. Controls are matched by type name.
		/// </summary>
		private void RemoveVariableStripes()
		{
			int controlIndex = 0;

			while (controlIndex < Controls.Count)
			{
				if (Controls[controlIndex].GetType().Name == "ScreenVariableStripe")
				{
					Controls.Remove(Controls[controlIndex]);
				}
				else
				{
					controlIndex++;
				}
			}
		}

		/// <summary>
		/// initializing is forced true while the previewer unloads, so resize and zoom events
		/// raised meanwhile are ignored. It is then restored to the caller's value.
		/// </summary>
		public void Clear()
		{
			bool wasInitializing = initializing;
			initializing = true;
			screenPreviewer.Unload();
			screenPreviewer.Clear();

			lblScrIdValue.Text = "";
			lblScrNameValue.Text = "";

			// From here on, DrawScreen draws nothing until a screen is set again.
			currentScreen = null;
			cleared = true;

			initializing = wasInitializing;
		}

		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			// Redraws with the wait bar, since the parameterless RefreshPreview passes true.
			RefreshPreview();
		}

		public void SetDefaultLanguageId()
		{
			// Reads the name again in the package's current language, then redraws so the preview
			// texts follow. A screen must be loaded.
			lblScrNameValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetText(currentScreen.DescriptionId);

			DrawScreen();
		}

		/// <summary>
		/// Reloads only when pCauseScreenSelection is true and the id differs from the shown screen
		/// (or no screen is shown). Otherwise it returns Ok without touching the view. An id of -1
		/// means the package's first previewable screen.
		/// </summary>
		public override GigaTouchGlobal.RetCodes SetScreen(int pNewScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// The & evaluates both sides but gives the same result as &&. Example: shown id 5
				// and new id 5 gives false; new id 7 with pCauseScreenSelection false also gives
				// false, so nothing reloads.
				if ((currentScreen != null && pNewScreenId != currentScreen.Id || currentScreen == null) & pCauseScreenSelection)
				{
					// Read before initializing is set, because IsAutoZoomSelected returns false
					// while initializing and the Automatic choice would otherwise be lost.
					bool isAutoZoomSelected = IsAutoZoomSelected();

					initializing = true;
					// Init() clears the previewer, resets the labels and rebuilds the zoom rows,
					// which is why a zoom row is selected again right after.
					Init();

					if (isAutoZoomSelected)
					{
						SelectAutoZoom();
					}
					else
					{
						// Selects the row for the zoom last applied; a factor that is not a preset
						// becomes Custom.
						SelectCustomZoom(scrZoom);
					}

					if(pNewScreenId == -1)
					{
						pNewScreenId = GigaTouchGlobal.CurrentPackage.MMI.GetFirstPreviewableScreen();
					}

					currentScreen = null;
					cleared = true;

					currentScreenVariables = null;

					if (GigaTouchGlobal.CurrentPackage != null)
					{
						currentScreen = GigaTouchGlobal.CurrentPackage.MMI.GetScreen(pNewScreenId);
					}

					if (currentScreen != null)
					{
						cleared = false;

						lblScrIdValue.Text = currentScreen.Id.ToString();
						lblScrNameValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetText(currentScreen.DescriptionId);
					}

					currentScreenVariables = new List<ScreenVariableStripe>();
					RemoveVariableStripes();

					if (currentScreen != null)
					{
						if(pScreenVariables == null)
						{
							// Loaded from the package only when the caller passes no variables.
							result = GigaTouchGlobal.CurrentPackage.MMI.GetScreenVariables(currentScreen.Id, out screenVariables);
						}
						else
						{
							// Variables from the caller are used as given, keeping the values
							// picked in a thumbnail. No Page variable is appended here, unlike in
							// Init.
							screenVariables = pScreenVariables;
						}
					}

					// At this point result can only be non-Ok through GetScreenVariables.
					if (currentScreen != null && result == GigaTouchGlobal.RetCodes.Ok && screenVariables != null)
					{
						foreach (ScreenVariable variable in screenVariables)
						{
							varStripe = new ScreenVariableStripe();
							varStripe.Init(variable);
							varStripe.ChangeVariableValue += pageStripe_ChangeVariableValue;
							currentScreenVariables.Add(varStripe);

							varStripe.InteractionMode = interactionMode;

							Controls.Add(varStripe);
							// Same index-2 placement as in Init, so the info bar stays at the
							// bottom and the stripes stack above it.
							Controls.SetChildIndex(varStripe, 2);

							varStripe.Dock = DockStyle.Bottom;
						}
					}

					// Runs while initializing is still true, so the previewer is not resized here;
					// DrawScreen below normally does that once the flag is cleared.
					ResizeScreenPreviewer();

					// The selection readout goes back to the whole screen size and the background
					// icon.
					lblSelectedSizeValue.Text = GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth + " px" + Environment.NewLine + GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight + " px";
					picSelected.Image = GigaTouchGlobal.GetSelectedObjectImage(GigaTouchGlobal.PreviewableScreenObject.ScreenBackground);

					// Cleared before DrawScreen so that UpdateZoomFactor applies the zoom row and
					// resizes the previewer.
					initializing = false;
					DrawScreen();
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			// Also reached after an exception and when nothing was reloaded.
			initializing = false;
			return result;
		}

		/// <summary>
		/// Reloads the same screen id from a new package. currentScreen must be set on entry,
		/// because its id is read outside the try. The global package is replaced for the whole
		/// application, and a null argument leaves it null.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadPreview(GigaTouch.Package.Package updatedMMI)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			int id = currentScreen.Id;
			try
			{
				initializing = true;

				// DrawScreen below runs while initializing is still true, so UpdateZoomFactor
				// stores the fit against the current host size without resizing.
				Init();
				GigaTouchGlobal.CurrentPackage = null;
				currentScreen = null;
				cleared = true;

				if (updatedMMI != null)
				{
					GigaTouchGlobal.CurrentPackage = updatedMMI;
				}
				if (GigaTouchGlobal.CurrentPackage != null)
				{
					currentScreen = GigaTouchGlobal.CurrentPackage.MMI.GetScreen(id);
				}

				if (currentScreen != null)
				{
					cleared = false;

					lblScrIdValue.Text = currentScreen.Id.ToString();
					lblScrNameValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetText(currentScreen.DescriptionId);
				}

				currentScreenVariables = new List<ScreenVariableStripe>();
				RemoveVariableStripes();

				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					if (screenVariables != null)
					{
						// The variables from the previous load are kept. Page is looked up first
						// so that a reload does not add a second page stripe.
						tempVariable = screenVariables.Find("Page");

						if (tempVariable == null)
						{
							// Looked up only when the kept variables have no Page entry, for
							// example when the earlier load found a single page.
							result = GigaTouchGlobal.CurrentPackage.MMI.GetScreenPages(currentScreen.Id, out tempVariable);
							if (result == GigaTouchGlobal.RetCodes.Ok && tempVariable != null && tempVariable.Count > 1)
							{
								if (screenVariables == null)
								{
									screenVariables = new ScreenVariables();
								}
								screenVariables.Add(tempVariable);
							}
						}
					}

					if (screenVariables != null)
					{
						foreach (ScreenVariable variable in screenVariables)
						{
							varStripe = new ScreenVariableStripe();
							varStripe.Init(variable);
							varStripe.ChangeVariableValue += pageStripe_ChangeVariableValue;
							currentScreenVariables.Add(varStripe);

							varStripe.InteractionMode = interactionMode;

							Controls.Add(varStripe);
							Controls.SetChildIndex(varStripe, 2);

							varStripe.Dock = DockStyle.Bottom;
						}
					}
				}

				// Does nothing here, because initializing is true until the end of this method.
				ResizeScreenPreviewer();
				DrawScreen();
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			// Reset on both paths.
			initializing = false;
			return result;
		}

		public GigaTouchGlobal.RetCodes ReloadCategoryPreview(bool pShowWaitBar)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// Redraws only if the current page shows a category; ReloadBatteryPromoPreview
				// does the same for battery promos.
				if (PageHasCategory)
				{
					result = RefreshPreview(pShowWaitBar);
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes ReloadBatteryPromoPreview(bool pShowWaitBar)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (PageHasBatteryPromo)
				{
					result = RefreshPreview(pShowWaitBar);
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateDateTimes(List<StateMachineObjectDefinition> pDateTimes, DateTime pNewDateTime)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			// Pushes the new date-time to each listed object in the previewer, stops at the first
			// failure and returns that result.
			if (pDateTimes != null)
			{
				foreach (StateMachineObjectDefinition rssLabel in pDateTimes)
				{
					// An empty string fills the old-value slot for each date-time object.
					result = screenPreviewer.EditorObjectValueEdited(pNewDateTime, "", GigaTouchGlobal.GenericStateMachineObjectAttributes.DateTime, rssLabel);
					if (result != GigaTouchGlobal.RetCodes.Ok)
					{
						break;
					}
				}
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateRssMessage(List<StateMachineObjectDefinition> pRssLabels, string pNewMessage)
		{
			// Same pattern as UpdateDateTimes: each label gets the new text, and the loop stops at
			// the first non-Ok code.
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			if (pRssLabels != null)
			{
				foreach (StateMachineObjectDefinition rssLabel in pRssLabels)
				{
					result = screenPreviewer.EditorObjectValueEdited(pNewMessage, "", GigaTouchGlobal.GenericStateMachineObjectAttributes.RssText, rssLabel);
					if (result != GigaTouchGlobal.RetCodes.Ok)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Saves the text, then updates in place every object on this screen that uses messageId,
		/// instead of redrawing. The two lists are parallel: messageIds[i] belongs to
		/// objectDefinitions[i]. The returned code is that of the last lookup or edit.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdateMessage(int messageId, string newMessageText, string oldMessageText, int languageId)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> messageIds = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			result = GigaTouchGlobal.CurrentPackage.MMI.SaveText(messageId, newMessageText, languageId);

			// Finds, for this screen only, every object that shows a message, as two parallel
			// lists of ids and objects.
			result = GigaTouch.Package.MMI.GetAllUsedMessageId(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.StateMachineXml, currentScreen.Id, out messageIds, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && messageIds != null)
			{
				for (int i = 0; i < messageIds.Count; i++)
				{
					// Every match is edited. Unlike UpdateDateTimes, the loop does not stop on a
					// failure, so the code returned is that of the last matching object.
					if (messageIds[i] == messageId)
					{
						result = screenPreviewer.EditorObjectValueEdited(newMessageText, oldMessageText, GigaTouchGlobal.GenericStateMachineObjectAttributes.Text, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateSelectionDescription(int selectionId, string newDescription, string oldDescription)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> selectionKeyBases = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			result = GigaTouchGlobal.CurrentPackage.MMI.SetSelectionDescription(selectionId, newDescription);

			// A key base may carry a keyboard offset on top of the selection id; the modulo below
			// removes it before comparing.
			result = GigaTouch.Package.MMI.GetAllUsedSelectionId(GigaTouchGlobal.CurrentPackage.MMI, currentScreen.Id, out selectionKeyBases, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && selectionKeyBases != null)
			{
				for (int i = 0; i < selectionKeyBases.Count; i++)
				{
					// The remainder after dividing by DrinkButtonIdKeyboardOffset is compared with
					// the selection id, whatever the quotient is. With an offset of 1000, the key
					// bases 5, 1005 and 2005 all match selection 5.
					if(selectionKeyBases[i] % GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset == selectionId)
					{
						result = screenPreviewer.EditorObjectValueEdited(newDescription, oldDescription, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionDescription, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateSelectionNameId(int pSelectionId, int pNewId, int pOldId)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> selectionKeyBases = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			// Stores the new name id in the package, then pushes the new and old ids to every
			// object of this selection on the screen.
			result = GigaTouchGlobal.CurrentPackage.MMI.SetSelectionNameId(pSelectionId, pNewId);

			result = GigaTouch.Package.MMI.GetAllUsedSelectionId(GigaTouchGlobal.CurrentPackage.MMI, currentScreen.Id, out selectionKeyBases, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && selectionKeyBases != null)
			{
				for (int i = 0; i < selectionKeyBases.Count; i++)
				{
					// Same modulo match as UpdateSelectionDescription.
					if (selectionKeyBases[i] % GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset == pSelectionId)
					{
						result = screenPreviewer.EditorObjectValueEdited(pNewId, pOldId, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionNameId, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// When both offsets are given, the key base divided by drinkButtonsOffset gives a step
		/// count, and the triad id is shifted by that many drinkTriadsOffset. Example: offsets 100
		/// and 50, key base 205, selection 5, new triad 3. That gives 2 steps, so the triad sent is
		/// 3 + 100 = 103. If either offset is -1, only exact key bases match and the ids are sent
		/// unchanged.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdateSelectionTriadId(int newTriadId, int oldTriadId, int selectionId, int drinkButtonsOffset, int drinkTriadsOffset)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> selectionKeyBases = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;
			int stepCount = 0;

			// Unlike the name and description updates, nothing is stored in the package here; only
			// the preview objects are updated.
			result = GigaTouch.Package.MMI.GetAllUsedSelectionId(GigaTouchGlobal.CurrentPackage.MMI, currentScreen.Id, out selectionKeyBases, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && selectionKeyBases != null)
			{
				if (drinkButtonsOffset != -1 && drinkTriadsOffset != -1)
				{
					for (int i = 0; i < selectionKeyBases.Count; i++)
					{
						if (selectionKeyBases[i] % drinkButtonsOffset == selectionId)
						{
							stepCount = selectionKeyBases[i] / drinkButtonsOffset;
							result = screenPreviewer.EditorObjectValueEdited(newTriadId + drinkTriadsOffset * stepCount, oldTriadId + drinkTriadsOffset * stepCount, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId, objectDefinitions[i]);
						}
					}
				}
				else
				{
					for (int j = 0; j < selectionKeyBases.Count; j++)
					{
						// Without offsets only a key base equal to selectionId matches, so key
						// base 205 would not match selection 5.
						if (selectionKeyBases[j] == selectionId)
						{
							result = screenPreviewer.EditorObjectValueEdited(newTriadId, oldTriadId, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId, objectDefinitions[j]);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Sends -1 as the new triad to every object whose selection is tied to oldTriadId. The old
		/// value for each copy is computed with the same offset scheme as UpdateSelectionTriadId.
		/// </summary>
		public GigaTouchGlobal.RetCodes RemoveSelectionTriadId(int oldTriadId, int drinkButtonsOffset, int drinkTriadsOffset)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> selectionKeyBases = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;
			List<int> newSelectionKeyBases = null;
			int stepCount = 0;
			int newSelectionKeyBase = -1;

			result = GigaTouch.Package.MMI.GetAllUsedSelectionId(GigaTouchGlobal.CurrentPackage.MMI, currentScreen.Id, out selectionKeyBases, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && selectionKeyBases != null)
			{
				// Narrows the key bases to the selections that used oldTriadId; each is then
				// matched against the screen's key bases with the offset rule.
				result = GigaTouch.Package.MMI.GetAllSelectionIdConnectedWithOldTriadId(GigaTouchGlobal.CurrentPackage.MMI, selectionKeyBases, oldTriadId, out newSelectionKeyBases);
				if (result == GigaTouchGlobal.RetCodes.Ok && newSelectionKeyBases != null)
				{
					for (int i = 0; i < newSelectionKeyBases.Count; i++)
					{
						newSelectionKeyBase = newSelectionKeyBases[i];

						if (drinkButtonsOffset != -1 && drinkTriadsOffset != -1)
						{
							for (int j = 0; j < selectionKeyBases.Count; j++)
							{
								// Example: offsets 100 and 50, connected selection 5, key base
								// 205. That gives 2 steps, so the old value sent is oldTriadId +
								// 100.
								if (selectionKeyBases[j] % drinkButtonsOffset == newSelectionKeyBase)
								{
									stepCount = selectionKeyBases[j] / drinkButtonsOffset;
									result = screenPreviewer.EditorObjectValueEdited(-1, oldTriadId + drinkTriadsOffset * stepCount, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId, objectDefinitions[j]);
								}
							}
						}
						else
						{
							for (int k = 0; k < selectionKeyBases.Count; k++)
							{
								if (selectionKeyBases[k] == newSelectionKeyBase)
								{
									result = screenPreviewer.EditorObjectValueEdited(-1, oldTriadId, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId, objectDefinitions[k]);
								}
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Each key's index list is consumed from the end, one entry per pass, whether or not a
		/// matching object is found, so both loops always end. Only the first object with that key
		/// base is updated for each entry. Objects of A receive (A, B) and objects of B receive (B,
		/// A).
		/// </summary>
		public GigaTouchGlobal.RetCodes SwapSelectionButtons(GigaTouch.Package.KeySelectionInfoStep selectionButtonInfo_A, GigaTouch.Package.KeySelectionInfoStep selectionButtonInfo_B)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> selectionKeyBases = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;
			List<int> indexesFromKeyId_A = null;
			List<int> indexesFromKeyId_B = null;
			int selectionKeyBase = -1;
			bool notFound = true;

			// Button key bases come from a lookup of their own, not from the selection-id lookup
			// used by the triad methods.
			result = GigaTouch.Package.MMI.GetAllUsedSelectionButtonId(GigaTouchGlobal.CurrentPackage.MMI, currentScreen.Id, out selectionKeyBases, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && selectionKeyBases != null)
			{
				// Both index lists are fetched before any edit, and each is consumed in place by
				// the loops below.
				indexesFromKeyId_A = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetIndexesByKey(selectionButtonInfo_A.BaseKeyId);
				indexesFromKeyId_B = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetIndexesByKey(selectionButtonInfo_B.BaseKeyId);

				// If either key has no index list, nothing is swapped in the preview and Ok from
				// the lookup is returned.
				if (indexesFromKeyId_A != null && indexesFromKeyId_B != null)
				{
					while (indexesFromKeyId_A.Count > 0)
					{
						// The last index is read first, so the entries are handled from the end of
						// the list.
						selectionKeyBase = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[indexesFromKeyId_A[indexesFromKeyId_A.Count - 1]].KeyId;

						notFound = true;
						for (int i = 0; i < selectionKeyBases.Count; i++)
						{
							if (selectionKeyBases[i] == selectionKeyBase)
							{
								result = screenPreviewer.EditorObjectValueEdited(selectionButtonInfo_A, selectionButtonInfo_B, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton, objectDefinitions[i]);
								indexesFromKeyId_A.RemoveAt(indexesFromKeyId_A.Count - 1);

								notFound = false;
								break;
							}
						}
						if (notFound)
						{
							indexesFromKeyId_A.RemoveAt(indexesFromKeyId_A.Count - 1);
						}
					}

					while (indexesFromKeyId_B.Count > 0)
					{
						selectionKeyBase = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[indexesFromKeyId_B[indexesFromKeyId_B.Count - 1]].KeyId;

						notFound = true;
						for (int j = 0; j < selectionKeyBases.Count; j++)
						{
							if (selectionKeyBases[j] == selectionKeyBase)
							{
								result = screenPreviewer.EditorObjectValueEdited(selectionButtonInfo_B, selectionButtonInfo_A, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton, objectDefinitions[j]);
								indexesFromKeyId_B.RemoveAt(indexesFromKeyId_B.Count - 1);

								notFound = false;
								break;
							}
						}
						if (notFound)
						{
							indexesFromKeyId_B.RemoveAt(indexesFromKeyId_B.Count - 1);
						}
					}
				}
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateSelectionPicture(string newPictureFull, string oldPictureFull)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<string> pictureNames = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			// Pictures are compared by file name with extension only, so the same name in another
			// folder also matches.
			string oldPictureName = SystemUtil.GetFileName_Ext(oldPictureFull);

			// Names are compared with ==, which is case-sensitive, so Cola.png does not match
			// cola.png.
			result = GigaTouch.Package.MMI.GetAllUsedSelectionPictureName(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.StateMachineXml, currentScreen.Id, out pictureNames, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && pictureNames != null)
			{
				for (int i = 0; i < pictureNames.Count; i++)
				{
					if (pictureNames[i] == oldPictureName)
					{
						// The full paths are passed on unchanged, not the bare names used for
						// matching.
						result = screenPreviewer.EditorObjectValueEdited(newPictureFull, oldPictureFull, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateSelectionMask(string newPictureFull, string oldPictureFull)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<string> maskNames = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			// Same name-only match as UpdateSelectionPicture, applied to mask pictures.
			string oldMaskName = SystemUtil.GetFileName_Ext(oldPictureFull);

			result = GigaTouch.Package.MMI.GetAllUsedSelectionMaskName(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.StateMachineXml, currentScreen.Id, out maskNames, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && maskNames != null)
			{
				for (int i = 0; i < maskNames.Count; i++)
				{
					if (maskNames[i] == oldMaskName)
					{
						result = screenPreviewer.EditorObjectValueEdited(newPictureFull, oldPictureFull, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdatePicture(int pictureId, string newPictureFullName, string oldPictureFullName)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> pictureIds = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			// Matched by picture id rather than by name. Every object on this screen that uses
			// pictureId receives the new and old full names.
			result = GigaTouch.Package.MMI.GetAllUsedPictureId(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.StateMachineXml, currentScreen.Id, out pictureIds, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && pictureIds != null)
			{
				for (int i = 0; i < pictureIds.Count; i++)
				{
					if (pictureIds[i] == pictureId)
					{
						result = screenPreviewer.EditorObjectValueEdited(newPictureFullName, oldPictureFullName, GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Both font elements are built at the current zoom so the previewer swaps fonts that are
		/// already scaled. The FontId property is updated only after the preview edit succeeds.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdateFont(StateMachineObjectDefinition pObject, int pNewFontId, int pOldFontId)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			Color color = Color.Black;
			Font newFont = null;
			string text = "";
			FontElement oldFontElement = null;
			FontElement newFontElement = null;

			try
			{
				// The same folder path goes into both FontElements.
				text = GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.SimpleFonts;

				// GetFont scales by scrZoom and also returns the font's color through the out
				// parameter, which each FontElement receives.
				newFont = GigaTouchGlobal.CurrentPackage.MMI.GetFont(pOldFontId, scrZoom, out color);
				oldFontElement = new FontElement(pOldFontId, text, newFont, GigaTouchGlobal.CurrentPackage.MMI.FontNames, color);

				newFont = GigaTouchGlobal.CurrentPackage.MMI.GetFont(pNewFontId, scrZoom, out color);
				newFontElement = new FontElement(pNewFontId, text, newFont, GigaTouchGlobal.CurrentPackage.MMI.FontNames, color);

				result = screenPreviewer.EditorObjectValueEdited(newFontElement, oldFontElement, GigaTouchGlobal.GenericStateMachineObjectAttributes.Font, pObject);

				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					result = propertiesViewer1.UpdateProperty(new PropertyDefinition("FontId", pNewFontId, false, false));
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Language, pressed picture and unpressed picture are pushed in that order, each only if
		/// the previous one succeeded. The LanguageId property is updated last.
		/// </summary>
		public GigaTouchGlobal.RetCodes ChangeButtonLanguage(StateMachineObjectDefinition pObject, int pNewLanguageId, int pOldLanguageId)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			XmlCommon_Language oldLanguage = null;
			string oldPictureFullName_ButtonPressed = "";
			string oldPictureFullName_ButtonNotPressed = "";
			XmlCommon_Language newLanguage = null;
			string newPictureFullName_ButtonPressed = "";
			string newPictureFullName_ButtonNotPressed = "";

			try
			{
				// Each language gives a pressed and an unpressed picture id, and both are resolved
				// to full names before any edit is sent.
				oldLanguage = GigaTouchGlobal.CurrentPackage.GetLanguage(pOldLanguageId);
				oldPictureFullName_ButtonPressed = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(oldLanguage.PressedPictureId);
				oldPictureFullName_ButtonNotPressed = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(oldLanguage.PictureId);

				newLanguage = GigaTouchGlobal.CurrentPackage.GetLanguage(pNewLanguageId);
				newPictureFullName_ButtonPressed = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(newLanguage.PressedPictureId);
				newPictureFullName_ButtonNotPressed = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(newLanguage.PictureId);

				result = screenPreviewer.EditorObjectValueEdited(newLanguage, oldLanguage, GigaTouchGlobal.GenericStateMachineObjectAttributes.Language, pObject);

				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					result = screenPreviewer.EditorObjectValueEdited(newPictureFullName_ButtonPressed, oldPictureFullName_ButtonPressed, GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture, pObject);
				}
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					result = screenPreviewer.EditorObjectValueEdited(newPictureFullName_ButtonNotPressed, oldPictureFullName_ButtonNotPressed, GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture, pObject);
				}
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					result = propertiesViewer1.UpdateProperty(new PropertyDefinition("LanguageId", pNewLanguageId, false, false));
				}
			}
			catch (System.Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateBrandProperties(int pNewImageId)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// result is Ok on entry, so PictureId is always attempted; Picture is updated only
				// if that succeeded.
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					result = propertiesViewer1.UpdateProperty(new PropertyDefinition("PictureId", pNewImageId, false, false));
				}
				if (result == GigaTouchGlobal.RetCodes.Ok)
				{
					// Both properties receive the same image id.
					result = propertiesViewer1.UpdateProperty(new PropertyDefinition("Picture", pNewImageId, false, false));
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes ChangeBrand(StateMachineObjectDefinition pObject, int pNewImageId, int pOldImageId, GigaTouchGlobal.BrandType pBrandType, int pKeyId, int pSelectionId)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			string newPictureFullName = "";
			string oldPictureFullName = "";

			try
			{
				// Ids are turned into full picture paths before they reach the previewer.
				newPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewImageId);
				oldPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldImageId);

				// The previewer receives the brand type, key id and selection id in this order.
				result = screenPreviewer.EditorObjectValueEdited(newPictureFullName, oldPictureFullName, GigaTouchGlobal.GenericStateMachineObjectAttributes.Brand, pObject, new List<object>{ pBrandType, pKeyId, pSelectionId});
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// The first edit sends the pictures exactly as given. The second edit sends the matching
		/// pictures from the other set. If the old main id lies strictly between
		/// CategoryButtonPictureSetMin and Min + Length, both ids move by the same offset into the
		/// range starting at CategoryButtonPictureSetMinDisabili; otherwise both move back from
		/// that range. Example: Min 100, Length 20, MinDisabili 300, old 105 and new 107 give 305
		/// and 307. An old id equal to Min itself takes the second branch.
		/// </summary>
		public GigaTouchGlobal.RetCodes ChangeCategory(StateMachineObjectDefinition pObject, int pCategoryIndex, int pOldMainId, int pNewMainId, int pOldBrandId, int pNewBrandId, int pOldMessageId, int pNewMessageId, bool pOldEnabled, bool pNewEnabled)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			string newMainPictureFullName = "";
			string oldMainPictureFullName = "";
			string newBrandPictureFullName = "";
			string oldBrandPictureFullName = "";
			string newMessage = "";
			string oldMessage = "";

			try
			{
				newMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewMainId);
				oldMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldMainId);
				newBrandPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewBrandId);
				oldBrandPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldBrandId);
				newMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pNewMessageId);
				oldMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pOldMessageId);

				// -1 fills the old-value slot. Old and new main pictures, brand pictures, messages
				// and enabled flags travel in the list, old before new in each pair.
				result = screenPreviewer.EditorObjectValueEdited(pCategoryIndex, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.Category, pObject, new List<object>{ oldMainPictureFullName, newMainPictureFullName, oldBrandPictureFullName, newBrandPictureFullName, oldMessage, newMessage, pOldEnabled, pNewEnabled});

				// Example for the other branch: Min 100 and MinDisabili 300 map old 305 and new
				// 307 back to 105 and 107.
				if (pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin > 0 && pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin < GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetLength)
				{
					newMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewMainId - GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin + GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili);
					oldMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin + GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili);
					// Brand pictures and messages are resolved again with the same ids; only the
					// main pictures differ between the two edits.
					newBrandPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewBrandId);
					oldBrandPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldBrandId);
					newMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pNewMessageId);
					oldMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pOldMessageId);

					result = screenPreviewer.EditorObjectValueEdited(pCategoryIndex, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.Category, pObject, new List<object> { oldMainPictureFullName, newMainPictureFullName, oldBrandPictureFullName, newBrandPictureFullName, oldMessage, newMessage, pOldEnabled, pNewEnabled });
				}
				else
				{
					newMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewMainId - GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili + GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin);
					oldMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili + GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin);
					newBrandPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewBrandId);
					oldBrandPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldBrandId);
					newMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pNewMessageId);
					oldMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pOldMessageId);

					result = screenPreviewer.EditorObjectValueEdited(pCategoryIndex, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.Category, pObject, new List<object> { oldMainPictureFullName, newMainPictureFullName, oldBrandPictureFullName, newBrandPictureFullName, oldMessage, newMessage, pOldEnabled, pNewEnabled });
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Uses the same two-step scheme as ChangeCategory, with the battery-promo ranges and no
		/// brand pictures.
		/// </summary>
		public GigaTouchGlobal.RetCodes ChangeBatteryPromo(StateMachineObjectDefinition pObject, int pBatteryPromoIndex, int pOldMainId, int pNewMainId, int pOldMessageId, int pNewMessageId, bool pOldEnabled, bool pNewEnabled)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			string newMainPictureFullName = "";
			string oldMainPictureFullName = "";
			string newMessage = "";
			string oldMessage = "";

			try
			{
				newMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewMainId);
				oldMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldMainId);
				newMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pNewMessageId);
				oldMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pOldMessageId);

				// The list holds old main, new main, old message, new message, old enabled and new
				// enabled, in that order.
				result = screenPreviewer.EditorObjectValueEdited(pBatteryPromoIndex, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.BatteryPromo, pObject, new List<object> { oldMainPictureFullName, newMainPictureFullName, oldMessage, newMessage, pOldEnabled, pNewEnabled });

				// Example: Min 200, Length 10, MinDisabili 400, old 203 and new 204 give 403 and
				// 404 for the second edit.
				if (pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin > 0 && pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin < GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetLength)
				{
					newMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewMainId - GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili);
					oldMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili);
					newMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pNewMessageId);
					oldMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pOldMessageId);

					result = screenPreviewer.EditorObjectValueEdited(pBatteryPromoIndex, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.BatteryPromo, pObject, new List<object> { oldMainPictureFullName, newMainPictureFullName, oldMessage, newMessage, pOldEnabled, pNewEnabled });
				}
				else
				{
					newMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pNewMainId - GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin);
					oldMainPictureFullName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pOldMainId - GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin);
					newMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pNewMessageId);
					oldMessage = GigaTouchGlobal.CurrentPackage.MMI.GetText(pOldMessageId);

					result = screenPreviewer.EditorObjectValueEdited(pBatteryPromoIndex, -1, GigaTouchGlobal.GenericStateMachineObjectAttributes.BatteryPromo, pObject, new List<object> { oldMainPictureFullName, newMainPictureFullName, oldMessage, newMessage, pOldEnabled, pNewEnabled });
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes UpdateAnimation(int animationId, string newAnimationFullName, string oldAnimationFullName)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> animationIds = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			// Same id match as UpdatePicture(int), applied to animations.
			result = GigaTouch.Package.MMI.GetAllUsedAnimationId(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.StateMachineXml, currentScreen.Id, out animationIds, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && animationIds != null)
			{
				for (int i = 0; i < animationIds.Count; i++)
				{
					if (animationIds[i] == animationId)
					{
						result = screenPreviewer.EditorObjectValueEdited(newAnimationFullName, oldAnimationFullName, GigaTouchGlobal.GenericStateMachineObjectAttributes.Animation, objectDefinitions[i]);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Every picture id registered for the new file name counts as a match, so a file with
		/// several ids updates all of their users on this screen.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdatePicture(string newPictureFullName, string oldPictureFullName)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			List<int> newPictureIds = null;
			List<int> pictureIds = null;
			List<StateMachineObjectDefinition> objectDefinitions = null;

			if (GigaTouchGlobal.CurrentPackage.MMI.Pictures != null)
			{
				newPictureIds = GigaTouchGlobal.CurrentPackage.MMI.Pictures.GetIds(newPictureFullName);
			}

			result = GigaTouch.Package.MMI.GetAllUsedPictureId(GigaTouchGlobal.CurrentPackage.MMI, GigaTouchGlobal.CurrentPackage.MMI.StateMachineXml, currentScreen.Id, out pictureIds, out objectDefinitions);
			if (result == GigaTouchGlobal.RetCodes.Ok && objectDefinitions != null && pictureIds != null)
			{
				for (int i = 0; i < pictureIds.Count; i++)
				{
					// An object is edited once for each entry in newPictureIds that equals its id.
					for (int j = 0; j < newPictureIds.Count; j++)
					{
						if (pictureIds[i] == newPictureIds[j])
						{
							result = screenPreviewer.EditorObjectValueEdited(newPictureFullName, oldPictureFullName, GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture, objectDefinitions[i]);
						}
					}
				}
			}
			return result;
		}

		public GigaTouchGlobal.RetCodes CloseAnimations()
		{
			// Delegates to the previewer and returns its code; ReloadAnimations does the same.
			return screenPreviewer.CloseAnimations();
		}

		public GigaTouchGlobal.RetCodes ReloadAnimations()
		{
			return screenPreviewer.ReloadAnimations();
		}

		public GigaTouchGlobal.RetCodes ReloadMessages()
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			XmlCommon_Messages messages = null;

			// Both message sets are reloaded and shown in the package's default language.
			result = GigaTouchGlobal.CurrentPackage.MMI.GetMessages(new List<GigaTouchGlobal.MessagesFiles> { GigaTouchGlobal.MessagesFiles.Vm, GigaTouchGlobal.MessagesFiles.Ts }, out messages);
			if (result == GigaTouchGlobal.RetCodes.Ok)
			{
				// Skipped when GetMessages fails, and that failure code is returned.
				result = screenPreviewer.ReloadMessages(messages, GigaTouchGlobal.CurrentPackage.DefaultLanguageId);
			}

			return result;
		}

		private void DrawScreen()
		{
			// The default draw shows the wait bar, except in thumbnails.
			DrawScreen(true);
		}

		/// <summary>
		/// Needs a loaded screen (cleared false). In main preview, RSS labels and date-times are
		/// reset before drawing and feeding is suspended during the draw, then restarted
		/// afterwards. Preview areas of 10 px or less are skipped. UpdateZoomFactor runs first so
		/// MMI.DrawScreen receives the current zoom.
		/// </summary>
		private void DrawScreen(bool pShowWaitBar)
		{
			Cursor current = Cursor.Current;
			bool waitBarInTop = false;

			List<StateMachineObjectDefinition> allDateTimes = null;

			try
			{
				// Also skipped when no package is loaded; the memory optimization at the end still
				// runs.
				if (GigaTouchGlobal.CurrentPackage != null && !cleared)
				{
					if (GigaTouchGlobal.CurrentPackage.MMI.HasRssFeed && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						// Labels and date-times are reset before the draw, which can raise
						// RssLabelCreated and DateTimeCreated again for the new objects.
						GigaTouchGlobal.ResetRssLabels();
						GigaTouchGlobal.SuspendeFeeding();
					}
					if (GigaTouchGlobal.CurrentPackage.MMI.HasDateTime && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						GigaTouchGlobal.ResetDateTimes();
					}

					// Example: a panel 8 px high skips the draw, but feeding is still restarted
					// below.
					if (grpPreviewArea.Width > 10 && grpPreviewArea.Height > 10)
					{
						if (pShowWaitBar && interactionMode != ScreenElement.PreviewElementPlacement.ScreenListPreviews)
						{
							GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Screen"), LocalizationManager.GetString("GeneratingScreenPreview") + "..", false, out waitBarInTop);
						}

						UpdateZoomFactor();
						// The previewer is passed by ref and filled with the drawn objects;
						// allDateTimes is then handed to the content tree.
						GigaTouchGlobal.CurrentPackage.MMI.DrawScreen(currentScreen.Id, scrZoom, interactionMode, screenVariables, ref screenPreviewer, out allDateTimes);

						// Forces a WPF layout pass so the new content is measured before the host
						// paints.
						screenPreviewer.UpdateLayout();

						if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
						{
							// Only main preview has a content tree to fill.
							contentViewer1.SetScreenContent(currentScreen.Id, allDateTimes);
						}

						// EndWaiting is called only when BeginWaiting returned waitBarInTop as
						// false.
						if (pShowWaitBar && !waitBarInTop && interactionMode != ScreenElement.PreviewElementPlacement.ScreenListPreviews)
						{
							GigaTouchGlobal.EndWaiting();
						}
					}

					if (GigaTouchGlobal.CurrentPackage.MMI.HasRssFeed && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						// Pairs with the SuspendeFeeding above, and runs even when the area was
						// too small to draw.
						GigaTouchGlobal.ReFeed();
					}
				}

				// Runs on every call, including calls that drew nothing.
				GigaTouchGlobal.PerformMemoryOptimization();
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public GigaTouchGlobal.RetCodes RefreshPreview()
		{
			return RefreshPreview(true);
		}
		public GigaTouchGlobal.RetCodes RefreshPreview(bool pShowWaitBar)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			// Always returns Ok; DrawScreen logs its own errors.
			DrawScreen(pShowWaitBar);

			return result;
		}

		/// <summary>
		/// Captures the element host at its current on-screen size. Returns Fail when the host has
		/// zero width or height.
		/// </summary>
		public GigaTouchGlobal.RetCodes PrintScreen(out Bitmap result)
		{
			GigaTouchGlobal.RetCodes result2 = GigaTouchGlobal.RetCodes.Ok;
			result = null;

			if (elementHostPreviewer.Width > 0 && elementHostPreviewer.Height > 0)
			{
				// The bitmap matches the host's current zoomed size, not the screen's native size:
				// a 1080x1920 screen at zoom 0.23125 gives 250x444.
				result = new Bitmap(elementHostPreviewer.Width, elementHostPreviewer.Height);
				elementHostPreviewer.DrawToBitmap(result, new Rectangle(Point.Empty, elementHostPreviewer.Size));
			}
			if (result == null)
			{
				result2 = GigaTouchGlobal.RetCodes.Fail;
			}

			return result2;
		}

		/// <summary>
		/// Selection changes from the content tree go to the previewer and the properties pane, not
		/// back to the tree. The previewer handler mirrors this in the other direction. Objects are
		/// compared by reference of Item and Container, and only a selection (NewValue true) is
		/// acted on.
		/// </summary>
		private void contentViewer1_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
		{
			int pWidth = 0;
			int pHeight = 0;

			try
			{
				switch (e.GenericEditedProperty)
				{
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection:
						if (selectedObject != null)
						{
							if ((object)selectedObject.Item != e.EditedObject.Item || (object)selectedObject.Container != e.EditedObject.Container)
							{
								if ((bool)e.NewValue)
								{
									if (screenPreviewer != null)
									{
										// The old object is deselected in the previewer before
										// selectedObject is replaced.
										screenPreviewer.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", selectedObject, true));
									}

									selectedObject = e.EditedObject;
									// Sizes come from the package definition of the object, not
									// from the drawn element.
									GigaTouchGlobal.CurrentPackage.MMI.GetObjectSize(selectedObject, out pWidth, out pHeight);

									// A zero size leaves the previous label text in place.
									if (pWidth > 0 && pHeight > 0)
									{
										lblSelectedSizeValue.Text = pWidth + " px" + Environment.NewLine + pHeight + " px";
									}

									picSelected.Image = GigaTouchGlobal.GetSelectedObjectImage(selectedObject.Type);

									if (screenPreviewer != null)
									{
										screenPreviewer.PreviewObjectValueEdited(e);
									}
									if (propertiesViewer1 != null)
									{
										propertiesViewer1.PreviewObjectValueEdited(e);
									}

									EventHandler<PreviewObjectValueChangedEventArgs> previewObjectValueChanged = PreviewObjectValueChanged;
									if (previewObjectValueChanged != null)
									{
										// Raised with the original sender, so listeners can tell
										// which pane the selection came from.
										previewObjectValueChanged(sender, e);
									}
								}
							}
						}
						else
						{
							// When selectedObject is null, only the readout is reset; the reported
							// object is neither stored nor forwarded.
							lblSelectedSizeValue.Text = "";
							picSelected.Image = GigaTouchGlobal.GetSelectedObjectImage(GigaTouchGlobal.PreviewableScreenObject.Unknown);
						}
						break;
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.MouseOver:
						// A hover in the tree is mirrored in the previewer, and the hover readout
						// shows that object's size.
						if (screenPreviewer != null)
						{
							screenPreviewer.PreviewObjectValueEdited(e);
						}

						if (e.EditedObject != null)
						{
							GigaTouchGlobal.CurrentPackage.MMI.GetObjectSize(e.EditedObject, out pWidth, out pHeight);

							if (pWidth > 0 && pHeight > 0)
							{
								lblHoverSizeValue.Text = pWidth + " px" + Environment.NewLine + pHeight + " px";
							}

							picHover.Image = GigaTouchGlobal.GetHoverObjectImage(e.EditedObject.Type);
						}
						else
						{
							lblHoverSizeValue.Text = "";
							picHover.Image = GigaTouchGlobal.GetHoverObjectImage(GigaTouchGlobal.PreviewableScreenObject.Unknown);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void contentViewer1_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
		{
			try
			{
				// Tree double clicks reach the host through the same event as previewer double
				// clicks.
				OnPreviewObjectDoubleClick(e);
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void propertiesViewer1_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
		{
		}

		private void propertiesViewerr1_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
		{
			try
			{
				OnPreviewObjectDoubleClick(e);
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void propertiesViewer1_RequestPropertyEdit(object sender, RequestPropertyEditEventArgs e)
		{
			try
			{
				// Passed straight to the host unchanged.
				OnRequestPropertyEdit(e);
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
		{
			int pWidth = 0;
			int pHeight = 0;
			StateMachineObjectDefinition stateMachineObjectDefinition = null;

			try
			{
				// Reports without an object are ignored entirely.
				if (e != null && e.EditedObject != null)
				{
					switch (e.GenericEditedProperty)
					{
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection:
							if (selectedObject != null)
							{
								if ((object)selectedObject.Item != e.EditedObject.Item || (object)selectedObject.Container != e.EditedObject.Container)
								{
									if ((bool)e.NewValue)
									{
										if (screenPreviewer != null)
										{
											// Same order as the tree handler: deselect the old
											// object in the previewer, store the new one, then
											// update the other two panes.
											screenPreviewer.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", selectedObject, true));
										}

										selectedObject = e.EditedObject;
										GigaTouchGlobal.CurrentPackage.MMI.GetObjectSize(e.EditedObject, out pWidth, out pHeight);

										if (pWidth > 0 && pHeight > 0)
										{
											lblSelectedSizeValue.Text = pWidth + " px" + Environment.NewLine + pHeight + " px";
										}

										picSelected.Image = GigaTouchGlobal.GetSelectedObjectImage(selectedObject.Type);

										// The previewer is not told again, since the report came
										// from it.
										if (contentViewer1 != null)
										{
											contentViewer1.PreviewObjectValueEdited(e);
										}
										if (propertiesViewer1 != null)
										{
											propertiesViewer1.PreviewObjectValueEdited(e);
										}

										EventHandler<PreviewObjectValueChangedEventArgs> previewObjectValueChanged = PreviewObjectValueChanged;
										if (previewObjectValueChanged != null)
										{
											previewObjectValueChanged(sender, e);
										}
									}
								}
							}
							else
							{
								lblSelectedSizeValue.Text = "";
								picSelected.Image = GigaTouchGlobal.GetSelectedObjectImage(GigaTouchGlobal.PreviewableScreenObject.Unknown);
							}
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.MouseOver:
							if (contentViewer1 != null)
							{
								contentViewer1.PreviewObjectValueEdited(e);
							}

							if (e.EditedObject != null)
							{
								if ((bool)e.NewValue)
								{
									// If the hover report is the container of the last hovered
									// item, or the screen background, the label keeps showing the
									// inner item. Only a different object replaces it.
									if (lastHoveredObject != null)
									{
										// Built from the last hover's container and keyboard, that
										// is the enclosing object, to compare against the new
										// report.
										stateMachineObjectDefinition = new StateMachineObjectDefinition(lastHoveredObject.ScreenId, lastHoveredObject.Container, lastHoveredObject.Keyboard);
									}

									if (!e.EditedObject.Equals(stateMachineObjectDefinition))
									{
										if (lastHoveredObject != null)
										{
											// The second candidate is the screen background of the
											// same screen, with item id -1.
											stateMachineObjectDefinition = new StateMachineObjectDefinition(lastHoveredObject.ScreenId, new StateMachineItemDefinition(-1, GigaTouchGlobal.PreviewableScreenObject.ScreenBackground));
										}

										if (!e.EditedObject.Equals(stateMachineObjectDefinition))
										{
											// Example: hovering a button inside a container sets
											// this to the button; a later report for the container
											// itself is ignored, so the button's size stays shown.
											lastHoveredObject = e.EditedObject;
											GigaTouchGlobal.CurrentPackage.MMI.GetObjectSize(e.EditedObject, out pWidth, out pHeight);

											if (pWidth > 0 && pHeight > 0)
											{
												lblHoverSizeValue.Text = pWidth + " px" + Environment.NewLine + pHeight + " px";
											}

											picHover.Image = GigaTouchGlobal.GetHoverObjectImage(e.EditedObject.Type);
										}
									}
								}
								else if (e.EditedObject.Equals(lastHoveredObject))
								{
									// When the last hovered object is left, the readout falls back
									// to its container, or to the full screen size if it has none.
									lastHoveredObject = null;

									if (e.EditedObject.Container != null)
									{
										GigaTouchGlobal.CurrentPackage.MMI.GetObjectSize(stateMachineObjectDefinition, out pWidth, out pHeight);

										if (pWidth > 0 && pHeight > 0)
										{
											lblHoverSizeValue.Text = pWidth + " px" + Environment.NewLine + pHeight + " px";
										}
										picHover.Image = GigaTouchGlobal.GetHoverObjectImage(e.EditedObject.ContainerType);
									}
									else
									{
										lblHoverSizeValue.Text = GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth + " px" + Environment.NewLine + GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight + " px";
										picHover.Image = GigaTouchGlobal.GetHoverObjectImage(GigaTouchGlobal.PreviewableScreenObject.ScreenBackground);
									}
								}
							}
							else
							{
								lblHoverSizeValue.Text = "";
								picHover.Image = GigaTouchGlobal.GetHoverObjectImage(GigaTouchGlobal.PreviewableScreenObject.Unknown);
							}
							break;
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_DateTimeCreated(object sender, DateTimeCreatedEventArgs e)
		{
			try
			{
				// Date-time and RSS label creation are forwarded only from the main preview; the
				// RSS handler below does the same.
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					OnDateTimeCreated(e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_RssLabelCreated(object sender, RssLabelCreatedEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					OnRssLabelCreated(e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
		{
			try
			{
				OnPreviewObjectDoubleClick(e);
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_PreviewObjectRightClicked(object sender, PreviewObjectClickedEventArgs e)
		{
			try
			{
				// A right click first selects the object by the same path as a left-click
				// selection, then notifies the host.
				screenPreviewer_PreviewObjectValueChanged(sender, new PreviewObjectValueChangedEventArgs(true, false, "ObjectSelected", e.EditedObject));

				OnPreviewObjectRightClick(e);
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_PreviewObjectDropped(object sender, PreviewObjectDroppedEventArgs e)
		{
			try
			{
				// The drop report is passed on unchanged.
				OnPreviewObjectDropped(e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void screenPreviewer_ScreenSelectedOrUpdated(object sender, ScreenSelectedOrUpdatedEventArgs e)
		{
			try
			{
				// Only list thumbnails report screen selection.
				if (interactionMode == ScreenElement.PreviewElementPlacement.ScreenListPreviews)
				{
					OnScreenSelectedOrUpdated(e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Applies an edit coming from the host to the previewer. A SelectionButton edit redraws
		/// the whole screen when the previewer accepts it; if the previewer rejects it, Ok is
		/// returned anyway.
		/// </summary>
		public GigaTouchGlobal.RetCodes PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (screenPreviewer != null)
				{
					// When screenPreviewer is null, result stays Ok and nothing is applied.
					result = screenPreviewer.PreviewObjectValueEdited(e);
				}

				GigaTouchGlobal.GenericStateMachineObjectAttributes genericEditedProperty = e.GenericEditedProperty;

				if (genericEditedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton)
				{
					if (result == GigaTouchGlobal.RetCodes.Ok)
					{
						RefreshPreview();
					}
					else
					{
						result = GigaTouchGlobal.RetCodes.Ok;
					}
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		private void pageStripe_ChangeVariableValue(object sender, ChangeVariableValueEventArgs e)
		{
			// A local snapshot with the same name as the field; the field is read below through
			// this.
			ScreenVariables screenVariables = null;

			try
			{
				string pVarName = e.Variable.Name;

				// currentPage is updated before the redraw so that the page queries answer for the
				// new page. In list mode the host then gets the new values, with the screen not
				// reselected (last argument false).
				if (pVarName == "Page")
				{
					currentPage = e.Variable.ActualValue;
				}

				// Every stripe change redraws, whether it is Page or not.
				DrawScreen();

				if (this.screenVariables != null)
				{
					screenVariables = new ScreenVariables();
					foreach (ScreenVariableStripe currentScreenVariable in currentScreenVariables)
					{
						screenVariables.Add(currentScreenVariable.Variable);
					}

					if (interactionMode == ScreenElement.PreviewElementPlacement.ScreenListPreviews)
					{
						OnScreenSelectedOrUpdated(new ScreenSelectedOrUpdatedEventArgs(currentScreen.Id, screenVariables, false));
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Returns the zoom that fits the whole screen into the target area, which is the smaller
		/// of the width ratio and the height ratio. For example, a 1080x1920 screen in a 777x444
		/// area gives 777/1080 ≈ 0.719 and 444/1920 = 0.23125, so the result is 0.23125. If either
		/// real dimension is zero it returns 1.0 rather than dividing by zero.
		/// </summary>
		private decimal GetAutoZoomFactor(decimal realWidth, decimal realHeight, decimal targetWidth, decimal targetHeight)
		{
			decimal result = new decimal(10, 0, 0, false, 1);
			int incrementStep = 5;
			int myStep = 0;
			decimal zoomX = -1m;
			decimal zoomY = -1m;

			if (realWidth != 0m && realHeight != 0m)
			{
				myStep = 0;
				// Each pass takes another 5 px off the target. On the first pass myStep is 0, so
				// zoomX * realWidth equals targetWidth and the "greater than" condition normally
				// fails. The loop therefore usually ends after one pass with zoomX = targetWidth /
				// realWidth.
				do
				{
					// Example: a target of 444 with realHeight 1920 at step 0 gives 444 / 1920 =
					// 0.23125.
					zoomX = (targetWidth - myStep) / realWidth;
					myStep += incrementStep;
				}
				while (zoomX * realWidth > targetWidth && zoomX * realHeight > targetHeight);

				myStep = 0;
				do
				{
					zoomY = (targetHeight - myStep) / realHeight;
					myStep += incrementStep;
				}
				while (zoomY * realWidth > targetWidth && zoomY * realHeight > targetHeight);

				// Keeping the smaller ratio keeps both dimensions inside the target area.
				if (Math.Abs(zoomX) > Math.Abs(zoomY))
				{
					result = zoomY;
				}
				else
				{
					result = zoomX;
				}
			}

			return result;
		}

		/// <summary>
		/// Chooses the zoom from the combo row. A preset row gives its percentage. Custom gives
		/// lastCustomZoom and unlocks txtZoom. Any other case (Automatic, or no active row) fits
		/// the screen to the preview area. While initializing, only the fit against the current
		/// host size is stored and nothing is resized.
		/// </summary>
		private void UpdateZoomFactor()
		{
			// Computed first against the element host, not the preview panel. This value is kept
			// while initializing or when no row is active.
			decimal zoomFactor = GetAutoZoomFactor(GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth, GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight, elementHostPreviewer.Width, elementHostPreviewer.Height);

			if (!initializing)
			{
				if (cmbZoom.ActiveRow != null)
				{
					// Custom uses lastCustomZoom, which txtZoom_KeyDown and SelectCustomZoom set.
					if ((string)cmbZoom.ActiveRow.Cells["Description"].Value == LocalizationManager.GetString("Custom"))
					{
						zoomFactor = lastCustomZoom;
						txtZoom.ReadOnly = false;
						txtZoom.Appearance.BackColor = Color.Snow;
					}
					else
					{
						switch ((string)cmbZoom.ActiveRow.Cells["Description"].Value)
						{
							case "10%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								// Each preset turns its percentage into a factor: "10" / 100 =
								// 0.1.
								zoomFactor = Convert.ToDecimal("10") / 100;
								break;
							case "20%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("20") / 100;
								break;
							case "25%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("25") / 100;
								break;
							case "50%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("50") / 100;
								break;
							case "75%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("75") / 100;
								break;
							case "100%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("100") / 100;
								break;
							case "125%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("125") / 100;
								break;
							case "150%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("150") / 100;
								break;
							case "200%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("200") / 100;
								break;
							case "400%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("400") / 100;
								break;
							case "600%":
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = Convert.ToDecimal("600") / 100;
								break;
							// Reached by the Automatic row, whose text is localized, and fits
							// against the preview panel's full Width and Height.
							default:
								txtZoom.ReadOnly = true;
								txtZoom.Appearance.BackColor = Color.Lavender;
								zoomFactor = GetAutoZoomFactor(GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth, GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight, grpPreviewArea.Width, grpPreviewArea.Height);
								break;
						}
					}
				}

				// scrZoom changes here, before the previewer is resized to it.
				scrZoom = zoomFactor;
				ResizeScreenPreviewer();
				// "###.#" gives at most one decimal and no padding, so 0.23125 shows as "23.1%"
				// and 1.0 as "100%".
				txtZoom.Text = (scrZoom * 100).ToString("###.#") + "%";
			}
			else
			{
				scrZoom = zoomFactor;
				txtZoom.Text = (scrZoom * 100).ToString("###.#") + "%";
			}
		}

		/// <summary>
		/// Only digits and editing keys reach the box; every other key, including '.' and '%', is
		/// suppressed. Return applies the value and Escape restores the last custom zoom.
		/// </summary>
		private void txtZoom_KeyDown(object sender, KeyEventArgs e)
		{
			decimal result;
			result = default(decimal);

			try
			{
				// No filtering or applying takes place while the box is read-only.
				if (!txtZoom.ReadOnly)
				{
					switch (e.KeyCode)
					{
						case Keys.Return:
							// TrimEnd removes the "%" suffix that UpdateZoomFactor writes. Parsing
							// uses the current culture.
							if (!decimal.TryParse(txtZoom.Text.TrimEnd('%'), out result))
							{
								// An entry that cannot be parsed is replaced by the last custom
								// zoom as a plain number, without the % sign.
								txtZoom.Text = (lastCustomZoom * 100).ToString();
							}
							else
							{
								// Clamped to 10–600 % to match the preset range, then stored as a
								// factor, so 250 becomes 2.5.
								if (result > 600m)
								{
									result = 600m;
								}
								if (result < 10m)
								{
									result = 10m;
								}
								lastCustomZoom = result / 100;

								// DrawScreen applies the Custom row again through
								// UpdateZoomFactor, which picks up the new lastCustomZoom.
								DrawScreen();
							}
							break;
						case Keys.Escape:
							// Escape only restores the text; nothing is redrawn.
							txtZoom.Text = (lastCustomZoom * 100).ToString("###.#") + "%";
							break;
						case Keys.NumPad0:
						case Keys.NumPad1:
						case Keys.NumPad2:
						case Keys.NumPad3:
						case Keys.NumPad4:
						case Keys.NumPad5:
						case Keys.NumPad6:
						case Keys.NumPad7:
						case Keys.NumPad8:
						case Keys.NumPad9:
						case Keys.D0:
						case Keys.D1:
						case Keys.D2:
						case Keys.D3:
						case Keys.D4:
						case Keys.D5:
						case Keys.D6:
						case Keys.D7:
						case Keys.D8:
						case Keys.D9:
						case Keys.Back:
						case Keys.Delete:
						case Keys.Home:
						case Keys.End:
						case Keys.Cancel:
							break;
						default:
							// Suppressing stops both the key press and its character from reaching
							// the box.
							e.SuppressKeyPress = true;
							e.Handled = true;
							break;
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void cmbZoom_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Ignored while initializing, so row selection made during setup does not draw.
				if (!initializing)
				{
					DrawScreen();
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Returns false while initializing, whatever row is selected.
		/// </summary>
		private bool IsAutoZoomSelected()
		{
			bool result = false;

			// The DBNull check comes before the cast, so an empty cell does not throw.
			if (!initializing && cmbZoom != null && cmbZoom.ActiveRow != null && cmbZoom.ActiveRow.Cells["Description"].Value != DBNull.Value && (string)cmbZoom.ActiveRow.Cells["Description"].Value == LocalizationManager.GetString("Automatic"))
			{
				result = true;
			}

			return result;
		}

		private void SelectAutoZoom()
		{
			for (int i = 0; i < cmbZoom.Rows.Count; i++)
			{
				// Selects the first row whose text equals the localized Automatic string; if none
				// matches, the selection is unchanged.
				if (cmbZoom.Rows[i].Cells["Description"].Value != DBNull.Value && (string)cmbZoom.Rows[i].Cells["Description"].Value == LocalizationManager.GetString("Automatic"))
				{
					// Unlike SelectCustomZoom, this does not call UpdateZoomFactor; the fit is
					// computed at the next draw.
					cmbZoom.Rows[i].Selected = true;
					break;
				}
			}
		}

		/// <summary>
		/// The factor is truncated to whole percent to find a preset row. 0.255 gives "25" and
		/// selects the 25% row, which then applies exactly 0.25. 0.999 gives "99", matches no
		/// preset, and becomes Custom with lastCustomZoom set to 0.999.
		/// </summary>
		private void SelectCustomZoom(decimal zoomValue)
		{
			string percent = ((int)(zoomValue * 100)).ToString();
			string description = LocalizationManager.GetString("Custom");

			switch (percent)
			{
				case "10":
					description = "10%";
					break;
				case "20":
					description = "20%";
					break;
				case "25":
					description = "25%";
					break;
				case "50":
					description = "50%";
					break;
				case "75":
					description = "75%";
					break;
				case "100":
					description = "100%";
					break;
				case "125":
					description = "125%";
					break;
				case "150":
					description = "150%";
					break;
				case "200":
					description = "200%";
					break;
				case "400":
					description = "400%";
					break;
				case "600":
					description = "600%";
					break;
				default:
					description = LocalizationManager.GetString("Custom");
					// Only a factor that is not a preset replaces lastCustomZoom; a preset leaves
					// it as it was.
					lastCustomZoom = zoomValue;
					break;
			}

			for (int i = 0; i < cmbZoom.Rows.Count; i++)
			{
				if (cmbZoom.Rows[i].Cells["Description"].Value != DBNull.Value && (string)cmbZoom.Rows[i].Cells["Description"].Value == description)
				{
					cmbZoom.Rows[i].Selected = true;
					// UpdateZoomFactor runs only when a matching row is found.
					UpdateZoomFactor();
					break;
				}
			}
		}

		public GigaTouchGlobal.RetCodes PlayAnimation(StateMachineObjectDefinition box)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// With no previewer the call does nothing and returns Ok; PauseAnimation and
				// StopAnimation follow the same pattern.
				if (screenPreviewer != null)
				{
					result = screenPreviewer.PlayAnimation(box);
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes PauseAnimation(StateMachineObjectDefinition box)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (screenPreviewer != null)
				{
					result = screenPreviewer.PauseAnimation(box);
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		public GigaTouchGlobal.RetCodes StopAnimation(StateMachineObjectDefinition box)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (screenPreviewer != null)
				{
					result = screenPreviewer.StopAnimation(box);
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Writes the user layout that Init loads in main preview.
		/// </summary>
		public void SaveDockConfig()
		{
			ultraDockManager1.SaveAsXML(ConfigurationManager.ScrEditorDockConfigFullName);
		}

		public GigaTouchGlobal.RetCodes ReloadDefaultDockConfig()
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			// Loads the layout Init wrote when no user layout existed; the user layout file is not
			// touched.
			if (File.Exists(ConfigurationManager.ScrEditorDefaultDockConfigFullName))
			{
				ultraDockManager1.LoadFromXML(ConfigurationManager.ScrEditorDefaultDockConfigFullName);
			}
			else
			{
				result = GigaTouchGlobal.RetCodes.FileDoesNotExist;
			}

			return result;
		}

		/// <summary>
		/// Redraws only if the screen holds content of pType under the current variables.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadPreview(GigaTouchGlobal.PreviewableScreenObject pType)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (GigaTouchGlobal.CurrentPackage.MMI.GetScreen(ScreenId).HasContent(true, true, screenVariables, GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes, GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes, GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes, pType))
				{
					RefreshPreview();
				}
			}
			catch (Exception ex)
			{
				result = GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Exceptions are logged and Ok is still returned, so pImg is null both in that case and
		/// when no screen is loaded.
		/// </summary>
		public GigaTouchGlobal.RetCodes ExportJpeg(out Image pImg, out string pImgName)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			pImg = null;
			pImgName = "";
			try
			{
				if (ScreenId != -1)
				{
					// The bitmap is requested at the control's own size, Height before Width, and
					// the name is taken from the screen name label.
					pImg = GigaTouchGlobal.CurrentPackage.MMI.GetScreenDrawingBitmap(ScreenId, screenVariables, Height, Width);
					pImgName = lblScrNameValue.Text;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		/// <summary>
		/// Detaches the previewer and content tree handlers attached in Init. The out values are
		/// always null and empty.
		/// </summary>
		public GigaTouchGlobal.RetCodes Unload(out Image pImg, out string pImgName)
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

			pImg = null;
			pImgName = "";
			try
			{
				if (screenPreviewer != null)
				{
					screenPreviewer.PreviewObjectValueChanged -= screenPreviewer_PreviewObjectValueChanged;
					screenPreviewer.PreviewObjectDoubleClicked -= screenPreviewer_PreviewObjectDoubleClicked;
					screenPreviewer.PreviewObjectRightClick -= screenPreviewer_PreviewObjectRightClicked;
					screenPreviewer.ScreenSelectedOrUpdated -= screenPreviewer_ScreenSelectedOrUpdated;
					screenPreviewer.PreviewObjectDrop -= screenPreviewer_PreviewObjectDropped;
					screenPreviewer.RssLabelCreated -= screenPreviewer_RssLabelCreated;
					screenPreviewer.DateTimeCreated -= screenPreviewer_DateTimeCreated;
					screenPreviewer.ScreenMouseMove -= screenPreviewer_ScreenMouseMove;
					screenPreviewer.ScreenMouseExit -= screenPreviewer_ScreenMouseExit;
				}
				if (contentViewer1 != null)
				{
					contentViewer1.PreviewObjectValueChanged -= contentViewer1_PreviewObjectValueChanged;
					contentViewer1.PreviewObjectDoubleClicked -= contentViewer1_PreviewObjectDoubleClicked;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			return result;
		}

		private void editorScreens_Resize(object sender, EventArgs e)
		{
			// Keeps the host at the zoomed size after the control resizes; it does nothing while
			// initializing.
			ResizeScreenPreviewer();
		}

		/// <summary>
		/// The WPF element takes exact double sizes, but the host needs whole pixels, so 1080 ×
		/// 0.23125 = 249.75 rounds to 250. Skipped while initializing.
		/// </summary>
		private void ResizeScreenPreviewer()
		{
			if (!initializing)
			{
				screenPreviewer.Height = GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight * (double)CurrentZoom;
				screenPreviewer.Width = GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth * (double)CurrentZoom;

				elementHostPreviewer.Height = (int)Math.Round(GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight * (double)CurrentZoom);
				elementHostPreviewer.Width = (int)Math.Round(GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth * (double)CurrentZoom);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components holds the dock and tooltip managers; the child controls are disposed by
			// base.Dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order of dockableControlPane1 (content) and dockableControlPane2 (properties) fixes
		/// the ControlPanes indices that InitMessages uses.
		/// </summary>
		private void InitializeComponent()
		{
            components = new Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(editorScreens));
            DockAreaPane dockAreaPane1 = new DockAreaPane(DockedLocation.DockedRight, new Guid("79065f9a-5ccb-4a58-b85e-cf54c55f7334"));
            DockableControlPane dockableControlPane1 = new DockableControlPane(new Guid("a8aeb5f8-cb9a-444f-9b99-14eb809c1281"), new Guid("1f008e11-286b-4361-99a2-8f3c24f908e8"), 1, new Guid("79065f9a-5ccb-4a58-b85e-cf54c55f7334"), 1);
            DockableControlPane dockableControlPane2 = new DockableControlPane(new Guid("ee1faafb-596f-447b-94c0-d7eb4432d288"), new Guid("1f008e11-286b-4361-99a2-8f3c24f908e8"), 0, new Guid("79065f9a-5ccb-4a58-b85e-cf54c55f7334"), 0);
            DockAreaPane dockAreaPane2 = new DockAreaPane(DockedLocation.Floating, new Guid("1f008e11-286b-4361-99a2-8f3c24f908e8"));
            contentViewer1 = new GigaTouch.Editors.ContentViewer.ContentViewer();
            grpPreviewArea = new Panel();
            elementHostPreviewer = new ElementHost();
            screenPreviewer = new ScreenElement();
            lblScrZoomTitle = new UltraLabel();
            grpScreenInfo = new UltraPanel();
            lblScrNameValue = new Label();
            grpObjectSize = new Panel();
            grpSelectedObj = new UltraPanel();
            lblMousePositionValue = new UltraLabel();
            picMousePosition = new UltraPictureBox();
            lblHoverSizeValue = new UltraLabel();
            picHover = new UltraPictureBox();
            lblSelectedSizeValue = new UltraLabel();
            picSelected = new UltraPictureBox();
            grpScreenZoom = new Panel();
            cmbZoom = new UltraCombo();
            txtZoom = new UltraTextEditor();
            cmdRefresh = new UltraButton();
            lblScrNameTitle = new Label();
            lblScrIdValue = new Label();
            lblScrIdTitle = new Label();
            ultraDockManager1 = new UltraDockManager(components);
            _GenericMMIEditorUnpinnedTabAreaLeft = new UnpinnedTabArea();
            _GenericMMIEditorUnpinnedTabAreaRight = new UnpinnedTabArea();
            _GenericMMIEditorUnpinnedTabAreaTop = new UnpinnedTabArea();
            _GenericMMIEditorUnpinnedTabAreaBottom = new UnpinnedTabArea();
            _GenericMMIEditorAutoHideControl = new AutoHideControl();
            dockableWindow2 = new DockableWindow();
            dockableWindow3 = new DockableWindow();
            ultraToolTipManager1 = new UltraToolTipManager(components);
            windowDockingArea2 = new WindowDockingArea();
            windowDockingArea3 = new WindowDockingArea();
            propertiesViewer1 = new GigaTouch.Editors.PropertiesViewer.PropertiesViewer();
            grpPreviewArea.SuspendLayout();
            grpScreenInfo.ClientArea.SuspendLayout();
            grpScreenInfo.SuspendLayout();
            grpObjectSize.SuspendLayout();
            grpSelectedObj.ClientArea.SuspendLayout();
            grpSelectedObj.SuspendLayout();
            grpScreenZoom.SuspendLayout();
            cmbZoom.BeginInit();
            txtZoom.BeginInit();
            ultraDockManager1.BeginInit();
            dockableWindow2.SuspendLayout();
            dockableWindow3.SuspendLayout();
            windowDockingArea2.SuspendLayout();
            SuspendLayout();
            // contentViewer1
            contentViewer1.BackColor = Color.PaleGreen;
            contentViewer1.Location = new Point(1, 23);
            contentViewer1.Margin = new Padding(4);
            contentViewer1.Name = "contentViewer1";
            contentViewer1.Size = new Size(225, 444);
            contentViewer1.TabIndex = 33;
            // propertiesViewer1
            propertiesViewer1.BackColor = Color.Lavender;
            propertiesViewer1.Location = new Point(1, 23);
            propertiesViewer1.Margin = new Padding(4);
            propertiesViewer1.Name = "propertiesViewer1";
            propertiesViewer1.Size = new Size(225, 444);
            propertiesViewer1.TabIndex = 34;
            // grpPreviewArea
            grpPreviewArea.AutoScroll = true;
            grpPreviewArea.BackgroundImage = Properties.Resources.ApplicationMenuBack;
            grpPreviewArea.BackgroundImageLayout = ImageLayout.Stretch;
            grpPreviewArea.Controls.Add(elementHostPreviewer);
            grpPreviewArea.Dock = DockStyle.Fill;
            grpPreviewArea.Location = new Point(3, 3);
            grpPreviewArea.Name = "grpPreviewArea";
            grpPreviewArea.Size = new Size(777, 444);
            grpPreviewArea.TabIndex = 34;
            grpPreviewArea.MouseClick += grpPreviewArea_MouseClick;
            grpPreviewArea.MouseDoubleClick += grpPreviewArea_MouseDoubleClick;
            grpPreviewArea.Resize += grpPreviewArea_Resize;
            // elementHostPreviewer
            elementHostPreviewer.BackColor = Color.Transparent;
            elementHostPreviewer.BackgroundImageLayout = ImageLayout.Stretch;
            elementHostPreviewer.Child = screenPreviewer;
            elementHostPreviewer.Location = new Point(0, 0);
            elementHostPreviewer.Margin = new Padding(0);
            elementHostPreviewer.Name = "elementHostPreviewer";
            elementHostPreviewer.Size = new Size(774, 444);
            elementHostPreviewer.TabIndex = 31;
            elementHostPreviewer.Text = "elementHost1";
            // lblScrZoomTitle
            lblScrZoomTitle.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            lblScrZoomTitle.Appearance.ForeColor = Color.MidnightBlue;
            lblScrZoomTitle.Appearance.TextHAlignAsString = "Center";
            lblScrZoomTitle.Appearance.TextVAlignAsString = "Middle";
            lblScrZoomTitle.Dock = DockStyle.Top;
            lblScrZoomTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblScrZoomTitle.Location = new Point(0, 0);
            lblScrZoomTitle.Name = "lblScrZoomTitle";
            lblScrZoomTitle.Size = new Size(200, 18);
            lblScrZoomTitle.TabIndex = 6;
            lblScrZoomTitle.Text = "Zoom:";
            // grpScreenInfo
            grpScreenInfo.Appearance.BorderColor = Color.LightSteelBlue;
            grpScreenInfo.Appearance.BorderColor2 = Color.SteelBlue;
            grpScreenInfo.BackColorInternal = Color.Lavender;
            grpScreenInfo.BackgroundImageLayout = ImageLayout.Stretch;
            grpScreenInfo.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // grpScreenInfo.ClientArea
            grpScreenInfo.ClientArea.Controls.Add(lblScrNameValue);
            grpScreenInfo.ClientArea.Controls.Add(grpObjectSize);
            grpScreenInfo.ClientArea.Controls.Add(grpScreenZoom);
            grpScreenInfo.ClientArea.Controls.Add(cmdRefresh);
            grpScreenInfo.ClientArea.Controls.Add(lblScrNameTitle);
            grpScreenInfo.ClientArea.Controls.Add(lblScrIdValue);
            grpScreenInfo.ClientArea.Controls.Add(lblScrIdTitle);
            grpScreenInfo.Dock = DockStyle.Bottom;
            grpScreenInfo.Location = new Point(3, 447);
            grpScreenInfo.Margin = new Padding(0, 0, 0, 3);
            grpScreenInfo.Name = "grpScreenInfo";
            grpScreenInfo.Size = new Size(777, 50);
            grpScreenInfo.TabIndex = 32;
            // lblScrNameValue
            lblScrNameValue.AutoEllipsis = true;
            lblScrNameValue.BackColor = Color.Transparent;
            lblScrNameValue.Dock = DockStyle.Fill;
            lblScrNameValue.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblScrNameValue.ForeColor = Color.MidnightBlue;
            lblScrNameValue.Location = new Point(165, 0);
            lblScrNameValue.Margin = new Padding(3, 0, 2, 0);
            lblScrNameValue.Name = "lblScrNameValue";
            lblScrNameValue.Size = new Size(62, 44);
            lblScrNameValue.TabIndex = 3;
            lblScrNameValue.Text = "Screen name";
            lblScrNameValue.TextAlign = ContentAlignment.MiddleLeft;
            // grpObjectSize
            grpObjectSize.BackColor = Color.Transparent;
            grpObjectSize.Controls.Add(grpSelectedObj);
            grpObjectSize.Dock = DockStyle.Right;
            grpObjectSize.Location = new Point(227, 0);
            grpObjectSize.Margin = new Padding(2);
            grpObjectSize.Name = "grpObjectSize";
            grpObjectSize.Size = new Size(300, 44);
            grpObjectSize.TabIndex = 9;
            // grpSelectedObj.ClientArea
            grpSelectedObj.ClientArea.Controls.Add(lblMousePositionValue);
            grpSelectedObj.ClientArea.Controls.Add(picMousePosition);
            grpSelectedObj.ClientArea.Controls.Add(lblHoverSizeValue);
            grpSelectedObj.ClientArea.Controls.Add(picHover);
            grpSelectedObj.ClientArea.Controls.Add(lblSelectedSizeValue);
            grpSelectedObj.ClientArea.Controls.Add(picSelected);
            grpSelectedObj.Dock = DockStyle.Fill;
            grpSelectedObj.Location = new Point(0, 0);
            grpSelectedObj.Name = "grpSelectedObj";
            grpSelectedObj.Size = new Size(300, 44);
            grpSelectedObj.TabIndex = 11;
            // lblMousePositionValue
            lblMousePositionValue.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            lblMousePositionValue.Appearance.FontData.BoldAsString = "False";
            lblMousePositionValue.Appearance.ForeColor = Color.MidnightBlue;
            lblMousePositionValue.Appearance.TextHAlignAsString = "Left";
            lblMousePositionValue.Appearance.TextVAlignAsString = "Top";
            lblMousePositionValue.Dock = DockStyle.Left;
            lblMousePositionValue.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblMousePositionValue.Location = new Point(242, 0);
            lblMousePositionValue.Margin = new Padding(0);
            lblMousePositionValue.Name = "lblMousePositionValue";
            lblMousePositionValue.Padding = new Size(0, 3);
            lblMousePositionValue.Size = new Size(55, 44);
            lblMousePositionValue.TabIndex = 15;
            lblMousePositionValue.Text = "w x h pixels";
            // picMousePosition
            appearance1.BorderColor = Color.LightSteelBlue;
            appearance1.BorderColor2 = Color.SteelBlue;
            picMousePosition.Appearance = appearance1;
            picMousePosition.BorderShadowColor = Color.Empty;
            picMousePosition.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            picMousePosition.Dock = DockStyle.Left;
            picMousePosition.Image = resources.GetObject("picMousePosition.Image");
            picMousePosition.Location = new Point(198, 0);
            picMousePosition.Name = "picMousePosition";
            picMousePosition.Size = new Size(44, 44);
            picMousePosition.TabIndex = 14;
            // lblHoverSizeValue
            lblHoverSizeValue.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            lblHoverSizeValue.Appearance.FontData.BoldAsString = "False";
            lblHoverSizeValue.Appearance.ForeColor = Color.MidnightBlue;
            lblHoverSizeValue.Appearance.TextHAlignAsString = "Left";
            lblHoverSizeValue.Appearance.TextVAlignAsString = "Top";
            lblHoverSizeValue.Dock = DockStyle.Left;
            lblHoverSizeValue.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblHoverSizeValue.Location = new Point(143, 0);
            lblHoverSizeValue.Margin = new Padding(0);
            lblHoverSizeValue.Name = "lblHoverSizeValue";
            lblHoverSizeValue.Padding = new Size(0, 3);
            lblHoverSizeValue.Size = new Size(55, 44);
            lblHoverSizeValue.TabIndex = 13;
            lblHoverSizeValue.Text = "w x h pixels";
            // picHover
            appearance2.BorderColor = Color.LightSteelBlue;
            appearance2.BorderColor2 = Color.SteelBlue;
            picHover.Appearance = appearance2;
            picHover.BorderShadowColor = Color.Empty;
            picHover.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            picHover.Dock = DockStyle.Left;
            picHover.Image = resources.GetObject("picHover.Image");
            picHover.Location = new Point(99, 0);
            picHover.Name = "picHover";
            picHover.Size = new Size(44, 44);
            picHover.TabIndex = 12;
            // lblSelectedSizeValue
            lblSelectedSizeValue.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            lblSelectedSizeValue.Appearance.FontData.BoldAsString = "False";
            lblSelectedSizeValue.Appearance.ForeColor = Color.MidnightBlue;
            lblSelectedSizeValue.Appearance.TextHAlignAsString = "Left";
            lblSelectedSizeValue.Appearance.TextVAlignAsString = "Top";
            lblSelectedSizeValue.Dock = DockStyle.Left;
            lblSelectedSizeValue.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblSelectedSizeValue.Location = new Point(44, 0);
            lblSelectedSizeValue.Margin = new Padding(0);
            lblSelectedSizeValue.Name = "lblSelectedSizeValue";
            lblSelectedSizeValue.Padding = new Size(0, 3);
            lblSelectedSizeValue.Size = new Size(55, 44);
            lblSelectedSizeValue.TabIndex = 10;
            lblSelectedSizeValue.Text = "w x h pixels";
            // picSelected
            appearance3.BorderColor = Color.LightSteelBlue;
            appearance3.BorderColor2 = Color.SteelBlue;
            picSelected.Appearance = appearance3;
            picSelected.BorderShadowColor = Color.Empty;
            picSelected.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            picSelected.Dock = DockStyle.Left;
            picSelected.Image = resources.GetObject("picSelected.Image");
            picSelected.Location = new Point(0, 0);
            picSelected.Name = "picSelected";
            picSelected.Size = new Size(44, 44);
            picSelected.TabIndex = 11;
            // grpScreenZoom
            grpScreenZoom.BackColor = Color.Transparent;
            grpScreenZoom.Controls.Add(cmbZoom);
            grpScreenZoom.Controls.Add(txtZoom);
            grpScreenZoom.Controls.Add(lblScrZoomTitle);
            grpScreenZoom.Dock = DockStyle.Right;
            grpScreenZoom.Location = new Point(527, 0);
            grpScreenZoom.Margin = new Padding(2);
            grpScreenZoom.Name = "grpScreenZoom";
            grpScreenZoom.Size = new Size(200, 44);
            grpScreenZoom.TabIndex = 8;
            // cmbZoom
            appearance4.ForeColor = Color.MidnightBlue;
            cmbZoom.Appearance = appearance4;
            appearance5.BackColor = SystemColors.Window;
            appearance5.BorderColor = SystemColors.InactiveCaption;
            cmbZoom.DisplayLayout.Appearance = appearance5;
            cmbZoom.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            cmbZoom.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance6.BackColor = SystemColors.ActiveBorder;
            appearance6.BackColor2 = SystemColors.ControlDark;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = SystemColors.Window;
            cmbZoom.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = SystemColors.GrayText;
            cmbZoom.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            cmbZoom.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance8.BackColor = SystemColors.ControlLightLight;
            appearance8.BackColor2 = SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.ForeColor = SystemColors.GrayText;
            cmbZoom.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            cmbZoom.DisplayLayout.MaxColScrollRegions = 1;
            cmbZoom.DisplayLayout.MaxRowScrollRegions = 1;
            appearance9.BackColor = SystemColors.Window;
            appearance9.ForeColor = SystemColors.ControlText;
            cmbZoom.DisplayLayout.Override.ActiveCellAppearance = appearance9;
            appearance10.BackColor = SystemColors.Highlight;
            appearance10.ForeColor = SystemColors.HighlightText;
            cmbZoom.DisplayLayout.Override.ActiveRowAppearance = appearance10;
            cmbZoom.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            cmbZoom.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance11.BackColor = SystemColors.Window;
            cmbZoom.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance12.BorderColor = Color.Silver;
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            cmbZoom.DisplayLayout.Override.CellAppearance = appearance12;
            cmbZoom.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            cmbZoom.DisplayLayout.Override.CellPadding = 0;
            appearance13.BackColor = SystemColors.Control;
            appearance13.BackColor2 = SystemColors.ControlDark;
            appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance13.BorderColor = SystemColors.Window;
            cmbZoom.DisplayLayout.Override.GroupByRowAppearance = appearance13;
            appearance14.TextHAlignAsString = "Left";
            cmbZoom.DisplayLayout.Override.HeaderAppearance = appearance14;
            cmbZoom.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            cmbZoom.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance15.BackColor = SystemColors.Window;
            appearance15.BorderColor = Color.Silver;
            cmbZoom.DisplayLayout.Override.RowAppearance = appearance15;
            cmbZoom.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance16.BackColor = SystemColors.ControlLight;
            cmbZoom.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            cmbZoom.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            cmbZoom.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            cmbZoom.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            cmbZoom.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            cmbZoom.Dock = DockStyle.Fill;
            cmbZoom.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbZoom.Location = new Point(0, 18);
            cmbZoom.Name = "cmbZoom";
            cmbZoom.Size = new Size(130, 26);
            cmbZoom.TabIndex = 7;
            cmbZoom.Text = "zoomCombo";
            cmbZoom.ValueChanged += cmbZoom_ValueChanged;
            // txtZoom
            txtZoom.Dock = DockStyle.Right;
            txtZoom.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtZoom.Location = new Point(130, 18);
            txtZoom.Name = "txtZoom";
            txtZoom.Size = new Size(70, 24);
            txtZoom.TabIndex = 8;
            txtZoom.KeyDown += txtZoom_KeyDown;
            // cmdRefresh
            appearance17.BackColor = Color.Lavender;
            appearance17.BackColor2 = Color.LightSteelBlue;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalWithGlassBottom50;
            appearance17.Image = Properties.Resources.cmdRefresh;
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance17.ImageVAlign = Infragistics.Win.VAlign.Middle;
            cmdRefresh.Appearance = appearance17;
            cmdRefresh.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            cmdRefresh.Dock = DockStyle.Right;
            cmdRefresh.ImageSize = new Size(32, 32);
            cmdRefresh.Location = new Point(727, 0);
            cmdRefresh.Name = "cmdRefresh";
            cmdRefresh.Size = new Size(44, 44);
            cmdRefresh.TabIndex = 10;
            cmdRefresh.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            cmdRefresh.Click += cmdRefresh_Click;
            // lblScrNameTitle
            lblScrNameTitle.AutoEllipsis = true;
            lblScrNameTitle.BackColor = Color.Transparent;
            lblScrNameTitle.Dock = DockStyle.Left;
            lblScrNameTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblScrNameTitle.ForeColor = Color.MidnightBlue;
            lblScrNameTitle.Location = new Point(90, 0);
            lblScrNameTitle.Name = "lblScrNameTitle";
            lblScrNameTitle.Size = new Size(75, 44);
            lblScrNameTitle.TabIndex = 2;
            lblScrNameTitle.Text = "NAME:";
            lblScrNameTitle.TextAlign = ContentAlignment.MiddleRight;
            // lblScrIdValue
            lblScrIdValue.AutoEllipsis = true;
            lblScrIdValue.BackColor = Color.Transparent;
            lblScrIdValue.Dock = DockStyle.Left;
            lblScrIdValue.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblScrIdValue.ForeColor = Color.MidnightBlue;
            lblScrIdValue.Location = new Point(45, 0);
            lblScrIdValue.Name = "lblScrIdValue";
            lblScrIdValue.Size = new Size(45, 44);
            lblScrIdValue.TabIndex = 1;
            lblScrIdValue.Text = "126";
            lblScrIdValue.TextAlign = ContentAlignment.MiddleLeft;
            // lblScrIdTitle
            lblScrIdTitle.AutoEllipsis = true;
            lblScrIdTitle.BackColor = Color.Transparent;
            lblScrIdTitle.Dock = DockStyle.Left;
            lblScrIdTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblScrIdTitle.ForeColor = Color.MidnightBlue;
            lblScrIdTitle.Location = new Point(0, 0);
            lblScrIdTitle.Name = "lblScrIdTitle";
            lblScrIdTitle.Size = new Size(45, 44);
            lblScrIdTitle.TabIndex = 0;
            lblScrIdTitle.Text = "ID:";
            lblScrIdTitle.TextAlign = ContentAlignment.MiddleRight;
            // ultraDockManager1
            ultraDockManager1.AnimationEnabled = false;
            ultraDockManager1.BorderStyleSplitterBars = Infragistics.Win.UIElementBorderStyle.Raised;
            ultraDockManager1.BorderStyleUnpinnedTabArea = Infragistics.Win.UIElementBorderStyle.Inset;
            ultraDockManager1.CaptionStyle = Infragistics.Win.UltraWinDock.CaptionStyle.Dynamic;
            ultraDockManager1.CompressUnpinnedTabs = false;
            ultraDockManager1.DefaultGroupSettings.CaptionLocation = Infragistics.Win.UltraWinDock.Location.Right;
            appearance18.BackColor = Color.LightSteelBlue;
            appearance18.BackColor2 = Color.SteelBlue;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom37;
            appearance18.ForeColor = Color.MidnightBlue;
            ultraDockManager1.DefaultPaneSettings.ActiveCaptionAppearance = appearance18;
            ultraDockManager1.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.DefaultPaneSettings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.True;
            ultraDockManager1.DefaultPaneSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.DefaultPaneSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.DefaultPaneSettings.AllowDragging = Infragistics.Win.DefaultableBoolean.True;
            ultraDockManager1.DefaultPaneSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.True;
            ultraDockManager1.DefaultPaneSettings.AllowMaximize = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.DefaultPaneSettings.AllowMinimize = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.DefaultPaneSettings.AllowPin = Infragistics.Win.DefaultableBoolean.True;
            ultraDockManager1.DefaultPaneSettings.AllowResize = Infragistics.Win.DefaultableBoolean.True;
            ultraDockManager1.DefaultPaneSettings.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            ultraDockManager1.DefaultPaneSettings.BorderStylePane = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            appearance19.BackColor = Color.Lavender;
            appearance19.BackColor2 = Color.LightSteelBlue;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom37;
            appearance19.FontData.BoldAsString = "True";
            appearance19.ForeColor = Color.MidnightBlue;
            ultraDockManager1.DefaultPaneSettings.CaptionAppearance = appearance19;
            appearance20.BackColor = Color.Snow;
            appearance20.BackColor2 = Color.Lavender;
            appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            appearance20.FontData.BoldAsString = "True";
            appearance20.ForeColor = Color.MidnightBlue;
            ultraDockManager1.DefaultPaneSettings.TabAppearance = appearance20;
            dockAreaPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            dockAreaPane1.DockedBefore = new Guid("1f008e11-286b-4361-99a2-8f3c24f908e8");
            dockAreaPane1.FloatingLocation = new Point(829, 132);
            dockableControlPane1.Control = contentViewer1;
            dockableControlPane1.OriginalControlBounds = new Rectangle(795, 0, 229, 203);
            dockableControlPane1.Size = new Size(100, 100);
            dockableControlPane1.Text = "SCREEN CONTENT";
            dockableControlPane2.Control = propertiesViewer1;
            dockableControlPane2.OriginalControlBounds = new Rectangle(795, 209, 229, 204);
            dockableControlPane2.Size = new Size(100, 100);
            dockableControlPane2.Text = "OBJECT PROPERTIES";
            dockAreaPane1.Panes.AddRange(new DockablePaneBase[] { dockableControlPane1, dockableControlPane2 });
            dockAreaPane1.SelectedTabIndex = 1;
            dockAreaPane1.Size = new Size(229, 494);
            dockAreaPane2.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            dockAreaPane2.FloatingLocation = new Point(829, 132);
            dockAreaPane2.Size = new Size(227, 470);
            ultraDockManager1.DockAreas.AddRange(new DockAreaPane[] { dockAreaPane1, dockAreaPane2 });
            ultraDockManager1.DragIndicatorStyle = Infragistics.Win.UltraWinDock.DragIndicatorStyle.AeroPeek;
            ultraDockManager1.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.TabPreview;
            ultraDockManager1.HostControl = this;
            ultraDockManager1.ShowCloseButton = false;
            ultraDockManager1.ShowDisabledButtons = false;
            ultraDockManager1.ShowMenuButton = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.ShowToolTips = false;
            ultraDockManager1.ShowUnpinnedTabAreas = Infragistics.Win.DefaultableBoolean.True;
            appearance21.BackColor = Color.Lavender;
            appearance21.BackColor2 = Color.LightSteelBlue;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            appearance21.BorderColor = Color.SlateBlue;
            ultraDockManager1.SplitterBarAppearance = appearance21;
            ultraDockManager1.SplitterBarWidth = 10;
            appearance22.BackColor = Color.Lavender;
            appearance22.BackColor2 = Color.LightSteelBlue;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            ultraDockManager1.UnpinnedTabAreaAppearance = appearance22;
            ultraDockManager1.UnpinnedTabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005Dock;
            ultraDockManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.SlidingTab;
            // _GenericMMIEditorUnpinnedTabAreaLeft
            _GenericMMIEditorUnpinnedTabAreaLeft.Dock = DockStyle.Left;
            _GenericMMIEditorUnpinnedTabAreaLeft.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _GenericMMIEditorUnpinnedTabAreaLeft.Location = new Point(3, 3);
            _GenericMMIEditorUnpinnedTabAreaLeft.Name = "_GenericMMIEditorUnpinnedTabAreaLeft";
            _GenericMMIEditorUnpinnedTabAreaLeft.Owner = ultraDockManager1;
            _GenericMMIEditorUnpinnedTabAreaLeft.Size = new Size(0, 494);
            _GenericMMIEditorUnpinnedTabAreaLeft.TabIndex = 35;
            // _GenericMMIEditorUnpinnedTabAreaRight
            _GenericMMIEditorUnpinnedTabAreaRight.Dock = DockStyle.Right;
            _GenericMMIEditorUnpinnedTabAreaRight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _GenericMMIEditorUnpinnedTabAreaRight.Location = new Point(1019, 3);
            _GenericMMIEditorUnpinnedTabAreaRight.Name = "_GenericMMIEditorUnpinnedTabAreaRight";
            _GenericMMIEditorUnpinnedTabAreaRight.Owner = ultraDockManager1;
            _GenericMMIEditorUnpinnedTabAreaRight.Size = new Size(0, 494);
            _GenericMMIEditorUnpinnedTabAreaRight.TabIndex = 36;
            // _GenericMMIEditorUnpinnedTabAreaTop
            _GenericMMIEditorUnpinnedTabAreaTop.Dock = DockStyle.Top;
            _GenericMMIEditorUnpinnedTabAreaTop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _GenericMMIEditorUnpinnedTabAreaTop.Location = new Point(3, 3);
            _GenericMMIEditorUnpinnedTabAreaTop.Name = "_GenericMMIEditorUnpinnedTabAreaTop";
            _GenericMMIEditorUnpinnedTabAreaTop.Owner = ultraDockManager1;
            _GenericMMIEditorUnpinnedTabAreaTop.Size = new Size(1016, 0);
            _GenericMMIEditorUnpinnedTabAreaTop.TabIndex = 37;
            // _GenericMMIEditorUnpinnedTabAreaBottom
            _GenericMMIEditorUnpinnedTabAreaBottom.Dock = DockStyle.Bottom;
            _GenericMMIEditorUnpinnedTabAreaBottom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _GenericMMIEditorUnpinnedTabAreaBottom.Location = new Point(3, 497);
            _GenericMMIEditorUnpinnedTabAreaBottom.Name = "_GenericMMIEditorUnpinnedTabAreaBottom";
            _GenericMMIEditorUnpinnedTabAreaBottom.Owner = ultraDockManager1;
            _GenericMMIEditorUnpinnedTabAreaBottom.Size = new Size(1016, 0);
            _GenericMMIEditorUnpinnedTabAreaBottom.TabIndex = 38;
            // _GenericMMIEditorAutoHideControl
            _GenericMMIEditorAutoHideControl.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _GenericMMIEditorAutoHideControl.Location = new Point(0, 0);
            _GenericMMIEditorAutoHideControl.Name = "_GenericMMIEditorAutoHideControl";
            _GenericMMIEditorAutoHideControl.Owner = ultraDockManager1;
            _GenericMMIEditorAutoHideControl.Size = new Size(0, 0);
            _GenericMMIEditorAutoHideControl.TabIndex = 39;
            // dockableWindow2
            dockableWindow2.Controls.Add(contentViewer1);
            dockableWindow2.Location = new Point(-10000, 1);
            dockableWindow2.Name = "dockableWindow2";
            dockableWindow2.Owner = ultraDockManager1;
            dockableWindow2.Size = new Size(227, 470);
            dockableWindow2.TabIndex = 40;
            // dockableWindow3
            dockableWindow3.Controls.Add(propertiesViewer1);
            dockableWindow3.Location = new Point(11, 1);
            dockableWindow3.Name = "dockableWindow3";
            dockableWindow3.Owner = ultraDockManager1;
            dockableWindow3.Size = new Size(227, 470);
            dockableWindow3.TabIndex = 41;
            // ultraToolTipManager1
            ultraToolTipManager1.ContainingControl = this;
            // windowDockingArea2
            windowDockingArea2.Controls.Add(dockableWindow2);
            windowDockingArea2.Controls.Add(dockableWindow3);
            windowDockingArea2.Dock = DockStyle.Right;
            windowDockingArea2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            windowDockingArea2.Location = new Point(780, 3);
            windowDockingArea2.Name = "windowDockingArea2";
            windowDockingArea2.Owner = ultraDockManager1;
            windowDockingArea2.Size = new Size(239, 494);
            windowDockingArea2.TabIndex = 0;
            // windowDockingArea3
            windowDockingArea3.Dock = DockStyle.Fill;
            windowDockingArea3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            windowDockingArea3.Location = new Point(780, 3);
            windowDockingArea3.Name = "windowDockingArea3";
            windowDockingArea3.Owner = ultraDockManager1;
            windowDockingArea3.Size = new Size(227, 470);
            windowDockingArea3.TabIndex = 41;
            // editorScreens
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Lavender;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(_GenericMMIEditorAutoHideControl);
            Controls.Add(grpPreviewArea);
            Controls.Add(grpScreenInfo);
            Controls.Add(windowDockingArea2);
            Controls.Add(_GenericMMIEditorUnpinnedTabAreaTop);
            Controls.Add(_GenericMMIEditorUnpinnedTabAreaBottom);
            Controls.Add(_GenericMMIEditorUnpinnedTabAreaLeft);
            Controls.Add(_GenericMMIEditorUnpinnedTabAreaRight);
            Name = "editorScreens";
            Padding = new Padding(3);
            Size = new Size(1022, 500);
            Resize += editorScreens_Resize;
            grpPreviewArea.ResumeLayout(false);
            grpScreenInfo.ClientArea.ResumeLayout(false);
            grpScreenInfo.ResumeLayout(false);
            grpObjectSize.ResumeLayout(false);
            grpSelectedObj.ClientArea.ResumeLayout(false);
            grpSelectedObj.ResumeLayout(false);
            grpScreenZoom.ResumeLayout(false);
            grpScreenZoom.PerformLayout();
            cmbZoom.EndInit();
            txtZoom.EndInit();
            ultraDockManager1.EndInit();
            dockableWindow2.ResumeLayout(false);
            dockableWindow3.ResumeLayout(false);
            windowDockingArea2.ResumeLayout(false);
            ResumeLayout(false);
		}

		private enum MultimediaEditor_MediaType
		{
			Picture = 0,
			Animation = 1,
			Screen = 2
		}
	}
}
