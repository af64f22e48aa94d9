/*
 * Holds the parsed XML documents behind an MMI (globals, messages, selections, key selections,
 * state machines, playlists) and exposes their parts through properties. It also renders screen
 * previews to WPF bitmaps. Most properties step from a document into its Body and return null, or
 * ignore a set, when either is missing, so callers get null instead of an exception before
 * anything is loaded. Named global values are read through the GetGlobals_* helpers and written
 * with SetGlobals. Panel size, key selections, selection triads and the two selection buttons are
 * cached on first read. Preview requests pass through CaptureScreen, which draws a screen with
 * DrawScreen and scales it into a bitmap sized screenWidth by screenHeight pixels.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic; 
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows; 

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

using System.Xml.Serialization;
using System.Xml.XPath; 

using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors; 
 
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.Editors.ScreenPreviewer;

using Renci.SshNet;

namespace GigaTouch.Package
{
  public partial class MMI
  {
    /// <summary>
    /// Width of each block of drink-name globals read by DrinkNameTextIdsString. With 20, the names
    /// run DrinkNameTextId000To019, DrinkNameTextId020To039, and so on.
    /// </summary>
    private const int DRINK_NAME_STEP = 20;
    private const int SELECTION_PLAY_STEP = 28;
    private const int BRAND_STEP = 20;
    
    #region members

    #region lists of structure raw xml objects
    /// <summary>
    /// Every state machine document, as opposed to currentStateMachineXml, which is the one that
    /// Screens, keyboard types and container types read from.
    /// </summary>
    private List<XmlStateMachine> stateMachinesXml = null; 
    private XmlStateMachine currentStateMachineXml = null;
    private XmlGlobal globalXml = null;
    private XmlMessagesTS messagesTSXml = null;
    private XmlMessagesVM messagesVMXml = null;
    private XmlKeySelectionList keySelectionListXml = null;
    private XmlSelections selectionsXml = null;
    private SelectionTriadListFromFileSystem selectionTriadsFromFileSystem;
    private KeySelectionInfoList keySelections;
    #endregion
    /// <summary>
    /// Both buttons are cached on first successful lookup by StandardSelectionButton and
    /// DisabledSelectionButton. Nothing in this part clears them, so a different state machine set
    /// later still returns the cached buttons.
    /// </summary>
    private XmlStateMachine_Button standardSelectionButton = null;
    private XmlStateMachine_Button disabledSelectionButton = null; 
    private XmlPlaylists playlistsXml = null;

    private List<int> keysUsedByBrand = null;
    private bool statusOpened = false;
    private bool statusLoaded = false;

    private PrivateFontCollection mmiFonts = null;
    /// <summary>
    /// Returned as the same array reference by FontNames, so callers that change an element change
    /// this field.
    /// </summary>
    private string[] fontNames;   

    //controllo della struttura e del contenuto
    private SchemaChecker schemaChecker = null;
    private SyntaxChecker syntaxChecker = null;

    //Stato di preview dei vari schermi (held as object: a WPF-typed field keeps MMI from loading where WPF is missing, as on Mono)
    private object emptyPreview;

    private MMIStructure structure = null;  

    // ByBrand

    //defaults
    /// <summary>
    /// The five category lists are parallel: element i of each describes slot i, the index
    /// parsed from binding expressions such as "CategoryButtonPictureOffset[i]".
    /// </summary>
    private List<int> categoryButtonIds = null;
    private List<bool> categoryButtonEnabled = null;       //vuoto (e md ignorato) in caso di versioni precedenti che non lo gestivano
    private List<int> categoryButtonPictureOffset = null;  //vuoto (e md ignorato) in caso di versioni precedenti che non lo gestivano
    private List<int> categoryButtonBrandOffset = null;    //vuoto (e md ignorato) in caso di lang prima o con language non presente
    private List<int> categoryButtonLabelOffset = null;    //vuoto (e md ignorato) in caso di lang prima o con language non presente

    //defaults
    private List<int> batteryPromoButtonIds = null;
    private List<bool> batteryPromoButtonEnabled = null;       //vuoto (e md ignorato) in caso di versioni precedenti che non lo gestivano
    private List<int> batteryPromoButtonPictureOffset = null;  //vuoto (e md ignorato) in caso di versioni precedenti che non lo gestivano
    private List<int> batteryPromoButtonLabelOffset = null;    //vuoto (e md ignorato) in caso di lang prima o con language non presente

    /// <summary>
    /// Static, so its value is shared by every MMI instance.
    /// </summary>
    private static object parKeyboard = "A";

    #region Status parameters

    public bool StatusOpened
    {
      get { return statusOpened; }
      set { statusOpened = value; }
    }
    public bool StatusLoaded
    {
      get { return statusLoaded; }
      set { statusLoaded = value; }
    }

    public MMIStructure Structure
    {
      get { return structure; }
      set
      {
        structure = value; 
      }
    }

    public List<XmlStateMachine> StateMachines
    {
      get { return stateMachinesXml; }
      set { stateMachinesXml = value; }
    }

    public XmlStateMachine StateMachineXml
    {
      get { return currentStateMachineXml; }
      set { currentStateMachineXml = value; }
    }

    public XmlGlobal GlobalXml
    {
      get { return globalXml; }
      set { globalXml = value; }
    }

    public XmlMessagesTS MessagesTSXml
    {
      get { return messagesTSXml; }
      set { messagesTSXml = value; }
    }
    public XmlMessagesVM MessagesVMXml
    {
      get { return messagesVMXml; }
      set { messagesVMXml = value; }
    }
    public XmlSelections SelectionsXml
    {
      get { return selectionsXml; }
      set { selectionsXml = value; }
    }
    public XmlKeySelectionList KeySelectionListXml
    {
      get { return keySelectionListXml; }
      set { keySelectionListXml = value; }
    }
    public XmlPlaylists PlaylistsXml
    {
      get { return playlistsXml; }
      set { playlistsXml = value; }
    }

    /// <summary>
    /// The getter returns null and the setter does nothing when GlobalXml or its Body is null.
    /// Pictures, Animations, Fonts and Languages follow the same rule against the same document.
    /// </summary>
    public XmlGlobal_Globals Globals
    {
      get
      {
        if (GlobalXml == null) { return null; }
        if (GlobalXml.Body == null) { return null; }
        return GlobalXml.Body.Globals;
      }
      set
      {
        if (GlobalXml == null) { return; }
        if (GlobalXml.Body == null) { return; }
        GlobalXml.Body.Globals = value;
      }
    }

    public XmlGlobal_Pictures Pictures
    {
      get
      {
        if (GlobalXml == null) { return null; }
        if (GlobalXml.Body == null) { return null; }
        return GlobalXml.Body.Pictures;
      }
      set
      {
        if (GlobalXml == null) { return; }
        if (GlobalXml.Body == null) { return; }
        GlobalXml.Body.Pictures = value;
      }
    }
    /// <summary>
    /// Each read first calls RemovePlaylistMediaDefinitionsFromGlobalMediaList and only then
    /// returns Pictures, so reading this property is not free of side effects.
    /// </summary>
    public XmlGlobal_Pictures Pictures_NoPlaylists
    {
      get
      {
        RemovePlaylistMediaDefinitionsFromGlobalMediaList();
        return Pictures;
      }
    }

    public XmlGlobal_Animations Animations
    {
      get
      {
        if (GlobalXml == null) { return null; }
        if (GlobalXml.Body == null) { return null; }
        return GlobalXml.Body.Animations;
      }
      set
      {
        if (GlobalXml == null) { return; }
        if (GlobalXml.Body == null) { return; }
        GlobalXml.Body.Animations = value;
      }
    }
    /// <summary>
    /// Same as Pictures_NoPlaylists: every read runs the playlist removal step before returning
    /// Animations.
    /// </summary>
    public XmlGlobal_Animations Animations_NoPlaylists
    {
      get
      {
        RemovePlaylistMediaDefinitionsFromGlobalMediaList();
        return Animations;
      }
    }

    public XmlGlobal_Fonts Fonts
    {
      get
      {
        if (GlobalXml == null) { return null; }
        if (GlobalXml.Body == null) { return null; }
        return GlobalXml.Body.Fonts;
      }
      set
      {
        if (GlobalXml == null) { return; }
        if (GlobalXml.Body == null) { return; }
        GlobalXml.Body.Fonts = value;
      }
    }

    public XmlCommon_Languages Languages
    {
      get
      {
        if (GlobalXml == null) { return null; }
        if (GlobalXml.Body == null) { return null; }
        return GlobalXml.Body.Languages;
      }
      set
      {
        if (GlobalXml == null) { return; }
        if (GlobalXml.Body == null) { return; }
        GlobalXml.Body.Languages = value;
      }
    }
    /// <summary>
    /// Null-guarded against MessagesVMXml and its Body. MessagesTS below does the same against the
    /// TS document.
    /// </summary>
    public XmlMessagesVM_Messages MessagesVM
    {
      get
      {
        if (MessagesVMXml == null) { return null; }
        if (MessagesVMXml.Body == null) { return null; }
        return MessagesVMXml.Body.Messages;
      }
      set
      {
        if (MessagesVMXml == null) { return; }
        if (MessagesVMXml.Body == null) { return; }
        MessagesVMXml.Body.Messages = value;
      }
    }
    public XmlMessagesTS_Messages MessagesTS
    {
      get
      {
        if (MessagesTSXml == null) { return null; }
        if (MessagesTSXml.Body == null) { return null; }
        return MessagesTSXml.Body.Messages;
      }
      set
      {
        if (MessagesTSXml == null) { return; }
        if (MessagesTSXml.Body == null) { return; }
        MessagesTSXml.Body.Messages = value;
      }
    }
    #endregion

    #region screen
    /// <summary>
    /// Finds the screen by id, and does nothing when GetScreenIndex returns -1. When list previews
    /// are turned off in the user configuration, it marks the screen as having no preview and does
    /// no rendering. Otherwise it stores a freshly captured bitmap, which is null if capture
    /// failed. Memory optimization runs after either branch.
    /// </summary>
    public void UpdatePreview(int pId, ScreenVariables pVariables, double pHeight, double pWidth)
    {
      int screenIndex = GetScreenIndex(pId);
      if (screenIndex != -1)
      {
        if (!Program.UserConfig.ShowListPreviews)
        {
          Screens.Screens[screenIndex].PreviewIsNotAvailable = true;
        }
        else
        {
          Screens.Screens[screenIndex].Preview = GetScreenMediaBitmap(pId, pVariables, pHeight, pWidth);
          Screens.Screens[screenIndex].PreviewIsNotAvailable = false;
        }
        GigaTouchGlobal.PerformMemoryOptimization();
      }
    }
    /// <summary>
    /// Renders screen pId into a bitmap whose pixel size is always screenWidth by screenHeight.
    /// Dividing the DPI by zoom fits the preview's logical size into those pixels. Example: a
    /// 400x300 preview of an 800x480 screen gives zoom 0.5, so 96 DPI becomes 192 and each logical
    /// unit covers two pixels. Any exception is logged and null is returned.
    /// </summary>
    private RenderTargetBitmap CaptureScreen(int pId, ScreenVariables pVariables, double pHeight, double pWidth)
    {
      RenderTargetBitmap previewImage = null;
      System.Windows.Size size;
      Geometry previewClip = null;
      double zoom = 1;
      try
      {
        ScreenElement preview = null;
        preview = new ScreenElement();
        preview.Width = pWidth;
        preview.Height = pHeight;
        // Fills the element at scale 1 for the screen-list placement, using pVariables. The
        // element is passed by ref and can come back replaced or null, which the check below
        // handles.
        DrawScreen(pId, 1M, GigaTouch.Editors.ScreenPreviewer.ScreenElement.PreviewElementPlacement.ScreenListPreviews, pVariables, ref preview);
        if (preview != null)
        {
          // Zoom is taken from the element's size after DrawScreen, which may differ from pWidth
          // and pHeight.
          zoom = CalcolateZoom(preview.Width, preview.Height, ScreenWidth, ScreenHeight);

          // Explicit Width and Height are preferred. ActualWidth and ActualHeight are the fallback
          // when either is zero or negative.
          if ((preview.Width > 0) && (preview.Height > 0))
          {
            size = new System.Windows.Size(preview.Width, preview.Height);
          }
          else
          {
            size = new System.Windows.Size(preview.ActualWidth, preview.ActualHeight);
          }
          // The element is not in a visible window, so Measure, Arrange and UpdateLayout must run
          // before GetDescendantBounds. Without them the bounds and the brush would have no layout
          // to render.
          preview.Measure(size);
          preview.Arrange(new Rect(size));
          preview.UpdateLayout();

          Rect bounds = VisualTreeHelper.GetDescendantBounds(preview);
          previewImage = new RenderTargetBitmap(screenWidth, screenHeight, ImageManager.InstanceDpiX / zoom, ImageManager.InstanceDpiY / zoom, PixelFormats.Pbgra32);
          DrawingVisual drawingvisual = new DrawingVisual();
          using (DrawingContext dc = drawingvisual.RenderOpen())
          {
            // Content larger than the screen is clipped to the screen rectangle. Push and Pop are
            // done under the same condition so the DrawingContext stack stays balanced.
            if ((bounds.Width > screenWidth) || (bounds.Height > screenHeight))
            {
              previewClip = new RectangleGeometry(new Rect(0, 0, screenWidth, screenHeight));
              dc.PushClip(previewClip);
            }
            VisualBrush visualBrush = new VisualBrush(preview);
            // A VisualBrush of the element painted at the origin with the descendant bounds' size
            // copies its whole visual content into the drawing.
            dc.DrawRectangle(visualBrush, null, new Rect(new System.Windows.Point(), bounds.Size));
            if ((bounds.Width > screenWidth) || (bounds.Height > screenHeight))
            {
              dc.Pop();
            }
          }
          previewImage.Render(drawingvisual);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return previewImage;
    }

    /// <summary>
    /// Draws only the outline of pRectangle, 5 units thick with a 45-degree gradient between the
    /// two selected colours, on an otherwise transparent screen-sized bitmap at 96 DPI. It returns
    /// null after logging when anything throws.
    /// </summary>
    private RenderTargetBitmap CreateScreen(System.Windows.Rect pRectangle, double pHeight, double pWidth)
    { 
      System.Windows.Media.Pen shadowPen = null;
      RenderTargetBitmap previewImage = null;
      DrawingVisual drawingvisual = null;
      
      double zoom = 1; //calculated only because in this method pHeight and pWidth are not known and will not be asked by our caller is nt necessary, but we must ask fore the image size to have an always fixed target size 
      try
      {
        previewImage = new RenderTargetBitmap(screenWidth, screenHeight, 96d /zoom, 96d /zoom, PixelFormats.Pbgra32); 
        drawingvisual = new DrawingVisual();
        using (DrawingContext dc = drawingvisual.RenderOpen())
        {
          // Trims the rectangle so it ends at the screen edge. Example: Left 700, Width 200,
          // ScreenWidth 800 gives Width 100. Rect is a struct, so the caller's value is untouched.
          // If Left is already past the edge, the width would go negative, the Rect setter throws,
          // and the catch returns null.
          if ((pRectangle.Left +pRectangle.Width) > ScreenWidth) { pRectangle.Width = ScreenWidth - pRectangle.Left; }
          if ((pRectangle.Top +pRectangle.Height) > ScreenHeight) { pRectangle.Height = ScreenHeight - pRectangle.Top; }
          shadowPen = new System.Windows.Media.Pen(new LinearGradientBrush(GigaTouch.GTGlobal.ConversionManager.ToMediaColor(GigaTouchGlobal.SelectedColor), GigaTouch.GTGlobal.ConversionManager.ToMediaColor(GigaTouchGlobal.SelectedColor2), 45d), 5);
          dc.DrawRectangle(null, shadowPen, pRectangle);
        }
        previewImage.Render(drawingvisual);
        shadowPen = null;
        drawingvisual = null;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex); 
      }
      return previewImage;
    }

    /// <summary>
    /// Converts a captured WPF bitmap into a System.Drawing image by encoding it as PNG in memory
    /// and decoding that stream. It returns null when capture or conversion fails.
    /// </summary>
    public System.Drawing.Image GetScreenDrawingBitmap(int pId, ScreenVariables pVariables, double pHeight, double pWidth)
    {
      RenderTargetBitmap previewImage = null;
      System.Drawing.Image drawingImage = null;
      try
      {
        previewImage = CaptureScreen(pId, pVariables, pHeight, pWidth);

        if (previewImage != null) {
          PngBitmapEncoder bitmapEncoder = new PngBitmapEncoder();
          bitmapEncoder.Frames.Add(BitmapFrame.Create(previewImage));
          // Image.FromStream needs its stream to stay open for as long as the returned image is
          // used, so the MemoryStream must not be disposed inside this method.
          MemoryStream memStream = new MemoryStream();
          bitmapEncoder.Save(memStream);
          drawingImage = System.Drawing.Image.FromStream(memStream);
        }
        previewImage = null;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return drawingImage;
    }

    /// <summary>
    /// Returns the captured RenderTargetBitmap directly as a BitmapSource with no copy or encoding.
    /// It is null when capture fails.
    /// </summary>
    public BitmapSource GetScreenMediaBitmap(int pId, ScreenVariables pVariables, double pHeight, double pWidth)
    {
      RenderTargetBitmap previewImage = null;
      BitmapSource mediaImage = null;
      try
      {
        previewImage = CaptureScreen(pId, pVariables, pHeight, pWidth);
        if (previewImage != null)
        {
          mediaImage = previewImage;
        }
        previewImage = null;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return mediaImage;
    }
    /// <summary>
    /// Wraps CreateScreen the same way GetScreenMediaBitmap wraps CaptureScreen: the selection
    /// outline bitmap, or null on failure.
    /// </summary>
    public BitmapSource GetSelectionMediaBitmap(System.Windows.Rect pRectangle, double pHeight, double pWidth)
    {
      RenderTargetBitmap previewImage = null;
      BitmapSource mediaImage = null;
      try
      {
        previewImage = CreateScreen(pRectangle, pHeight, pWidth);
        if (previewImage != null)
        {
          mediaImage = previewImage;
        }
        previewImage = null;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return mediaImage;
    }
    /// <summary>
    /// Returns the smaller of the width and height ratios between preview and screen, so the whole
    /// preview fits in both directions. Example: 400x300 against 800x480 gives 0.5 and 0.625, and
    /// 0.5 is returned. Equal ratios return the X ratio.
    /// </summary>
    private double CalcolateZoom(double pPreviewWidth, double pPreviewHeight,int pScreenWidth, int pScreenHeight)
    {
      double retVal = 1;
      double overScaleX = 0;
      double overScaleY = 0;

      overScaleX = (pPreviewWidth /pScreenWidth);
      overScaleY = (pPreviewHeight / pScreenHeight);
      if (overScaleX > overScaleY)
      {
        retVal =  overScaleY;
      }
      else
      {
        retVal = overScaleX;
      }
      return retVal;
    }
    #endregion

    #region struct 
    /// <summary>
    /// Loaded lazily on first read. The warnings from LoadSelectionTriadFiles are dropped. If
    /// loading leaves the field null, each later read tries again.
    /// </summary>
    public SelectionTriadListFromFileSystem SelectionTriadsFromFileSystem
    {
      get
      {
        if (selectionTriadsFromFileSystem == null)
        {
          List<string> warning = new List<string>();
          LoadSelectionTriadFiles(out warning);
        }
        return selectionTriadsFromFileSystem;
      }
    }
    public XmlSelections_Selections Selections
    {
      get
      {
        if (SelectionsXml == null) { return null; }
        if (SelectionsXml.Body == null) { return null; }
        return SelectionsXml.Body.Selections;
      }
      set
      {
        if (SelectionsXml == null) { return; }
        if (SelectionsXml.Body == null) { return; }
        SelectionsXml.Body.Selections = value;
      }
    }
    public XmlKeySelectionList_KeySelectionList KeySelectionList
    {
      get
      {
        if (KeySelectionListXml == null) { return null; }
        if (KeySelectionListXml.Body == null) { return null; }
        return KeySelectionListXml.Body.KeySelectionList;
      }
      set
      {
        if (KeySelectionListXml == null) { return; }
        if (KeySelectionListXml.Body == null) { return; }
        KeySelectionListXml.Body.KeySelectionList = value;
      }
    }
    public XmlStateMachine_Screens Screens
    {
      get
      {
        if (StateMachineXml == null) { return null; }
        if (StateMachineXml.Body == null) { return null; }
        return StateMachineXml.Body.Screens;
      }
    }
    public XmlStateMachine_Screens PreviewableScreens
    {
      get
      {
        if (StateMachineXml == null) { return null; }
        if (StateMachineXml.Body == null) { return null; }
        return StateMachineXml.Body.PreviewableScreens;
      }
    }
    public XmlStateMachine_SelectionKeyboardTypes SelectionKeyboardTypes
    {
      get
      {
        if (StateMachineXml == null) { return null; }
        if (StateMachineXml.Body == null) { return null; }
        return StateMachineXml.Body.SelectionKeyboardTypes;
      }
    }
    public XmlStateMachine_ParameterKeyboardTypes ParameterKeyboardTypes
    {
      get
      {
        if (StateMachineXml == null) { return null; }
        if (StateMachineXml.Body == null) { return null; }
        return StateMachineXml.Body.ParameterKeyboardTypes;
      }
    }
    public XmlStateMachine_ContainerTypes ContainerTypes
    {
      get
      {
        if (StateMachineXml == null) { return null; }
        if (StateMachineXml.Body == null) { return null; }
        return StateMachineXml.Body.ContainerTypes;
      }
    }
    public XmlPlaylists_Playlists Playlists
    {
      get
      {
        // Unlike the other document properties, Playlists hangs directly off PlaylistsXml with no
        // Body level.
        if (PlaylistsXml == null) { return null; }
        return PlaylistsXml.Playlists;
      }
    }

    public FlexibleVersion MMIStructureVersion
    {
      get { return GetGlobals_Version("MMIStructureVersion"); }
    }

    public bool AllowLanguagePictures
    {
      get { return VersionManager.MMIVersionManagesLanguagePictures(MMIStructureVersion); }
    }
    public bool AllowContainers
    {
      get { return VersionManager.MMIVersionManagesContainerAndDesignSizes(MMIStructureVersion); }
    }
    public bool AllowDesignSizes
    {
      get { return VersionManager.MMIVersionManagesContainerAndDesignSizes(MMIStructureVersion); }
    }

    /// <summary>
    /// The first keyboard type whose first button has an id below DrinkButtonIdKeyboardOffset
    /// supplies this button. Only button 0 of each type is checked. A null result is not cached, so
    /// the search repeats on each read until a match exists.
    /// </summary>
    public XmlStateMachine_Button StandardSelectionButton
    {
      get
      {
        if (standardSelectionButton == null)
        {
          if (this.SelectionKeyboardTypes != null)
          {
            if (this.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
            {
              for(int i = 0; i < SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
              {
                if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
                {
                  if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count > 0)
                  {
                    if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[0].Id < DrinkButtonIdKeyboardOffset)
                    {
                      standardSelectionButton = this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[0];
                      break;
                    }
                  }
                }
              }
            }            
          }
        }
        return standardSelectionButton; 
      }
    }

    /// <summary>
    /// Mirror of StandardSelectionButton: takes the first keyboard type whose first button id is at
    /// or above DrinkButtonIdKeyboardOffset.
    /// </summary>
    public XmlStateMachine_Button DisabledSelectionButton
    {
      get
      {
        if (disabledSelectionButton == null)
        {
          if (this.SelectionKeyboardTypes != null)
          {
            if (this.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
            {
              for (int i = 0; i < SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
              {
                if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
                {
                  if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count > 0)
                  {
                    if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[0].Id >= DrinkButtonIdKeyboardOffset)
                    {
                      disabledSelectionButton = this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[0];
                      break;
                    }
                  }
                }
              }
            }
          }
        }
        return disabledSelectionButton;
      }
    }

    public string[] FontNames
    {
      get { return fontNames; }
    }

    /// <summary>
    /// Trailing backslashes are removed, so XmlPath can always add exactly one separator.
    /// </summary>
    public string RepositoryPath
    { get { return repositoryPath.TrimEnd('\\'); } }
    public string UnpackedPath
    { get { return unpackedPath.TrimEnd('\\'); } }
    private string XmlPath
    { get { return UnpackedPath + "\\" + PathManager.Settings; } }

    /// <summary>
    /// Starts from the current state machine's FileName. When the global document is Ready, the
    /// first global named either CurrentStateMachineTree or StateMachine, whichever comes first in
    /// the list, overrides it. A numeric value of one or two characters is padded to two digits:
    /// "3" becomes "03", while "12" and "003" stay as they are.
    /// </summary>
    public string CurrentStateMachineTreeNumber
    {
      get
      {
        int nSMTree = -1;
        string sSMTree = "";
        if (this.currentStateMachineXml != null)
          sSMTree = this.currentStateMachineXml.FileName;
        if (globalXml != null && globalXml.Status == GigaTouchGlobal.XmlStatus.Ready)
        {
          if (globalXml.Body != null)
          {
            if (globalXml.Body.Globals != null)
            {
              if (globalXml.Body.Globals.Globals != null)
              {
                foreach (XmlGlobal_Global g in globalXml.Body.Globals.Globals)
                {
                  if (g.Name == "CurrentStateMachineTree")
                  {
                    sSMTree = g.Default;
                    break;
                  }
                  else if (g.Name == "StateMachine")
                  {
                    sSMTree = g.Default;
                    break;
                  }
                }
              }
            }
          }
        }

        if (sSMTree.Length > 0 && sSMTree.Length < 3 && int.TryParse(sSMTree, out nSMTree))
        {
          sSMTree = nSMTree.ToString("00");
        }
        return sSMTree;
      }
      // The setter writes only the StateMachine global. If a CurrentStateMachineTree entry comes
      // before it in the list, the getter keeps returning that entry's value.
      set { SetGlobals("StateMachine", value); }
    }

    public string CurrentStateMachineTreeName
    {
      // Example: a tree number of "03" gives StateMachine03.xml.
      get { return "StateMachine" + CurrentStateMachineTreeNumber + ".xml"; }
    }

    public string Project
    {
      get
      {
        return ProjectsSupport.ProjectIdFromMechineType(this.MachineType, this.PanelWidth);
      }
    }

    #region global object members

    /// <summary>
    /// When DescriptionId holds any value other than -1, the description is the text looked up by
    /// that id. Otherwise the plain Description global string is used.
    /// </summary>
    public string Description
    {
      get
      {
        string retVal = "";
        if (DescriptionId != -1)
        {
          retVal = this.GetText(DescriptionId);
        }
        else
        {
          retVal = GetGlobals_String("Description");
        }
        return retVal; ; 
      }
    }
    public int DescriptionId
    {
      get{ return GetGlobals_Int("DescriptionId");  }
    }

    public int TouchInitMarker
    {
      get { return GetGlobals_Int("TouchInitMarker"); }
      set { SetGlobals("TouchInitMarker", value); }
    }
    public int PlaylistInitMarker
    {
      get
      {
        if (Playlists == null) { return 0; }
        return Playlists.InitMarker; 
      }
      set
      {
        if (Playlists != null) { Playlists.InitMarker = value; }
      }
    }
    /// <summary>
    /// -1 works as "not read yet": the global is read once and cached. PanelHeight works the same
    /// way.
    /// </summary>
    public int PanelWidth
    {
      get
      {
        if (panelWidth == -1) { panelWidth = GetGlobals_Int("PanelWidth"); }
        return panelWidth;
      }
    }
    public int PanelHeight
    {
      get
      {
        if (panelHeight == -1) { panelHeight = GetGlobals_Int("PanelHeight"); }
        return panelHeight;
      }
    }
    public int ScreenWidth
    {
      get { return screenWidth;  }
    }
    public int ScreenHeight
    {
      get { return screenHeight; }
    }
    public int Rotate
    {
      get { return GetGlobals_Int("Rotate");  }
    }
    public int StartScreen
    {
      get { return GetGlobals_Int("StartScreen");  }
    }
    public FlexibleVersion MachineVersion
    {
      get { return GetGlobals_Version("MachineVersion"); }
    }
    public string MachineVersionLabel
    {
      get { return GetGlobals_String("MachineVersion"); }
    }
    public bool HasMachineVersionLabel
    {
      get { return HasGlobals("MachineVersion"); }
    }
    public FlexibleVersion StructureVersion
    {
      get { return GetGlobals_Version("MMIStructureVersion"); }
    }
    public FlexibleVersion PlaylistStructureVersion
    {
      get
      {
        if (Playlists == null) { return GigaTouchGlobal.DefaultValue_Version;  }
        return Playlists.StructureVersion;
      }
    }
    public FlexibleVersion Version
    {
      get { return GetGlobals_Version("Version"); }
    }
    public string CustomerVersion
    {
      get 
      {
        return GetGlobals_String("CustomerVersion");
      }
      set { SetGlobals("CustomerVersion", value); }
    }
    public bool HasCustomerVersion
    {
      get { return HasGlobals("CustomerVersion"); }
    }
    /// <summary>
    /// An empty MachineType global falls back to "FF". PlaylistMachineType below also returns "FF",
    /// but when no playlists document exists.
    /// </summary>
    public string MachineType
    {
      get { 
        string retVal="";
        retVal = GetGlobals_String("MachineType");
        if (retVal == "") { retVal = "FF"; }
        return retVal;
      }
    }
    public string PlaylistMachineType
    {
      get {
        if (Playlists == null) { return "FF"; }
        return Playlists.MachineType;
      }
    }
    public GigaTouchGlobal.MMIModel MMIModel
    {
      get { return ConversionManager.MMIModelFromString(GetGlobals_String("MMIModel")); }
    }
    public bool IsDalteno
    {
      get
      {
        bool retVal = false;
        // True for either of the two Dalteno CantoTouch models.
        if (MMIModel == GigaTouchGlobal.MMIModel.CantoTouch_Dalteno || MMIModel == GigaTouchGlobal.MMIModel.CantoTouch_DaltenoTSLNplus)
        {
          retVal = true;
        }
        return retVal;  
      }
    }
    public int DefaultLanguageId
    {
      get { return GetGlobals_Int("DefaultLanguageId"); }
      set { SetGlobals("DefaultLanguageId", value); }
    }
    public int CurrentLanguageId
    {
      get { return currentLanguageId;  }
      set { currentLanguageId = value;  }
    }
    public int DefaultFontId
    {
      get { return GetGlobals_Int("DefaultFontId"); }
    }
    /// <summary>
    /// An empty global falls back to the built-in device path shown here.
    /// </summary>
    public string UpdatesFromGTPath
    {
      get
      {
        string retVal = "";
        retVal = GetGlobals_String("UpdatesFromGTPath");
        if (retVal == "") { retVal = "/mnt/mmcblk0p1/"; }
        return retVal;
      }
      set { SetGlobals("UpdatesFromGTPath", value); }
    }

    /// <summary>
    /// Built on first read by LoadKeySelections. The setter replaces the cache outright.
    /// </summary>
    public KeySelectionInfoList KeySelections
    {
      get
      {
        if (keySelections == null)
        {
          LoadKeySelections();
        }
        return keySelections;
      }
      set { keySelections = value; }
    }
    public int MaxFixedTriadId
    {
      get
      {
        return GetGlobals_Int("MaxFixedTriadId");
      }
    }
    public string SelectionPicturesFiletype
    {
      get { return GetGlobals_String("SelectionPicturesFiletype"); }
    }

    public string SelectionPictureModeString
    {
      get { return GetGlobals_String("SelectionPictureMode"); }
      set { SetGlobals("SelectionPictureMode", value); }
    }
    /// <summary>
    /// Any string other than "Masked" reads as Triad, including an empty or unknown one. The setter
    /// writes a string only for Triad and Masked and leaves it unchanged for any other enum value.
    /// </summary>
    public GigaTouchGlobal.SelectionMode SelectionPictureMode
    {
      get 
      {
        GigaTouchGlobal.SelectionMode retVal = GigaTouchGlobal.SelectionMode.Triad;
        switch (SelectionPictureModeString)
        {
          case "Triad":
            retVal = GigaTouchGlobal.SelectionMode.Triad;
            break;
          case "Masked":
            retVal = GigaTouchGlobal.SelectionMode.Masked;
            break;
          default:
            break;
        }
        return retVal;
      }
      set
      {
        switch (value)
        {
          case GigaTouchGlobal.SelectionMode.Triad:
            SelectionPictureModeString = "Triad";
            break;
          case GigaTouchGlobal.SelectionMode.Masked:
            SelectionPictureModeString = "Masked";
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// Null when the selections document or any level inside it is missing. With a positive
    /// DrinkButtonIdKeyboardOffset, only ids below it are kept; for example, offset 100 and ids 1,
    /// 5, 101 give [1, 5]. With an offset of zero or less, every id is returned in document order.
    /// </summary>
    public List<int> BaseSelectionIds
    {
      get
      {
        List<int> retVal = null;
        int firstOffsetId = 0;
        if (SelectionsXml != null)
        {
          if (SelectionsXml.Body != null)
          {
            if (SelectionsXml.Body.Selections != null)
            {
              if(SelectionsXml.Body.Selections.Selections != null)
              {
                firstOffsetId = GetGlobalVariableValue("DrinkButtonIdKeyboardOffset");
                retVal = new List<int>();
                if (firstOffsetId > 0)
                {
                  for (int i = 0; i < SelectionsXml.Body.Selections.Selections.Count; i++)
                  {
                    if (SelectionsXml.Body.Selections.Selections[i].Id < firstOffsetId)
                    {
                      retVal.Add(SelectionsXml.Body.Selections.Selections[i].Id);
                    }
                  }
                }
                else
                {
                  for (int i = 0; i < SelectionsXml.Body.Selections.Selections.Count; i++)
                  {
                    retVal.Add(SelectionsXml.Body.Selections.Selections[i].Id);
                  }
                }
              }
            }
          }
        }
        return retVal; 
      }
    }

    /// <summary>
    /// The contiguous id range from SelectionNamesFirstId. Example: first 500 and count 3 give 500,
    /// 501, 502. The list is empty when the count is zero or negative.
    /// </summary>
    public List<int> AllPossibleDrinkNameTextIds
    {
      get
      {
        List<int> retVal = new List<int>();
        for(int i = SelectionNamesFirstId; i < SelectionNamesFirstId + SelectionNamesCount; i++)
        {
          retVal.Add(i);
        }
        return retVal;
      }
    }
    /// <summary>
    /// Maps each id from DrinkNameTextIds to its text with GetText, keeping order. It is null when
    /// that id list is null.
    /// </summary>
    public List<string> DrinkNameTextes
    {
      get
      {
        List<string> retVal = null;
        List<int> selectionNameIds = DrinkNameTextIds;
        if (selectionNameIds != null)
        {
          retVal = new List<string>();
          for (int i = 0; i < selectionNameIds.Count; i++)
          {
            retVal.Add(this.GetText(selectionNameIds[i]));
          }
        }
        return retVal;
      }
    }
    public int SelectionNamesFirstId
    {
      get { return GetGlobals_Int("SelectionNamesFirstId"); }
    }
    public int SelectionNamesCount
    {
      get { return GetGlobals_Int("SelectionNamesCount"); }
    }

    public string SelectionNamesIdsString
    {
      get { return GetGlobals_String("SelectionNamesIds"); }
    }
    /// <summary>
    /// A non-empty SelectionNamesIds global takes priority and is split into ids. Otherwise the
    /// first-id and count globals build a range. It returns null when neither is set, meaning the
    /// first id is -1 or the count is not positive.
    /// </summary>
    public List<int> SelectionNamesIds
    {
      get
      {
        List<int> retVal = null;
        string selectionNamesIdsString = "";
        int NameFirstId = -1;
        int NamesCount = -1;
        selectionNamesIdsString = SelectionNamesIdsString;

        if (selectionNamesIdsString != "")
        {
          retVal = GigaTouchGlobal.SplitIds(selectionNamesIdsString, false);
        }
        else
        {
          NameFirstId = SelectionNamesFirstId;
          NamesCount = SelectionNamesCount;
          if (NameFirstId != -1 && NamesCount > 0)
          {
            retVal = new List<int>();
            for (int i = NameFirstId; i < (NameFirstId + NamesCount); i++)
            {
              retVal.Add(i);
            }
          }
        }
        return retVal;
      }
      }

    /// <summary>
    /// Joins the drink-name id globals block by block and stops at the first block that is missing
    /// or empty. Example: DrinkNameTextId000To019 = "1,2" and DrinkNameTextId020To039 = "3" give
    /// "1,2,3". A comma is added only when the text so far is non-empty and doesn't already end
    /// with one.
    /// </summary>
    public string DrinkNameTextIdsString
    {
      
        get
        {
            string retVal = "";
            int FirstNameId = 0;
            int LastNameId = FirstNameId + DRINK_NAME_STEP - 1;
            string DrinkNameId = "";
            do
            {
                DrinkNameId = GetGlobals_String("DrinkNameTextId" + FirstNameId.ToString("000") + "To" + LastNameId.ToString("000"));
                if (DrinkNameId != "")
                {
                    // Checking for an existing trailing comma keeps a block that ends in a comma
                    // from producing ",," in the joined text.
                    retVal = retVal + ((retVal.EndsWith(",") || (retVal == "")) ? "" : ",") + DrinkNameId;
                }
                FirstNameId += GigaTouch.Package.MMI.DRINK_NAME_STEP;
                LastNameId += GigaTouch.Package.MMI.DRINK_NAME_STEP;
            } while (DrinkNameId != "");
            return retVal;
        }
    }
    #endregion
    #endregion
    #endregion
  }
}
