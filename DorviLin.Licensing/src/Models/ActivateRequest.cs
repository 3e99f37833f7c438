/*
 * Request model for activation, with the same fields as BaseRequest.
 */
namespace DorviLin.Licensing.Models
{
    public class ActivateRequest : BaseRequest
    {
        public ActivateRequest()
        {
        }

        /// <summary>
        /// Copies every field except VolumeUsage and FeatureData, which keep their default null. A
        /// null source throws NullReferenceException.
        /// </summary>
        public ActivateRequest(BaseRequest request)
        {
            ActivationCode = request.ActivationCode;
            Company = request.Company;
            CompanyEmail = request.CompanyEmail;
            UserId = request.UserId;
            HardwareId = request.HardwareId;
            ModuleId = request.ModuleId;
            OfficeVersion = request.OfficeVersion;
            OsVersion = request.OsVersion;
            ProductVersion = request.ProductVersion;
            UserMachineName = request.UserMachineName;
            UserName = request.UserName;
        }
    }
}
