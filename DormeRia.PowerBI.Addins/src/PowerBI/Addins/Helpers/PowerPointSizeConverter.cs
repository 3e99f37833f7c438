/*
 * Converts PowerPoint points to screen pixels using the screen DPI, at 72 points per inch. The two
 * static ratios are computed lazily on the first conversion and reused until UpdateConvertUnits is
 * called with forceUpdate. For example, at 96 DPI the ratio is 96 / 72 = 1.333, so 36 points
 * become 48 pixels.
 */
using System;
using System.Drawing;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public class PowerPointSizeConverter
    {
        private static double _ptsToPixelsYRatio = 0.0;
        private static double _ptsToPixelsXRatio = 0.0;

        private static int ConvertPointsToScreenPixels(float points, bool isX)
        {
            UpdateConvertUnits();
            if (!isX)
            {
                // The cast truncates toward zero, so 10 points at 96 DPI (13.33 pixels) give 13.
                return (int)(points * _ptsToPixelsYRatio);
            }
            return (int)(points * _ptsToPixelsXRatio);
        }

        public static int PointsToScreenPixelsX(float points)
        {
            return ConvertPointsToScreenPixels(points, true);
        }

        public static int PointsToScreenPixelsY(float points)
        {
            return ConvertPointsToScreenPixels(points, false);
        }

        internal static void UpdateConvertUnits(bool forceUpdate = false)
        {
            // Zero ratios mean the DPI has not been read yet; once both are positive they stay
            // cached unless forceUpdate is set.
            if (forceUpdate == false && _ptsToPixelsXRatio > 0 && _ptsToPixelsYRatio > 0)
            {
                return;
            }
            // A Graphics object created on the null window handle reports the desktop's DPI.
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                _ptsToPixelsXRatio = (1.0 * g.DpiX) / 72.0;
                _ptsToPixelsYRatio = (1.0 * g.DpiY) / 72.0;
            }
        }
    }
}
