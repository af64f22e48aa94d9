using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors.ScreenPreviewer {
  /// <summary>
  /// Logica di interazione per LabelCharElement.xaml: label whose text is given literally by the screen (not by a message id), shown on one line.
  /// </summary>
  public partial class LabelCharElement : UserControl {

    ScreenElement.PreviewElementPlacement interactionMode;
    StateMachineObjectDefinition thisObjectDefinition;
    bool isObjectSelected;
    bool isMouseOverObject;
    FontElement font;

    /// <summary>
    /// Dimensione X dell'oggetto
    /// </summary>
    public int SizeX { get => (int)((double)Width / GTGlobal.ImageManager.DpiXFactor); set => Width = value * GTGlobal.ImageManager.DpiXFactor; }

    /// <summary>
    /// Dimensione Y dell'oggetto
    /// </summary>
    public int SizeY { get => (int)((double)Height / GTGlobal.ImageManager.DpiYFactor); set => Height = value * GTGlobal.ImageManager.DpiYFactor; }

    /// <summary>
    /// Testo mostrato sull'oggetto
    /// </summary>
    public String Text {
      get => innerBlock.Text;
      set => innerBlock.Text = value;
    }

    /// <summary>
    /// Nuovo testo dell'oggetto, scritto quando il testo viene modificato nell'editor
    /// </summary>
    public String NewText {
      set => innerBlock.Text = value;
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
        // As for LabelElement, a null font or one without a family leaves the previous font in
        // place. The size is scaled by the horizontal DPI factor.
        if (value != null && value.Family != null) {
          innerBlock.FontFamily = value.Family;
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
    /// Crea l'elemento di interfaccia utente LabelCharElement
    /// </summary>
    public LabelCharElement() {
      InitializeComponent();
    }

    /// <summary>
    /// Crea l'elemento di interfaccia utente LabelCharElement
    /// </summary>
    /// <param name="pPosX">Posizione X dell'oggetto</param>
    /// <param name="pPosY">Posizione Y dell'oggetto</param>
    /// <param name="pSizeX">Dimensione X dell'oggetto</param>
    /// <param name="pSizeY">Dimensione Y dell'oggetto</param>
    /// <param name="pText">Testo mostrato sull'oggetto</param>
    /// <param name="pEnabled">Stato abilitato/disabilitato dell'oggetto</param>
    /// <param name="pHorizontalAlignment">Allineamento orizzontale del testo all'interno dell'oggetto</param>
    /// <param name="pVerticalAlignment">Allineamento verticale del testo all'interno dell'oggetto</param>
    /// <param name="pFont">Font del testo dell'oggetto</param>
    /// <param name="pBackcolor">Colore di sfondo dell'oggetto</param>
    /// <param name="pThisObjectDefinition">Riferimento all'oggetto stati che rappresenta l'oggetto</param>
    /// <param name="pInteractionMode">Descrive come l'oggetto può interagire con l'utente</param>
    public LabelCharElement(int pPosX, int pPosY, int pSizeX, int pSizeY, String pText, bool pEnabled,
      HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, FontElement pFont, System.Drawing.Color pBackcolor,
      StateMachineObjectDefinition pThisObjectDefinition, ScreenElement.PreviewElementPlacement pInteractionMode) {
      InitializeComponent();

      thisObjectDefinition = pThisObjectDefinition;
      interactionMode = pInteractionMode;
      SizeX = pSizeX;
      SizeY = pSizeY;
      Text = pText;
      Enabled = pEnabled;
      HAlignment = pHorizontalAlignment;
      VAlignment = pVerticalAlignment;
      BackColor = pBackcolor;
      Font = pFont;

      IsObjectSelected = false;
      selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
      mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
      dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;
    }

    /// <summary>
    /// Evento generato alla pressione del tasto sinistro del mouse all'interno dell'oggetto
    /// </summary>
    private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
      try {
        // As for the other elements, selection is shown only in the main screen preview while
        // the event is raised in every mode.
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
          IsObjectSelected = true;

        PreviewObjectValueChanged?.Invoke(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato quando il cursore del mouse entra all'interno dell'oggetto
    /// </summary>
    private void baseControl_MouseEnter(object sender, MouseEventArgs e) {
      try {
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
    private void baseControl_MouseLeave(object sender, MouseEventArgs e) {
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
    private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
      try {
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
          IsObjectSelected = true;

        PreviewObjectDoubleClicked?.Invoke(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato quando il tasto destro viene utilizzato
    /// </summary>
    private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
      try {
        if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
          IsObjectSelected = true;

        PreviewObjectRightClick?.Invoke(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
      }
      catch (Exception exc) {
        GigaTouchGlobal.WriteException(exc);
      }
    }

    /// <summary>
    /// Evento generato alla modifica delle dimensioni dell'oggetto
    /// </summary>
    private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e) {
      // A Canvas does not stretch its children, so the label and the borders follow the control.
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
    private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e) {
      innerLabel.IsEnabled = IsEnabled;
      innerBlock.IsEnabled = IsEnabled;
    }

    #region Eventi
    internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
    internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
    internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
    #endregion //Eventi

    /// <summary>
    /// Scollega l'oggetto dalle librerie allocate sinora con conseguente possibilità di liberare le stesse per evitare fughe di memoria
    /// </summary>
    /// <returns>Un esito numerico associato allo scollegamento dell'oggetto</returns>
    public GigaTouchGlobal.RetCodes Unload() {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      try {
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

        BindingOperations.ClearAllBindings(baseControl);
        BindingOperations.ClearAllBindings(innerLabel);
        BindingOperations.ClearAllBindings(innerBlock);
        BindingOperations.ClearAllBindings(selectedBorder);
        BindingOperations.ClearAllBindings(mouseOverBorder);
        BindingOperations.ClearAllBindings(dragOverBorder);
        BindingOperations.ClearAllBindings(this);
      }
      catch (Exception exc) {
        retVal = GigaTouchGlobal.WriteException(exc);
      }
      return retVal;
    }
  }
}
