/*
 * A WPF user control that shows a caption, a progress bar and an animated hourglass while work
 * runs. The constructor builds the view, loads eight hourglass frames and starts the animation.
 * Unload stops the animation, detaches the image-failure handler, empties the frames and clears
 * the hourglass bindings. Setting CancelRequested to true turns the caption and the progress bar
 * red and shows a localized aborting message. After that, Text ignores new captions. Errors are
 * logged rather than thrown.
 */
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace GigaTouch.WaitBar
{
    /// <summary>
    /// Interaction logic for WaitBar.xaml
    /// </summary>
    public partial class WaitBar : UserControl
    {
        /// <summary>
        /// Set only through CancelRequested; while true, it blocks caption updates made through
        /// Text.
        /// </summary>
        private bool cancelRequested = false;

        #region Public Properties

        /// <summary>
        /// Write-only. It is ignored while a cancel is pending, so progress text cannot overwrite
        /// the aborting message.
        /// </summary>
        public string Text
        {
            set
            {
                if (!cancelRequested)
                {
                    Caption.Content = value;
                }
            }
        }

        public bool CancelRequested
        {
            // Setting false only clears the flag, so later Text values show again. The red colours
            // and the aborting caption stay until they are replaced.
            set
            {
                cancelRequested = value;
                if (cancelRequested)
                {
                    Caption.Foreground = Brushes.DarkRed;
                    Progress.Foreground = Brushes.Firebrick;
                    Caption.Content = LocalizationManager.GetString("Aborting") + "..";
                }
            }
        }

        #endregion Public Properties

        public WaitBar()
        {
            // Failures in the view setup or the animation setup are logged instead of being passed
            // to the code that creates the control.
            try
            {
                InitializeComponent();
                InitAnimation();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void InitAnimation()
        {
            try
            {
                Hourglass.Frames.Clear();
                Hourglass.Frames = new System.Collections.Generic.List<System.Windows.Media.Imaging.BitmapSource>();
                // Each frame is loaded as a bitmap from a full path held in GigaTouchGlobal.
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_Start));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_Few));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_Mid));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_Much));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_End));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_45));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_90));
                Hourglass.Frames.Add(ImageManager.GetBitmapSourceFromFullName(GigaTouchGlobal.HourglassFullFileName_135));
                Hourglass.ImageFailed += Hourglass_ImageFailed;
                Hourglass.Start();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// The animation is stopped before its frames are released. The handler is detached, and
        /// each frame entry is nulled and then removed. All bindings on Hourglass, including its
        /// Height binding, are dropped.
        /// </summary>
        public void Unload()
        {
            try
            {
                Hourglass.Stop();
                Hourglass.ImageFailed -= Hourglass_ImageFailed;
                if (Hourglass.Frames != null)
                {
                    for (int i = 0; i < Hourglass.Frames.Count; i++)
                    {
                        Hourglass.Frames[i] = null;
                    }
                }
                Hourglass.Frames.Clear();
                BindingOperations.ClearBinding(Hourglass, FrameworkElement.HeightProperty);
                BindingOperations.ClearAllBindings(Hourglass);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Logs the error and the source of a frame that failed to load. It then marks the event
        /// handled so it does not route any further.
        /// </summary>
        private void Hourglass_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            try
            {
                GigaTouchGlobal.WriteException(e.ErrorException);
                GigaTouchGlobal.WriteLog("Missing " + e.OriginalSource.ToString());
                e.Handled = true;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
