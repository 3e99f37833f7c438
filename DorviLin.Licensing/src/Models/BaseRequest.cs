/*
 * Client details that LicenseService joins with "#;" separators into a signed token.
 * ActivationCode, HardwareId and UserName must be non-blank before any request is sent.
 */
namespace DorviLin.Licensing.Models
{
    public class BaseRequest
    {
        public string ActivationCode { get; set; }
        public int ModuleId { get; set; }
        public string Company { get; set; }
        public string CompanyEmail { get; set; }
        public string HardwareId { get; set; }
        public string UserMachineName { get; set; }
        public string UserName { get; set; }
        public string OfficeVersion { get; set; }
        public string OsVersion { get; set; }
        public string ProductVersion { get; set; }
        public int? VolumeUsage { get; set; }
        public string FeatureData { get; set; }
        public string UserId { get; set; }

    }
}
