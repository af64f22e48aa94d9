/*
 * Shows memory usage as a WPF user control: four column widths in areaGrid are scaled in
 * proportion to four stored amounts against a total, and each amount can also be read as text with
 * a B, KB, MB or GB unit. Each property setter, Init and the SizeChanged handler go through
 * CalculateAreas, so the bar follows both new values and new control sizes. Widths stay unchanged
 * until the total and the grid's actual width are both above zero.
 */
using System;
using System.Windows;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Logica di interazione per PlaylistMemoryMap.xaml
    /// </summary>
    public partial class PlaylistMemoryMap : System.Windows.Controls.UserControl
    {
        private double memoryTotal;
        private double memoryP1;
        private double memoryP2;
        private double memoryP3;
        private double memoryL4;

        /// <summary>
        /// Computed on each read and not clamped, so it goes negative when the four amounts exceed
        /// the total; the text formatting then shows it in bytes, since any negative value is below
        /// 1024.
        /// </summary>
        public double MemoryFree { get { return this.memoryTotal - this.memoryP1 - this.memoryP2 - this.memoryP3 - this.memoryL4; } }

        public double MemoryTotal
        {
            get { return this.memoryTotal; }
            set { this.memoryTotal = value; this.CalculateAreas(); }
        }
        public double MemoryP1
        {
            get { return this.memoryP1; }
            set { this.memoryP1 = value; this.CalculateAreas(); }
        }
        public double MemoryP2
        {
            get { return this.memoryP2; }
            set { this.memoryP2 = value; this.CalculateAreas(); }
        }
        public double MemoryP3
        {
            get { return this.memoryP3; }
            set { this.memoryP3 = value; this.CalculateAreas(); }
        }
        public double MemoryL4
        {
            get { return this.memoryL4; }
            set { this.memoryL4 = value; this.CalculateAreas(); }
        }

        public PlaylistMemoryMap()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets all five fields before a single recalculation, while each setter recalculates after
        /// every change. An exception is passed to GigaTouchGlobal.WriteException, and its code is
        /// returned instead of Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(double pP1, double pP2, double pP3, double pL4, double pTotal)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.memoryTotal = pTotal;
                this.memoryP1 = pP1;
                this.memoryP2 = pP2;
                this.memoryP3 = pP3;
                this.memoryL4 = pL4;

                this.CalculateAreas();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Each width is the amount times the available pixels divided by the total; for example,
        /// 256 of 1024 in a grid 400 wide gives 100 pixels. The guard avoids dividing by zero and
        /// skips a grid that has not been laid out yet, leaving the earlier widths in place.
        /// </summary>
        private void CalculateAreas()
        {
            if (this.memoryTotal > 0 && this.areaGrid.ActualWidth > 0)
            {
                this.areaP1.Width = new GridLength(this.memoryP1 * this.areaGrid.ActualWidth / this.memoryTotal);
                this.areaP2.Width = new GridLength(this.memoryP2 * this.areaGrid.ActualWidth / this.memoryTotal);
                this.areaP3.Width = new GridLength(this.memoryP3 * this.areaGrid.ActualWidth / this.memoryTotal);
                this.areaL4.Width = new GridLength(this.memoryL4 * this.areaGrid.ActualWidth / this.memoryTotal);
            }
        }

        /// <summary>
        /// The starting values are overwritten by the out parameters; the size is printed with at
        /// most two decimals, so 1536 becomes 1.5 KB.
        /// </summary>
        public string GetMemoryP1String()
        {            
            string um = "B";
            double size = 0;
             
            GetMemoryString(this.memoryP1, out size, out um);

            return size.ToString("0.##") + " " + um;
        }

        public string GetMemoryP2String()
        {
            string um = "B";
            double size = 0;

            GetMemoryString(this.memoryP2, out size, out um);

            return size.ToString("0.##") + " " + um;
        }

        public string GetMemoryP3String()
        {
            string um = "B";
            double size = 0;

            GetMemoryString(this.memoryP3, out size, out um);

            return size.ToString("0.##") + " " + um;
        }

        public string GetMemoryL4String()
        {
            string um = "B";
            double size = 0;
             
            GetMemoryString(this.memoryL4, out size, out um);            

            return size.ToString("0.##") + " " + um;
        }

        public string GetMemoryFreeString()
        {
            string um = "B";
            double size = 0;

            this.GetMemoryString(this.MemoryFree, out size, out um);            
            
            return size.ToString("0.##") + " " + um;
        }        

        /// <summary>
        /// Picks the largest unit whose threshold the size reaches, using powers of 1024: 1048576
        /// bytes gives 1 MB, while 1048575 stays in KB as about 1024 KB. Every size of 1073741824
        /// or more is shown in GB.
        /// </summary>
        private void GetMemoryString(double originalSize, out double pSize, out string pUm)
        {
            pUm = "B";
            pSize = originalSize;
            if (originalSize < 1024)
            {
                pSize = originalSize;
                pUm = "B";
            }
            else if (originalSize < 1048576)
            {                
                pSize = originalSize / System.Convert.ToDouble(1024);
                pUm = "KB";
            }
            else if (originalSize < 1073741824)
            {                
                pSize = originalSize / System.Convert.ToDouble(1024) / System.Convert.ToDouble(1024);
                pUm = "MB";
            }
            else
            {                
                pSize = originalSize / System.Convert.ToDouble(1024) / System.Convert.ToDouble(1024) / System.Convert.ToDouble(1024);
                pUm = "GB";
            }
        }

        /// <summary>
        /// Recalculates because the widths are absolute pixels taken from ActualWidth, which is
        /// only known after layout.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.CalculateAreas();
        }
    }
}
