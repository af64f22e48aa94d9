/*
 * Declares three nested enums private to the popup; each lists None first, so it takes value zero
 * and is the default for any unset field.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using System;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class EditPromotionPopup : UserControl
    {
        #region Enum

        enum PromotionTimeBand
        {
            None,
            A,
            B,
            C,
        }

        enum PromotionMessageInfo
        {
            None,
            Name,
        }

        /// <summary>
        /// Prices and PriceLines are separate members, so the two can be told apart.
        /// </summary>
        enum ProductPriceInfo
        {
            None,
            Prices,
            PriceLines,
        }

        #endregion
    }
}
