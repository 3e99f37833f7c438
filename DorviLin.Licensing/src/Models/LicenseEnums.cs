namespace DorviLin.Licensing.Models
{
    /// <summary>
    /// Licence status; 0 is None, so a failed call that leaves the default never reads as Activated.
    /// </summary>
    public enum LicenseEnums
    {
        None,
        Error,
        Activated,
        Expired,
        Valid,
        LicenseKeyExpired,
        InvalidHardwareId,
        InvalidLicenseKey
    }

    /// <summary>
    /// Result of a licence service call; 0 is CustomError, the status a new ActivationInfo starts with.
    /// </summary>
    public enum ActivateLicenseResultStatusEnum
    {
        CustomError,
        Success,
        InvalidActivationData
    }
}
