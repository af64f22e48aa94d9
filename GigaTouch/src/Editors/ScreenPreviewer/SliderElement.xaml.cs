/*
 * Draws a preview of a slider from a back image, a fore image and a cursor image, plus an optional
 * second cursor image for one chosen value, all placed on a canvas. The image full-name setters
 * load each bitmap through the image manager and record its pixel size. Zoom and Positions turn
 * the unzoomed width into one horizontal cursor position per slider step, and
 * RefreshSliderAppearance uses those numbers to lay out the images. The constructor raises the
 * initializing flag so that no layout happens while fields are being filled, then lays out once at
 * the end. Mouse and drag handlers show the selection, mouse-over and drag borders in main-screen
 * preview mode and report to the owner through the PreviewObject events; Unload detaches handlers
 * and clears bindings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO;
using GigaTouch.GigaTouchEventArgs;


namespace GigaTouch.Editors.ScreenPreviewer
{
	/// <summary>
	/// Interaction logic for SliderElement.xaml
	/// </summary>
	public partial class SliderElement : UserControl
	{
		#region variables

		/// <summary>
		/// While true, RefreshSliderAppearance returns without doing anything, so the Zoom setter
		/// can run in the constructor before images and sizes exist.
		/// </summary>
		private bool initializing = false;
		private decimal zoom = (decimal)1.0;
		private ScreenElement.PreviewElementPlacement interactionMode = new ScreenElement.PreviewElementPlacement();

		private StateMachineObjectDefinition thisObjectDefinition;

		private bool isObjectSelected = false;
		private bool isMouseOverObject = false;
		private Uri fontURI;
		/// <summary>
		/// Unzoomed control size; the Zoom setter multiplies these by zoom to get Width and Height.
		/// </summary>
		private double originalWidth;
		private double originalHeight;
		private double largeChange = 1;
		System.Drawing.Bitmap cursorDefaultImage = Properties.Resources.SliderThumb;
		private string backFullName = "";
		private string foreFullName = "";
		private string cursorFullName = "";
		private string cursorUnbalancedFullName = "";
		System.Windows.Media.ImageSource backImage;
		System.Windows.Media.ImageSource foreImage;
		System.Windows.Media.ImageSource cursorImage;
		System.Windows.Media.ImageSource cursorImageUnbalanced;
		Brush fontColor;
		GigaTouchGlobal.SliderType sliderType;
		private int originalValue;
		private int originalMinValue;
		private int originalMaxValue;
		/// <summary>
		/// Pixel sizes of the loaded bitmaps, or 0 when a bitmap could not be loaded; they are used
		/// to centre each image vertically and to centre the cursor on its step.
		/// </summary>
		private double cursorSizeX;
		private double cursorSizeY;
		private double cursorUnbalancedSizeX;
		private double cursorUnbalancedSizeY;
		private double foreSizeX;
		private double foreSizeY;
		private double backSizeX;
		private double backSizeY;
		private int minTagTextId = -1;
		private int maxTagTextId = -1;
		private int descriptionTextId = -1;
		/// <summary>
		/// Unzoomed margin kept free at each end of the track; the Positions getter scales it by
		/// zoom to place the first and last steps.
		/// </summary>
		private decimal cursorOffset;

		/// <summary>
		/// Cached cursor x per step, where index 0 belongs to SliderMinValue. It is either built by
		/// the Positions getter or copied from the constructor's list scaled by zoom.
		/// </summary>
		private List<int> positions = null;
		/// <summary>
		/// Slider value, not list index, at which RefreshSliderAppearance shows the unbalanced
		/// cursor image.
		/// </summary>
		private int unbalacedPosition;

		Ellipse foundEllipse;
		/// <summary>
		/// Result of the DragEnter check; Drop reads it and then resets it to false.
		/// </summary>
		bool allowObjectDrop = false;

		/// <summary>
		/// Both are based on SizeX and SizeY, which are Width and Height truncated to int, so a
		/// height of 61 gives a VerticalMid of 30.5.
		/// </summary>
		public double HorizontalMid { get { return SizeX / 2.0; } }
		public double VerticalMid { get { return SizeY / 2.0; } }

		public decimal OriginalWidth { get { return (decimal)originalWidth; } }
		public decimal OriginalHeight { get { return (decimal)originalHeight; } }

		/// <summary>
		/// Loads the bitmap and records its pixel size, or records 0 by 0 when the manager returns
		/// null. A null value clears the image and keeps the old sizes. If loading throws, the
		/// exception is logged and the previous full name stays. The new image only appears on
		/// screen after RefreshSliderAppearance copies it into BackImage.
		/// </summary>
		public string BackImageFullName
		{
			get { return backFullName; }
			set
			{
				try
				{
					if (value != null)
					{
						BitmapSource bmp = null;
						bmp = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
						if (bmp == null)
						{
							backSizeX = 0;
							backSizeY = 0;
						}
						else
						{
							backSizeY = bmp.PixelHeight;
							backSizeX = bmp.PixelWidth;
						}
						backImage = bmp;
					}
					else
					{
						backImage = null;
					}
					backFullName = value;
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Gives only the file name part, or "" when no full name is stored; a null full name
		/// passes the check and Path.GetFileName returns null for it.
		/// </summary>
		public string BackImageName
		{
			get
			{
				if (backFullName != "")
				{
					return System.IO.Path.GetFileName(backFullName);
				}
				else
					return "";
			}
		}

		/// <summary>
		/// Same load pattern as BackImageFullName, for the image drawn over the back image.
		/// </summary>
		public string ForeImageFullName
		{
			get { return foreFullName; }
			set
			{
				try
				{
					if (value != null)
					{
						BitmapSource bmp = null;
						bmp = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
						if (bmp == null)
						{
							foreSizeX = 0;
							foreSizeY = 0;
						}
						else
						{
							foreSizeY = bmp.PixelHeight;
							foreSizeX = bmp.PixelWidth;
						}
						foreImage = bmp;
					}
					else
					{
						foreImage = null;
					}
					foreFullName = value;
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
			}
		}

		public string ForeImageName
		{
			get
			{
				if (foreFullName != "")
				{
					return System.IO.Path.GetFileName(foreFullName);
				}
				else
					return "";
			}
		}

		/// <summary>
		/// Same load pattern as BackImageFullName, for the normal cursor image.
		/// </summary>
		public string CursorImageFullName
		{
			get { return cursorFullName; }
			set
			{
				try
				{
					if (value != null)
					{
						BitmapSource bmp = null;
						bmp = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
						if (bmp == null)
						{
							cursorSizeX = 0;
							cursorSizeY = 0;
						}
						else
						{
							cursorSizeY = bmp.PixelHeight;
							cursorSizeX = bmp.PixelWidth;
						}
						cursorImage = bmp;
					}
					else
					{
						cursorImage = null;
					}
					cursorFullName = value;
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
			}
		}

		public string CursorImageName
		{
			get
			{
				if (cursorFullName != "")
				{
					return System.IO.Path.GetFileName(cursorFullName);
				}
				else
					return "";
			}
		}

		/// <summary>
		/// Unlike the other image setters, the file must exist on disk. A missing file, or a path
		/// built from an empty name that ends in a backslash, gives a null image and leaves the old
		/// sizes unchanged.
		/// </summary>
		public string CursorImageUnbalancedFullName
		{
			get { return cursorUnbalancedFullName; }
			set
			{
				try
				{
					if (value != null && File.Exists(value))
					{
						BitmapSource bmp = null;
						bmp = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
						if (bmp == null)
						{
							cursorUnbalancedSizeX = 0;
							cursorUnbalancedSizeY = 0;
						}
						else
						{
							cursorUnbalancedSizeY = bmp.PixelHeight;
							cursorUnbalancedSizeX = bmp.PixelWidth;
						}
						cursorImageUnbalanced = bmp;
					}
					else
					{
						cursorImageUnbalanced = null;
					}
					cursorUnbalancedFullName = value;
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
			}
		}

		public string CursorImageUnbalancedName
		{
			get
			{
				if (cursorUnbalancedFullName != "")
				{
					return System.IO.Path.GetFileName(cursorUnbalancedFullName);
				}
				else
					return "";
			}
		}

		/// <summary>
		/// Writes Width directly and leaves originalWidth alone, so the next Zoom assignment
		/// resizes from originalWidth again.
		/// </summary>
		public int SizeX
		{
			get { return (int)this.Width; }
			set { this.Width = value; }
		}

		public int SizeY
		{
			get { return (int)this.Height; }
			set { this.Height = value; }
		}

		public bool Enabled
		{
			get { return this.IsEnabled; }
			set { this.IsEnabled = value; }
		}

		/// <summary>
		/// Converts between System.Drawing.Color and a WPF SolidColorBrush. The getter needs the
		/// setter to have run first, since it casts fontColor, which starts out null.
		/// </summary>
		public System.Drawing.Color FontColor
		{
			get
			{
				Color c = ((SolidColorBrush)fontColor).Color;
				return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
			}
			set
			{
				fontColor = new SolidColorBrush(
											System.Windows.Media.Color.FromArgb(
																				value.A,
																				value.R,
																				value.G,
																				value.B
																				)
												);
			}
		}

		public int MinTagTextId
		{
			get { return minTagTextId; }
			set { minTagTextId = value; }
		}

		public int MaxTagTextId
		{
			get { return maxTagTextId; }
			set { maxTagTextId = value; }
		}

		public int DescriptionTextId
		{
			get { return descriptionTextId; }
			set { descriptionTextId = value; }
		}

		/// <summary>
		/// Stored without range checks; only the min and max setters pull it back into range.
		/// RefreshSliderAppearance uses its offset from the minimum as an index into Positions.
		/// </summary>
		public int SliderValue
		{
			get { return originalValue; }
			set { originalValue = value; }
		}

		/// <summary>
		/// Raising the minimum above the current value pulls the value up; for example, value 2
		/// with a new minimum of 5 becomes 5. The value is not checked against the maximum here.
		/// </summary>
		public int SliderMinValue
		{
			get { return originalMinValue; }
			set
			{
				originalMinValue = value;
				if (originalValue < value)
				{
					SliderValue = originalMinValue;
				}
			}
		}

		/// <summary>
		/// Lowering the maximum below the current value pulls the value down; for example, value 10
		/// with a new maximum of 8 becomes 8.
		/// </summary>
		public int SliderMaxValue
		{
			get { return originalMaxValue; }
			set
			{
				originalMaxValue = value;
				if (originalValue > value)
				{
					SliderValue = originalMaxValue;
				}
			}
		}

		/// <summary>
		/// Write-only; the name is turned into a slider type by the conversion manager.
		/// </summary>
		public string SliderType
		{
			set { sliderType = GigaTouch.GTGlobal.ConversionManager.SliderTypeNameToSliderType(value); }
		}

		/// <summary>
		/// Resizes from the unzoomed size and then lays out again; for example, 200 by 40 at zoom
		/// 1.5 becomes 300 by 60. The Load methods assign Zoom its own value to get this resize and
		/// layout after a new image.
		/// </summary>
		public decimal Zoom
		{
			get { return zoom; }
			set
			{
				zoom = value;
				this.Height = originalHeight * (double)zoom;
				this.Width = originalWidth * (double)zoom;
				RefreshSliderAppearance();
			}
		}

		/// <summary>
		/// Builds the list once when the cache is empty, so the getter never returns null. The list
		/// has max minus min plus one entries that are spaced evenly. For example, min 0, max 4,
		/// originalWidth 200, cursorOffset 10 and zoom 1 give a step of (200-20)/4 = 45 and the
		/// positions 10, 55, 100, 145, 190.
		/// </summary>
		public List<int> Positions
		{
			get
			{
				int currentPosX;
				int deltaPosX;
				int positionsCount;

				if (positions == null)
				{
					positions = new List<int>();
					positionsCount = SliderMaxValue - SliderMinValue;
					deltaPosX = (int)(((double)(originalWidth - (double)cursorOffset * (double)zoom - (double)cursorOffset * (double)zoom)) / positionsCount);
					currentPosX = (int)((double)cursorOffset * (double)zoom);
					positions.Add(currentPosX);
					for (int i = 0; i < positionsCount; i++)
					{
						currentPosX += deltaPosX;
						positions.Add(currentPosX);
					}
				}
				return positions;
			}
			// Copies the given positions, each multiplied by the current Zoom and truncated; for
			// example, 100 at zoom 1.5 is stored as 150. A null value is ignored and the existing
			// cache stays. Later Zoom changes do not rescale the stored values.
			set
			{
				if (value != null)
				{
					positions = new List<int>();
					for (int i = 0; i < value.Count; i++)
					{
						positions.Add((int)((decimal)value[i] * Zoom));
					}
				}
			}
		}

		public StateMachineObjectDefinition ObjectDefinition { get { return thisObjectDefinition; } }

		/// <summary>
		/// Hidden is used rather than Collapsed, so the border keeps its layout space when it is
		/// not shown.
		/// </summary>
		public bool IsObjectSelected
		{
			get { return isObjectSelected; }
			set
			{
				isObjectSelected = value;
				selectedBorder.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			}
		}

		public bool IsMouseOverObject
		{
			get { return isMouseOverObject; }
			set
			{
				isMouseOverObject = value;
				mouseOverBorder.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			}
		}
		#endregion

		#region constructors

		/// <summary>
		/// Sets up only the XAML parts; no images, sizes or positions are loaded.
		/// </summary>
		public SliderElement()
		{
			InitializeComponent();
		}

		public SliderElement(
				string backImagePath,
				string foreImagePath,
				string cursorImagePath,
				string backImageName,
				string foreImageName,
				string cursorImageName,
				decimal pImageOffset,
				decimal pCursorOffset,
				int pSizeX,
				int pSizeY,
				bool pEnabled,
				int pSliderMinValue,
				int pSliderMaxValue,
				int pSliderValue,
				string type,
				int pDescriptionTextId,
				string pDescription,
				int pMinTagTextId,
				string pMinTag,
				int pMaxTagTextId,
				string pMaxTag,
				FontElement pFont,
				System.Drawing.Color pFontcolor,
				string pUnbalancedPicturePath,
				string pUnbalancedPictureName,
				int pUnbalancedPos,
				List<int> pUnbalancedStepPositionX,
				decimal pZoom,
				StateMachineObjectDefinition pThisObjectDefinition,
				ScreenElement.PreviewElementPlacement pInteractionMode
			)
		{
			InitializeComponent();

			// Holds back layout until every field below is set; it is cleared just before the
			// final refresh.
			initializing = true;

			thisObjectDefinition = pThisObjectDefinition;

			// originalWidth and originalHeight are still 0 here, so Width and Height become 0
			// until SizeX and SizeY assign them below.
			Zoom = pZoom;

			// Must be set before anything reads Positions, because the getter builds its cache
			// from this offset.
			cursorOffset = pCursorOffset;

			interactionMode = pInteractionMode;

			// Each full name is the folder path and the file name joined with a backslash.
			BackImageFullName = backImagePath + @"\" + backImageName;
			ForeImageFullName = foreImagePath + @"\" + foreImageName;
			CursorImageFullName = cursorImagePath + @"\" + cursorImageName;
			CursorImageUnbalancedFullName = pUnbalancedPicturePath + @"\" + pUnbalancedPictureName;

			// The minimum comes before the maximum and the value is set last, so any pulling done
			// by the min and max setters is replaced by pSliderValue, which is stored without a
			// range check.
			SliderMinValue = pSliderMinValue;
			SliderMaxValue = pSliderMaxValue;
			SliderValue = pSliderValue;

			SizeX = pSizeX;
			SizeY = pSizeY;

			// These unzoomed sizes are what later Zoom assignments scale. SizeX and SizeY above
			// set the control to pSizeX by pSizeY without applying pZoom.
			originalHeight = pSizeY;
			originalWidth = pSizeX;

			SliderType = type;
			Enabled = pEnabled;

			FontColor = pFontcolor;

			descriptionTextId = pDescriptionTextId;
			minTagTextId = pMinTagTextId;
			maxTagTextId = pMaxTagTextId;

			// Explicit step positions replace the evenly spaced ones the Positions getter would
			// compute.
			if (pUnbalancedStepPositionX != null)
			{
				Positions = pUnbalancedStepPositionX;
			}

			unbalacedPosition = pUnbalancedPos;

			IsObjectSelected = false;
			selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
			mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
			dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;


			// The flag must be cleared before this call, because RefreshSliderAppearance does
			// nothing while it is set.
			initializing = false;

			RefreshSliderAppearance();
		}

		#endregion

		#region public

		#region public method
		/// <summary>
		/// Assigning zoom back to Zoom resizes the control and calls RefreshSliderAppearance, so
		/// the new image is actually shown.
		/// </summary>
		public void LoadBackPicture(string pictureFullName)
		{
			BackImageFullName = pictureFullName;
			Zoom = zoom;
		}

		public void LoadForeImage(string pictureFullName)
		{
			ForeImageFullName = pictureFullName;
			Zoom = zoom;
		}

		public void LoadCursorImage(string pictureFullName)
		{
			CursorImageFullName = pictureFullName;
			Zoom = zoom;
		}

		public void LoadUnbalancedCursorImage(string pictureFullName)
		{
			CursorImageUnbalancedFullName = pictureFullName;
			Zoom = zoom;
		}

		#endregion

		#region public event

		//build a named event
		internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;

		//implement a virtual method that subclasses could override with other implementations
		internal virtual void OnPreviewObjectValueChanged(GigaTouchEventArgs.PreviewObjectValueChangedEventArgs e)
		{
			// The handler is copied to a local so that an unsubscribe between the null check and
			// the call cannot make the call fail. Exceptions thrown by subscribers are logged and
			// not passed on.
			try
			{
				EventHandler<PreviewObjectValueChangedEventArgs> handler = this.PreviewObjectValueChanged;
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

		//build a named event
		internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;

		//implement a virtual method that subclasses could override with other implementations
		internal virtual void OnPreviewObjectDoubleClick(GigaTouchEventArgs.PreviewObjectClickedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectClickedEventArgs> handler = this.PreviewObjectDoubleClicked;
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

		//build a named event
		internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;

		//implement a virtual method that subclasses could override with other implementations
		internal virtual void OnPreviewObjectRightClick(GigaTouchEventArgs.PreviewObjectClickedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectClickedEventArgs> handler = this.PreviewObjectRightClick;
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

		//build a named event
		internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;

		//implement a virtual method that subclasses could override with other implementations
		internal virtual void OnPreviewObjectDropped(GigaTouchEventArgs.PreviewObjectDroppedEventArgs e)
		{
			try
			{
				EventHandler<PreviewObjectDroppedEventArgs> handler = this.PreviewObjectDrop;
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

		#endregion

		#endregion

		#region private
		#region private method

		internal void RefreshSliderAppearance()
		{
			// Stays at 0, so the fore image covers the full width and each cursor x is exactly its
			// Positions entry.
			double horizontalMarging = 0;

			if (!initializing)
			{
				BackImage.Width = SizeX;
				Canvas.SetLeft(BackImage, 0);
				// Centres the image vertically using its unzoomed pixel height; for example, SizeY
				// 60 and backSizeY 20 put its top at 20.
				Canvas.SetTop(BackImage, VerticalMid - backSizeY / 2);
				BackImage.Source = backImage;

				FrontImage.Width = SizeX - horizontalMarging - horizontalMarging;
				Canvas.SetLeft(FrontImage, horizontalMarging);
				Canvas.SetTop(FrontImage, VerticalMid - foreSizeY / 2);
				FrontImage.Source = foreImage;

				if (Positions != null)
				{
					// Values outside the positions fall back to the minimum, step 0.
					int positionIndex = SliderValue - SliderMinValue;
					// For example, with min 0, max 4 and value 7 the index is 7, which is at least
					// the count of 5, so SliderValue itself is rewritten to 0.
					if (positionIndex < 0 || positionIndex >= Positions.Count)
					{
						SliderValue = SliderMinValue;
						positionIndex = 0;
					}

					// Compares the value, not the index, with the unbalanced position.
					if (SliderValue == unbalacedPosition)
					{
						// Centres the cursor on its step: the height is scaled by zoom, the width
						// is not. For example, position 55 and a cursor width of 20 give a left of
						// 45.
						Canvas.SetTop(CursorImage, (double)VerticalMid - (cursorUnbalancedSizeY / 2 * (double)zoom));
						Canvas.SetLeft(CursorImage, Positions[positionIndex] + horizontalMarging - (cursorUnbalancedSizeX / 2));
						CursorImage.Source = cursorImageUnbalanced;
					}
					else
					{
						Canvas.SetTop(CursorImage, (double)VerticalMid - (cursorSizeY / 2 * (double)zoom));
						Canvas.SetLeft(CursorImage, Positions[positionIndex] + horizontalMarging - (cursorSizeX / 2));
						CursorImage.Source = cursorImage;
					}
				}
			}
		}

		/// <summary>
		/// Only writes the field; size and layout stay as they are until Zoom is next assigned.
		/// </summary>
		public void ResetZoom()
		{
			this.zoom = -1;
		}

		#endregion

		#region private event

		private void ThumbEllipse_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// If the source is not an Ellipse, the cast throws and the catch logs it.
				foundEllipse = (Ellipse)e.Source;

				RefreshSliderAppearance();
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// Selection is only shown in main-screen preview, but the event below is raised in
				// every mode with the current selection state.
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsObjectSelected = true;
				}

				PreviewObjectValueChanged(this,
					new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			try
			{
				// Named elements such as selectedBorder can be null while InitializeComponent is
				// still running. The subscriber check also avoids invoking an empty event. Unlike
				// the mouse handlers, this one selects in every mode.
				if (selectedBorder != null && PreviewObjectValueChanged != null)
				{
					IsObjectSelected = true;

					PreviewObjectValueChanged(this,
						new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseEnter(object sender, MouseEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsMouseOverObject = true;

					// Reports the mouse-over state under the "ObjectMouseOver" name with true;
					// MouseLeave sends the same name with false.
					PreviewObjectValueChanged(this,
						new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseLeave(object sender, MouseEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsMouseOverObject = false;

					PreviewObjectValueChanged(this,
						new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsObjectSelected = true;
				}

				// Raised in every mode, carrying the definition of the clicked object.
				PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsObjectSelected = true;
				}

				PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Stretches the canvas, the images and the three borders to the control's new Width and
		/// Height, which follow Zoom and SizeX/SizeY changes.
		/// </summary>
		private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			contentCanvas.Width = this.Width;
			BackImage.Width = this.Width;
			FrontImage.Width = this.Width;
			CursorImage.Width = this.Width;
			selectedBorder.Width = this.Width;
			mouseOverBorder.Width = this.Width;
			dragOverBorder.Width = this.Width;

			contentCanvas.Height = this.Height;
			BackImage.Height = this.Height;
			FrontImage.Height = this.Height;
			CursorImage.Height = this.Height;
			selectedBorder.Height = this.Height;
			mouseOverBorder.Height = this.Height;
			dragOverBorder.Height = this.Height;
		}

		/// <summary>
		/// Passes the control's enabled state down to each image so they draw accordingly.
		/// </summary>
		private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			BackImage.IsEnabled = this.IsEnabled;
			FrontImage.IsEnabled = this.IsEnabled;
			CursorImage.IsEnabled = this.IsEnabled;
		}

		#region Drag-Drop

		private void baseControl_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					dragOverBorder.Visibility = System.Windows.Visibility.Visible;
				}

				List<string> files = new List<string>();
				// The drop effect is always None; acceptance is tracked only in allowObjectDrop,
				// which Drop reads.
				e.Effects = DragDropEffects.None;

				if (e.Data != null)
				{
					if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
					{
						// Only file drops are checked; for other data the flag keeps its current
						// value.
						allowObjectDrop = AllowObjectDrop(e);
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_DragLeave(object sender, DragEventArgs e)
		{
			dragOverBorder.Visibility = System.Windows.Visibility.Hidden;
		}

		private void baseControl_DragOver(object sender, DragEventArgs e)
		{
		}

		private void baseControl_Drop(object sender, DragEventArgs e)
		{
			dragOverBorder.Visibility = System.Windows.Visibility.Hidden;

			// The event fires only when DragEnter accepted the file and the control is in
			// main-screen preview; the flag is reset either way.
			if (allowObjectDrop && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
			{
				PreviewObjectDrop(this, new PreviewObjectDroppedEventArgs(thisObjectDefinition, draggedItemFullName));
			}
			allowObjectDrop = false;
		}

		/// <summary>
		/// Written by AllowObjectDrop even when the file is then rejected; it is only passed on
		/// when Drop finds allowObjectDrop true.
		/// </summary>
		string draggedItemFullName = "";

		/// <summary>
		/// Accepts exactly one dropped path whose folder exists and whose extension is a supported
		/// picture format. Two or more files, no data, or any exception give false.
		/// </summary>
		private bool AllowObjectDrop(DragEventArgs e)
		{
			bool returnValue = false;
			string[] droppedItem = null;

			try
			{
				droppedItem = (string[])e.Data.GetData(DataFormats.FileDrop);

				if (droppedItem != null)
				{
					if (droppedItem.Length == 1)
					{
						returnValue = true;
						draggedItemFullName = droppedItem[0];
						if (!Directory.Exists(System.IO.Path.GetDirectoryName(droppedItem[0])))
						{
							returnValue = false;
						}
						if (!GigaTouchGlobal.IsSupportedPictureFormat(
															SystemUtil.GetFileExtension(draggedItemFullName)
															)
															)
						{
							returnValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
				returnValue = false;
			}
			return returnValue;
		}

		#endregion


		#endregion
		#region public method


		/// <summary>
		/// Clears border brushes, detaches the mouse and drag handlers from baseControl, clears the
		/// bindings on every named part and then on the control, and clears three image names.
		/// Returns Ok, or the code that WriteException returns after logging a failure.
		/// </summary>
		public GigaTouchGlobal.RetCodes Unload()
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				selectedBorder.BorderBrush = null;
				mouseOverBorder.BorderBrush = null;
				dragOverBorder.BorderBrush = null;

				baseControl.MouseLeftButtonUp -= baseControl_MouseLeftButtonUp;
				baseControl.MouseEnter -= baseControl_MouseEnter;
				baseControl.MouseLeave -= baseControl_MouseLeave;
				baseControl.MouseDoubleClick -= baseControl_MouseDoubleClick;
				baseControl.MouseRightButtonUp -= baseControl_MouseRightButtonUp;

				baseControl.DragEnter -= baseControl_DragEnter;
				baseControl.DragLeave -= baseControl_DragLeave;
				baseControl.DragOver -= baseControl_DragOver;
				baseControl.Drop -= baseControl_Drop;

				BindingOperations.ClearAllBindings(baseControl);
				BindingOperations.ClearAllBindings(contentCanvas);
				BindingOperations.ClearAllBindings(BackImage);
				BindingOperations.ClearAllBindings(FrontImage);
				BindingOperations.ClearAllBindings(CursorImage);
				BindingOperations.ClearAllBindings(selectedBorder);
				BindingOperations.ClearAllBindings(mouseOverBorder);
				BindingOperations.ClearAllBindings(dragOverBorder);

				BindingOperations.ClearAllBindings(this);

				BackImageFullName = "";
				CursorImageFullName = "";
				ForeImageFullName = "";
			}
			catch (Exception ex)
			{
				retValue = GigaTouchGlobal.WriteException(ex);
			}

			return retValue;
		}
		#endregion
		#endregion
	}
}
