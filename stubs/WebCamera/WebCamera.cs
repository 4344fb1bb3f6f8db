// Stand-in for the web camera device, which is not available here: a frame source that
// generates a test pattern instead of reading a camera. No files, no devices.
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SoltaRia.WebCamera
{
    public static class FrameSource
    {
        public const int Width = 320;
        public const int Height = 240;

        /// <summary>
        /// A frozen 320x240 colour gradient with a moving bar; the colours and the bar's position
        /// follow the clock, so each capture is a fresh frame.
        /// </summary>
        public static BitmapSource CaptureFrame()
        {
            DateTime now = DateTime.Now;
            int shift = (int)(now.Ticks / TimeSpan.TicksPerMillisecond / 10 % 256);
            int bar = (int)(now.Ticks / TimeSpan.TicksPerMillisecond / 5 % Width);

            int stride = Width * 4;
            var pixels = new byte[stride * Height];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    int i = y * stride + x * 4;
                    bool onBar = Math.Abs(x - bar) < 6;
                    pixels[i] = onBar ? (byte)255 : (byte)((x * 255 / Width + shift) % 256);      // blue
                    pixels[i + 1] = onBar ? (byte)255 : (byte)((y * 255 / Height + shift) % 256); // green
                    pixels[i + 2] = onBar ? (byte)255 : (byte)(255 - shift);                      // red
                    pixels[i + 3] = 0; // unused in Bgr32
                }
            }

            var frame = BitmapSource.Create(Width, Height, 96, 96, PixelFormats.Bgr32, null, pixels, stride);
            frame.Freeze();
            return frame;
        }
    }
}
