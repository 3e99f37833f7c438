/*
 * Holds process-wide add-in state in static members: the host Office application, sign-in result,
 * preferences, hardware id, license info and startup settings. StartupContext fills these from
 * GlobalContextStartupParams and brings up the cache, browser engine, logger and error handling.
 * ShutdownContext stops the engine and clears the cache again. Members read before StartupContext
 * runs keep their defaults, except Preferences, which creates an AddinPreferences on demand.
 */
using System;
using System.Reflection;
using System.Threading;
using DormeRia.PowerBI.Addins.AddInBase.Helpers;
using DormeRia.PowerBI.Addins.Cef;
using DormeRia.PowerBI.Addins.Helpers;
using DorviLin.Licensing.Helpers;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Serilog;
using Serilog.Core;

namespace DormeRia.PowerBI.Addins.AddInBase.Managers
{
    using System.Globalization;

    public class GlobalContext
    {
        private static AuthenticationResult _AuthenticationResultStorage;

        internal static string DormeRiaStoreBuyNowLink { get; } = "https://store.example/checkout?product=powerbitiles";

        /// <summary>
        /// If the stored result has expired, reading it first calls Security.Login with automatic
        /// prompting, then returns whatever the field holds after that call; a null field stays
        /// null with no login attempt.
        /// </summary>
        public static AuthenticationResult AuthenticationResult
        {
            get
            {
                if (_AuthenticationResultStorage != null)
                {
                    if (_AuthenticationResultStorage.ExpiresOn.ToUniversalTime() < DateTimeOffset.UtcNow)
                    {
                        Security.Login(PromptBehavior.Auto);
                    }
                }

                return _AuthenticationResultStorage;
            }
            set
            {
                _AuthenticationResultStorage = value;
            }
        }

        public static AddinPreferences _preferences;

        public static AddinPreferences Preferences
        {
            get
            {
                // Created on first read when unset, so reading Preferences never returns null.
                if (_preferences == null)
                {
                    _preferences = new AddinPreferences();
                }

                return _preferences;
            }
            internal set
            {
                _preferences = value;
            }
        }

        public static OfficeApplications TargetApplication { get; set; }

        public static string HID { get; internal set; }
        public static string OfficeVersion { get; internal set; }

        public static string UserEmail { get; internal set; }
        public static object Application { get; internal set; }

        public static CultureInfo MachineCulture { get; internal set; }
        public static ProductLicenseInfo ProductLicenseInfoV1 { get; internal set; }
        public static ProductLicenseInfo ProductLicenseInfoV2 { get; internal set; }

        public static string InstrumentationKey { get; internal set; }

        /// <summary>
        /// The Authorization header that the "f5" sign-in mode sends, from the
        /// powerbi:F5Authorization setting of the add-in's configuration.
        /// </summary>
        public static string F5Authorization => System.Configuration.ConfigurationManager.AppSettings["powerbi:F5Authorization"];

        public static object ApplicationLogName { get; internal set; }
        public static string ApplicationUpdateFileName { get; internal set; }
        public static string ApplicationAssemblyVersion { get; internal set; }
        public static string ApplicationTitle { get; internal set; }

        /// <summary>
        /// The engine is shut down and temporary HTML files are cleared before the final log line.
        /// </summary>
        public static void ShutdownContext()
        {
            CefEngine.Shutdown();
            PBICacheUtils.ClearTempHtmlFilesCache();

            Log.Verbose("Finalização do AddIn, instância: {InstanceId}", AddInManager.InstanceId);
        }

        public static void StartupContext(GlobalContextStartupParams startup)
        {
            Application = startup.OfficeApplication;
            ApplicationLogName = startup.ApplicationLogName;

            ApplicationUpdateFileName = startup.ApplicationUpdateFileName;
            ApplicationAssemblyVersion = startup.ApplicationAssemblyVersion;

            UiMessageHelper.AddInTitle = startup.AddInTitle;
            ApplicationTitle = startup.AddInTitle;

            TargetApplication = startup.OfficeApplicationTarget;

            InstrumentationKey = startup.InstrumentationKey;

            // The machine culture is captured before the thread switches to InvariantCulture
            // below, so it keeps the user's regional settings.
            MachineCulture = Thread.CurrentThread.CurrentCulture;

            // Temporary HTML files are cleared at startup as well as at shutdown.
            PBICacheUtils.ClearTempHtmlFilesCache();
            try
            {
                // Any failure reading the hardware id falls back to the machine name.
                HID = LicenseTools.GetHardwareIdV3();

            }
            catch (Exception)
            {
                HID = Environment.MachineName;

            }

            Preferences = AddinPreferences.Load();

            // Both culture and UI culture become invariant for this thread, so number and date
            // text here does not follow regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

            CefEngine.Initialize();

            // Logging is set up before the first Verbose lines that report the version and
            // instance id.
            AddInManager.SetupLogger();
            Log.Verbose("Starting AddIn, Version: {0}, {1}", ClickOnceManager.AssemblyVersion, ClickOnceManager.AssemblyDate);
            Log.Verbose("Instance Id: {0}", AddInManager.InstanceId);

            ErrorHandler.EnsureThreadingErrorHandling();

            // The Dev environment switches on AdminMode.
            if (AddInManager.Environment == AddInManager.EnvironmentEnum.Dev)
            {
                AddInManager.AdminMode = true;
            }
        }
    }

    /// <summary>
    /// Plain holder for one product's license file name, public key and id, the type of
    /// ProductLicenseInfoV1 and ProductLicenseInfoV2.
    /// </summary>
    public class ProductLicenseInfo
    {
        public string LicenseFileName { get; set; }
        public string ProductPublicKey { get; set; }
        public int ProductId { get; set; }


    }
}
