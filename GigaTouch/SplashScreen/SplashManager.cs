using System;
using System.Threading;
using System.Windows.Forms;

namespace SplashScreenSpace
{
    /// <summary>
    /// Shows the splash window on a thread of its own, so it keeps painting while the program
    /// initializes on the main thread, and closes it from any thread.
    /// </summary>
    public static class SplashManager
    {
        private static Thread splashThread = null;

        /// <summary>
        /// The window to show. Set by the program before ShowSplash.
        /// </summary>
        public static SplashScreen Splash { get; set; }

        /// <summary>
        /// Runs Splash on its own thread and returns once it is on screen. Without a Splash, or
        /// when it is already running, nothing happens.
        /// </summary>
        public static void ShowSplash()
        {
            SplashScreen splash = Splash;

            if (splash != null && splashThread == null)
            {
                using (ManualResetEvent shown = new ManualResetEvent(false))
                {
                    splash.Shown += (sender, e) => shown.Set();
                    splashThread = new Thread(() => Application.Run(splash));
                    splashThread.IsBackground = true;
                    splashThread.SetApartmentState(ApartmentState.STA);
                    splashThread.Start();
                    shown.WaitOne();
                }
            }
        }

        /// <summary>
        /// Closes the window and forgets it. Called more than once (when the main form shows and
        /// when the program exits), and also when no splash was ever shown: then nothing happens.
        /// </summary>
        public static void CloseSplash()
        {
            SplashScreen splash = Splash;
            Splash = null;

            if (splash != null && splash.IsHandleCreated)
            {
                splash.Invoke(new MethodInvoker(splash.Close));
            }
            if (splashThread != null)
            {
                splashThread.Join();
                splashThread = null;
            }
        }
    }
}
