/*
 * Exposes the missing license key message as a static, assignable string.
 */
namespace DorviLin.Licensing.Language
{
    public static class LocalizationKeys
    {
        public static string MissingLicenseKey = "Missing License Key";
    }
}
