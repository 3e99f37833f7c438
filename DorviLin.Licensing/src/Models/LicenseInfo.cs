/*
 * Extends ActivationInfo with the license details returned by the LicenseInfo and LicenseBasicInfo
 * actions. LicenseService fills it by JSON deserialization, so property names must match the
 * response fields. When a call fails, LicenseService sets only Status and ErrMsg.
 */
namespace DorviLin.Licensing.Models
{
    public class LicenseInfo : ActivationInfo
    {
        public string ActivationCode { get; set; }
        public string ErrorDetail { get; set; }
        public string LicenseText { get; set; }
        public LicenseEnums LicenseStatus { get; set; }
        public System.DateTime? LicenseKeyExpirationDate { get; set; }
        public string HardwareId { get; set; }
        public System.DateTime ActivationDate { get; set; }
        public int DaysToExpirationDate { get; set; }
        public string PublicSignatureKey { get; set; }


        public int ModuleId { get; set; }
        public string LicenseKey { get; set; }
        public int CurrentActivations { get; set; }
        public int MaxAtivations { get; set; }
        public int? CurrentVolume { get; set; }
        public int? MaxVolume { get; set; }
    }
}
