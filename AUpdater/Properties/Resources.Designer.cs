namespace AUpdater.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("AUpdater.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap AUpdaterLogo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AUpdaterLogo"); }
        }

        internal static global::System.Drawing.Bitmap Background
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Background"); }
        }

        internal static global::System.Drawing.Bitmap chkYes
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("chkYes"); }
        }

        internal static global::System.Drawing.Bitmap chkNo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("chkNo"); }
        }
    }
}
