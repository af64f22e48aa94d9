/*
 * Shows one screen as a card with its id, name, a rendered preview bitmap, a selection overlay and
 * one editable row per screen variable. Init must run first: it builds the selected and loading
 * brushes from the XAML background, then fills the properties. A click on an inactive card raises
 * ScreenSelectedOrUpdated. The refresh button or an edited variable row has the current package's
 * MMI object re-render the preview, with the loading brush set before that call and the normal
 * look restored after it. Unload detaches the row handlers and drops the images and brushes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GigaTouch;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Interaction logic for PreviewElement.xaml
    /// </summary>
    public partial class PreviewElement : UserControl
    {
        /// <summary>
        /// Stays -1 until Init or the property assigns an id; the setter also writes the value into
        /// lblIdValue, so assign through the property to keep the label in step.
        /// </summary>
        private int screenId = -1;
        public int ScreenId
        {
            get
            {
                return screenId;
            }
            set
            {
                screenId = value;
                lblIdValue.Content = screenId.ToString();
            }
        }
        private string screenName = "";
        public string ScreenName
        {
            get
            {
                return screenName;
            }
            set
            {
                screenName = value;
                lblNameValue.Content = screenName;
            }
        }
        private ScreenVariables variables = null;
        public ScreenVariables Variables
        {
            get
            {
                return variables;
            }
            // Rebuilds the rows from scratch: the old rows are cleared, one
            // VariableRowSmallElement is made per variable and wired to
            // VariableRow_ChangeVariableValue, and rowVariables is sized to the sum of the row
            // heights, e.g. three rows of 20 give 60. A null value leaves no rows and a zero
            // height.
            set
            {
                variables = value;
                stkVariables.Children.Clear();
                double baseHeight = 0;
                if(variables != null)
                {
                    VariableRowSmallElement variableRowElement = null;
                    for(int i = 0; i < variables.Count; i++)
                    {
                        variableRowElement = new VariableRowSmallElement();
                        variableRowElement.Init(variables[i]);
                        variableRowElement.ChangeVariableValue += VariableRow_ChangeVariableValue;
                        stkVariables.Children.Add(variableRowElement);
                        baseHeight += variableRowElement.Height;
                    }
                }
                rowVariables.Height = new GridLength(baseHeight);
            }
        }
        public BitmapSource Preview
        {
            get
            {
                return (BitmapSource)baseImage.Source;
            }
            set
            {
                baseImage.Source = value;
            }
        }
        /// <summary>
        /// Overlay set by SelectObject; refresh and variable edits null it before re-rendering, so
        /// an old selection is not shown over a new preview.
        /// </summary>
        public BitmapSource Selection
        {
            get
            {
                return (BitmapSource)selectionImage.Source;
            }
            set
            {
                selectionImage.Source = value;
            }
        }
        public const double StandardHeight = 280;
        private bool isActive = false;
        /// <summary>
        /// The brushes exist only after Init. A value set before Init is applied when Init ends.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                if (standardBack != null) { baseBorder.Background = (isActive) ? selectedBack : standardBack; }
            }
        }
        /// <summary>
        /// Set in Init. standardBack is the XAML background itself; the other two copy its start
        /// and end points and both stop offsets but take their colours from GigaTouchGlobal.
        /// </summary>
        private LinearGradientBrush standardBack = null;
        private LinearGradientBrush selectedBack = null;
        private LinearGradientBrush loadingBack = null;
        /// <summary>
        /// Nothing here assigns it, so SelectObject always passes 0.
        /// </summary>
        private double hOffset = 0;
        private double vOffset = 0;

        #region Constructor, Destructor and Init
        public PreviewElement()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns Ok, or the code WriteException gives for a caught exception; a throw partway
        /// leaves the brushes, labels or rows only partly set.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(int pId, string pName, BitmapSource pPreview, ScreenVariables pVariables)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                UpdateLayout();

                // The XAML background must be a LinearGradientBrush with at least two stops;
                // otherwise the cast or the stop index throws and Init returns the logged code.
                standardBack = (LinearGradientBrush)baseBorder.Background;
                selectedBack = new LinearGradientBrush(null, standardBack.StartPoint, standardBack.EndPoint);
                selectedBack.GradientStops = new GradientStopCollection();
                selectedBack.GradientStops.Add(new GradientStop(GTGlobal.ConversionManager.ToMediaColor(GigaTouchGlobal.SelectedColor), standardBack.GradientStops[0].Offset));
                selectedBack.GradientStops.Add(new GradientStop(GTGlobal.ConversionManager.ToMediaColor(GigaTouchGlobal.SelectedColor2), standardBack.GradientStops[1].Offset));
                loadingBack = new LinearGradientBrush(null, standardBack.StartPoint, standardBack.EndPoint);
                loadingBack.GradientStops = new GradientStopCollection();
                loadingBack.GradientStops.Add(new GradientStop(GTGlobal.ConversionManager.ToMediaColor(GigaTouchGlobal.LoadingColor), standardBack.GradientStops[0].Offset));
                loadingBack.GradientStops.Add(new GradientStop(GTGlobal.ConversionManager.ToMediaColor(GigaTouchGlobal.LoadingColor2), standardBack.GradientStops[1].Offset));
                baseBorder.Background = loadingBack;

                ScreenId = pId;
                ScreenName = pName;
                Preview = pPreview;
                Variables = new ScreenVariables(pVariables);			

                baseBorder.Background = (IsActive) ? selectedBack : standardBack;
            }
            catch (Exception ex) { retValue = GigaTouchGlobal.WriteException(ex); }
            return retValue;
        }		
        #endregion

        #region Events
        /// <summary>
        /// Only an inactive card raises the event, so clicking the screen that is already selected
        /// does nothing; the args carry the current id and variables.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!isActive) { ScreenSelectedOrUpdated?.Invoke(this, new GigaTouch.GigaTouchEventArgs.ScreenSelectedOrUpdatedEventArgs(screenId, variables, true)); }
        }
        internal event EventHandler<GigaTouch.GigaTouchEventArgs.ScreenSelectedOrUpdatedEventArgs> ScreenSelectedOrUpdated;
        /// <summary>
        /// Unlike the direct Invoke in the click handler, this wraps the raise so a throwing
        /// subscriber is logged instead of propagating.
        /// </summary>
        internal virtual void OnScreenSelectedOrUpdated(GigaTouch.GigaTouchEventArgs.ScreenSelectedOrUpdatedEventArgs e)
        {
            try { if (ScreenSelectedOrUpdated != null) ScreenSelectedOrUpdated(this, e); }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }
        /// <summary>
        /// UpdatePreview must run before GetScreen(screenId) is read, because the new bitmap is
        /// taken from that screen; the current variables and the control's rendered size are used.
        /// </summary>
        private void cmdRefresh_Click(object sender, RoutedEventArgs e)
        {
            baseBorder.Background = loadingBack;

            Selection = null;
            GigaTouchGlobal.CurrentPackage.MMI.UpdatePreview(screenId, variables, ActualHeight, ActualWidth);
            Preview = GigaTouchGlobal.CurrentPackage.MMI.GetScreen(screenId).Preview;
            baseBorder.Background = (IsActive) ? selectedBack : standardBack;
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Call once when the card is discarded. Afterwards the brush fields are null, so IsActive
        /// no longer changes the background, and a second call throws on the null brush and returns
        /// the logged code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                baseBorder.Background = loadingBack;

                cmdRefresh.Click -= cmdRefresh_Click;
                for (int i = 0; i < stkVariables.Children.Count; i++)
                {
                    // Only children whose exact type is VariableRowSmallElement are detached and
                    // unloaded.
                    if(stkVariables.Children[i].GetType() == typeof(VariableRowSmallElement))
                    {
                        ((VariableRowSmallElement)stkVariables.Children[i]).ChangeVariableValue -= VariableRow_ChangeVariableValue;
                        ((VariableRowSmallElement)stkVariables.Children[i]).Unload();
                    }
                }
                Preview = null;
                Selection = null;

                standardBack.GradientStops.Clear();
                standardBack = null;
                selectedBack.GradientStops.Clear();
                selectedBack = null;
                loadingBack.GradientStops.Clear();
                loadingBack = null;
            }
            catch (Exception ex) { retValue = GigaTouchGlobal.WriteException(ex); }
            return retValue;
        }
        #endregion

        #region Variables (and more)
        /// <summary>
        /// Replaces the first variable whose Name matches the edited one, then re-renders like
        /// cmdRefresh_Click but at Height and Width rather than ActualHeight and ActualWidth. If no
        /// name matches, the collection is unchanged and the preview is still re-rendered.
        /// </summary>
        private void VariableRow_ChangeVariableValue(object sender, GigaTouch.GigaTouchEventArgs.ChangeVariableValueEventArgs e)
        {
            baseBorder.Background = loadingBack;
            Selection = null;
            // Upodate variable
            for (int i = 0; i < variables.Count; i++)
            {
                if (variables[i].Name == e.Variable.Name) { variables[i] = e.Variable; break; }
            }
            // Update preview
            GigaTouchGlobal.CurrentPackage.MMI.UpdatePreview(screenId, variables, (double)Height, (double)Width);
            Preview = GigaTouchGlobal.CurrentPackage.MMI.GetScreen(screenId).Preview;
            baseBorder.Background = (IsActive) ? selectedBack : standardBack;
        }
        #endregion

        #region Shapes
        /// <summary>
        /// An all-zero Rect means no selection and only clears the overlay; any other bounds fetch
        /// a bitmap using hOffset and Width. E.g. Rect(0,0,0,0) leaves Selection null, while
        /// Rect(10,5,0,0) still fetches one.
        /// </summary>
        public void SelectObject(Rect pBounds)
        {
            BitmapSource tempBmp = null;

            Selection = null;
            if (pBounds.X != 0 || pBounds.Y != 0 || pBounds.Width != 0 || pBounds.Height != 0)
            {
				tempBmp = GigaTouchGlobal.CurrentPackage.MMI.GetSelectionMediaBitmap(pBounds, hOffset, Width);
                Selection = tempBmp;
            }
        }
        #endregion
    }
}
