/*
 * Holds the add-in's process-wide state in static members: the hosting Office add-in object, the
 * selected environment, a lazily loaded configuration, the start time and an instance id.
 * CurrentConfig loads through AddInConfig.Load, which picks the embedded config resource by the
 * current Environment. Environment therefore has to be set before the first config read, and a
 * later change takes effect only after RefreshConfig. SetupLogger builds the global Serilog logger
 * and adds environment, host, OS and Office version properties to every event.
 */
using System;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using System.IO;
using Serilog;
using Serilog.Core.Enrichers;
using Serilog.Sinks.ApplicationInsights.Sinks.ApplicationInsights.TelemetryConverters;

namespace DormeRia.PowerBI.Addins.AddInBase.Managers
{
    static class AddInManager
    {
        #region Static Fields

        static Microsoft.Office.Tools.AddInBase _addIn;
        /// <summary>
        /// Null until the first CurrentConfig read; RefreshConfig sets it back to null.
        /// </summary>
        static AddInConfig _currentConfig;

        #endregion

        #region Properties

        public static Microsoft.Office.Tools.AddInBase AddIn
        {
            get
            {
                return _addIn;
            }
            set
            {
                _addIn = value;
            }
        }

        /// <summary>
        /// Gets the current configuration.
        /// </summary>
        public static AddInConfig CurrentConfig
        {
            get
            {
                if (_currentConfig != null)
                {
                    return _currentConfig;
                }

                // Load throws when no embedded resource matches the environment. The field then
                // stays null, so the next read tries again.
                _currentConfig = AddInConfig.Load();

                return _currentConfig;
            }
        }

        static string _appFolder = null;
        public static string AppFolder
        {
            get
            {
                if (!string.IsNullOrEmpty(_appFolder))
                {
                    return _appFolder;
                }

                // Built once as the user's roaming AppData folder plus the add-in data folder
                // name, then returned from the cache.
                _appFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Constants.AddInLogger.AddInDataFolderName);

                return _appFolder;
            }
        }

        public enum EnvironmentEnum
        {
            Prd,
            Pp,
            Dev
        }

        /// <summary>
        /// Null means no environment has been chosen yet; the Environment getter fixes it to Prd on
        /// the first read.
        /// </summary>
        static EnvironmentEnum? environment { get; set; }

        public static EnvironmentEnum Environment
        {
            get
            {
                // A read before any assignment locks in Prd. A later set still changes the value,
                // but a config already loaded for Prd stays until RefreshConfig.
                if (!environment.HasValue)
                {
                    environment = EnvironmentEnum.Prd;
                }

                return environment.Value;
            }
            set
            {
                environment = value;
            }
        }


        /// <summary>
        /// Determines if add-in is running in administration mode.
        /// </summary>
        internal static bool AdminMode = false;


        /// <summary>
        /// The date when the add-in was started (data open the office application)
        /// </summary>
        internal static DateTime AddInStarted = DateTime.Now;


        /// <summary>
        /// The identifier of the add-in instance
        /// </summary>
        internal static Guid InstanceId = Guid.NewGuid();


        #endregion
      
        /// <summary>
        /// Tries the host as PowerPoint, then Word, then Outlook and returns the first match's
        /// Version. Any other host, or any exception from the COM calls, gives an empty string, so
        /// logger setup does not fail because of it.
        /// </summary>
        internal static string GetOfficeVersion()
        {
            try
            {

                var app = GlobalContext.Application;

                var pp = app as Microsoft.Office.Interop.PowerPoint.Application;

                if (pp != null)
                {
                    return pp.Version.ToString();
                }

                var word = app as Microsoft.Office.Interop.Word.Application;

                if (word != null)
                {
                    return word.Version.ToString();
                }

                var ol = app as Microsoft.Office.Interop.Outlook.Application;

                if (ol != null)
                {
                    return ol.Version.ToString();
                }

            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Setups the Serilog used to register all logs and info from the add-in
        /// </summary>
        public static void SetupLogger()
        {
            // Read once here; its Platform and VersionString become properties on every event.
            var os = System.Environment.OSVersion;


            var version = GlobalContext.ApplicationAssemblyVersion;

            // With daily rolling, Serilog inserts the period's date before the extension, so each
            // day gets its own file under this prefix.
            var logPath = Path.Combine(PBICacheUtils.GetAppDataDirectory(), "Logs", "PowerBITiles-.txt");

            // Each sink has its own floor. The file gets Warning and above, Seq (the SeqServerUrl
            // setting; blank, none) gets Information and above, and Application Insights gets
            // everything. Retention is 60 files, each capped at 1 GiB.
            Log.Logger = new LoggerConfiguration()

            .Enrich.WithProperty("Environment", Environment == EnvironmentEnum.Prd ? "Prod" : Environment.ToString())
            .Enrich.WithProperty("HID", GlobalContext.HID)
            .Enrich.WithProperty("OS-Platform", os.Platform)
            .Enrich.WithProperty("OS-Version", os.VersionString)
            .Enrich.WithProperty("Application", GlobalContext.ApplicationLogName)
            .Enrich.WithProperty("Version", version)
            .Enrich.WithMachineName()
            .Enrich.WithEnvironmentUserName()
            .Enrich.WithProperty("OfficeVersion", GetOfficeVersion())
            .Enrich.WithProperty("UserName", System.Environment.UserDomainName + "\\" + System.Environment.UserName)
                .WriteTo.File(logPath,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{UserName}] [{Version}] [{License}] [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    retainedFileCountLimit: 60,
                    fileSizeLimitBytes: 1024 * 1024 * 1024,
                    rollingInterval: RollingInterval.Day,
                    restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Warning)
                .WriteTo.Logger(seq => { var url = System.Configuration.ConfigurationManager.AppSettings["SeqServerUrl"]; if (!string.IsNullOrWhiteSpace(url)) seq.WriteTo.Seq(url); }, Serilog.Events.LogEventLevel.Information)
                .WriteTo.ApplicationInsights(instrumentationKey: GlobalContext.InstrumentationKey, telemetryConverter: TelemetryConverter.Events, restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Verbose)
                .CreateLogger();

        }

        /// <summary>
        /// Reloads right away instead of on the next read, so a missing resource for the current
        /// Environment throws here.
        /// </summary>
        public static void RefreshConfig()
        {
            _currentConfig = null;

            // The discard reads the property only for its side effect of calling AddInConfig.Load.
            _ = CurrentConfig;
        }
    }
}
