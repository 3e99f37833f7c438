/*
 * Helpers for image files: building a temporary file path, loading an image fully into memory, and
 * drawing a centred red text watermark onto an image.
 */
using System;
using System.Drawing;
using System.IO;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public static class SmartPaste
    {
        public static string GetTempFile()
        {

            // GetTempFileName creates an empty file, which is removed again. The path returned here
            // uses a different name beside it, so "tmp1A2B.tmp" becomes "SmartPaste_tmp1A2B.tmp".
            var tempFile = Path.GetTempFileName();
            File.Delete(tempFile);

            var fileName = Path.GetFileName(tempFile);

            return tempFile.Replace(fileName, $"SmartPaste_{fileName}");
        }

        public static Image ReadImageFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");

            // A missing file returns null; only a null or empty path throws.
            if (File.Exists(filePath) == false)
                return null;

            // Copying into a new Bitmap and disposing the original releases the lock that
            // Image.FromFile holds on the file, so the file can be deleted or overwritten
            // afterwards.
            using (Image temp = Image.FromFile(filePath))
            {
                return new Bitmap(temp);
            }
        }

        public static void WriteWatermark(Image img, string text)
        {
            // This draws onto img itself, so the caller's image is changed; Graphics.FromImage
            // throws for images with an indexed pixel format.
            using (var g = Graphics.FromImage(img))
            {
                using (var font = new Font("Arial", 15, FontStyle.Bold))
                {
                    using (var sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;

                        // With both alignments centred, the text is centred on this point. Integer
                        // division gives the image centre, so a 400×300 image uses (200, 150).
                        var p = new Point(img.Width / 2, img.Height / 2);

                        g.DrawString(text, font, Brushes.Red, p, sf);
                    }
                }
            }
        }
    }
}
