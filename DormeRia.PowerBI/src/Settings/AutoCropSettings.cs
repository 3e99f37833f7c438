/*
 * Holds five on/off switches for automatic cropping, one per kind of rendered output. All of them
 * start true.
 */
namespace DormeRia.PowerBI.Settings
{
    public class AutoCropSettings
    {
        bool _autoCropDashboard = true;
        bool _autoCropDashboardTile = true;
        bool _autoCropReport = true;
        bool _autoCropReportServer = true;
        bool _autoCropReportVisual = true;

        public bool AutoCropDashboard { get { return _autoCropDashboard; } set { _autoCropDashboard = value; } }
        public bool AutoCropDashboardTile { get { return _autoCropDashboardTile; } set { _autoCropDashboardTile = value; } }
        public bool AutoCropReport { get { return _autoCropReport; } set { _autoCropReport = value; } }
        public bool AutoCropReportServer { get { return _autoCropReportServer; } set { _autoCropReportServer = value; } }
        public bool AutoCropReportVisual { get { return _autoCropReportVisual; } set { _autoCropReportVisual = value; } }

        /// <summary>
        /// Returns a new instance, so every switch is true.
        /// </summary>
        public static AutoCropSettings GetDefaultSettings()
        {
            return new AutoCropSettings();
        }
    }
}
