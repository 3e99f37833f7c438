/*
 * Checks an activation key against a remote licensing service and, if it passes, asks the service
 * to activate it for this machine. ActivateLicense fetches the key's basic info, then checks in
 * turn that the key exists, has not expired, belongs to an accepted module and still has
 * activations left. It throws an Exception with a user-facing message at the first failed check.
 * Only after all checks pass does it build the activation request from the key's module id and
 * local machine details.
 */
namespace Dormeria.PowerBITiles.LicenseActivator.License
{
    using System;
    using System.Configuration;
    using System.Linq;
    using DorviLin.Licensing.Helpers;
    using DorviLin.Licensing.Models;
    using DorviLin.Licensing.Services;

    public static class LicenseManager
    {
        /// <summary>
        /// These four module ids are the ones whose keys this activator accepts; a key for any
        /// other module is rejected before activation.
        /// </summary>
        private static readonly int NewV2ModuleId = 1002;
        private static readonly int OldPowerPointModuleId = 100;
        private static readonly int OldWordModuleId = 101;
        private static readonly int OldOutlookModuleId = 102;

        public static ActivationInfo ActivateLicense(string hardwareId, string activationKey)
        {
            var licenseService = InitializeService();

            var licenseInfo = licenseService.LicenseBasicInfo(activationKey);

            if (licenseInfo == null)
            {
                throw new Exception(@"There was a problem activating the license.
Please confirm if your key is valid");
            }

            // A key with no expiration date skips this check, and the comparison is made against
            // UTC time.
            if (licenseInfo.LicenseKeyExpirationDate.HasValue && licenseInfo.LicenseKeyExpirationDate.Value < DateTime.UtcNow)
            {
                throw new Exception(@"There was a problem activating the license.
This license key has expired on " + licenseInfo.LicenseKeyExpirationDate.Value.ToString("yyyy-MM-dd") + ".");
            }

            var moduleIds = new[]
            {
                NewV2ModuleId,
                OldOutlookModuleId,
                OldPowerPointModuleId,
                OldWordModuleId
            };

            if (!moduleIds.Contains(licenseInfo.ModuleId))
            {
                throw new Exception(@"There was a problem activating the license.
This license key you are using is not valid for PowerBI Tiles Pro Desktop.");
            }

            // Rejects a key whose used activation count equals its maximum count.
            if (licenseInfo.CurrentActivations == licenseInfo.MaxAtivations)
            {
                throw new Exception(@"There was a problem activating the license.
This license key has been already used and it reached its maximum activations limit.");
            }

            // The request carries the key's own module id, so a key for module 101 is activated
            // under 101, not 1002.
            var request = new ActivateRequest(InitializeRequest(activationKey, licenseInfo.ModuleId));

            var result = licenseService.Activate(request);
            return result;
        }

        private static LicenseService InitializeService()
        {
            var licenseService = new LicenseService(new LicenseServiceOptions { LicenseApiUrl = ConfigurationManager.AppSettings["LicenseApiUrl"] });
            // Rethrows any exception the service reports through this event, so a reported failure
            // becomes a thrown exception for the caller to handle.
            licenseService.OnException += (sender, ex) => { throw ex; };
            return licenseService;
        }

        private static BaseRequest InitializeRequest(string activationCode, int moduleId)
        {
            // Company, e-mail, Office and product versions and user id are sent as null. The
            // hardware id is computed here, and the OS string gets an architecture suffix: on a
            // 64-bit system it is the Environment.OSVersion text followed by " x64".
            return new BaseRequest
            {
                ActivationCode = activationCode,
                Company = null,
                CompanyEmail = null,
                HardwareId = LicenseTools.GetHardwareIdV3(),
                OfficeVersion = null,
                OsVersion = Environment.OSVersion + " " + (Environment.Is64BitOperatingSystem ? "x64" : "x86"),
                ModuleId = moduleId,
                ProductVersion = null,
                UserMachineName = Environment.MachineName,
                UserName = Environment.UserName,
                UserId = null
            };
        }
    }
}
