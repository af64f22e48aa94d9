/*
 * Builds a pack URI from an application-relative path and turns it into an ImageSource through one
 * shared ImageSourceConverter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Security.Policy;

namespace GigaTouch.WaitBar
{
    public static class ImageSourceHelper
    {
        public static ImageSourceConverter _imageSourceConverter = new ImageSourceConverter();

        public static ImageSource GetImageSource(string path)
        {
            return (ImageSource)_imageSourceConverter.ConvertFromString(string.Format("pack://application:,,/{0}", path));
        }
    }
}
