namespace DormeRia.PowerBI.Helpers
{
    /// <summary>
    /// Converts media units for printing
    /// </summary>
    public static class UnitConverter
    {
        /// <summary>
        /// To be used for measuring in Pixels, when we want to convert to Microns. Do not use it for points measuring,
        /// use <see cref="PixelsToPoints(float, float)"/> or <seealso cref="PointsToPixels(float, float)"/>
        ///  when converting for points.
        /// </summary>
        /// <param name="pixels"></param>
        /// <returns></returns>
        public static int PixelsToMicron(int pixels, int dpi = 96)
        {
            // Integer math truncates: 1 pixel at 96 dpi gives 264, not 264.58. pixels*25400 must
            // fit in an int.
            return pixels * 25400 / dpi;
        }

        public static int MilemetersToMicron(float milemeters)
        {
            // The cast truncates toward zero: 2.5 gives 2500.
            return (int)(milemeters * 1000);
        }

        public static int PixelsToDiferentDpi(float pixels, int dpiFrom = 72, int dpiTo = 96)
        {
            return (int)(pixels * dpiTo / dpiFrom);
        }

        public static float PixelsToPoints(float pixels, float dpi = 96)
        {
            // 96 pixels at 96 dpi give 72 points.
            return pixels / dpi * 72;
        }

        public static float PointsToPixels(float points, float dpi = 96)
        {
            return points / 72 * dpi;
        }
    }
}
