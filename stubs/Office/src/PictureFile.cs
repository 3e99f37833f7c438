// Part of the Office stand-in, standing in for no Office type: how its PowerPoint and Word read a picture file and
// keep its natural size, shared by both.
using System.Drawing;
using System.IO;

namespace Microsoft.Office.Core
{
    internal static class PictureFile
    {
        /// <summary>
        /// Reads the image without keeping the file open; its natural size is given in points.
        /// </summary>
        public static Bitmap Read(string fileName, out float width, out float height)
        {
            using (var stream = File.OpenRead(fileName))
            using (var image = Image.FromStream(stream))
            {
                var dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f;
                var dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96f;

                width = image.Width * 72f / dpiX;
                height = image.Height * 72f / dpiY;

                return new Bitmap(image);
            }
        }
    }
}
