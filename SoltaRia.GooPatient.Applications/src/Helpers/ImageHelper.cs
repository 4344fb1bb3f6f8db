/*
 * Converts WPF images to and from encoded bytes, writes them to files and makes resized copies.
 * Encoding chooses a BitmapEncoder from a file extension or an ImageFormat value, saves one frame
 * to a memory stream and returns its bytes. SaveImageToDisk chains GetEncodedImageData and
 * SaveImageData and turns any failure into false. Decoding builds a frozen BitmapImage from a byte
 * array. Resizing either renders the source into a RenderTargetBitmap sized by
 * GetResizableHeightWidth, or scales a bitmap so that its longer side matches a given length.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Effects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq;

namespace SoltaRia.GooPatient.Applications.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// Win32 GDI function that frees a GDI object handle, such as an HBITMAP, and returns false
        /// if the handle is not valid.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        #region SaveImage
        public static bool SaveImageToDisk(ImageSource imageSource, string filename, string extension)
        {
            // Any exception becomes a false result. This includes an unsupported or null
            // extension, a source that is not a BitmapSource (its null buffer cannot be written),
            // and file errors.
            try
            {
                byte[] buffer = GetEncodedImageData(imageSource, extension);

                SaveImageData(buffer, filename);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null for null data. A decode width or height of zero or less is left unset, so
        /// WPF derives that side from the other one, keeping the aspect ratio, or decodes at full
        /// size. Decode errors are not caught here.
        /// </summary>
        public static BitmapSource ConvertByteArraytoImage(byte[] imageData, int decodePixelWidth, int decodePixelHeight)
        {
            if (imageData == null)
            {
                return null;
            }

            BitmapImage bmp = new BitmapImage();
            bmp.BeginInit();
            if (decodePixelWidth > 0)
            {
                bmp.DecodePixelWidth = decodePixelWidth;
            }

            if (decodePixelHeight > 0)
            {
                bmp.DecodePixelHeight = decodePixelHeight;
            }
            // OnLoad decodes the whole image during EndInit, so the bitmap stays usable after the
            // stream is disposed. The stream is read-only, so the caller's array is never written.
            using (MemoryStream ms = new MemoryStream(imageData, false))
            {
                bmp.StreamSource = ms;
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                // The embedded color profile of the image, if any, is ignored while decoding.
                bmp.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                bmp.EndInit();
                // Freezing makes the bitmap read-only and usable from threads other than the one
                // that created it.
                bmp.Freeze();

                try
                {
                    using (BinaryWriter writer = new BinaryWriter(ms))
                        writer.Write(1);
                }
                catch (Exception)
                {
                }
                return bmp;
            }
        }

        /// <summary>
        /// Write errors go on to the caller, so SaveImageToDisk reports a failed write.
        /// </summary>
        private static void SaveImageData(byte[] imageData, string filePath)
        {
            try
            {

                // FileMode.Create replaces any existing file with the same path.
                using (FileStream imageFile = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    using (BinaryWriter imageWriter = new BinaryWriter(imageFile))
                    {
                        imageWriter.Write(imageData);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static byte[] GetEncodedImageData(ImageSource image, string preferredFormat)
        {
            byte[] result = null;
            BitmapEncoder encoder = null;
            // Matching is case-insensitive and expects the leading dot; any other extension
            // cannot be encoded.
            switch (preferredFormat.ToLower())
            {
                case ".jpg":
                case ".jpeg":
                    encoder = new JpegBitmapEncoder();
                    break;

                case ".bmp":
                    encoder = new BmpBitmapEncoder();
                    break;

                case ".png":
                    encoder = new PngBitmapEncoder();
                    break;

                case ".tif":
                case ".tiff":
                    encoder = new TiffBitmapEncoder();
                    break;

                case ".gif":
                    encoder = new GifBitmapEncoder();
                    break;

                case ".wmp":
                    encoder = new WmpBitmapEncoder();
                    break;

                default:
                    throw new NotSupportedException(preferredFormat + " images cannot be encoded.");
            }

            if (image is BitmapSource)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // A non-bitmap source returns null.
                    if (encoder != null)
                    {
                        encoder.Frames.Add(BitmapFrame.Create(image as BitmapSource));
                        encoder.Save(stream);
                    }

                    // The stream is rewound because encoder.Save leaves its position at the end.
                    // The reader then copies the whole stream into result.
                    stream.Seek(0, SeekOrigin.Begin);
                    result = new byte[stream.Length];

                    BinaryReader br = new BinaryReader(stream);
                    br.Read(result, 0, (int)stream.Length);
                    br.Close();

                    stream.Close();
                }
            }

            return result;
        }
        #endregion

        #region Images

        #region Resize Image with sharing high quality
        /// <summary>
        /// Sharing high quality 
        /// Fits the image into the given width and height, keeping its aspect ratio
        /// </summary>
        /// <param name="source"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static ImageSource CreateResizedImage(ImageSource source, int width, int height)
        {
            // Width and Height are device-independent units truncated to whole numbers. The output
            // is rendered at 96 DPI, so each unit becomes one pixel.
            int imageWidth = (int)source.Width;
            int imageHeight = (int)source.Height;

            // For example, an 800 by 600 source fitted into 200 by 200 gets a size of 200 by 150.
            System.Windows.Size size = GetResizableHeightWidth(imageWidth, imageHeight, width, height);
            Rect rect = new Rect(0, 0, size.Width, size.Height);
            var visual = new DrawingVisual();
            using (var ctx = visual.RenderOpen())
            {
                ctx.DrawImage(source, rect);
            }

            // The target bitmap is exactly the fitted size, so the drawn image fills it with no
            // margin.
            var resizedImage = new RenderTargetBitmap((int)rect.Width, (int)rect.Height, 96, 96, PixelFormats.Default);
            resizedImage.Render(visual);
            return resizedImage;
        }
        #endregion

        /// <summary>
        /// height sets the length of the longer side. A 400 by 200 bitmap with height 100 becomes
        /// 100 by 50, while a square or portrait image gets exactly that height. A source that is
        /// not a BitmapSource gives null.
        /// </summary>
        public static ImageSource CreateResizedImage(object source, int height)
        {
            BitmapSource bimg = source as BitmapSource;
            if (bimg == null)
                return null;

            TransformedBitmap thumbnail = new TransformedBitmap();
            thumbnail.BeginInit();
            thumbnail.Source = bimg;
            if (bimg != null)
            {
                int srcHeight = bimg.PixelHeight;
                int srcWidth = bimg.PixelWidth;
                int thumbnailWidth = 0;
                int thumbnailHeight = 0;
                if (srcWidth > srcHeight)
                {
                    thumbnailWidth = height;
                    // Integer division rounds down; a very thin image still keeps one pixel.
                    thumbnailHeight = Math.Max(1, bimg.PixelHeight * thumbnailWidth / srcWidth);
                }
                else
                {
                    thumbnailHeight = height;
                    thumbnailWidth = Math.Max(1, bimg.PixelWidth * thumbnailHeight / srcHeight);
                }

                // The scale factors come from the rounded target sizes, so they can differ
                // slightly. For example, 300 by 200 with height 100 gives 100 by 66, which means
                // scales of 0.333 and 0.33.
                double ScaleX = (double)thumbnailWidth / srcWidth;
                double ScaleY = (double)thumbnailHeight / srcHeight;
                TransformGroup group = new TransformGroup();
                group.Children.Add(new ScaleTransform(ScaleX, ScaleY));
                thumbnail.Transform = group;
            }
            thumbnail.EndInit();
            // The WriteableBitmap copies the scaled pixels, and freezing that copy gives a bitmap
            // other threads can read.
            WriteableBitmap newBitmap = new WriteableBitmap(thumbnail);
            newBitmap.Freeze();
            return newBitmap;
        }

        /// <summary>
        /// Unlike the three-argument overload, this one also returns null for an empty array. It
        /// also returns null for data that fails to decode, instead of throwing.
        /// </summary>
        public static BitmapSource ConvertByteArraytoImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0) return null;
            try
            {
                // The stream is left open and stays referenced by the bitmap as its StreamSource.
                var ms = new MemoryStream(imageData);
                var bitmap = new BitmapImage();
                ms.Position = 0;
                bitmap.BeginInit();
                bitmap.StreamSource = ms;
                bitmap.CreateOptions = BitmapCreateOptions.None;
                bitmap.CacheOption = BitmapCacheOption.Default;
                bitmap.EndInit();
                if (bitmap.CanFreeze) bitmap.Freeze();
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Divides both sides by the larger of the two ratios to the box, so the result fits inside
        /// maxWidth by maxHeight with the aspect ratio kept. Smaller images are scaled up. For
        /// example, 100 by 50 into 200 by 200 gives ratioX 0.5 and ratioY 0.25, so the result is
        /// 200 by 100.
        /// </summary>
        public static Size GetResizableHeightWidth(int width, int height, int maxWidth, int maxHeight)
        {
            double ratioX = Convert.ToDouble(width) / Convert.ToDouble(maxWidth);
            double ratioY = Convert.ToDouble(height) / Convert.ToDouble(maxHeight);

            int newWidth, newHeight;

            if (ratioX > ratioY)
            {
                // Convert.ToInt32 rounds to the nearest integer, and a value exactly halfway goes
                // to the even neighbour.
                newWidth = Convert.ToInt32(Convert.ToDouble(width) / ratioX);
                newHeight = Convert.ToInt32(Convert.ToDouble(height) / ratioX);
            }
            else
            {
                newWidth = Convert.ToInt32(Convert.ToDouble(width) / ratioY);
                newHeight = Convert.ToInt32(Convert.ToDouble(height) / ratioY);
            }
            // Each side is at least 1. For example, a 1000 by 1 strip fitted into 100 by 100 gives
            // a height of 0.1, which rounds to 0 and is then raised to 1.
            if (newHeight == 0)
                newHeight = 1;
            if (newWidth == 0)
                newWidth = 1;
            return new Size(newWidth, newHeight);
        }

        /// <summary>
        /// Encodes the image into the stream in the given format; WPF has no icon encoder.
        /// </summary>
        public static void Save(this BitmapSource image, Stream stream, ImageFormat format)
        {
            BitmapEncoder encoder;
            // Any format not listed throws NotSupportedException.
            switch (format)
            {
                case ImageFormat.Bmp: encoder = new BmpBitmapEncoder(); break;
                case ImageFormat.Gif: encoder = new GifBitmapEncoder(); break;
                case ImageFormat.Jpeg: encoder = new JpegBitmapEncoder(); break;
                case ImageFormat.Png: encoder = new PngBitmapEncoder(); break;
                case ImageFormat.Tiff: encoder = new TiffBitmapEncoder(); break;
                case ImageFormat.Wmp: encoder = new WmpBitmapEncoder(); break;
                default: throw new NotSupportedException(format + " images cannot be encoded.");
            }
            // Only one frame is written, so the output always holds a single image.
            encoder.Frames.Add(BitmapFrame.Create(image));
            encoder.Save(stream);
        }

        public static byte[] ConvertImageToByteArray(this BitmapSource imageToConvert, ImageFormat formatOfImage)
        {
            if (imageToConvert == null) return null;
            byte[] ret = null;
            // Any exception, such as one for an unsupported format, is swallowed, and the method
            // returns null.
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    imageToConvert.Save(ms, formatOfImage);
                    ret = ms.ToArray();
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        public static byte[] ConvertImageToByteArray(this ImageSource imageToConvert, ImageFormat formatOfImage)
        {
            // Only a BitmapSource can be encoded; null or any other kind of ImageSource returns
            // null. The cast makes the call bind to the BitmapSource overload instead of calling
            // this method again.
            if (imageToConvert as BitmapSource != null)
            {
                return ConvertImageToByteArray(imageToConvert as BitmapSource, formatOfImage);
            }
            return null;
        }

        #endregion
    }
}
