/*
 * Groups the render options together: canvas size, timing values, locale, and the timestamp,
 * margin and auto-crop settings objects. GetDefaultRenderSettings fills in only the canvas size
 * and the three nested settings.
 */
using System.Drawing;
using System.Globalization;

namespace DormeRia.PowerBI.Settings
{
    public class PBIRenderSettings
    {
        /// <summary>
        /// A bare constructor leaves every property at its type default: the nested settings and
        /// Locale are null, and the integers are 0.
        /// </summary>
        public PBIRenderSettings()
        {

        }

        public Size CanvasDefaultSize { get; set; }
        public int MaxTimeout { get; set; }
        public int DefaultDelayBeforeRender { get; set; }
        public CultureInfo Locale { get; set; }
        public int MapsRenderDelay { get; set; }
        public TimestampPreferences TimestampSettings { get; set; }
        public MarginSettings MarginSettings { get; set; }
        public AutoCropSettings AutoCropSettings { get; set; }

        /// <summary>
        /// Sets a 1920x1080 canvas and the defaults of each nested settings object. MaxTimeout,
        /// DefaultDelayBeforeRender and MapsRenderDelay stay 0, and Locale stays null.
        /// </summary>
        public static PBIRenderSettings GetDefaultRenderSettings()
        {
            return new PBIRenderSettings
            {
                CanvasDefaultSize = new Size(1920, 1080),
                TimestampSettings = TimestampPreferences.GetDefaultSettings(),
                MarginSettings = MarginSettings.GetDefaultSettings(),
                AutoCropSettings = AutoCropSettings.GetDefaultSettings()
            };
        }
    }
}
