/*
 * Shows one screen as a compact card with only its id and name, using the same brush scheme as the
 * preview card. Init derives the selected and loading brushes from the XAML background and must
 * run before the background can follow IsActive. A click on an inactive card raises
 * ScreenSelectedOrUpdated with no variables. The refresh button has the MMI object update the
 * preview with null variables but reads no image back, so nothing visible here changes except the
 * brush. Unload drops the brushes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GigaTouch;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Interaction logic for PreviewlessElement.xaml
    /// </summary>
    public partial class PreviewLessElement : UserControl
    {
        /// <summary>
        /// Stays -1 until Init or the property assigns an id; the setter mirrors it into
        /// lblIdValue.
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
        public const double StandardHeight = 50;
        private bool isActive = false;
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                // The brushes exist only after Init. Before then only the flag is stored and
                // Init applies it.
                if (standardBack != null) { baseBorder.Background = (isActive) ? selectedBack : standardBack; }
            }
        }
        /// <summary>
        /// Built in Init from the XAML background, which must be a LinearGradientBrush with two or
        /// more stops; the selected and loading brushes reuse its points and stop offsets with
        /// colours from GigaTouchGlobal.
        /// </summary>
        private LinearGradientBrush standardBack = null;
        private LinearGradientBrush selectedBack = null;
        private LinearGradientBrush loadingBack = null;
        private double hOffset = 0;
        private double vOffset = 0;

        #region Constructor, Destructor and Init
        public PreviewLessElement()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns Ok, or the code WriteException gives for a caught exception, e.g. a failed cast
        /// of the background.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(int pId, string pName)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                UpdateLayout();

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

                // Applies an IsActive value set before Init, now that the brushes exist.
                baseBorder.Background = (IsActive) ? selectedBack : standardBack;
            }
            catch (Exception ex) { retValue = GigaTouchGlobal.WriteException(ex); }
            return retValue;
        }
        #endregion

        #region Events
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The args carry null variables because this card holds none; an active card ignores
            // the click.
            if (!isActive) { ScreenSelectedOrUpdated?.Invoke(this, new GigaTouch.GigaTouchEventArgs.ScreenSelectedOrUpdatedEventArgs(screenId, null, true)); }
        }
		internal event EventHandler<GigaTouch.GigaTouchEventArgs.ScreenSelectedOrUpdatedEventArgs> ScreenSelectedOrUpdated;
		/// <summary>
		/// Wraps the raise so a throwing subscriber is logged instead of propagating.
		/// </summary>
		internal virtual void OnScreenSelectedOrUpdated(GigaTouch.GigaTouchEventArgs.ScreenSelectedOrUpdatedEventArgs e)
        {
            try { if (ScreenSelectedOrUpdated != null) ScreenSelectedOrUpdated(this, e); }
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex);}
		}
		/// <summary>
		/// Sets the loading brush around the UpdatePreview call at the rendered size and restores
		/// the normal or selected look afterwards.
		/// </summary>
		private void cmdRefresh_Click(object sender, RoutedEventArgs e)
        {
            baseBorder.Background = loadingBack;
            GigaTouchGlobal.CurrentPackage.MMI.UpdatePreview(screenId, null, ActualHeight, ActualWidth);
            baseBorder.Background = (IsActive) ? selectedBack : standardBack;
        }
		#endregion

		#region Destructor
        /// <summary>
        /// Call once: the brush fields end up null, so a second call throws on standardBack and
        /// returns the logged code, and IsActive stops changing the background.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                baseBorder.Background = loadingBack;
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
    }
}
