/*
 * Prints one screen of a package as a single page. The constructors store the package, screen id
 * and zoom, then build a PrintDocument whose PrintPage event is handled here; the four-argument
 * constructor does this only when the package is set and its screen variables load. PreparePrint
 * reads the printable area, and Print starts the job, storing any failure text in ErrorMessage.
 * Each page event renders the screen to a bitmap, draws it at the margins' top-left corner, raises
 * ScreenPrintEnd and ends the job, so margins should be set through SetMargins before printing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Printing;
using System.Drawing.Text;
using GigaTouch.Editors;
using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.Package;
using GigaTouch.Localization;

namespace GigaTouch
{
    public class PrintModule
    {
        #region Class fields and properties
        /// <summary>
        /// Empty means the last Print or PreparePrint succeeded; both methods decide their result
        /// by comparing this to "".
        /// </summary>
        private String msg = "";
        public String ErrorMessage => msg;

        /// <summary>
        /// Null until SetMargins runs. It is copied into the page settings only if set before
        /// InitPrintModule, but it is read on every page as the drawing offset.
        /// </summary>
        Margins margins;
        /// <summary>
        /// Defaults kept until SetSizes overwrites them.
        /// </summary>
        int labelHeight = 30;
        int labelWidth = 40;
        PrintDocument pDocument;
        public PrintDocument PDocument => pDocument;

        PrinterSettings printerSettings;
        public PrinterSettings ActualPrinterSettings => (PrinterSettings)printerSettings.Clone();

        Pen normalPen;
        Pen thoughtPen;
        Brush blackBrush;
        Font smallFont;
        Font normalFont;
        Font bigFont;

        private GigaTouch.Package.Package pack;
        public GigaTouch.Package.Package MMI
        {
            get { return pack; }
            set { pack = value; }
        }

        /// <summary>
        /// -1 until a constructor with a package supplies a real screen id.
        /// </summary>
        private int screenId = -1;
        public Int32 ScreenId
        {
            get { return screenId; }
            set { screenId = value; }
        }

        private decimal zoomFactor = (decimal)1.0;
        public decimal ZoomFactor
        {
            get { return zoomFactor; }
            set { zoomFactor = value; }
        }

        private ScreenVariables screenVariables;
        private float pageWidth;
        private float pageHeight;
        private int pagePrinted;

        private string basePath = "";
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintModule"/> class.
        /// </summary>
        public PrintModule()
        {
            this.InitPrintModule();
        }

        /// <summary>
        /// Initialised when the instance is built, then captured again by BeginPrint and restored
        /// by EndPrint around each page.
        /// </summary>
        Cursor oldCursor = Cursor.Current;
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintModule"/> class.
        /// </summary>
        public PrintModule(string pBasePath, GigaTouch.Package.Package pPack, Int32 pScreenId, decimal pZoomFactor)
        {
            try
            {
                this.basePath = pBasePath;
                this.pack = pPack;
                this.zoomFactor = pZoomFactor;
                // Without a package, InitPrintModule is never called here, so no PrintDocument is
                // built.
                if (pPack != null)
                {
                    this.screenId = pScreenId;
                    // The screen variables must load successfully before the document is built; on
                    // any other return code the document is not created.
                    if (pPack.MMI.GetScreenVariables(this.screenId, out this.screenVariables) == GigaTouchGlobal.RetCodes.Success)
                    {
                        this.InitPrintModule();
                    }
                }
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
        }
        #endregion

        #region Class methods        
        /// <summary>
        /// Builds the drawing styles and the PrintDocument. The document is named from the package
        /// and the screen description, or falls back to a fixed name. It copies margins only if
        /// they already exist, so margins set later affect only the drawing offset.
        /// StandardPrintController is used for the job.
        /// </summary>
        private void InitPrintModule()
        {
            this.SetupStyles();
            this.pDocument = new PrintDocument();
            if (pack != null)
                pDocument.DocumentName = pack.Name + " - screen " + pack.MMI.GetScreenDescription(screenId);
            else pDocument.DocumentName = "Screen001";
            pDocument.PrinterSettings = this.printerSettings;
            pDocument.PrintController = new StandardPrintController();
            if (margins != null)
            {
                pDocument.DefaultPageSettings.Margins.Top = margins.Top;
                pDocument.DefaultPageSettings.Margins.Left = margins.Left;
                pDocument.DefaultPageSettings.Margins.Bottom = margins.Bottom;
                pDocument.DefaultPageSettings.Margins.Right = margins.Right;
            }
            // Subscribed once per document; each page event runs the whole render and end
            // sequence.
            pDocument.PrintPage += new PrintPageEventHandler(pDocument_PrintPage);
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public Boolean Print()
        {
            bool RetVal = false;

            msg = "";
            // Any exception from the print job, including one from the page handler that escapes
            // its own catch blocks, is logged and its message is kept for ErrorMessage.
            try
            {
                this.pDocument.Print();
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
                msg = Excp.Message;
            }
            RetVal = (msg == "");
            return RetVal;
        }

        /// <summary>
        /// Prepares the print.
        /// </summary>
        public Boolean PreparePrint()
        {
            // msg is not cleared here, so a message left by an earlier failed Print also makes
            // this return false.
            bool RetVal = false;

            try
            {
                if (pack != null)
                {
                    try
                    {
                        // In landscape the printable area's width and height are swapped, so
                        // pageWidth always measures the screen's horizontal extent as printed.
                        if (!pDocument.DefaultPageSettings.Landscape)
                        {
                            this.pageWidth = pDocument.DefaultPageSettings.PrintableArea.Width;
                            this.pageHeight = pDocument.DefaultPageSettings.PrintableArea.Height;
                        }
                        else
                        {
                            this.pageWidth = pDocument.DefaultPageSettings.PrintableArea.Height;
                            this.pageHeight = pDocument.DefaultPageSettings.PrintableArea.Width;
                        }
                    }
                    catch (Exception Excp)
                    {
                        GigaTouchGlobal.WriteException(Excp);
                    }
                }
                else
                {
                    GigaTouchGlobal.WriteLog("Problem printing screen: labels not set!");
                    // Sets msg so the result below is false and ErrorMessage carries the localized
                    // reason.
                    msg = LocalizationManager.GetString("NoPrintSource");
                }
                RetVal = (msg == "");
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
            return RetVal;
        }

 
        #endregion

        #region Events

        public event EventHandler<ScreenPrintEndEventArgs> ScreenPrintEnd;
        protected virtual void OnScreenPrintEnd(ScreenPrintEndEventArgs e)
        {
            try
            {
                // Copying to a local keeps the null check and the call on the same delegate even
                // if subscribers change in between. Handler exceptions are logged and not passed
                // back to the printing code.
                EventHandler<ScreenPrintEndEventArgs> handler = ScreenPrintEnd;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
        }

        /// <summary>
        /// Handles the PrintPage event of the pDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Drawing.Printing.PrintPageEventArgs"/> instance containing the event data.</param>
        private void pDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // EndPrint resets pagePrinted to zero at the end of every page, so this is true on
            // each page event.
            if (this.pagePrinted == 0)
            {
                this.BeginPrint(e.Graphics);
            }
            e.HasMorePages = ContinuePrint(e.Graphics);
            this.EndPrint();
            // Overrides the ContinuePrint result, so the job ends after this page whatever was
            // drawn.
            e.HasMorePages = false;
        }


        #endregion

        #region Print Logic

        /// <summary>
        /// Begins the print.
        /// </summary>
        private void BeginPrint(Graphics G)
        {
            // Display units on a printer are hundredths of an inch, the same unit Margins uses, so
            // the image lands exactly at the margin offset.
            G.PageUnit = GraphicsUnit.Display;
            G.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Saved so that EndPrint can restore the cursor after the wait cursor shown during
            // rendering.
            this.oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Prints the page.
        /// </summary>
        /// <param name="G">The G graphic.</param>
        private Boolean ContinuePrint(Graphics G)
        {
            // Renders the screen through a fresh editorScreens and draws the resulting bitmap. It
            // returns true only when Init and PrintScreen both report success.
            Boolean RetVal = false;
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Fail;
            editorScreens EditorScreens;
            Bitmap printResult = null;
            try
            {
                Exception Excp = null;

                EditorScreens = new editorScreens();
                if (pack!=null)
                {
                    // Scales the user zoom by 72/96; for example, a zoom of 1.0 gives 0.75 and 1.5
                    // gives 1.125.
                    decimal printZoomFactor = (zoomFactor * (decimal)72) / (decimal)96;
                    RetCode = EditorScreens.Init(this.screenId, printZoomFactor, ScreenElement.PreviewElementPlacement.ObjectEditor);
                    if (RetCode == GigaTouchGlobal.RetCodes.Success)
                    {
                        RetCode = EditorScreens.PrintScreen(out printResult);                      
                        if (RetCode==GigaTouchGlobal.RetCodes.Success && printResult!=null)
                        {
                            // margins must have been set beforehand; if it is null, the exception
                            // is caught below and the page stays blank.
                            G.DrawImage(printResult,new Point( margins.Left, margins.Top));
                        }
                    }
                }
                // Without a package, RetCode keeps its initial Fail value and the page is reported
                // as not printed.
                if (RetCode == GigaTouchGlobal.RetCodes.Success)
                {
                    RetVal = true;
                    // Switched only after the bitmap has been drawn, so it does not affect the
                    // image's position.
                    G.PageUnit = GraphicsUnit.Point;
                }
                else
                {
                    RetVal = false;
                    RetCode = GigaTouchGlobal.WriteException(Excp);
                }
                
            }
            catch (Exception Excp)
            {
                RetVal = false;
                RetCode = GigaTouchGlobal.WriteException(Excp);
            }
            return RetVal;
        }

        /// <summary>
        /// Ends the print.
        /// </summary>
        private void EndPrint()
        {
            try
            {
                // Subscribers receive the current pagePrinted value, which is reset to zero
                // immediately afterwards.
                this.OnScreenPrintEnd(new ScreenPrintEndEventArgs(this.pagePrinted));

                this.pagePrinted = 0;
                Cursor.Current = oldCursor;
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
        }
        #endregion

      
      

        #region Dispose method
        /// <summary>
        /// Only drops references to the document, drawing objects and package. After this call,
        /// Print fails with a logged error because pDocument is null.
        /// </summary>
        internal void Dispose()
        {
            pDocument = null;
            normalPen = null;
            thoughtPen = null;
            blackBrush = null;
            smallFont = null;
            normalFont = null;
            bigFont = null;
            pack = null;
        }
        #endregion

        #region Set styles and dimension methods
        /// <summary>
        /// Sets up the styles.
        /// </summary>
        private void SetupStyles()
        {
            // All pens share this black brush; fonts use the generic sans-serif family at three
            // sizes.
            this.blackBrush = new SolidBrush(Color.Black);
            this.normalPen = new Pen(blackBrush, 1.0f);
            this.thoughtPen = new Pen(blackBrush, 1.5f);
            this.smallFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
            this.normalFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            this.bigFont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
        }

        /// <summary>
        /// Sets the margins.
        /// </summary>
        /// <param name="ptopMargin">The ptop margin.</param>
        /// <param name="pleftMargin">The pleft margin.</param>
        /// <param name="pbottomMargin">The pbottom margin.</param>
        /// <param name="prightMargin">The pright margin.</param>
        public void SetMargins(Int32 ptopMargin, Int32 pleftMargin, Int32 pbottomMargin, Int32 prightMargin)
        {
            try
            {
                // The Margins object is created once and then updated in place, so calls after the
                // first keep the same instance.
                if (margins == null)
                {
                    margins = new Margins();
                }
                margins.Top = ptopMargin;
                margins.Left = pleftMargin;
                margins.Bottom = pbottomMargin;
                margins.Right = prightMargin;
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
        }

        /// <summary>
        /// Sets the margins.
        /// </summary>
        /// <param name="pMargins">The p margins.</param>
        public void SetMargins(Margins pMargins)
        {
            try
            {
                if (margins == null)
                {
                    margins = new Margins();
                }
                // Values are copied field by field, so later changes to pMargins do not affect
                // this instance. A null pMargins is logged through the catch, and a Margins object
                // created just above keeps its default values.
                margins.Top = pMargins.Top;
                margins.Left = pMargins.Left;
                margins.Bottom = pMargins.Bottom;
                margins.Right = pMargins.Right;
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
        }

        /// <summary>
        /// Sets the sizes.
        /// </summary>
        /// <param name="pScreenHeight">Height of the screen.</param>
        /// <param name="pScreenWidth">Width of the screen.</param>
        public void SetSizes(int pScreenHeight, Int32 pScreenWidth)
        {
            try
            {
                // The parameter order is height then width, the reverse of the field declaration
                // order.
                this.labelHeight = pScreenHeight;
                this.labelWidth = pScreenWidth;
            }
            catch (Exception Excp)
            {
                GigaTouchGlobal.WriteException(Excp);
            }
        }
        #endregion
    }
}
