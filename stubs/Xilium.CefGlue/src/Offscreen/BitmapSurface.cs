// Stand-in for CefGlue.Offscreen's BitmapSurface: the picture an offscreen Chromium browser paints,
// here the plain page of the stand-in (white, with the page's title or URL in black).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Xilium.CefGlue;

namespace CefGlue.Offscreen
{
    public class BitmapSurface
    {
        /// <summary>Raised after each paint with the picture's 32-bit BGRA pixels.</summary>
        public delegate void SurfacePaintDelegate(byte[] data, int width, int height);

        private readonly object _sync = new object();
        private byte[] _pixels;
        private Size _size;

        internal BitmapSurface(Size size)
        {
            _pixels = Draw(size, null);
            _size = size;
            IsWhiteOnlySurface = true;
        }

        public event SurfacePaintDelegate OnSurfacePaint;

        /// <summary>While set, paints do not raise OnSurfacePaint.</summary>
        public bool SuspendOnSurfacePaintEvent { get; set; }

        public bool IsWhiteOnlySurface { get; private set; }

        public bool IsBlackOnlySurface { get; private set; }

        /// <summary>When the picture was last painted; DateTime.MinValue before the first paint.</summary>
        public DateTime LastPaintTimestamp { get; private set; }

        /// <summary>A copy of the picture; the caller disposes it.</summary>
        public Bitmap GetBitmap()
        {
            lock (_sync)
            {
                var bitmap = new Bitmap(_size.Width, _size.Height, PixelFormat.Format32bppArgb);
                var data = bitmap.LockBits(new Rectangle(Point.Empty, _size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(_pixels, 0, data.Scan0, _pixels.Length);
                bitmap.UnlockBits(data);
                return bitmap;
            }
        }

        internal void Paint(Size size, string text)
        {
            var pixels = Draw(size, text);
            bool white = true, black = true;
            for (int i = 0; i < pixels.Length; i += 4)
            {
                white &= pixels[i] == 255 && pixels[i + 1] == 255 && pixels[i + 2] == 255;
                black &= pixels[i] == 0 && pixels[i + 1] == 0 && pixels[i + 2] == 0;
            }

            lock (_sync)
            {
                _pixels = pixels;
                _size = size;
                IsWhiteOnlySurface = white;
                IsBlackOnlySurface = black;
                LastPaintTimestamp = DateTime.Now;
            }

            if (!SuspendOnSurfacePaintEvent)
                OnSurfacePaint?.Invoke(pixels, size.Width, size.Height);
        }

        private static byte[] Draw(Size size, string text)
        {
            using (var bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    PageView.Paint(g, size, text);
                }

                var data = bitmap.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var pixels = new byte[data.Stride * size.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                bitmap.UnlockBits(data);
                return pixels;
            }
        }
    }
}
