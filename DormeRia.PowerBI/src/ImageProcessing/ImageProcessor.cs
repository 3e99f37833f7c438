using DormeRia.PowerBI.ImageProcessing;
using DormeRia.PowerBI.Settings;
using SmartDocumentor.ImageProcessing.Core.Leptonica;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DormeRia.PowerBI.ImageProcessing
{
    internal static class ImageProcessor
    {
        private static string NagAddin;
        private static string TxtMsg;

        /// <summary>
        /// When the optional limits are omitted, 10 and 235 are used, and white borders are not
        /// skipped. Returns the box of the content: the pixels whose gray level lies within the
        /// limits, and white ones too unless white borders are skipped. An empty rectangle when
        /// there is none.
        /// </summary>
        internal static Rectangle DetectBorders(IntPtr pix, int minNoBorderColor = 10, int maxNoBorderColor = 235, bool skipWhiteBorders = false)
        {
            var gray = LeptDll.pixConvertTo8(pix, 0);
            using (SafePixHandle.Create(gray))
            {
                if (gray == IntPtr.Zero)
                    return new Rectangle();

                LeptDll.pixGrayGetAsByteArray(gray, out byte[] data, out int w, out int h);
                int left = w, top = h, right = -1, bottom = -1;
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        var v = data[y * w + x];
                        if ((v >= minNoBorderColor && v <= maxNoBorderColor) || (!skipWhiteBorders && v == 255))
                        {
                            left = Math.Min(left, x);
                            right = Math.Max(right, x);
                            top = Math.Min(top, y);
                            bottom = y;
                        }
                    }
                }
                return right < 0 ? new Rectangle() : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
            }
        }

        /// <summary>
        /// Runs the actions in turn on the picture and writes it as PNG, over the file when
        /// inlineProcessing is set, else to a new temporary file. Returns the file written, or null
        /// when the picture cannot be read or an action fails.
        /// </summary>
        internal static string ProcessImage(string imageFilename, IImageProcessAction[] actions, bool inlineProcessing)
        {
            var pix = LeptDll.pixRead(imageFilename);
            try
            {
                if (pix == IntPtr.Zero)
                    return null;
                foreach (var action in actions)
                {
                    if (!action.Run(ref pix))
                        return null;
                }

                var outputFilename = inlineProcessing ? imageFilename : new TempFile().TempFilePath + Path.GetExtension(imageFilename);
                return LeptDll.pixWrite(outputFilename, pix, LeptDll.ImageFormat.IFF_PNG) == 0 ? outputFilename : null;
            }
            finally
            {
                SafePixHandle.Create(pix)?.Dispose();
            }
        }

        /// <summary>
        /// The watermark message and details are optional and default to null.
        /// </summary>
        internal static void AddTimestampAndWatermark(TimestampPreferences timeStampPrefrences, string filename, bool addTimestamp, bool addNagWatermark, string watermarkMessage = null, string watermarkMessageDetails = null)
        {
            if (!addTimestamp && !addNagWatermark)
                return;

            Bitmap bmp;
            // Copied so that the file is not locked when it is written back.
            using (var img = Image.FromFile(filename))
                bmp = new Bitmap(img);

            using (bmp)
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    if (addTimestamp)
                    {
                        var position = timeStampPrefrences.TimestampPosition;
                        using (var font = new Font("Arial", 8))
                        using (var sf = new StringFormat())
                        {
                            sf.Alignment = position == TimestampPreferences.InprintPosition.TopLeft || position == TimestampPreferences.InprintPosition.BottomLeft ? StringAlignment.Near : StringAlignment.Far;
                            sf.LineAlignment = position == TimestampPreferences.InprintPosition.TopLeft || position == TimestampPreferences.InprintPosition.TopRight ? StringAlignment.Near : StringAlignment.Far;
                            g.DrawString(timeStampPrefrences.FormatDateTime(DateTime.Now), font, Brushes.Black, new RectangleF(0, 0, bmp.Width, bmp.Height), sf);
                        }
                    }

                    if (addNagWatermark)
                    {
                        var text = watermarkMessageDetails == null ? watermarkMessage : watermarkMessage + Environment.NewLine + watermarkMessageDetails;
                        using (var font = new Font("Arial", 15, FontStyle.Bold))
                        using (var sf = new StringFormat())
                        {
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            g.DrawString(text, font, Brushes.Red, new PointF(bmp.Width / 2, bmp.Height / 2), sf);
                        }
                    }
                }
                bmp.Save(filename, ImageFormat.Png);
            }
        }
    }
}
