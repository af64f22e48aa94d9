/*
 * Shows a titled list of test results in an explorer bar, with one group per result colored by its
 * status and its detail lines as items. Init always clears the control before rebuilding it, Clear
 * and Close empty it, and GetContent turns the displayed groups and items back into tab-indented
 * text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class ResultPopup : UserControl
    {
        /// <summary>
        /// Icon picked by the status switch in Init and applied to every detail item of that group;
        /// as a field it keeps its value across results and calls, so a status the switch does not
        /// match reuses the last icon.
        /// </summary>
        private Image itemIcon;

        public ResultPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns Ok unless an exception is thrown, in which case the code from WriteException is
        /// returned. A null pContent leaves the control cleared with an empty title.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pTitle, List<TestResult> pContent)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Only the matched statuses reassign this, so an unmatched status keeps the previous
            // group's color, or Silver for the first one.
            Color col = Color.Silver;
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup grp = null;
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem itm = null;
            try
            {
                // Clearing first removes the designer's sample groups and any earlier result, so
                // repeated calls replace rather than append.
                Clear();
                if (pContent != null)
                {
                    lblTitle.Text = pTitle;

                    if (pContent != null)
                    {
                        for (int i = 0; i < pContent.Count; i++)
                        {
                            // Null entries are skipped and create no group.
                            if (pContent[i] != null)
                            {
                                grp = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
                                ultraExplorerBar1.Groups.Add(grp);

                                switch (pContent[i].Status)
                                {
                                    default:
                                        break;
                                    case GigaTouchGlobal.TestResultStatus.NotRun:
                                        col = Color.Silver;
                                        itemIcon = Properties.Resources.cmdNext;
                                        break;
                                    case GigaTouchGlobal.TestResultStatus.Running:
                                        col = Color.White;
                                        itemIcon = Properties.Resources.cmdNext;
                                        break;
                                    case GigaTouchGlobal.TestResultStatus.Passed:
                                        col = Color.LightGreen;
                                        itemIcon = Properties.Resources.cmdNext;
                                        break;
                                    case GigaTouchGlobal.TestResultStatus.Warnings:
                                        col = Color.Goldenrod;
                                        itemIcon = Properties.Resources.Warning;
                                        break;
                                    case GigaTouchGlobal.TestResultStatus.Errors:
                                        col = Color.Tomato;
                                        itemIcon = Properties.Resources.Warning;
                                        break;
                                }
                                // Status only sets the second gradient color of the header; the
                                // rest comes from the bar-wide header appearance.
                                grp.Settings.AppearancesSmall.HeaderAppearance.BackColor2 = col;

                                grp.Text = pContent[i].Title;

                                if (pContent[i].Details != null)
                                {
                                    // The loop is bounded by the result's Count, not by the length
                                    // of Details, and indexes Details with it.
                                    if (pContent[i].Count > 0)
                                    {
                                        for (int j = 0; j < pContent[i].Count; j++)
                                        {
                                            itm = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
                                            grp.Items.Add(itm);
                                            itm.Text = pContent[i].Details[j];
                                            itm.Settings.AppearancesSmall.Appearance.Image = itemIcon;
                                        }
                                    }
                                    else
                                    {
                                        // A group with no items hides its expansion indicator, so
                                        // it doesn't look expandable.
                                        grp.Settings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
                                    }
                                }
                                else
                                {
                                    grp.Settings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.False;
                                }

                                // Only results with Errors start expanded, so failing details show
                                // without a click.
                                grp.Expanded = pContent[i].Status==GigaTouchGlobal.TestResultStatus.Errors;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;      
        }

        internal void Clear()
        {
            lblTitle.Text = "";
            ultraExplorerBar1.Groups.Clear();
        }

        /// <summary>
        /// Closing only empties the control, exactly as Clear does.
        /// </summary>
        internal void Close()
        {
            Clear();
        }

        /// <summary>
        /// For title "T", one group "G" and one item "I", the result is "T", newline, tab "G",
        /// newline, two tabs "I".
        /// </summary>
        internal string GetContent()
        {
            string retVal = "";

            retVal = lblTitle.Text;
            for (int i = 0; i < ultraExplorerBar1.Groups.Count; i++)
            {
                // The newline is skipped only while nothing has been written yet, which happens
                // just for the first group under an empty title; after that, the tab prefix keeps
                // retVal non-empty.
                if (retVal != "")
                    retVal += Environment.NewLine;
                retVal += "\t" + ultraExplorerBar1.Groups[i].Text;

                for (int j=0;j<ultraExplorerBar1.Groups[i].Items.Count;j++)
                {
                    if (retVal != "")
                        retVal += Environment.NewLine;
                    retVal += "\t\t" + ultraExplorerBar1.Groups[i].Items[j].Text;
                }
            }

            return retVal;

        }

    }
}
