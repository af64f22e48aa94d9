/*
 * Static helpers that load, scale and convert images through two APIs: WPF imaging (BitmapSource,
 * BitmapImage) and GDI+ (System.Drawing). The shared DPI values tie the WPF side together:
 * InstanceDpiX/Y are stamped on bitmaps loaded from disk, and the lazily cached DPI factors scale
 * decode sizes in the zooming ResizeImage. On the GDI+ side, GetThumbSize computes bounded
 * dimensions that GetThumbnailImage then draws with high-quality settings. Other helpers build
 * square framed thumbnails, transparent canvases, placeholder image files and grayscale copies.
 * The loading, resizing and creation helpers catch exceptions, log them through GigaTouchGlobal
 * and return null or an error code; ColorToGray and GetThumbnaiImage let exceptions reach the
 * caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

using System.Windows.Media.Imaging;
using System.Windows;

namespace GigaTouch.GTGlobal
{
    public static class ImageManager
    {
        /// <summary>
        /// DPI stamped on every bitmap built by GetBitmapSourceFromFullName and the input to the
        /// DPI factors; 96 is the default.
        /// </summary>
        public static double InstanceDpiX = 96;
        public static double InstanceDpiY = 96;
        /// <summary>
        /// Cached results of DpiXFactor/DpiYFactor; zero means "not yet computed", so changing
        /// InstanceDpiX/Y later has no effect unless these are reset to 0.
        /// </summary>
        public static double dpiXFactor = 0;
        public static double dpiYFactor = 0;

        /// <summary>
        /// Scale applied to decode widths, computed once as 100 / ((dpi / 24) * 25): at 96 DPI it
        /// is 100 / (4 * 25) = 1.0, at 120 DPI 100 / 125 = 0.8.
        /// </summary>
        public static double DpiXFactor
        {
            get
            {
                if (dpiXFactor == 0)
                {
                    // 24" Monitior uses Scale 100% AND 96DPI resolution (1920x1080)
                    //! 25'' in cms
                    dpiXFactor = 100 / ((InstanceDpiX / 24) * 25);
                }
                return dpiXFactor;
            }
        }

        public static double DpiYFactor
        {
            get
            {
                if (dpiYFactor == 0)
                {
                    dpiYFactor = 100 / ((InstanceDpiY / 24) * 25); // 100% AND 96DPI
                }
                return dpiYFactor;
            }
        }

        #region public static System.Windows.Media.Imaging.BitmapSource GetBitmapSourceFromFullName(string pFullName)

        /// <summary>
        /// Loads an image file into a standalone 32-bit premultiplied BGRA BitmapSource carrying
        /// InstanceDpiX/Y; returns null if the file is missing (logged) or decoding fails
        /// (exception logged).
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource GetBitmapSourceFromFullName(string pFullName)
        {
            System.Windows.Media.Imaging.WriteableBitmap writeableBitmap = null;
            System.Windows.Media.Imaging.BitmapImage bitmapImage = null;
            System.Windows.Media.Imaging.BitmapSource bitmapSource = null;
            string fullName = pFullName;

            // A name that is not an existing file is retried relative to the resource folder,
            // joined with exactly one backslash whatever the folder's trailing separator.
            if (!SystemUtil.FileExists(pFullName))
            {
                fullName = PathManager.ResourceFilesPath.TrimEnd('\\') + "\\" + pFullName;
            }

            try
            {
                if (SystemUtil.FileExists(fullName))
                {
                    using (FileStream fileStream = File.OpenRead(fullName))
                    {
                        bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad decodes the whole file during EndInit, so the stream can be
                        // closed while the decoded image stays usable.
                        bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource = fileStream;
                        bitmapImage.EndInit();
                        if (bitmapImage.CanFreeze) bitmapImage.Freeze();
                        // Converting to Pbgra32 fixes 4 bytes per pixel, which is why one int in
                        // the array below holds exactly one pixel.
                        bitmapSource = new System.Windows.Media.Imaging.FormatConvertedBitmap(bitmapImage, System.Windows.Media.PixelFormats.Pbgra32, null, 0);
                        writeableBitmap = new System.Windows.Media.Imaging.WriteableBitmap(bitmapSource);
                        int width = writeableBitmap.PixelWidth;
                        int height = writeableBitmap.PixelHeight;
                        int[] pixels = new int[width * height];
                        // Row size in bytes: a 100-pixel-wide image gives 100 * (32 / 8) = 400.
                        int stride = width * (writeableBitmap.Format.BitsPerPixel / 8);
                        writeableBitmap.CopyPixels(pixels, stride, 0);
                        writeableBitmap.WritePixels(new System.Windows.Int32Rect(0, 0, width, height), pixels, stride, 0);

                        fileStream.Close();
                        fileStream.Dispose();

                        bitmapImage = null;
                        // The final bitmap is rebuilt from the copied pixel array, so it holds no
                        // reference to the file stream or the intermediate bitmaps, and takes the
                        // instance DPI rather than the file's own DPI.
                        bitmapSource = System.Windows.Media.Imaging.BitmapSource.Create(width, height, InstanceDpiX, InstanceDpiY, writeableBitmap.Format, null, pixels, stride);
                        writeableBitmap = null;
                    }
                }
                else
                {
                    GigaTouchGlobal.WriteLog("Cannot find picture " + fullName);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return bitmapSource;
        }

        #endregion public static System.Windows.Media.Imaging.BitmapSource GetBitmapSourceFromFullName(string pFullName)

        #region internal static bool ThumbnailCallback()

        /// <summary>
        /// Always-true delegate target, passed to Image.GetThumbnailImage because that API requires
        /// a GetThumbnailImageAbort callback.
        /// </summary>
        internal static bool ThumbnailCallback()
        {
            return true;
        }

        #endregion internal static bool ThumbnailCallback()

        #region internal static void GetThumbSize(int originalWidth, int originalHeight, int maxWidth, int maxHeight, out int thumbWidth, out int thumbHeight)

        /// <summary>
        /// Keeps the original size if it fits within both limits; otherwise pins the longer
        /// original side to its limit and scales the other by the aspect ratio, truncated. Example:
        /// 800x600 with limits 200x200 gives 200x150.
        /// </summary>
        internal static void GetThumbSize(int originalWidth, int originalHeight, int maxWidth, int maxHeight, out int thumbWidth, out int thumbHeight)
        {
            thumbWidth = originalWidth;
            thumbHeight = originalHeight;

            if (thumbWidth > maxWidth || thumbHeight > maxHeight)
            {
                // The branch depends on which original side is longer, not on which limit was
                // exceeded; square images take the else branch and are pinned to maxHeight.
                if (thumbWidth > thumbHeight)
                {
                    thumbWidth = maxWidth;
                    // Decimal math keeps the ratio exact before the cast truncates, e.g. 200 * 600
                    // / 800 = 150.
                    thumbHeight = (int)(maxWidth * (decimal)(originalHeight) / (decimal)(originalWidth));
                }
                else
                {
                    thumbHeight = maxHeight;
                    thumbWidth = (int)(maxHeight * (decimal)(originalWidth) / (decimal)(originalHeight));
                }
            }
        }

        #endregion internal static void GetThumbSize(int originalWidth, int originalHeight, int maxWidth, int maxHeight, out int thumbWidth, out int thumbHeight)

        #region internal static System.Drawing.Bitmap GetThumbnailImage(System.Drawing.Image original, int maxWidth, int maxHeight, bool pAutoCalcSizes)

        /// <summary>
        /// Chooses target dimensions, then delegates the drawing to the three-argument overload.
        /// With pAutoCalcSizes false the sizes stay 0, which that overload turns into a 1x1 bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap GetThumbnailImage(System.Drawing.Image original, int maxWidth, int maxHeight, bool pAutoCalcSizes)
        {
            System.Drawing.Bitmap returnValue = null;

            int newWidth = 0;
            int newHeight = 0;
            try
            {
                if (pAutoCalcSizes)
                {
                    // A -1 for either limit means "no limit": the original size is kept.
                    if (maxWidth != -1 && maxHeight != -1)
                    {
                        GetThumbSize(original.Width, original.Height, maxWidth, maxHeight, out newWidth, out newHeight);
                    }
                    else
                    {
                        newWidth = original.Width;
                        newHeight = original.Height;
                    }
                }

                returnValue = GetThumbnailImage(original, newWidth, newHeight);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Draws the original stretched to exactly newWidth x newHeight, with no aspect correction.
        /// The canvas is clamped to at least 1x1. If drawing throws after the bitmap is allocated,
        /// the bitmap is still returned.
        /// </summary>
        internal static System.Drawing.Bitmap GetThumbnailImage(System.Drawing.Image original, int newWidth, int newHeight)
        {
            Bitmap returnBitmap = null;

            try
            {
                returnBitmap = new Bitmap((newWidth > 0)?newWidth : 1, (newHeight > 0) ? newHeight : 1);
                Graphics g = Graphics.FromImage(returnBitmap);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(original, 0, 0, newWidth, newHeight);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return returnBitmap;
        }

        #endregion internal static System.Drawing.Bitmap GetThumbnailImage(System.Drawing.Image original, int maxWidth, int maxHeight, bool pAutoCalcSizes)

        #region internal static System.Drawing.Image GetThumbnaiImage(int width, System.Drawing.Image img)

        /// <summary>
        /// Builds a width x width square thumbnail with the image centered and a 1-pixel green
        /// frame on the square's edge.
        /// </summary>
        internal static System.Drawing.Image GetThumbnaiImage(int width, System.Drawing.Image img)
        {
            System.Drawing.Image resultBitmap = new System.Drawing.Bitmap(width, width);
            System.Drawing.Image newimg = null;

            //a 方案　図の小さいがままでセンター表示
            if (img.Width < width && img.Height < width)
            {
                using (Graphics gra = Graphics.FromImage(resultBitmap))
                {
                    // Centering offsets for an image already smaller than the square: a 60x40
                    // image in 100 gives x = 20, y = 30.
                    int x = (width - img.Width) / 2;
                    int y = (width - img.Height) / 2;
                    gra.DrawImage(img, x, y, img.Width, img.Height);
                }
            }
            else
            {
                System.Drawing.Image.GetThumbnailImageAbort callback = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);

                if (img.Width == img.Height)
                {
                    // A square source is scaled straight to the full square and replaces the blank
                    // canvas allocated above.
                    resultBitmap = img.GetThumbnailImage(width, width, callback, IntPtr.Zero);
                }
                else
                {
                    int newWidth = 0;
                    int newHeight = 0;
                    int startX = 0;
                    int startY = 0;

                    //縦図
                    if (img.Width < img.Height)
                    {
                        // Integer scaling of the short side: 300x600 into 100 gives newWidth = 100
                        // * 300 / 600 = 50 and startX = 25.
                        newWidth = width * img.Width / img.Height;
                        newimg = img.GetThumbnailImage(newWidth, width, callback, IntPtr.Zero);
                        startX = (width - newWidth) / 2;
                    }
                    //横図
                    if (img.Width > img.Height)
                    {
                        // Same rule for wide images: 600x300 into 100 gives newHeight = 50 and
                        // startY = 25.
                        newHeight = width * img.Height / img.Width;
                        newimg = img.GetThumbnailImage(width, newHeight, callback, IntPtr.Zero);
                        startY = (width - newHeight) / 2;
                    }

                    using (Graphics gra = Graphics.FromImage(resultBitmap))
                    {
                        gra.DrawImage(newimg, startX, startY, newimg.Width, newimg.Height);
                    }
                }
            }

            using (Graphics gra = Graphics.FromImage(resultBitmap))
            {
                // The frame is inset by one pixel on the right and bottom so it falls inside the
                // bitmap bounds.
                gra.DrawRectangle(Pens.Green, 0, 0, resultBitmap.Width - 1, resultBitmap.Height - 1);
            }
            return resultBitmap;
        }

        #endregion internal static System.Drawing.Image GetThumbnaiImage(int width, System.Drawing.Image img)

        #region internal static GigaTouchGlobal.RetCodes CreateTransparentImage(int width, int height, out System.Drawing.Bitmap result)

        /// <summary>
        /// Returns Ok with a fully transparent bitmap for positive sizes. A zero or negative size
        /// leaves result null and returns CannotCreateImage. On an exception, the code comes from
        /// WriteException.
        /// </summary>
        internal static GigaTouchGlobal.RetCodes CreateTransparentImage(int width, int height, out System.Drawing.Bitmap result)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.CannotCreateImage;
            result = null;

            try
            {
                if (width > 0 && height > 0)
                {
                    result = new System.Drawing.Bitmap(width, height);
                    Graphics gra = Graphics.FromImage(result);
                    gra.Clear(System.Drawing.Color.Transparent);
                    gra.Flush();
                    gra.Save();
                    // Also marks the transparent color as the bitmap's transparent key, in
                    // addition to the transparent fill from Clear.
                    result.MakeTransparent(System.Drawing.Color.Transparent);

                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        #endregion internal static GigaTouchGlobal.RetCodes CreateTransparentImage(int width, int height, out System.Drawing.Bitmap result)

        #region internal static GigaTouchGlobal.RetCodes CreateNoImage(string imageName)

        /// <summary>
        /// Writes a copy of the embedded NotAvailable resource to the given path; returns Ok, or
        /// the logged exception's code if saving fails.
        /// </summary>
        internal static GigaTouchGlobal.RetCodes CreateNoImage(string imageName)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ((System.Drawing.Image)Properties.Resources.NotAvailable.Clone()).Save(imageName);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        #endregion internal static GigaTouchGlobal.RetCodes CreateNoImage(string imageName)

        #region public static System.Drawing.Image ColorToGray(System.Drawing.Image original)

        /// <summary>
        /// Returns a new same-sized grayscale copy; the original is not modified.
        /// </summary>
        public static System.Drawing.Image ColorToGray(System.Drawing.Image original)
        {
            System.Drawing.Image result = new System.Drawing.Bitmap(original.Width, original.Height);
            Graphics g = Graphics.FromImage(result);

            // Rows weight the input red, green and blue channels; every output channel gets 0.30R
            // + 0.59G + 0.11B, and alpha passes through unchanged. Pure red (255, 0, 0) becomes
            // about 76 in all three channels.
            ColorMatrix colorMatrix = new ColorMatrix(
                new float[][]{
                    new float[]{0.30f, 0.30f, 0.30f, 0, 0},
                    new float[]{0.59f, 0.59f, 0.59f, 0, 0},
                    new float[]{0.11f, 0.11f, 0.11f, 0, 0},
                    new float[]{0, 0, 0, 1, 0},
                    new float[]{0, 0, 0, 0, 1}
                }
            ); ;
            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetColorMatrix(colorMatrix);

            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
            0, 0, original.Width, original.Height, GraphicsUnit.Pixel, imageAttributes);

            g.Dispose();

            return result;
        }

        #endregion public static System.Drawing.Image ColorToGray(System.Drawing.Image original)

        #region internal static System.Drawing.Image ResizeImage(System.Drawing.Image Original, System.Drawing.Size containerSize)

        /// <summary>
        /// Produces a high-quality redrawn copy at the original's own pixel size, clamped to at
        /// least 1x1; returns null if any step throws.
        /// </summary>
        internal static System.Drawing.Image ResizeImage(System.Drawing.Image Original, System.Drawing.Size containerSize)
        {
            System.Drawing.Image retImage = null;
            int newWidth = 0;
            int newHeight = 0;

            try
            {
                newWidth = Original.Width;
                newHeight = Original.Height;
                newHeight = (newHeight > 0) ? newHeight : 1;
                newWidth = (newWidth > 0) ? newWidth : 1;
                // This constructor already yields a scaled copy; the high-quality DrawImage below
                // repaints the same area over it.
                retImage = new System.Drawing.Bitmap(Original, newWidth, newHeight);
                Graphics g = Graphics.FromImage(retImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                Rectangle dstRect = new Rectangle(0, 0, newWidth, newHeight);
                g.DrawImage(Original, dstRect);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                // RollBack with NULL if an exception occurrs
                if (retImage != null)
                {
                    retImage.Dispose();
                }
                retImage = null;
            }

            return retImage;
        }

        /// <summary>
        /// Re-decodes the original's source at its pixel size times zoom, further scaled by the DPI
        /// factors. Example: 400 px at zoom 0.5 gives 200, and at 120 DPI a decode width of 160.
        /// Returns null if the original has neither a URI nor a stream, or if its file no longer
        /// exists.
        /// </summary>
        internal static BitmapImage ResizeImage(BitmapImage original, double zoom)
        {
            BitmapImage retImage = null;
            int newWidth = 1;
            int newHeight = 1;
            Uri imageURI = null;

            try
            {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // neighbor, instead of truncating.
                newWidth = System.Convert.ToInt32(original.PixelWidth * zoom);
                newHeight = System.Convert.ToInt32(original.PixelHeight * zoom);

                if (original.UriSource != null)
                {
                    imageURI = original.UriSource;
                    if (File.Exists(imageURI.LocalPath))
                    {
                        // Reading the whole file into memory means the new image does not keep the
                        // file open.
                        MemoryStream ms = new MemoryStream(File.ReadAllBytes(imageURI.LocalPath));
                        retImage = new BitmapImage();
                        retImage.BeginInit();
                        retImage.CacheOption = BitmapCacheOption.None;
                        retImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile; // 2017-07-08 追加
                        retImage.DecodePixelWidth = (int)(newWidth * DpiXFactor);
                        retImage.DecodePixelHeight = (int)(newHeight * DpiYFactor);
                        retImage.StreamSource = ms;
                        retImage.Rotation = Rotation.Rotate0;
                        retImage.EndInit();
                    }
                }
                else if (original.StreamSource != null)
                {
                    retImage = new BitmapImage();
                    retImage.BeginInit();
                    // The original's stream is rewound and shared, not copied; with CacheOption
                    // None it must stay open and readable for as long as the new image is used.
                    original.StreamSource.Seek(0, SeekOrigin.Begin);
                    retImage.StreamSource = original.StreamSource;
                    retImage.CacheOption = BitmapCacheOption.None;
                    retImage.CreateOptions = BitmapCreateOptions.None;
                    retImage.DecodePixelWidth = (int)(newWidth * DpiXFactor);
                    retImage.DecodePixelHeight = (int)(newHeight * DpiYFactor);
                    retImage.Rotation = Rotation.Rotate0;
                    retImage.EndInit();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return retImage;
        }

        #endregion internal static System.Drawing.Image ResizeImage(System.Drawing.Image Original, System.Drawing.Size containerSize)

        #region public static ImageCodecInfo GetEncoderInfo(String mimeType)

        // 指定された MIME タイプを持つイメージ エンコーダの情報を取得する
        public static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            // Exact, case-sensitive match on the MIME string (for example "image/jpeg"); the first
            // matching encoder is returned, or null if none match.
            int j;
            // Retrieve the available codecs
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }

        #endregion public static ImageCodecInfo GetEncoderInfo(String mimeType)
    }
}
