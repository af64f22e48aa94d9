/*
 * Declares three private enums nested in the EditProductPopup user control. Each has an explicit
 * None member at zero, so a field of any of them left at its default reads as None.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Forms;
using WinForms = System.Windows.Forms;
using System.Windows.Threading;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using Infragistics.Win.UltraWinGrid;

using VallaNex;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using UnhandledExceptionEventArgs = System.UnhandledExceptionEventArgs;
using Cursors = System.Windows.Forms.Cursors;
using System.Drawing;

using SplashScreenSpace;

using AUpdaterCommon;
using Infragistics.Win.UltraWinListView;
using Image = System.Drawing.Image;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Xml.XPath;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Drawing.Drawing2D;
using WinFormsIntegration = System.Windows.Forms.Integration;


using Point = System.Drawing.Point;
using ContentAlignment = System.Drawing.ContentAlignment;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Color = System.Drawing.Color;

namespace GigaTouch.PopupScreen
{
    public partial class EditProductPopup : WinForms.UserControl
    {
        #region Private Enums

        /// <summary>
        /// Values run from 0 to 3. Casting an integer outside that range still gives a value of
        /// this type, but it matches no named member.
        /// </summary>
        private enum ProductMessageInfo
        {
            /// <summary>
            /// Zero, so default(ProductMessageInfo) is None.
            /// </summary>
            None = 0,

            Label = 1,

            Name = 2,

            Description = 3,
        }

        /// <summary>
        /// Values run from 0 to 2, and None is the default.
        /// </summary>
        private enum ProductPicture
        {
            None = 0,

            Selection = 1,

            Info = 2,
        }

        /// <summary>
        /// Values run from 0 to 2, and None is the default.
        /// </summary>
        private enum ProductPriceInfo
        {
            None = 0,

            Prices = 1,

            PriceLines = 2,
        }

        #endregion
    }
}
