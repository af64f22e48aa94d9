using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors.ScreenPreviewer {
  /// <summary>
  /// Logica di interazione per LabelElement.xaml
  /// </summary>
  public partial class LabelElement : UserControl {

    /// <summary>
    /// This stays at -1 until a font with a family is applied.
    /// </summary>
    int fontId = -1;
    ScreenElement.PreviewElementPlacement interactionMode;
    StateMachineObjectDefinition thisObjectDefinition;
    int textId, posX, posY;
    bool isObjectSelected;
    bool isMouseOverObject;
    Uri fontURI;
    List<String> bannerMessages;
    string waitingRssMessage = "";
    CategoryInfo categoryInfo;
    BatteryPromoInfo batteryPromoInfo;
    FontElement font;
    bool isRssLabel;

    /// <summary>
    /// Posizione X dell'oggetto
    /// </summary>
    public int PosX => posX;

    /// <summary>
    /// Posizione Y dell'oggetto
    /// </summary>
    public int PosY => posY;

    /// <summary>
    /// Dimensione X dell'oggetto
    /// </summary>
    public int SizeX {
      // Width holds the scaled size, so the getter divides by the DPI factor and truncates. For
      // example, with a factor of 1.5 and a Width of 301, the result is 200.67, which truncates to
      // 200.
      get => (int)((double)Width / GTGlobal.ImageManager.DpiXFactor);
      // With a factor of 1.25, setting 200 gives a Width of 250, and reading it back gives 200
      // again.
      set => Width = value * GTGlobal.ImageManager.DpiXFactor;
    }

    /// <summary>
    /// Dimensione Y dell'oggetto
    /// </summary>
    public int SizeY { get => (int)((double)Height / GTGlobal.ImageManager.DpiYFactor); set => Height = value * GTGlobal.ImageManager.DpiYFactor; }

    /// <summary>
    /// ID del testo attualmente in uso nell'oggetto
    /// </summary>
    public int TextId {
      // Changing the id does not change the displayed text.
      get => textId;
      set => textId = value;
    }

    /// <summary>
    /// Testo mostrato sell'oggetto
    /// </summary>
    public String Text {
      get => innerBlock.Text;
      // This sets only the visible text and leaves the banner list unchanged.
      set => innerBlock.Text = value;
    }

    /// <summary>
    /// Serie di messaggi mostrati sell'oggetto quando in modalità BANNER
    /// </summary>
    public List<String> BannerText {
      get => bannerMessages;
      set {
        bannerMessages = value;
        // The list must hold at least one message, because the first one is shown at once by
        // indexing it; a null or empty list throws here.
        innerBlock.Text = bannerMessages[0];
      }
    }

    /// <summary>
    /// Stato abilitato/disabilitato dell'oggetto
    /// </summary>
    public bool Enabled {
      get => IsEnabled;
      set => IsEnabled = value;
    }

    /// <summary>
    /// Allineamento orizzontale del testo dell'oggetto
    /// </summary>
    public HorizontalAlignment HAlignment {
      get => innerLabel.HorizontalContentAlignment;
      set => innerLabel.HorizontalContentAlignment = value;
    }

    /// <summary>
    /// Allineamento verticale del testo dell'oggetto
    /// </summary>
    public VerticalAlignment VAlignment {
      get => innerLabel.VerticalContentAlignment;
      set => innerLabel.VerticalContentAlignment = value;
    }

    /// <summary>
    /// Colore di sfondo del controllo
    /// </summary>
    public System.Drawing.Color BackColor {
      get {
        // This cast requires Background to be a SolidColorBrush, which the BackColor setter and
        // the constructor provide.
        Color color = ((SolidColorBrush)Background).Color;
        return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
      }

      set => Background = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B));
    }

    /// <summary>
    /// Font usato per visualizzare il testo dell'oggetto
    /// </summary>
    public FontElement Font {
      get => font;

      set {
        // A null font, or one without a family, is ignored. The previous font and fontId stay in
        // place.
        if (value != null && value.Family != null) {
          fontId = value.Id;
          innerBlock.FontFamily = value.Family;
          // The point size is scaled by the horizontal DPI factor only, the same factor used for
          // SizeX. For example, a size of 12 at a factor of 1.25 renders at 15.
          innerBlock.FontSize = value.Size * GTGlobal.ImageManager.DpiXFactor;
          innerBlock.FontWeight = value.Weight;
          innerBlock.FontStyle = value.Style;
          innerBlock.Foreground = value.ForeColorBrush;
          innerBlock.TextDecorations = value.Decorations;
          innerLabel.FontFamily = value.Family;
          innerLabel.FontSize = value.Size * GTGlobal.ImageManager.DpiXFactor;
          innerLabel.FontWeight = value.Weight;
          innerLabel.FontStyle = value.Style;
          innerLabel.Foreground = value.ForeColorBrush;

          fontURI = value.FontURI;
          font = value;
        }
      }
    }

    /// <summary>
    /// Oggetto Stati associato all'oggetto
    /// </summary>
    public StateMachineObjectDefinition ObjectDefinition => thisObjectDefinition;

    /// <summary>
    /// Indica se l'oggetto è attualmente selezionato dall'utente
    /// </summary>
    public bool IsObjectSelected {
      get => isObjectSelected;
      set {
        isObjectSelected = value;
        selectedBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
      }
    }

    /// <summary>
    /// Indica se il mouse è attualmente posizionato all'interno dell'oggetto
    /// </summary>
    public bool IsMouseOverObject {
      get => isMouseOverObject;
      set {
        isMouseOverObject = value;
        mouseOverBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
      }
    }

    /// <summary>
    /// Informazioni sulla visualizzazione di una categoria
    /// </summary>
    public CategoryInfo CategoryInfo {
      // When no info was set, a new placeholder with id -1 and type None is returned on every
      // call. It is never stored, so changes made to it are lost.
      get => (categoryInfo == null) ? new CategoryInfo(-1, GigaTouchGlobal.CategoryInfoType.None) : categoryInfo;
      set => categoryInfo = value;
    }

    /// <summary>
    /// Informazioni sulla visualizzazione di una promozione batteria
    /// </summary>
    public BatteryPromoInfo BatteryPromoInfo {
      // The same rule applies here: a fresh placeholder with id -1 and type None is returned each
      // time and never kept.
      get => (batteryPromoInfo == null) ? new BatteryPromoInfo(-1, GigaTouchGlobal.BatteryPromoInfoType.None) : batteryPromoInfo;
      set => batteryPromoInfo = value;
    }

    /// <summary>
    /// Nuovo messaggio da mostrare nell'oggetto (quando isRssLabel è true)
    /// </summary>
    public String NewRssMessage {
      set {
        // The message is stored before the fade-out starts because HideText_Completed reads it
        // when the fade ends. The visible text does not change until then, about half a second
        // later.
        waitingRssMessage = value;
        Storyboard hideText = (Storyboard)TryFindResource("HideText");
        hideText.Begin();
      }
    }

    /// <summary>
    /// Indica se l'oggetto è un oggetto del tipo messaggio RSS
    /// </summary>
    public bool IsRssLabel => isRssLabel;

    /// <summary>
    /// Crea l'elemento di interfaccia utente LabelElement
    /// </summary>
    public LabelElement() {
      InitializeComponent();
    }

    /// <summary>
    /// Crea l'elemento di interfaccia utente LabelElement
    /// </summary>
    /// <param name="pPosX">Posizione X dell'oggetto</param>
    /// <param name="pPosY">Posizione Y dell'oggetto</param>
    /// <param name="pSizeX">Dimensione X dell'oggetto</param>
    /// <param name="pSizeY">Dimensione Y dell'oggetto</param>
    /// <param name="pText">Testo mostrato sull'oggetto</param>
    /// <param name="pBannerMessages">Messaggi da mostrare all'interno dell'oggetto in caso di disponibilità almeno di 1° e 5° categoria</param>
    /// <param name="pEnabled">Stato abilitato/disabilitato dell'oggetto</param>
    /// <param name="pTextId">ID del testo appartenente all'oggetto</param>
    /// <param name="pHorizontalAlignment">Allineamento orizzontale del testo all'interno dell'oggetto</param>
    /// <param name="pVerticalAlignment">Allineamento verticale del testo all'interno dell'oggetto</param>
    /// <param name="pFont">Font del testo dell'oggetto</param>
    /// <param name="pBackcolor">Colore di sfondo dell'oggetto</param>
    /// <param name="pThisObjectDefinition">Riferimento all'oggetto stati che rappresenta l'oggetto</param>
    /// <param name="pInteractionMode">Descrive come l'oggetto può interagire con l'utente</param>
    /// <param name="pIsRssLabel">Indica se l'oggetto è un oggetto del tipo messaggio RSS</param>
    /// <param name="pCategoryInfo">Informazioni sulla visualizzazione di una categoria</param>
    /// <param name="pBatteryPromoInfo">Informazioni sulla visualizzazione di una promozione batteria</param>
    public LabelElement(int pPosX, int pPosY, int pSizeX, int pSizeY, String pText, List<String> pBannerMessages, bool pEnabled, int pTextId,
      HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, FontElement pFont, System.Drawing.Color pBackcolor,
      StateMachineObjectDefinition pThisObjectDefinition, ScreenElement.PreviewElementPlacement pInteractionMode, bool pIsRssLabel, CategoryInfo pCategoryInfo,
      BatteryPromoInfo pBatteryPromoInfo) {
      InitializeComponent();

      thisObjectDefinition = pThisObjectDefinition;
      interactionMode = pInteractionMode;
      posX = pPosX;
      posY = pPosY;
      // These setters change Width and Height, which raises SizeChanged and resizes the canvas
      // children to match.
      SizeX = pSizeX;
      SizeY = pSizeY;
      textId = pTextId;
      // Banner messages take precedence, and pText is ignored whenever the list is not null.
      if (pBannerMessages != null)
        BannerText = pBannerMessages;
      else
        Text = pText;
      Enabled = pEnabled;
      HAlignment = pHorizontalAlignment;
      VAlignment = pVerticalAlignment;
      BackColor = pBackcolor;
      Font = pFont;
      categoryInfo = pCategoryInfo;
      batteryPromoInfo = pBatteryPromoInfo;
      isRssLabel = pIsRssLabel;

      // The selection border starts hidden. The three brushes are assigned here, and Unload sets
      // them back to null.
      IsObjectSelected = false;
      selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
      mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
      dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;
    }

    /// <summary>
    /// Evento generato alla pressione del tasto sinistro del mouse all'interno dell'oggetto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      try {
        // Selection is shown only in the main screen preview, but the event is raised in every
        // mode. Outside the main preview, it carries the current selection flag unchanged.
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
          IsObjectSelected = true;
        
        PreviewObjectValueChanged?.Invoke(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
      }
      catch (Exception exc) {
        // Exceptions are logged and swallowed, so a failing subscriber cannot break mouse handling
        // in the previewer.
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato quando il cursore del mouse entra all'interno dell'oggetto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
      try {
        // Hover highlighting and its event happen only in the main screen preview. In other modes,
        // entering the control does nothing.
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview) {
          IsMouseOverObject = true;
          PreviewObjectValueChanged?.Invoke(this, new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
        }
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato quando il mouse esce dall'oggetto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
      try {
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview) {
          IsMouseOverObject = false;
          PreviewObjectValueChanged?.Invoke(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
        }
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato quando viene effettuato un doppio click all'interno dell'oggetto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
      try {
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
          IsObjectSelected = true;
        
        // The double-click is reported in every mode, and only the selection highlight depends on
        // the mode.
        PreviewObjectDoubleClicked?.Invoke(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato quando il tasto destro viene utilizzato
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
      try {
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
          IsObjectSelected = true;

        // The right click is reported in every mode, just like the double-click.
        PreviewObjectRightClick?.Invoke(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Termine dell'animazione di visualizzazione testo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShowText_Completed(object sender, EventArgs e) {
      // After the fade-in ends, no message is pending any more.
      waitingRssMessage = "";
    }

    /// <summary>
    /// Termine dell'animazione di nascondimento testo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HideText_Completed(object sender, EventArgs e) {
      // The text is swapped while the block is fully transparent, and only then does the fade-in
      // start. The result is a fade out, swap and fade in, with no visible jump.
      innerBlock.Text = waitingRssMessage;
      Storyboard showText = (Storyboard)TryFindResource("ShowText");
      showText.Begin();
    }

    /// <summary>
    /// Evento generato alla modifica delle dimensioni dell'oggetto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e) {
      // A Canvas does not stretch its children, so the label and every border are sized to the
      // control by hand. This keeps the overlays covering the text exactly.
      contentCanvas.Width = Width;
      innerLabel.Width = Width;
      selectedBorder.Width = Width;
      mouseOverBorder.Width = Width;
      dragOverBorder.Width = Width;
      contentCanvas.Height = Height;
      innerLabel.Height = Height;
      selectedBorder.Height = Height;
      mouseOverBorder.Height = Height;
      dragOverBorder.Height = Height;
    }

    /// <summary>
    /// Evento generato alla modifica dello stato abilitato/disabilitato dell'oggetto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e) {
      // The inner label and text block follow the control's enabled state.
      innerLabel.IsEnabled = IsEnabled;
      innerBlock.IsEnabled = IsEnabled;
    }

    #region Eventi
    internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
    /// <summary>
    /// This raises the same event as the mouse handlers and logs exceptions thrown by subscribers
    /// instead of passing them on.
    /// </summary>
    internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e) {
      try {
        PreviewObjectValueChanged?.Invoke(this, e);
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
    /// <summary>
    /// This raises PreviewObjectDoubleClicked and logs any exception thrown by a subscriber instead
    /// of passing it on.
    /// </summary>
    internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e) {
      try {
        PreviewObjectDoubleClicked?.Invoke(this, e);
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
    /// <summary>
    /// This raises PreviewObjectRightClick and logs any exception thrown by a subscriber instead of
    /// passing it on.
    /// </summary>
    internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e) {
      try {
        PreviewObjectRightClick?.Invoke(this, e);
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }
    #endregion //Eventi
    
    /// <summary>
    /// Scollega l'oggetto dalle librerie allocate sinora con conseguente possibilità di liberare le stesse per evitare fughe di memoria
    /// </summary>
    /// <returns>Un esito numerico associato allo scollegamento dell'oggetto</returns>
    public GigaTouchGlobal.RetCodes Unload() {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      try {
        selectedBorder.BorderBrush = null;
        mouseOverBorder.BorderBrush = null;

        // These handlers were attached in XAML. Removing them with new delegates works because
        // delegates compare equal when their target and method match.
        baseControl.MouseLeftButtonUp -= new MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
        baseControl.MouseEnter -= new MouseEventHandler(baseControl_MouseEnter);
        baseControl.MouseLeave -= new MouseEventHandler(baseControl_MouseLeave);
        baseControl.MouseDoubleClick -= new MouseButtonEventHandler(baseControl_MouseDoubleClick);
        baseControl.MouseRightButtonUp -= new MouseButtonEventHandler(baseControl_MouseRightButtonUp);
        baseControl.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(baseControl_IsEnabledChanged);
        baseControl.SizeChanged -= new SizeChangedEventHandler(baseControl_SizeChanged);

        selectedBorder.BorderBrush = null;
        mouseOverBorder.BorderBrush = null;
        dragOverBorder.BorderBrush = null;

        // Bindings are cleared on the root and on every named child so that nothing keeps
        // references to binding sources.
        BindingOperations.ClearAllBindings(baseControl);
        BindingOperations.ClearAllBindings(innerLabel);
        BindingOperations.ClearAllBindings(innerBlock);
        BindingOperations.ClearAllBindings(selectedBorder);
        BindingOperations.ClearAllBindings(mouseOverBorder);
        BindingOperations.ClearAllBindings(dragOverBorder);
        BindingOperations.ClearAllBindings(this);
      }
      catch (Exception exc) {
        // On failure, the code returned by WriteException is passed back instead of Ok.
        retVal = GigaTouchGlobal.WriteException(exc);
      }
      return retVal;    
    }


  }
}
