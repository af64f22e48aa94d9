/*
 * Shows the progress of a publishing run in a WPF control: a source image, a destination image,
 * the current object's image moving along a track with a pointer, a progress bar and a status
 * label. Init shows the two endpoint images and sets progressStep, which Start and Update multiply
 * by the progress value to get a horizontal Canvas offset. Init must therefore come before them
 * for the image to move, and End colours the finished bar by outcome. Clear and the
 * CancelRequested setter reset or switch the display.
 */
using System;
using System.Drawing;

using System.Windows.Controls;

using GigaTouch.Localization;
using GigaTouch.GTGlobal;

namespace GigaTouch.PublishPanel
{
    /// <summary>
    /// Logica di interazione per PublishBar.xaml
    /// </summary>
    public partial class PublishBar : UserControl
    {
        /// <summary>
        /// Once true, Init returns Ok without touching the display.
        /// </summary>
        private bool cancelRequested;

        /// <summary>
        /// Horizontal pixels per progress unit. It stays 0 until Init succeeds, and while it is 0,
        /// Start and Update leave the image and pointer at offset 20.
        /// </summary>
        private double progressStep = 0;

        public bool CancelRequested 
        { 
            // Only true changes the look, to an indeterminate red bar and an aborting message.
            // Setting false clears the flag but keeps those colours.
            set 
            {
                this.cancelRequested = value;

                if (this.cancelRequested)
                {
                    lblStatus.Foreground = System.Windows.Media.Brushes.DarkRed;
                    this.Progress.IsIndeterminate = true;
                    this.Progress.Foreground = System.Windows.Media.Brushes.Firebrick;
                    this.lblStatus.Content = LocalizationManager.GetString("Aborting") + "..";
 
                }
            }
        }

        public PublishBar()
        {
            InitializeComponent();
            
            // Runs after InitializeComponent, which creates the named elements that Clear writes
            // to.
            this.Clear();
        }

        public GigaTouchGlobal.RetCodes Init(System.Drawing.Image pSourceImage, System.Drawing.Image pDestinationImage)
        {
            System.Windows.Media.Imaging.BitmapImage bitmap = null;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (!cancelRequested)
            {
                if (pSourceImage != null)
                {
                    retCode = ConversionManager.ImageToBitmapImage(pSourceImage, out bitmap);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.SourceImage.Source = bitmap;
                    }
                }

                if (pDestinationImage != null)
                {
                    // When both images are given, retCode ends up holding the destination
                    // conversion's result, and that result alone decides whether the bar is reset
                    // below.
                    retCode = ConversionManager.ImageToBitmapImage(pDestinationImage, out bitmap);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.DestinationImage.Source = bitmap;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.Progress.Value = 0;

                    // il numero 4.14 (valore del passo), dovrebbe essere il massimo significante per non uscire di lato. Per il momento l'ho messo 
                    // a mano, e per stare sicuri l'ho anche diminuito un po'.
                    this.progressStep = 4.14;
                    this.lblStatus.Content = LocalizationManager.GetString("EstablishingConnection") + "..";
                    // The bar stays indeterminate until Start or Update switches it back to
                    // showing a value.
                    Progress.IsIndeterminate = true;
                }
            }

            return retCode;
        }

        public void Clear()
        {
            // Empties the label, the images and the bar value, but leaves progressStep, the cancel
            // flag and the bar colours as they were.
            this.lblStatus.Content = "";
            this.SourceImage.Source = null;
            this.DestinationImage.Source = null;
            this.ObjectImage.Source = null;
            this.Progress.Value = 0;
        }


        public void Start(System.Drawing.Image pObjectImage, string pObjectName)
        {
            System.Windows.Media.Imaging.BitmapImage bitmap = null;
            try
            {
                Progress.IsIndeterminate = false;
                if (pObjectImage != null)
                {
                    if (ConversionManager.ImageToBitmapImage(pObjectImage, out bitmap) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.ObjectImage.Source = bitmap;
                    }
                }
                this.lblStatus.Content = pObjectName;
                this.Progress.Value = 0;
                // Places the image and pointer at the left edge of the track, offset 20.
                this.ObjectImage.SetValue(Canvas.LeftProperty, 20.0 + this.progressStep * 0);
                this.ObjectPointer.SetValue(Canvas.LeftProperty, 20.0 + this.progressStep * 0);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
           
        }

        public void Update(int pProgressValue)
        {
            try
            {
                this.Progress.IsIndeterminate = false;
                this.Progress.Value = pProgressValue;
                // The offset grows linearly with the value: with the step 4.14, a value of 50
                // gives 20 + 207 = 227.
                this.ObjectImage.SetValue(Canvas.LeftProperty, 20.0 + this.progressStep * pProgressValue);
                this.ObjectPointer.SetValue(Canvas.LeftProperty, 20.0 + this.progressStep * pProgressValue);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void End(GigaTouchGlobal.RetCodes pRet)
        {
            try
            {
                // Fills the bar whatever the outcome; only its colour shows the result, SeaGreen
                // for Ok and Firebrick otherwise. The object image is not moved.
                this.Progress.Value = this.Progress.Maximum;
                if (pRet == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.Progress.Foreground = System.Windows.Media.Brushes.SeaGreen;
                }
                else
                {
                    this.Progress.Foreground = System.Windows.Media.Brushes.Firebrick;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
