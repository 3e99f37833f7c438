using DormeRia.PowerBI.ImageProcessing;
using DormeRia.PowerBI.Settings;
using System;
using System.Drawing;

namespace DormeRia.PowerBI.ImageProcessing
{
    internal static class ImageProcessor
    {
        private static string NagAddin;
        private static string TxtMsg;

        /// <summary>
        /// When the optional limits are omitted, 10 and 235 are used, and white borders are not
        /// skipped.
        /// </summary>
        internal static Rectangle DetectBorders(IntPtr pix, int minNoBorderColor = 10, int maxNoBorderColor = 235, bool skipWhiteBorders = false)
        {
            return new Rectangle();
        }

        internal static string ProcessImage(string imageFilename, IImageProcessAction[] actions, bool inlineProcessing)
        {
            return null;
        }

        /// <summary>
        /// The watermark message and details are optional and default to null.
        /// </summary>
        internal static void AddTimestampAndWatermark(TimestampPreferences timeStampPrefrences, string filename, bool addTimestamp, bool addNagWatermark, string watermarkMessage = null, string watermarkMessageDetails = null)
        {
        }
    }
}
