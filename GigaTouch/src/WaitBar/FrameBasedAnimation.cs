using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace GigaTouch.WaitBar
{
    /// <summary>
    /// An image that shows its Frames one after the other, over and over, from Start until Stop.
    /// A frame that is null is skipped. ImageFailed is the one of Image.
    /// </summary>
    public class FrameBasedAnimation : Image
    {
        /// <summary>
        /// Time each frame stays on screen.
        /// </summary>
        private static readonly TimeSpan FrameInterval = TimeSpan.FromMilliseconds(200);

        private List<BitmapSource> frames = new List<BitmapSource>();
        private DispatcherTimer timer = null;
        private int currentFrame = -1;

        /// <summary>
        /// Never null until set to null. Changes take effect at the next frame.
        /// </summary>
        public List<BitmapSource> Frames
        {
            get { return frames; }
            set { frames = value; }
        }

        /// <summary>
        /// Shows the first frame at once and the next ones every FrameInterval. Calling it again
        /// restarts from the first frame.
        /// </summary>
        public void Start()
        {
            if (timer == null)
            {
                timer = new DispatcherTimer(DispatcherPriority.Render, this.Dispatcher);
                timer.Interval = FrameInterval;
                timer.Tick += Timer_Tick;
            }
            timer.Stop();
            currentFrame = -1;
            ShowNextFrame();
            timer.Start();
        }

        /// <summary>
        /// Stops on the frame shown.
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                timer.Stop();
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            ShowNextFrame();
        }

        private void ShowNextFrame()
        {
            if (frames == null || frames.Count == 0)
            {
                return;
            }
            for (int i = 0; i < frames.Count; i++)
            {
                currentFrame = (currentFrame + 1) % frames.Count;
                if (frames[currentFrame] != null)
                {
                    this.Source = frames[currentFrame];
                    return;
                }
            }
        }
    }
}
