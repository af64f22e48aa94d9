/*
 * Handles the multimedia editor's media grid and its right-hand preview pane. Activating a grid
 * row loads the picture or animation it names, and the animation buttons, trackbars and combos
 * then drive the loaded animation. Row activation fills the shared fields actualPicture,
 * actualAnimation, tmpGifFile and the design sizes, then calls DrawPicture or DrawAnimation(true),
 * which read those fields. A GIF animation is shown from a temporary copy in rightGifHost; any
 * other animation plays in an AnimationElement inside rightElementHost, whose open, update and end
 * events feed the frame trackbar, the duration field and the button states. Play clears
 * AnimationControlsEnabled, and the frame-rate, duration and frame-seek handlers do nothing until
 * Stop or a redraw sets it again.
 */
using System;
using System.Drawing;
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using System.IO;
using System.Windows.Forms;
using GigaTouch.Localization;


namespace GigaTouch.Editors
{
    public partial class editorMultimedia : editorGeneric
    {


        #region *** Grid Events ***

        /// <summary>
        /// Runs whenever grid activation moves to a row. A filter row clears lastSelectedRow and
        /// reports no selection. Any other row whose Cells is non-null is stored in lastSelectedRow
        /// and previewed according to actualMediaType. It is then reported as selected with
        /// RowSelected(..., true), even when its Name cell is DBNull and nothing was drawn.
        /// </summary>
        private void grdMedia_AfterRowActivate(object sender, EventArgs e)
        {
            string sMediaName = "";

            try
            {
                if (grdMedia.ActiveRow != null)
                {
                    if (grdMedia.ActiveRow.IsFilterRow)
                    {
                        lastSelectedRow = null;
                        RowSelected(this, new EditorRowSelectedEventArgs(-1, -1, false));
                    }
                    else
                    {
                        if (grdMedia.ActiveRow.Cells != null)
                        {
                            lastSelectedRow = grdMedia.ActiveRow;

                            switch (actualMediaType)
                            {
                                case GigaTouchGlobal.MediaType.Picture:
                                    // A DBNull Name means the row names no file, so nothing is
                                    // redrawn and the previewer keeps what it showed before.
                                    if (grdMedia.ActiveRow.Cells[columnName_Name].Value != DBNull.Value)
                                    {
                                        // The previewer is resized before DrawPicture, which reads
                                        // rightElementHost's width and height when it loads the
                                        // picture.
                                        ResizePreviewer();

                                        // Path and Name are joined with a backslash: Path
                                        // "C:\Media" and Name "logo.png" give "C:\Media\logo.png".
                                        sMediaName = grdMedia.ActiveRow.Cells[columnName_Path].Value + "\\" + grdMedia.ActiveRow.Cells[columnName_Name].Value;

                                        actualPicture = sMediaName;
                                        // The unboxing casts need int values in the design-size
                                        // cells. DBNull or any other type throws and ends in the
                                        // catch below, after actualPicture has already been
                                        // changed.
                                        actualPictureDesignWidth = (int)grdMedia.ActiveRow.Cells[columnName_DesignWidth].Value;
                                        actualPictureDesignHeight = (int)grdMedia.ActiveRow.Cells[columnName_DesignHeight].Value;

                                        DrawPicture();
                                    }
                                    break;

                                case GigaTouchGlobal.MediaType.Animation:
                                    if (grdMedia.ActiveRow.Cells[columnName_Name].Value != DBNull.Value)
                                    {
                                        // The waiting indicator opened here is closed by
                                        // EndWaiting after DrawAnimation returns.
                                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Preview"), LocalizationManager.GetString("Loading") + " " + grdMedia.ActiveRow.Cells[columnName_Name].Value + "..", false);
                                        // The current animation is stopped first, which resets its
                                        // trackbar, its buttons and AnimationControlsEnabled
                                        // before the element is replaced.
                                        cmdAniStop_Click(this, new EventArgs());
                                        ResizePreviewer();

                                        sMediaName = grdMedia.ActiveRow.Cells[columnName_Path].Value + "\\" + grdMedia.ActiveRow.Cells[columnName_Name].Value;

                                        // Volume and frame-rate controls are hidden for a .GIF
                                        // file and shown for every other extension.
                                        // ToUpperInvariant makes the test case-insensitive, so
                                        // ".gif" counts too.
                                        lblAniVolumeTitle.Visible = !(SystemUtil.GetFileExtension(sMediaName).ToUpperInvariant() == ".GIF");
                                        lblAniVolumeValue.Visible = !(SystemUtil.GetFileExtension(sMediaName).ToUpperInvariant() == ".GIF");
                                        trkAniVolume.Visible = !(SystemUtil.GetFileExtension(sMediaName).ToUpperInvariant() == ".GIF");
                                        cmbAniFrameRate.Visible = !(SystemUtil.GetFileExtension(sMediaName).ToUpperInvariant() == ".GIF");
                                        lblAniSpeedTitle.Visible = !(SystemUtil.GetFileExtension(sMediaName).ToUpperInvariant() == ".GIF");

                                        actualAnimation = sMediaName;
                                        // The TemporaryFile cell holds a GIF copy made by an
                                        // earlier DrawAnimation call. An empty tmpGifFile makes
                                        // DrawAnimation create a new copy.
                                        if (grdMedia.ActiveRow.Cells[columnName_TemporaryFile].Value != DBNull.Value)
                                        {
                                            tmpGifFile = (string)grdMedia.ActiveRow.Cells[columnName_TemporaryFile].Value;
                                        }
                                        else
                                        {
                                            tmpGifFile = "";
                                        }

                                        // Passing true makes DrawAnimation discard the previous
                                        // AnimationElement and reset the zoom for the new file.
                                        DrawAnimation(true);
                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    break;
                            }
                            RowSelected(this, new EditorRowSelectedEventArgs(-1, -1, true));
                        }
                        else
                        {
                            RowSelected(this, new EditorRowSelectedEventArgs(-1, -1, false));
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// EditorRowRightClick is raised only for the right button and only when a handler is
        /// attached. Any media type other than Picture is reported as the Animation editor type,
        /// and e.Location is relative to the grid.
        /// </summary>
        private void grdMedia_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (EditorRowRightClick != null)
                {
                    if (e != null)
                    {
                        if (e.Button == MouseButtons.Right)
                        {
                            EditorRowRightClick(this, new EditorRowRightClickedEventArgs(actualMediaType == GigaTouchGlobal.MediaType.Picture ? GigaTouchGlobal.EditorType.Picture : GigaTouchGlobal.EditorType.Animation, e.Location));
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Finds the grid row under a point and returns its ids through pId and pLanguageId, which
        /// stay -1 when no suitable row is hit. The return code is Ok unless an exception occurs;
        /// in that case it is whatever WriteException returns.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(Point pClickedPoint, out int pId, out int pLanguageId)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            Point clientPoint;
            Infragistics.Win.UIElement oClickedObject = null;
            RowUIElement oOrderRow = null;
            pId = -1;
            pLanguageId = -1;

            try
            {
                // PointToClient converts the screen point to grid coordinates. The offset from
                // MouseUtilities.CorrectGetPosition is then added to both axes, and
                // ElementFromPoint looks up the innermost UI element at that spot.
                clientPoint = grdMedia.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));

                System.Windows.Point p = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
                p = GigaTouch.Editors.ScreenPreviewer.MouseUtilities.CorrectGetPosition(p);
                oClickedObject = ((Infragistics.Win.UIElement)this.grdMedia.DisplayLayout.UIElement).ElementFromPoint(new System.Drawing.Point(clientPoint.X + (int)p.X, clientPoint.Y + (int)p.Y), Infragistics.Win.UIElementInputType.MouseClick); 

                if (oClickedObject != null)
                {
                    // Hit-testing returns the innermost element, such as a cell or its text. The
                    // loop climbs parents until it reaches a RowUIElement or the root, and the
                    // exact-type test afterwards rejects the root case.
                    while (oClickedObject.GetType() != typeof(Infragistics.Win.UltraWinGrid.RowUIElement) && oClickedObject.Parent != null)
                    {
                        oClickedObject = oClickedObject.Parent;
                    }
                    if (oClickedObject.GetType() == typeof(RowUIElement))
                    {
                        oOrderRow = (RowUIElement)oClickedObject;
                        if (oOrderRow.Row != null && oOrderRow.Row.Cells.Count > 0)
                        {
                            // The lowest band that yields an Id is band 1, or band 2 when grouped.
                            // Rows in exactly that band also give a LanguageId, while deeper bands
                            // give only an Id. With grouped true, a band 2 row fills both values
                            // and a band 3 row fills only pId.
                            if ( oOrderRow.Row.Band.Index >= 1 + (grouped ? 1 : 0))
                            {
                                // The casts need int cells. A DBNull throws and is logged, so if
                                // only LanguageId fails, pId has already been filled.
                                pId = (int)oOrderRow.Row.Cells[columnName_Id].Value;

                                if (oOrderRow.Row.Band.Index == 1 + (grouped ? 1 : 0))
                                {
                                    pLanguageId = (int)oOrderRow.Row.Cells[columnName_LanguageId].Value;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                rc = GigaTouchGlobal.WriteException(eException);
            }

            return rc;

        }

        #endregion

        #region *** Animation Tools ***

        /// <summary>
        /// Gives the previewer group the height left in previewRightPanel after subtracting the
        /// media-specific controls and the memory group with its splitter. For example, a 600 panel
        /// with 150 of controls and a 100 + 20 memory area leaves 330. For a media type other than
        /// Picture or Animation only the memory area is subtracted. Nothing changes when
        /// Program.GTRedux is set or the right splitter is collapsed.
        /// </summary>
        private void ResizePreviewer()
        {
            int aniHeight = 0;
            int descriptionAndButtonHeight = 0;


            if (!Program.GTRedux && !rightSplitter.Collapsed)
            {
                descriptionAndButtonHeight = grpMemory.Height + splitMemory.Height;
                switch (actualMediaType)
                {
                    case GigaTouchGlobal.MediaType.Picture:
                        aniHeight = grpPictureRightControls.Height;
                        break;

                    case GigaTouchGlobal.MediaType.Animation:
                        aniHeight = grpAnimationRightControls.Height;
                        break;

                    default:
                        break;
                }

                if (grpRightPreviewer.Height != previewRightPanel.Height - aniHeight - descriptionAndButtonHeight)
                {
                    grpRightPreviewer.Height = previewRightPanel.Height - aniHeight - descriptionAndButtonHeight;
                }
            }
        }

        /// <summary>
        /// Starts playback only when the element reports IsReady. Clearing AnimationControlsEnabled
        /// makes the frame-rate, duration and frame-seek handlers ignore input until Stop or a
        /// redraw sets it again.
        /// </summary>
        private void cmdAniPlay_Click(object sender, EventArgs e)
        {
            try
            {
                if (animationElement != null)
                {
                    if (animationElement.IsReady)
                    {
                        AnimationControlsEnabled = false;
                        // The pause box is unchecked so it reads unpaused during playback.
                        // AllowDrop on the frame trackbar is off while playing and is turned back
                        // on by Stop.
                        chkAniRightPause.Checked = false;
                        trkAniRightFrames.AllowDrop = false;

                        // Duration and zoom are applied again right before Play, so playback uses
                        // the current numAniFPS and aniZoom values, whichever path set them.
                        animationElement.StretchDuration = (int)(100 * numAniFPS.Value);
                        animationElement.Zoom = aniZoom;

                        animationElement.Play();
                        // Buttons after starting: Play off, Pause and Stop on.
                        cmdAniRightPlay.Enabled = false;
                        chkAniRightPause.Enabled = true;
                        cmdAniRightStop.Enabled = true;
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Rewinds to frame 0 and restores the idle control state. Row activation uses it to stop
        /// the old animation before loading a new one, and mediaElement_MediaEnded uses it at the
        /// end of playback. It does nothing unless the element exists and is ready.
        /// </summary>
        private void cmdAniStop_Click(object sender, EventArgs e)
        {

            try
            {
                if (animationElement != null)
                {
                    if (animationElement.IsReady)
                    {
                        // DoEvents and a 1 ms sleep let queued window messages run before the
                        // element is stopped.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1);

                        // Pause is unchecked before Stop so the checkbox does not stay checked on
                        // a stopped animation. The button states written at the end of this method
                        // are the ones that remain.
                        chkAniRightPause.Checked = false;
                        animationElement.Stop();

                        // The trackbar goes back to frame 0 and AnimationControlsEnabled is
                        // restored, so frame seeking and frame-rate changes work again.
                        trkAniRightFrames.Value = 0;
                        trkAniRightFrames.AllowDrop = true;

                        AnimationControlsEnabled = true;
                        lblAniFrameValue.Text = animationElement.ActualFrameMessage;

                        cmdAniRightPlay.Enabled = true;
                        chkAniRightPause.Enabled = false;
                        cmdAniRightStop.Enabled = false;
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Pauses or resumes according to the checkbox, reapplying duration and zoom first. Play is
        /// enabled only while paused, and Pause and Stop stay enabled either way. Play, Stop,
        /// DrawAnimation and frame seeking also set chkAniRightPause.Checked.
        /// </summary>
        private void chkAniPause_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (animationElement != null)
                {
                    if (animationElement.IsReady)
                    {
                        animationElement.StretchDuration = (int)(100 * numAniFPS.Value);
                        animationElement.Zoom = aniZoom;
                        animationElement.Pause(chkAniRightPause.Checked);
                        cmdAniRightPlay.Enabled = (chkAniRightPause.Checked);
                        chkAniRightPause.Enabled = true;
                        cmdAniRightStop.Enabled = true;
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Shows actualPicture in the PictureElement hosted by rightElementHost. The element is
        /// built on first use, with its alignment, zoom mode and preview events set, and later
        /// pictures reuse it. Each call sizes it to the host, loads the file, calls
        /// UpdatePicZoomFactor, applies picZoom and fills the size labels. A missing file empties
        /// the element and shows Unknown sizes. A null actualPicture changes nothing, but memory
        /// optimization still runs.
        /// </summary>
        private void DrawPicture()
        {
            try
            {
                if (!Program.GTRedux && !rightSplitter.Collapsed)
                {
                    if (actualPicture != null)
                    {
                        if (File.Exists(actualPicture))
                        {
                            if (pictureElement == null)
                            {
                                // The host's child is cleared before the new element is built, so
                                // whatever the host showed before is detached.
                                rightElementHost.Child = null;
                                pictureElement = new Editors.ScreenPreviewer.PictureElement();
                                pictureElement.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(
                                                  pictureElement_PreviewObjectDoubleClicked);
                                pictureElement.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(
                                                  pictureElement_PreviewObjectRightClick);
                                pictureElement.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(
                                                  pictureElement_PreviewObjectValueChanged);
                                pictureElement.ImageVerticalAlignment = System.Windows.VerticalAlignment.Center;
                                pictureElement.ImageHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                pictureElement.ApplyZoomToPictureBox = false;
                                rightElementHost.Child = pictureElement;
                            }

                            if (pictureElement != null)
                            {
                                pictureElement.SizeX = rightElementHost.Width;
                                pictureElement.SizeY = rightElementHost.Height;
                                pictureElement.LoadPicture(actualPicture);

                                UpdatePicZoomFactor();

                                pictureElement.Zoom = picZoom;

                                // The first label shows the file's own pixel size, such as "800 x
                                // 600 pixel"; the second shows the design size read from the grid
                                // row.
                                lblPicSizeValue.Text = pictureElement.OriginalWidth.ToString() + " x " + pictureElement.OriginalHeight.ToString() + " pixel";
                                lblPicDesignSizeValue.Text = actualPictureDesignWidth.ToString() + " x " + actualPictureDesignHeight.ToString() + " pixel";
                                Application.DoEvents();
                            }
                        }
                        else
                        {
                            if (pictureElement != null)
                            {
                                pictureElement.LoadPicture(null);
                                UpdatePicZoomFactor();
                            }
                            lblPicSizeValue.Text = LocalizationManager.GetString("Unknown");
                            lblPicDesignSizeValue.Text = LocalizationManager.GetString("Unknown");
                        }
                    }
                    GigaTouchGlobal.PerformMemoryOptimization();
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Attached to the PictureElement in DrawPicture. This handler and the next two have empty
        /// bodies, so value changes, right clicks and double clicks on the picture preview have no
        /// effect in this file.
        /// </summary>
        private void pictureElement_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
        {

        }

        private void pictureElement_PreviewObjectRightClick(object sender, PreviewObjectClickedEventArgs e)
        {

        }

        private void pictureElement_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
        {

        }

        /// <summary>
        /// Redraw that keeps the current AnimationElement and aniZoom; the zoom combo's handler
        /// uses it.
        /// </summary>
        private void DrawAnimation()
        {
            DrawAnimation(false);
        }

        /// <summary>
        /// Loads actualAnimation into the right preview. A GIF, as judged by
        /// ConversionManager.MediaNameToMediaFormat, is shown as an image from a temporary copy in
        /// rightGifHost, with the play and frame controls disabled and hidden. Any other format
        /// goes into an AnimationElement in rightElementHost, with those controls shown. With
        /// mediaJustChanged true a fresh element is built and the zoom reset; with false the
        /// existing element is reloaded at aniZoom. Nothing happens when Program.GTRedux is set,
        /// the right splitter is collapsed, or actualAnimation is null.
        /// </summary>
        private void DrawAnimation(bool mediaJustChanged)
        {
            try
            {
                if (!Program.GTRedux)
                {
                    if (!rightSplitter.Collapsed)
                    {
                        if (actualAnimation != null)
                        {
                            if (File.Exists(actualAnimation))
                            {
                                if (GTGlobal.ConversionManager.MediaNameToMediaFormat(actualAnimation) == GigaTouchGlobal.AnimationType.GifAnimation)
                                {
                                    // The copy is made once per file. AfterRowActivate passes in
                                    // the path cached in the row, and an empty value gets a new
                                    // name from TemporaryFilesManager.
                                    if (tmpGifFile == null || tmpGifFile == "")
                                    {
                                        tmpGifFile = TemporaryFilesManager.TempGifNameWithPath;
                                        if (SystemUtil.CopyFile(SystemUtil.GetFilePath(tmpGifFile), SystemUtil.GetFilePath(actualAnimation), SystemUtil.GetFileName_Ext(tmpGifFile), SystemUtil.GetFileName_Ext(actualAnimation), true) == GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            // The temp path is written back only if the active row
                                            // is a data row, not a group-by row, whose Name still
                                            // matches this file. The next activation of that row
                                            // then reuses the copy.
                                            if (grdMedia.ActiveRow != null && grdMedia.ActiveRow.IsDataRow && !grdMedia.ActiveRow.IsGroupByRow && (string)grdMedia.ActiveRow.Cells[columnName_Name].Value == SystemUtil.GetFileName_Ext(actualAnimation))
                                            {
                                                grdMedia.ActiveRow.Cells[columnName_TemporaryFile].Value = tmpGifFile;
                                            }
                                        }
                                    }
                                    // Image.FromFile keeps its file open while the image lives, so
                                    // loading the copy leaves the original GIF file free.
                                    // Backslashes are first swapped for the platform's directory
                                    // separator.
                                    rightGifHost.Image = System.Drawing.Image.FromFile(tmpGifFile.Replace('\\', Path.DirectorySeparatorChar));
                                    rightGifHost.Visible = true;
                                    rightElementHost.Visible = false;
                                    cmdAniRightStop.Enabled = false;
                                    cmdAniRightPlay.Enabled = false;
                                    chkAniRightPause.Enabled = false;

                                    lblAniFrameValue.Visible = false;
                                    lblAniRightFrameTitle.Visible = false;
                                    trkAniRightFrames.Visible = false;
                                    lblAniDurationUm.Visible = false;
                                    lblAniFPSTitle.Visible = false;
                                    numAniFPS.Visible = false;
                                    lblAniRightSizeTitle.Visible = false;
                                    lblAniRightSizeValue.Visible = false;
                                }
                                else
                                {
                                    // A playing element is stopped before it is replaced or
                                    // reloaded. AnimationControlsEnabled stays false until the
                                    // load below finishes.
                                    if (animationElement != null)
                                    {
                                        AnimationControlsEnabled = false;
                                        animationElement.Stop();
                                    }

                                    // Dropping the reference on a media change forces a new
                                    // element, with fresh event subscriptions, for the new file.
                                    if (mediaJustChanged)
                                    {
                                        animationElement = null;
                                    }
                                    if (animationElement == null)
                                    {
                                        // Clearing Child detaches the old element from the host
                                        // before the new one is attached.
                                        rightElementHost.Child = null;
                                        animationElement = new Editors.ScreenPreviewer.AnimationElement();
                                        animationElement.ApplyZoomToAnimationBox = false;
                                        animationElement.AnimationOpened += new EventHandler<AnimationOpenedEventArgs>(
                                                         mediaElement_MediaOpened);
                                        animationElement.AnimationUpdate += new EventHandler<AnimationUpdateEventArgs>(
                                                         mediaElement_MediaUpdate);
                                        animationElement.AnimationEnded += new EventHandler<EventArgs>(
                                                         mediaElement_MediaEnded);
                                        animationElement.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(
                                                         animationElement_PreviewObjectDoubleClicked);
                                        animationElement.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(
                                                         animationElement_PreviewObjectRightClick);
                                        animationElement.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(
                                                         animationElement_PreviewObjectValueChanged);
                                        rightElementHost.Child = animationElement;
                                    }
                                    if (animationElement != null)
                                    {
                                        // The element is closed and its StretchDuration zeroed
                                        // before each load. mediaElement_MediaOpened later sets
                                        // numAniFPS from the new file's frame count.
                                        animationElement.CloseAnimation();
                                        animationElement.StretchDuration = 0;
                                        if (!mediaJustChanged)
                                        {
                                            animationElement.Zoom = aniZoom;
                                        }
                                        else
                                        {
                                            // For a new file the element is sized to the host and
                                            // aniZoom is reset to -1 before being applied, instead
                                            // of keeping the previous file's zoom.
                                            UpdateAniZoomFactor();
                                            animationElement.Width = rightElementHost.Width;
                                            animationElement.Height = rightElementHost.Height;
                                            aniZoom = -1;
                                            animationElement.Zoom = aniZoom;
                                        }

                                        // The volume trackbar's current value is passed in, so the
                                        // new file starts at the chosen volume.
                                        animationElement.LoadAnimation(actualAnimation, trkAniVolume.Value);
                                        lblAniRightSizeValue.Text = animationElement.OriginalWidth.ToString() + " x " + animationElement.OriginalHeight.ToString() + " pixel";
                                        AnimationControlsEnabled = true;
                                        Application.DoEvents();
                                    }

                                    // Non-GIF layout: the element host is shown, the GIF host
                                    // hidden, and the play, frame and duration controls enabled
                                    // and shown.
                                    chkAniRightPause.Checked = false;
                                    rightGifHost.Visible = false;
                                    rightElementHost.Visible = true;
                                    cmdAniRightStop.Enabled = true;
                                    cmdAniRightPlay.Enabled = true;
                                    chkAniRightPause.Enabled = true;

                                    lblAniFrameValue.Visible = true;
                                    lblAniRightFrameTitle.Visible = true;
                                    trkAniRightFrames.Visible = true;
                                    lblAniDurationUm.Visible = true;
                                    lblAniFPSTitle.Visible = true;
                                    numAniFPS.Visible = true;
                                    lblAniRightSizeTitle.Visible = true;
                                    lblAniRightSizeValue.Visible = true;
                                }
                            }
                            else
                            {
                                // For a missing file the element is emptied with
                                // LoadAnimation(null), and both hosts and every animation control
                                // are hidden or disabled.
                                if (animationElement != null)
                                {
                                    animationElement.LoadAnimation(null);
                                }

                                rightGifHost.Visible = false;
                                rightElementHost.Visible = false;
                                cmdAniRightStop.Enabled = false;
                                cmdAniRightPlay.Enabled = false;
                                chkAniRightPause.Enabled = false;

                                lblAniFrameValue.Visible = false;
                                lblAniRightFrameTitle.Visible = false;
                                trkAniRightFrames.Visible = false;
                                lblAniDurationUm.Visible = false;
                                lblAniFPSTitle.Visible = false;
                                numAniFPS.Visible = false;
                                lblAniRightSizeTitle.Visible = false;
                                lblAniRightSizeValue.Visible = false;
                            }

                            // Memory optimization runs for every non-null actualAnimation,
                            // whichever branch was taken.
                            GigaTouchGlobal.PerformMemoryOptimization();
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        private void animationElement_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
        {

        }

        private void animationElement_PreviewObjectRightClick(object sender, PreviewObjectClickedEventArgs e)
        {

        }

        private void animationElement_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
        {

        }

        private void trkAniVolume_ValueChanged(object sender, EventArgs e)
        {

            try
            {
                trkAniVolumeValueChanged();
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// The volume is applied only to a ready element, but the label is always updated, so 75
        /// shows as "75%" even with no animation loaded.
        /// </summary>
        private void trkAniVolumeValueChanged()
        {

            if (actualAnimation != null && animationElement != null)
            {
                if (animationElement.IsReady)
                {
                    animationElement.Volume = trkAniVolume.Value;
                }
            }
            lblAniVolumeValue.Text = trkAniVolume.Value.ToString() + "%";
        }

        private void trkAniZoom_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Seeks to the trackbar position when the user releases it; this is ignored while playback
        /// has AnimationControlsEnabled cleared. Checking pause first leaves the animation paused
        /// at the chosen frame. The seek is skipped when the element already shows that frame.
        /// </summary>
        private void trkAniFrames_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (AnimationControlsEnabled)
                {
                    if (actualAnimation != null && animationElement != null)
                    {
                        if (animationElement.IsReady)
                        {
                            chkAniRightPause.Checked = true;
                            if (trkAniRightFrames.Value != animationElement.ActualFrame)
                            {
                                animationElement.SeekPosition(trkAniRightFrames.Value);
                            }
                            lblAniFrameValue.Text = animationElement.ActualFrameMessage;
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Maps the frame-rate combo's selected index to a value for numAniFPS. Index 0 gives 8
        /// times the frame count, 1 four times, 2 twice, 3 and 7 the count itself, 4 half, 5 a
        /// quarter and 6 an eighth. For 40 frames and index 5 the result is 10. No selection, or
        /// any other index, returns the frame count unchanged.
        /// </summary>
        private double CalculateDurationCS(double totalFrames)
        {
            double retval;

            retval = totalFrames;
            if (cmbAniFrameRate.SelectedRow != null)
            {
                switch (cmbAniFrameRate.SelectedRow.Index)
                {
                    case 0:
                        retval = totalFrames * 8;
                        break;
                    case 1:
                        retval = totalFrames * 4;
                        break;
                    case 2:
                        retval = totalFrames * 2;
                        break;
                    case 3:
                        retval = totalFrames;
                        break;
                    case 4:
                        retval = totalFrames / 2;
                        break;
                    case 5:
                        retval = totalFrames / 4;
                        break;
                    case 6:
                        retval = totalFrames / 8;
                        break;
                    case 7:
                        retval = totalFrames;
                        break;
                }
            }
            else
            {
                retval = totalFrames;
            }
            return retval;
        }

        /// <summary>
        /// Recomputes the duration field from the element's frame count when the frame-rate choice
        /// changes; this is ignored during playback. Only the combo's last entry enables numAniFPS
        /// for manual entry.
        /// </summary>
        private void cmbAniFrameRate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (AnimationControlsEnabled)
                {
                    if (actualAnimation != null && animationElement != null)
                    {
                        if (animationElement.IsReady)
                        {
                            if (cmbAniFrameRate.SelectedRow != null)
                            {
                                numAniFPS.Enabled = (cmbAniFrameRate.SelectedRow.Index == cmbAniFrameRate.Rows.Count - 1);
                                // Convert.ToInt32 rounds to the nearest integer with ties to even.
                                // So 5 frames at index 6 (0.625) become 1, and 20 frames at index
                                // 6 (2.5) become 2.
                                numAniFPS.Value = Convert.ToInt32(CalculateDurationCS(animationElement.TotalFrames * 1));
                                // The time in brackets is numAniFPS × 100 × 10000 ticks, which is
                                // 0.1 s per unit at 100 ns per tick. A value of 25 gives
                                // 25,000,000 ticks, shown as 00:00:02.500. The HH format shows the
                                // time of day, so 24 hours or more wrap around.
                                lblAniDurationUm.Text = LocalizationManager.GetString("cSec") + Environment.NewLine + "(" + string.Format("{0:HH:mm:ss.fff}", new DateTime((long)(numAniFPS.Value * 100) * 10000 * (animationElement.animationType == GigaTouchGlobal.AnimationType.GifAnimation ? 1 : 1))) + ")";
                            }
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// A changed duration reaches a ready element only while AnimationControlsEnabled is set.
        /// Values changed during playback take effect only when Play or the pause checkbox
        /// reapplies them.
        /// </summary>
        private void numAniFPS_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (AnimationControlsEnabled)
                {
                    if (actualAnimation != null && animationElement != null)
                    {
                        if (animationElement.IsReady)
                        {
                            // StretchDuration is 100 × the duration field, as in Play and Pause, so 25 gives 2500.
                            animationElement.StretchDuration = (double)(numAniFPS.Value * 100);
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }


        /// <summary>
        /// Runs when the element has opened a file. It sizes rightElementHost to the media's pixel
        /// size and sets the frame trackbar to 0..TotalFrames − 1, so 120 frames give 0..119. It
        /// then shows the current frame, sets numAniFPS through CalculateDurationCS, fills the
        /// duration label and recalculates the zoom.
        /// </summary>
        private void mediaElement_MediaOpened(object sender, AnimationOpenedEventArgs e)
        {
            try
            {
                lblAniFrameValue.Text = "";
                if (animationElement != null)
                {
                    rightElementHost.Height = e.MediaHeight;
                    rightElementHost.Width = e.MediaWidth;
                    lblAniRightSizeValue.Text = e.MediaWidth.ToString() + " x " + e.MediaHeight.ToString() + " pixel";

                    if (trkAniRightFrames.MaxValue != Convert.ToInt32(animationElement.TotalFrames - 1))
                    {
                        trkAniRightFrames.MaxValue = Convert.ToInt32(animationElement.TotalFrames - 1);
                    }
                    if (trkAniRightFrames.MinValue != 0)
                    {
                        trkAniRightFrames.MinValue = 0;
                    }
                    lblAniFrameValue.Text = animationElement.ActualFrameMessage;
                    // Unlike cmbAniFrameRate_ValueChanged, this has no AnimationControlsEnabled
                    // check, so the duration field follows each newly opened file.
                    numAniFPS.Value = Convert.ToInt32(CalculateDurationCS(animationElement.TotalFrames * 1));
                    lblAniDurationUm.Text = LocalizationManager.GetString("cSec") + Environment.NewLine + "(" + string.Format("{0:HH:mm:ss.fff}", new DateTime((long)(numAniFPS.Value * 100) * 10000 * (animationElement.animationType == GigaTouchGlobal.AnimationType.GifAnimation ? 1 : 1))) + ")";
                    UpdateAniZoomFactor();

                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// Tracks playback progress: keeps the trackbar range at 0..TotalFrames − 1, moves the
        /// thumb to the current frame and refreshes the frame label.
        /// </summary>
        private void mediaElement_MediaUpdate(object sender, AnimationUpdateEventArgs e)
        {
            try
            {
                if (animationElement != null)
                {
                    if (animationElement.IsReady)
                    {
                        if (trkAniRightFrames.MaxValue != Convert.ToInt32(animationElement.TotalFrames - 1))
                        {
                            trkAniRightFrames.MaxValue = Convert.ToInt32(animationElement.TotalFrames - 1);
                        }

                        if (trkAniRightFrames.MinValue != 0)
                        {
                            trkAniRightFrames.MinValue = 0;
                        }

                        // When the current frame lies beyond the range, the maximum is widened to
                        // TotalFrames instead of setting Value. In this call Value is therefore
                        // never assigned above MaxValue.
                        if (trkAniRightFrames.MaxValue < Convert.ToInt32(animationElement.ActualFrame))
                        {
                            trkAniRightFrames.MaxValue = Convert.ToInt32(animationElement.TotalFrames);
                        }
                        else
                        {
                            trkAniRightFrames.Value = Convert.ToInt32(animationElement.ActualFrame);
                        }

                        lblAniFrameValue.Text = animationElement.ActualFrameMessage;

                        // A frame outside 0..TotalFrames − 1 together with a Stop state is treated
                        // as finished playback. The buttons return to the stopped layout: Play on,
                        // Pause and Stop off.
                        if (animationElement.ActualFrame < 0 || animationElement.ActualFrame > Convert.ToInt32(animationElement.TotalFrames - 1))
                        {
                            if (animationElement.ActualAnimationState == System.Windows.Controls.MediaState.Stop)
                            {
                                cmdAniRightPlay.Enabled = true;
                                chkAniRightPause.Enabled = false;
                                cmdAniRightStop.Enabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// The end of the animation goes through the Stop button's handler, which rewinds to frame
        /// 0 and restores the idle controls.
        /// </summary>
        private void mediaElement_MediaEnded(object sender, EventArgs e)
        {
            try
            {
                cmdAniStop_Click(sender, e);
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// A zoom change redraws with the existing element and aniZoom. The redraw is skipped while
        /// initializing, but the dropdown is closed in every case.
        /// </summary>
        private void cmbAniZoom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    DrawAnimation();
                }
                cmbAniZoom.PerformAction(Infragistics.Win.UltraWinGrid.UltraComboAction.CloseDropDown);
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }
        }

        /// <summary>
        /// The picture counterpart redraws through DrawPicture, which calls UpdatePicZoomFactor
        /// before applying picZoom. It is also skipped while initializing, and the dropdown is
        /// always closed.
        /// </summary>
        private void cmbPicZoom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    DrawPicture();
                }
                cmbPicZoom.PerformAction(Infragistics.Win.UltraWinGrid.UltraComboAction.CloseDropDown);
            }
            catch (Exception eException)
            {
                GigaTouchGlobal.WriteException(eException);
            }

        }

        #endregion
    }
}
