/*
 * Supplies the API base URL; LicenseService replaces a blank value with its default.
 */
namespace DorviLin.Licensing.Services
{
    public class LicenseServiceOptions
    {
        public string LicenseApiUrl { get; set; } = "https://license-server.example/license/api/v3/License";
    }
}
