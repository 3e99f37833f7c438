/*
 * Reports ClickOnce deployment and assembly build details and opens the deployment's update
 * location. Each deployment property reads ApplicationDeployment once and caches the text in a
 * static field. Outside a network deployment, a placeholder string is cached instead, so the
 * deployment check is not repeated. AssemblyDate derives a build timestamp from the assembly
 * version numbers rather than from the file.
 */
using System;
using System.Deployment.Application;
using DormeRia.Framework.Common.Utils;
using DormeRia.PowerBI.Addins.AddInBase.Helpers;
using Serilog;

namespace DormeRia.PowerBI.Addins.AddInBase.Managers
{
    public static class ClickOnceManager
    {
        #region Fields

        static string _currentVersion;
        static string _timeOfLastUpdateCheck;
        static string _updateLocation;
        static object _locker = new object();

        #endregion

        #region Properties

        static string PublishVersion
        {
            get
            {
                // The placeholder text is non-empty, so it is cached just like a real version.
                if (!string.IsNullOrEmpty(_currentVersion))
                {
                    return _currentVersion;
                }

                _currentVersion = ApplicationDeployment.IsNetworkDeployed
                    ? ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()
                    : "Não publicado";

                return _currentVersion;
            }

        }

        public static string TimeOfLastUpdateCheck
        {
            get
            {
                if (!string.IsNullOrEmpty(_timeOfLastUpdateCheck))
                {
                    return _timeOfLastUpdateCheck;
                }

                _timeOfLastUpdateCheck = ApplicationDeployment.IsNetworkDeployed
                    ? ApplicationDeployment.CurrentDeployment.TimeOfLastUpdateCheck.ToString()
                    : "Não publicado";

                return _timeOfLastUpdateCheck;
            }

        }

        static string UpdateLocation
        {
            get
            {
                if (!string.IsNullOrEmpty(_updateLocation))
                {
                    return _updateLocation;
                }

                _updateLocation = ApplicationDeployment.IsNetworkDeployed
                    ? ApplicationDeployment.CurrentDeployment.UpdateLocation.ToString()
                    : "Not published";

                return _updateLocation;
            }

        }

        public static string AssemblyDate
        {
            get
            {
                var v = System.Reflection.Assembly.GetExecutingAssembly().GetName();

                // Build counts days from the base built here, and Revision counts half the seconds
                // since midnight. Version x.y.100.3600 gives 100 days after the base plus 7200
                // seconds, which is 02:00:00 on that day.
                DateTime _assemblyDateTime = new DateTime(2000, 1, 1, 0, 0, 0);
                _assemblyDateTime = _assemblyDateTime.AddDays(v.Version.Build);
                _assemblyDateTime = _assemblyDateTime.AddSeconds(v.Version.Revision * 2);

                // If the result falls inside the current time zone's daylight saving period for
                // that year, the zone's daylight delta is added.
                if (TimeZone.IsDaylightSavingTime(_assemblyDateTime, TimeZone.CurrentTimeZone.GetDaylightChanges(_assemblyDateTime.Year)))
                    _assemblyDateTime = _assemblyDateTime.Add(TimeZone.CurrentTimeZone.GetDaylightChanges(_assemblyDateTime.Year).Delta);

                // Formats the result day-first with a 24-hour clock.
                return string.Format("{0:dd-MM-yyyy HH:mm:ss}", _assemblyDateTime);
            }
        }

        public static string AssemblyVersion
        {
            get
            {
                var v = System.Reflection.Assembly.GetExecutingAssembly().GetName();

                return string.Format("{0}",v.Version);
            }
        }

        public static string AssemblyName
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().FullName;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows a warning and returns when the add-in is not network deployed or has no update
        /// location. Otherwise it passes the update URL to Helper.OpenUrl.
        /// </summary>
        public static void OpenUpdateUrl()
        {
            if (!ApplicationDeployment.IsNetworkDeployed)
            {
                UiMessageHelper.ShowWarning("This application cannot be updated using ClickOnce.");
                return;
            }

            ApplicationDeployment install = ApplicationDeployment.CurrentDeployment;

            // A null location and an empty-string location both count as updates being disabled.
            if (install.UpdateLocation == null || String.IsNullOrEmpty(install.UpdateLocation.ToString()))
            {
                UiMessageHelper.ShowWarning("Updates are not enabled for this application.");
                return;
            }
            Helper.OpenUrl(install.UpdateLocation.ToString());
        }

        #endregion
    }
}
