namespace DorviLin.Licensing.Services
{
    /// <summary>
    /// The member names are the last segment of the request path.
    /// </summary>
    public enum LicenseActionEnum
    {
        Activate,
        Deactivate,
        LicenseBasicInfo,
        LicenseInfo
    }
}
