/*
 * Edits an RSS feed settings object through a popup control. Init loads the object's mode, URL and
 * two timeouts into an option set, text boxes and paired track bars, with the initializing flag
 * set so the ValueChanged handlers ignore these programmatic changes. After that, each handler
 * writes the user's change into settings and mirrors it to the paired control. The test button
 * builds a feeder from the current settings and fills the example list with five headlines.
 * Handlers use settings without a null check, so before Init supplies an object, a user edit
 * raises an exception that is caught and logged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using GigaTouch;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;

namespace GigaTouch.PopupScreen
{
    public partial class RssSettingsPopup : UserControl
    {
        /// <summary>
        /// Bounds are applied to the track bars and labels in Init and checked by the text
        /// handlers; 15 * 60 gives 900, shown with the localized "Sec" unit.
        /// </summary>
        private const int minFeedTimeout = 10;
        private const int maxFeedTimeout = 15 * 60;
        private const int minItemTimeout = 3;
        private const int maxItemTimeout = 100;

        /// <summary>
        /// Every handler writes into this object, and ResultRssSettings returns this same field.
        /// </summary>
        private RssFeedSettings settings;
        /// <summary>
        /// True while Init or Close set control values. Each handler checks it first, so loading
        /// values does not write them back into settings or bounce between text box and slider.
        /// </summary>
        private bool initializing;
        internal RssFeedSettings ResultRssSettings => settings;
        
        #region Initialization

        public RssSettingsPopup()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns Ok, or the code from WriteException if any step throws. initializing is reset
        /// after the catch, so handlers work again even after a failed load. With null settings,
        /// only the mode is reset; the text boxes stay empty and the sliders keep their previous
        /// values.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init (string pTitle, string pInstructions, RssFeedSettings pSettings)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                initializing = true;
                // Clear blanks the label texts, so InitTextes and the title and instructions must
                // come after it.
                Clear();
                InitTextes();
                lblTitle.Text = pTitle;
                lblInstructions.Text = pInstructions;

                settings = pSettings;
                
                // The ranges are set before the slider values below are assigned from settings.
                trkFeedTimeout.MinValue = minFeedTimeout;
                lblMinFeedTimeout.Text = minFeedTimeout.ToString();
                trkFeedTimeout.MaxValue = maxFeedTimeout;
                lblMaxFeedTimeout.Text = maxFeedTimeout.ToString();
                trkItemTimeout.MinValue = minItemTimeout;
                lblMinItemTimeout.Text = minItemTimeout.ToString();
                trkItemTimeout.MaxValue = maxItemTimeout;
                lblMaxItemTimeout.Text = maxItemTimeout.ToString();

                if (settings != null)
                {
                    // A mode outside these three cases leaves index 0, which Clear already
                    // selected.
                    switch (settings.Mode)
                    {
                        case GigaTouchGlobal.RssFeedMode.Disabled:
                            optRssFeedMode.CheckedIndex = 0;
                            break;
                        case GigaTouchGlobal.RssFeedMode.Offline:
                            optRssFeedMode.CheckedIndex = 1;
                            break;
                        case GigaTouchGlobal.RssFeedMode.Online:
                            optRssFeedMode.CheckedIndex = 2;
                            break;
                    }
                    txtUrlValue.Text = settings.Url;
                    txtFeedTimeout.Text = settings.FeedTimeout.ToString();
                    trkFeedTimeout.Value = settings.FeedTimeout;
                    txtItemTimeout.Text = settings.ItemTimeout.ToString();
                    trkItemTimeout.Value = settings.ItemTimeout;
                }
                else
                {
                    optRssFeedMode.CheckedIndex = 0;
                }
            }

            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            initializing = false;
            return result;
        }
        private void InitTextes ()
        {
            // Item indexes 0, 1 and 2 match the designer data values and the index-to-mode mapping
            // in Init and optRssFeedMode_ValueChanged.
            optRssFeedMode.Items[0].DisplayText = LocalizationManager.GetString("Disabled");
            optRssFeedMode.Items[1].DisplayText = LocalizationManager.GetString("Offline");
            optRssFeedMode.Items[2].DisplayText = LocalizationManager.GetString("Online");

            cmdUrlTest.Text = LocalizationManager.GetString("TestUrl");
            lblUrlTitle.Text = LocalizationManager.GetString("Url");
            lblFeedTimeoutTitle.Text = LocalizationManager.GetString("FeedRefresh");
            lblItemTimeoutTitle.Text = LocalizationManager.GetString("ItemRefresh");

            lblFeedTimeoutUm.Text = LocalizationManager.GetString("Sec");
            lblItemTimeoutUm.Text = LocalizationManager.GetString("Sec");
        }

        /// <summary>
        /// Does not reset the track bars or settings. Changing CheckedIndex and the texts raises
        /// ValueChanged, so callers set initializing around this call, as Init and Close do.
        /// </summary>
        internal void Clear ()
        {
            optRssFeedMode.CheckedIndex = 0;

            lblTitle.Text = "";
            lblInstructions.Text = "";
            lblUrlTitle.Text = "";
            lblFeedTimeoutTitle.Text = "";
            lblItemTimeoutTitle.Text = "";

            lblFeedTimeoutUm.Text = "";
            lblItemTimeoutUm.Text = "";

            txtUrlValue.Text = "";
            txtFeedTimeout.Text = "";
            txtItemTimeout.Text = "";
            lstFeedExample.Items.Clear();
        }
        internal void Close()
        {
            initializing = true;
            Clear();
            initializing = false;
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Setting the text re-enters txtFeedTimeout_ValueChanged, which parses the same number,
        /// stores it again and assigns the slider the value it already has.
        /// </summary>
        private void trkFeedTimeout_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    settings.FeedTimeout = trkFeedTimeout.Value;
                    txtFeedTimeout.Text = trkFeedTimeout.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        private void trkItemTimeout_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    settings.ItemTimeout = trkItemTimeout.Value;
                    txtItemTimeout.Text = trkItemTimeout.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Worked cases: "45" is stored and moves the slider; "5" parses but is below 10, so
        /// settings and slider stay unchanged and the text is left as typed; "abc" or an emptied
        /// box is replaced at once with the slider value, such as "30".
        /// </summary>
        private void txtFeedTimeout_ValueChanged(object sender, EventArgs e)
        {
            var intVal = 0;

            try
            {
                if (!initializing)
                {
                    if (int.TryParse(txtFeedTimeout.Text, out intVal))
                    {
                        if (intVal >= minFeedTimeout && intVal <= maxFeedTimeout)
                        {
                            settings.FeedTimeout = intVal;
                            trkFeedTimeout.Value = intVal;
                        }
                    }
                    else
                    {
                        txtFeedTimeout.Text = trkFeedTimeout.Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        private void txtItemTimeout_ValueChanged(object sender, EventArgs e)
        {
            var intVal = 0;

            try
            {
                if (!initializing)
                {
                    if (int.TryParse(txtItemTimeout.Text, out intVal))
                    {
                        // Values outside 3..100 are not stored; above 100 the text goes back to
                        // the slider's value.
                        if (intVal >= minItemTimeout && intVal <= maxItemTimeout)
                        {
                            settings.ItemTimeout = intVal;
                            trkItemTimeout.Value = intVal;
                        }
                        else if (intVal > maxItemTimeout)
                        {
                            txtItemTimeout.Text = trkItemTimeout.Value.ToString();
                        }
                    }
                    else
                    {
                        // Text that does not parse, including an empty box, is replaced with the
                        // slider's value. The replacement re-enters this handler and is stored as
                        // a valid number.
                        txtItemTimeout.Text = trkItemTimeout.Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// The example list is emptied because its headlines came from the previous URL.
        /// </summary>
        private void txtUrlValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    settings.Url = txtUrlValue.Text;
                    lstFeedExample.Items.Clear();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Reads the feed with the current, unsaved settings, so the user can check a URL before
        /// the caller takes the result.
        /// </summary>
        private void cmdUrlTest_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RssFeeder rssFeeder = null;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (!initializing)
                {
                    lstFeedExample.Items.Clear();
                    rssFeeder = new GigaTouchGlobal.RssFeeder();
                    ret = rssFeeder.Init(settings);
                    // GetFeed runs only if Init succeeded; one failure code carries through to the
                    // message below.
                    if (ret == GigaTouchGlobal.RetCodes.Ok) ret = rssFeeder.GetFeed();
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The first headline comes from FirstNewsString and the next four from
                        // NextNewsString, giving five entries in all.
                        lstFeedExample.Items.Add(rssFeeder.FirstNewsString);
                        lstFeedExample.Items.Add(rssFeeder.NextNewsString);
                        lstFeedExample.Items.Add(rssFeeder.NextNewsString);
                        lstFeedExample.Items.Add(rssFeeder.NextNewsString);
                        lstFeedExample.Items.Add(rssFeeder.NextNewsString);
                    }
                    // Close runs on both success and failure codes, but an exception thrown
                    // earlier jumps to the catch and skips it.
                    rssFeeder.Close();

                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Any partial entries are removed so that only the localized connection
                        // error shows.
                        lstFeedExample.Items.Clear();
                        lstFeedExample.Items.Add(LocalizationManager.GetString("BadFeederConnection"));
                    }
                }
            }

            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Maps option index 0, 1 and 2 to Disabled, Offline and Online; any other index leaves
        /// settings.Mode unchanged.
        /// </summary>
        private void optRssFeedMode_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    switch (optRssFeedMode.CheckedIndex)
                    {
                        case 0:
                            settings.Mode = GigaTouchGlobal.RssFeedMode.Disabled;
                            break;
                        case 1:
                            settings.Mode = GigaTouchGlobal.RssFeedMode.Offline;
                            break;
                        case 2:
                            settings.Mode = GigaTouchGlobal.RssFeedMode.Online;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
