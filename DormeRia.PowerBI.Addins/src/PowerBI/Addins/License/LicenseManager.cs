/*
 * Provides the add-in's license state by asking a licensing web service and caching the answer for
 * each UTC day. Reads of License, LicenseKey and AddWatermark all go through GetLicenseInfo. It
 * returns nothing until a user is signed in and serves today's cached entry if there is one.
 * Otherwise it asks the service about the V2 module and, when that is activated, asks again with
 * the older module number of the target Office application. ActivateLicense and DeactivateLicense
 * call the service directly and, on success, call ClearLicenseManagerCache so that the next read
 * fetches fresh data. Every service call builds a new LicenseService and a BaseRequest that
 * describes this machine and user.
 */
using DormeRia.PowerBI.Addins.AddInBase.Helpers;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DorviLin.Licensing.Helpers;
using DorviLin.Licensing.Models;
using DorviLin.Licensing.Services;
using Serilog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DormeRia.PowerBI.Addins.License
{
    public static class LicenseManager
    {

        #region Properties

        /// <summary>
        /// New add-in module ID
        /// </summary>
        private static readonly int NewV2ModuleId = 1002;
        /// <summary>
        /// Module numbers of the older per-application licenses. GetLicenseInfo picks one of them
        /// by TargetOfficeApplication, and ActivateLicense accepts keys for them as well as for the
        /// V2 module.
        /// </summary>
        private static readonly int OldPowerPointModuleId = 100;
        private static readonly int OldWordModuleId = 101;
        private static readonly int OldOutlookModuleId = 102;

        /// <summary>
        /// If the license cannot be loaded from the cache we need to make a request to verify the license information
        /// In that case we pass the word "IGNORE" to make the requests faster since we do not need to verify the the license activation
        /// </summary>
        private const string CheckLicenseCode = "IGNORE";

        /// <summary>
        /// Object to be used as lock
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Temp cache of the license information
        /// </summary>
        private static LicenseInfo _license;

        /// <summary>
        /// Selected office application
        /// </summary>
        public static OfficeApplications TargetOfficeApplication;


        /// <summary>
        /// License validation cache
        /// </summary>
        static Dictionary<DateTime, LicenseInfo> LicenseManagerCache = new Dictionary<DateTime, LicenseInfo>();

        /// <summary>
        /// Returns the license information
        /// or returns NULL if it cannot be retrieved
        /// </summary>
        /// <returns></returns>
        public static LicenseInfo License
        {
            get
            {
                // Each read runs GetLicenseInfo, so a property that reads License twice, such as
                // LicenseKey, takes the lock and checks the cache twice.
                return GetLicenseInfo();
            }
        }

        /// <summary>
        /// Returns the activation code of the current license. It returns the text Trial when there
        /// is no license (no signed-in user or a failed lookup) or when the code is empty.
        /// </summary>
        public static string LicenseKey
        {
            get
            {
                if (string.IsNullOrEmpty(License?.ActivationCode))
                {
                    return "Trial";
                }
                else
                {
                    return License?.ActivationCode;
                }
            }
        }

        /// <summary>
        /// True unless a license exists with status Activated. No user, a failed lookup, an expired
        /// license or any other status all add the watermark.
        /// </summary>
        public static bool AddWatermark
        {
            get
            {
                if (License != null && License.LicenseStatus == LicenseEnums.Activated)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region Static Methods

        #region Helper Methods

        /// <summary>
        /// Retrieves the license information from the licensing service.
        /// </summary>
        /// <returns></returns>
        private static LicenseInfo GetLicenseInfo()
        {
            // The whole lookup runs under _lock, so concurrent readers wait instead of sending
            // parallel requests, and _license and the daily cache are written together.
            lock (_lock)
            {
                //when there's no user then we must not be able to get the license
                if (string.IsNullOrWhiteSpace(GlobalContext.AuthenticationResult?.UserInfo?.DisplayableId))
                {
                    // Returning null here leaves the cache unwritten, so the first read after
                    // sign-in still performs the lookup.
                    return null;
                }

                // Entries are keyed by UTC date, so a result stored earlier today is returned
                // whatever its status. Only a new day or ClearLicenseManagerCache leads on to the
                // branches below.
                if (LicenseManagerCache.ContainsKey(DateTime.UtcNow.Date))
                {
                    return LicenseManagerCache[DateTime.UtcNow.Date];
                }

                // An already activated license in _license is reused for the new day without a
                // request. Only a missing or non-activated one triggers the service call.
                if (_license == null || _license?.LicenseStatus != LicenseEnums.Activated)
                {
                    //Initialize the service properties and subscribe to its events                
                    LicenseService licensingService = InitializeService();
                    // The first query always uses the V2 module with the placeholder activation
                    // code.
                    var request = InitializeRequest(CheckLicenseCode, NewV2ModuleId);
                    try
                    {
                        _license = licensingService.LicenseInfo(request);
                        // When the V2 lookup is activated, its result is replaced by the lookup
                        // for the target application's older module. For Powerpoint, for example,
                        // the request is resent with ModuleId 100 and that answer becomes
                        // _license. Any other target keeps the V2 answer.
                        if (_license?.LicenseStatus == LicenseEnums.Activated)
                        {
                            switch (TargetOfficeApplication)
                            {
                                case OfficeApplications.Powerpoint:
                                    request.ModuleId = OldPowerPointModuleId;
                                    _license = licensingService.LicenseInfo(request);
                                    break;
                                case OfficeApplications.Word:
                                    request.ModuleId = OldWordModuleId;
                                    _license = licensingService.LicenseInfo(request);
                                    break;
                                case OfficeApplications.Outlook:
                                    request.ModuleId = OldOutlookModuleId;
                                    _license = licensingService.LicenseInfo(request);
                                    break;
                                default:
                                    break;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failed request is shown to the user and logged, and null is returned
                        // without writing the cache, so the next read tries the service again.
                        UiMessageHelper.ShowInfo("Error retrieving license information." + Environment.NewLine +
                            "Please contact your IT team to make sure that you have access to the following URL: licensing.vendor.example:443 " + Environment.NewLine +
                            "If you continue to have connection issues please contact support@vendor.example.");
                        Log.Error(ex, "Get License Information");
                        return null;
                    }
                }

                // Stores the result under today's date, even a null or non-activated one, so later
                // reads on the same day skip the service.
                LicenseManagerCache[DateTime.UtcNow.Date] = _license;
            }
            return _license;
        }

        #endregion

        /// <summary>
        /// Activates the license information.
        /// </summary>
        /// <returns></returns>
        public static ActivationInfo ActivateLicense(string hardwareId, string activationKey)
        {
            //Initialize the service properties and subscribe to its events
            LicenseService licensingService = InitializeService();
            // check which module this is for
            var currentKey = licensingService.LicenseBasicInfo(activationKey);
            // Each check below shows a message and returns null before the activation request is
            // sent.
            if (currentKey == null)
            {
                UiMessageHelper.ShowInfo("There was a problem activating the license.\r\nPlease confirm if your key is valid");
                return null;
            }

            // A key without an expiration date passes this check. The comparison uses UTC time.
            if (currentKey.LicenseKeyExpirationDate.HasValue && currentKey.LicenseKeyExpirationDate.Value < DateTime.UtcNow)
            {
                UiMessageHelper.ShowInfo("There was a problem activating the license.\r\nThis license key has expired on " + currentKey.LicenseKeyExpirationDate.Value.ToString("yyyy-MM-dd") + ".");
                return null;
            }

            // The key is refused once its activation count equals the maximum.
            if (currentKey.CurrentActivations == currentKey.MaxAtivations)
            {
                UiMessageHelper.ShowInfo("There was a problem activating the license.\r\nThis license key has been already used and it reached its maximum activations limit.");
                return null;
            }

            // Accepted keys belong to the V2 module (1002) or to one of the three older
            // application modules (100, 101, 102). Any other module number is refused.
            if ((currentKey.ModuleId != NewV2ModuleId) && (currentKey.ModuleId != OldOutlookModuleId && currentKey.ModuleId != OldPowerPointModuleId && currentKey.ModuleId != OldWordModuleId))
            {
                UiMessageHelper.ShowInfo("There was a problem activating the license.\r\nThis license key you are using is not valid for PowerBI Tiles Pro Desktop.");
                return null;
            }


            // Activation is sent with the key's own module number rather than always the V2 one,
            // so a key for an older module activates under that module.
            ActivateRequest activateRequest = new ActivateRequest(InitializeRequest(activationKey, currentKey.ModuleId));
            ActivationInfo activate = licensingService.Activate(activateRequest);
            // On success both _license and the daily cache are emptied, so the next License read
            // queries the service and sees the new activation.
            if (activate.Status == ActivateLicenseResultStatusEnum.Success)
            {
                ClearLicenseManagerCache();
            }
            return activate;
        }

        /// <summary>
        /// Deactivates activated license
        /// </summary>
        /// <returns></returns>
        public static bool DeactivateLicense()
        {
            try
            {
                LicenseService licensingService = InitializeService();
                // Deactivation targets the activation code of the license last loaded into
                // _license, under the V2 module number.
                DeactivateRequest activateRequest = new DeactivateRequest(InitializeRequest(_license?.ActivationCode, NewV2ModuleId));
                var response = licensingService.Deactivate(activateRequest);
                // The cache is cleared only on success. Any other status, and any exception, ends
                // with a message and a false result.
                if (response.Status == ActivateLicenseResultStatusEnum.Success)
                {
                    ClearLicenseManagerCache();
                    return true;
                }
                else
                {
                    UiMessageHelper.ShowInfo("Error deactivating license. Please contact support@vendor.example.");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Deactivate License");
                UiMessageHelper.ShowInfo("Error deactivating license. Please contact support@vendor.example");
            }

            return false;
        }

        public static string GetLicenseStatus()
        {
            // The target application is copied before License is read, because GetLicenseInfo uses
            // it to choose which older module to query.
            TargetOfficeApplication = GlobalContext.TargetApplication;
            var status = string.Empty;
            // An activated V2 license with an expiration date yields "License valid until"
            // followed by the date as yyyy-MM-dd. An activated V2 license without an expiration
            // date yields an empty string. No activation code yields "Not licensed".
            if (!string.IsNullOrEmpty(License?.ActivationCode))
            {
                if (License.LicenseStatus == LicenseEnums.Activated)
                {
                    // Licenses for the older modules report their activation date, while V2
                    // licenses report the key's expiration date.
                    if (License.ModuleId == OldPowerPointModuleId || License.ModuleId == OldWordModuleId || License.ModuleId == OldOutlookModuleId)
                    {
                        status = $"License valid since {_license.ActivationDate.ToString("yyyy-MM-dd")}";
                    }
                    if (License.ModuleId == NewV2ModuleId)
                    {
                        if (_license.LicenseKeyExpirationDate != null)
                        {
                            status = $"License valid until {_license.LicenseKeyExpirationDate.Value.ToString("yyyy-MM-dd")}";
                        }
                    }
                }
                else if (License.LicenseStatus == LicenseEnums.Expired)
                {
                    status = $"License expired on {_license.LicenseKeyExpirationDate.Value.ToString("yyyy-MM-dd")}";
                }
                else
                {
                    status = "Invalid license";
                }
            }
            else
            {
                status = "Not licensed";
            }
            return status;
        }

        /// <summary>
        /// Clears the <c> LicenseManager </c> cache and dictionary.
        /// </summary>
        public static void ClearLicenseManagerCache()
        {
            // Both must be cleared. If only the dictionary were emptied, an activated _license
            // would be reused for today without a request.
            _license = null;
            LicenseManagerCache.Clear();
        }

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <returns></returns>
        private static LicenseService InitializeService()
        {
            // A new service is built on every call. It points at the LicenseApiUrl application
            // setting, and its exceptions are routed to the log.
            LicenseService licensingService = new LicenseService(new LicenseServiceOptions { LicenseApiUrl = ConfigurationManager.AppSettings["LicenseApiUrl"] });
            licensingService.OnException += new EventHandler<Exception>((sender, ex) => { Log.Error(ex, "DormeRia Services"); });
            return licensingService;
        }

        /// <summary>
        /// Initializes the request.
        /// </summary>
        /// <returns></returns>
        private static BaseRequest InitializeRequest(string activationCode, int moduleId)
        {
            // The request carries this machine's hardware identifier, the OS description with x64
            // or x86 appended, the Office and product versions, and the machine and user names.
            // The user id comes from UserEmail, falling back to the signed-in account's
            // displayable id. The company fields are sent as null.
            return new BaseRequest
            {
                ActivationCode = activationCode,
                Company = null,
                CompanyEmail = null,
                HardwareId = LicenseTools.GetHardwareIdV3(),
                OfficeVersion = GlobalContext.OfficeVersion,
                OsVersion = $"{Environment.OSVersion?.ToString()} {(Environment.Is64BitOperatingSystem ? "x64" : "x86")}",
                ModuleId = moduleId,
                ProductVersion = GlobalContext.ApplicationAssemblyVersion,
                UserMachineName = Environment.MachineName,
                UserName = Environment.UserName,
                UserId = GlobalContext.UserEmail ?? GlobalContext.AuthenticationResult?.UserInfo?.DisplayableId
            };
        }
        #endregion
    }
}
