/*
 * Result of an activation, deactivation or info call, filled by Json.NET from the server response
 * in LicenseService. A new instance starts with an empty ActivationLicense and Status CustomError,
 * so a response that omits the status reads as an error.
 */
namespace DorviLin.Licensing.Models
{
    public class ActivationInfo
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public ActivateLicenseResultStatusEnum Status { get; set; }
        public ActivationLicense License { get; set; }
        public string ErrMsg { get; set; }

        public ActivationInfo()
        {
            License = new ActivationLicense();
            Status = ActivateLicenseResultStatusEnum.CustomError;
        }
    }

    public class ActivationLicense
    {
        public ActivationLicense() { }

        public byte[] Binary { get; set; }

        public string RegistryKey { get; set; }
        public string LicenseSigned { get; set; }
    }

}
