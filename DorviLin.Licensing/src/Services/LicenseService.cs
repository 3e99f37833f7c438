/*
 * Client for a remote licensing API, reached through blocking HTTP POSTs. Activate, Deactivate and
 * LicenseInfo validate a BaseRequest and pack its fields into a token signed with HMAC-SHA256
 * under LicensingSettings.SecretKey. They post that token as a JSON string to the base URL plus
 * the action name; LicenseBasicInfo posts the bare activation code instead. Each public method
 * catches exceptions from its request, raises OnException and returns a CustomError result.
 */
using DorviLin.Licensing.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using DorviLin.Licensing.Helpers;
using System.Security.Cryptography;

namespace DorviLin.Licensing.Services
{
    public class LicenseService
    {        
        private string LicenseApiUrl { get; }

        private LicenseService() { }
        /// <summary>
        /// Null options or a blank URL fall back to the built-in default. A trailing slash is added
        /// so the action name becomes its own path segment: a base ending in "/License" turns into
        /// "/License/", and Activate posts to "/License/Activate".
        /// </summary>
        public LicenseService(LicenseServiceOptions options)
        {
            LicenseApiUrl = options?.LicenseApiUrl;
            if (string.IsNullOrWhiteSpace(LicenseApiUrl))
                LicenseApiUrl = "https://license-server.example/license/api/v3/License";

            if (!LicenseApiUrl.EndsWith("/"))
                LicenseApiUrl = LicenseApiUrl + "/";
        }

        #region ACTIVATE
        /// <summary>
        /// Raised with the caught exception just before a public method returns its error result;
        /// with no subscriber the exception goes nowhere else.
        /// </summary>
        public event EventHandler<Exception> OnException;
        public ActivationInfo Activate(ActivateRequest activateRequest)
        {
            try
            {
                return Request(activateRequest, LicenseActionEnum.Activate);
            }
            catch (Exception ex)
            {
                OnException?.Invoke(this,ex);
                return new ActivationInfo()
                {
                    Status = ActivateLicenseResultStatusEnum.CustomError,
                    ErrMsg = "License activation failed. Please contact DormeRia support. "
                };
            }
        }

        #endregion

        #region Deactivate
        public ActivationInfo Deactivate(DeactivateRequest deactivateRequesd)
        {
            try
            {
                return Request(deactivateRequesd, LicenseActionEnum.Deactivate);
            }
            catch (Exception ex)
            {
                OnException?.Invoke(this, ex);
                return new ActivationInfo()
                {
                    Status = ActivateLicenseResultStatusEnum.CustomError,
                    ErrMsg = "License deactivation failed. Please contact DormeRia support. "
                };
            }
        }

        #endregion

        private class ActivateProduct3Request
        {
            public ActivateProduct3Request() { }
            public ActivateProduct3Request(ActivateProduct3RequestBody Body)
            {
                this.Body = Body;
            }

            public ActivateProduct3RequestBody Body;
        }

        private class ActivateProduct3RequestBody
        {
            public ActivateProduct3RequestBody() { }
            public ActivateProduct3RequestBody(string token)
            {
                this.token = token;
            }
            public string token;
        }

        #region License Basic Info

        /// <summary>
        /// Get information from token 
        /// </summary>
        /// <param name="activationCode"></param>
        /// <returns></returns>
        public LicenseInfo LicenseBasicInfo(string activationCode)
        {
            try
            {
                return LicenseBasicRequest(activationCode, LicenseActionEnum.LicenseBasicInfo);
            }
            catch (Exception ex)
            {
                OnException?.Invoke(this, ex);
                return new LicenseInfo()
                {
                    Status = ActivateLicenseResultStatusEnum.CustomError,
                    ErrMsg = "Get basic License information failed. Please contact DormeRia support. "
                };
            }

        }

        #endregion

        #region License Info

        public LicenseInfo LicenseInfo(BaseRequest request)
        {
            try { 
                return LicenseRequest(request, LicenseActionEnum.LicenseInfo);
            }
            catch (Exception ex)
            {
                OnException?.Invoke(this, ex);
                return new LicenseInfo()
                {
                    Status = ActivateLicenseResultStatusEnum.CustomError,
                    ErrMsg = "Get License information failed. Please contact DormeRia support. "
                };
            }
        }


        #endregion

        #region Base Functions

        /// <summary>
        /// Shared by Activate and Deactivate. A null request, or a blank activation code, hardware
        /// id or user name, returns an InvalidActivationData result without contacting the server.
        /// </summary>
        private ActivationInfo Request(BaseRequest request, LicenseActionEnum licenseAction)
        {
            if (string.IsNullOrWhiteSpace(request?.ActivationCode))
                return new ActivationInfo() { Status = ActivateLicenseResultStatusEnum.InvalidActivationData, ErrMsg = "Missing license activation code" };

            if (string.IsNullOrWhiteSpace(request?.HardwareId))
                return new ActivationInfo() { Status = ActivateLicenseResultStatusEnum.InvalidActivationData, ErrMsg = "Missing hardware information" };

            if (request?.ModuleId == null)
                return new ActivationInfo() { Status = ActivateLicenseResultStatusEnum.InvalidActivationData, ErrMsg = "Missing ModuleId information" };

            if (string.IsNullOrWhiteSpace(request?.UserName))
                return new ActivationInfo() { Status = ActivateLicenseResultStatusEnum.InvalidActivationData, ErrMsg = "Missing UserName information" };


            string token = GenerateTokenV2(request);

            using (var httpClient = new HttpClient())
            {
                var encodedContent = SerializeContent(token);
                // The enum member name, such as Activate or Deactivate, forms the last path
                // segment.
                var httpResult = httpClient.PostAsync(this.LicenseApiUrl + licenseAction, encodedContent).GetAwaiter().GetResult();
                // The body is read before the status check so that a failure carries the server's
                // text into the ApplicationException. The public caller then turns that exception
                // into a CustomError result.
                string content = httpResult.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!httpResult.IsSuccessStatusCode)
                {
                    throw new ApplicationException(content);
                }


                httpResult.EnsureSuccessStatusCode();

                var r = JsonConvert.DeserializeObject<ActivationInfo>(content);
                return r;

            }
        }

        /// <summary>
        /// Sends the raw activation code, serialized as a JSON string literal, with no token or
        /// signature. A blank code throws, and LicenseBasicInfo turns that into a CustomError
        /// result.
        /// </summary>
        private LicenseInfo LicenseBasicRequest(string activationCode, LicenseActionEnum licenseAction)
        {
            if (string.IsNullOrWhiteSpace(activationCode))
                throw new ApplicationException("Empty Activation Code");

            using (var httpClient = new HttpClient())
            {
                var encodedContent = SerializeContent(activationCode);
                var httpResult = httpClient.PostAsync(this.LicenseApiUrl + licenseAction, encodedContent).GetAwaiter().GetResult();
                string content = httpResult.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!httpResult.IsSuccessStatusCode)
                {
                    throw new ApplicationException(content);
                }


                httpResult.EnsureSuccessStatusCode();

                var r = JsonConvert.DeserializeObject<LicenseInfo>(content);
                return r;

            }
        }

        /// <summary>
        /// Checks the same fields as Request, but throws ApplicationException instead of returning
        /// a result. LicenseInfo therefore reports these failures only through OnException and its
        /// generic CustomError message.
        /// </summary>
        private LicenseInfo LicenseRequest(BaseRequest request, LicenseActionEnum licenseAction)
        {
            if (string.IsNullOrWhiteSpace(request?.ActivationCode))
                throw new ApplicationException("Empty Activation Code");

            if (string.IsNullOrWhiteSpace(request?.HardwareId))
                throw new ApplicationException("Empty HardwareId");

            if (request?.ModuleId == null)
                throw new ApplicationException("Empty ModuleId");

            if (string.IsNullOrWhiteSpace(request?.UserName))
                throw new ApplicationException("Empty UserName");

            string token = "";

            token = GenerateTokenV2(request);

            using (var httpClient = new HttpClient())
            {
                var encodedContent = SerializeContent(token);
                var httpResult = httpClient.PostAsync(this.LicenseApiUrl + licenseAction, encodedContent).GetAwaiter().GetResult();
                string content = httpResult.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!httpResult.IsSuccessStatusCode)
                {
                    throw new ApplicationException(content);
                }


                httpResult.EnsureSuccessStatusCode();

                var r = JsonConvert.DeserializeObject<LicenseInfo>(content);
                return r;
            }
        }



        #endregion

        #region TOKEN Functions

        /// <summary>
        /// For a string model Json.NET produces a quoted JSON literal, so the token abc is sent as
        /// "abc" with the UTF-8 application/json content type.
        /// </summary>
        private StringContent SerializeContent(object model)
        {
            return new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Joins thirteen request fields with "#;" in a fixed order and Base64-encodes them as
        /// UTF-8. It then signs secret#;payload#;nonce#;expiry with HMAC-SHA256 keyed by that same
        /// secret. The token is Base64 of payload#;nonce#;expiry#;signature, so field order and
        /// separators are part of the format. Null fields become empty text.
        /// </summary>
        private static string GenerateTokenV2(BaseRequest baseRequest)
        {
            String helper =
                baseRequest.ActivationCode + "#;" +
                baseRequest.ModuleId + "#;" +
                RemoveTokenCaracters(baseRequest.HardwareId) + "#;" +
                RemoveTokenCaracters(baseRequest.Company) + "#;" +
                RemoveTokenCaracters(baseRequest.CompanyEmail) + "#;" +
                RemoveTokenCaracters(baseRequest.UserMachineName) + "#;" +
                RemoveTokenCaracters(baseRequest.UserName) + "#;" +
                RemoveTokenCaracters(baseRequest.OfficeVersion) + "#;" +
                RemoveTokenCaracters(baseRequest.OsVersion) + "#;" +
                RemoveTokenCaracters(baseRequest.ProductVersion) + "#;" +
                baseRequest.VolumeUsage + "#;" +
                 baseRequest.FeatureData + "#;" +
                 baseRequest.UserId;



            string b64Message = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(helper));
            // A fresh GUID per call, so two tokens for identical requests still differ.
            string nonce = Guid.NewGuid().ToString();
            // One hour past the current UTC time, in the invariant culture's default pattern:
            // month/day/year followed by 24-hour time.
            string requestDate = DateTime.UtcNow.AddMinutes(60).ToString(System.Globalization.CultureInfo.InvariantCulture);
            var signature = CreateHmacSignature(LicensingSettings.SecretKey + "#;" + b64Message + "#;" + nonce + "#;" + requestDate, Encoding.UTF8.GetBytes(LicensingSettings.SecretKey));

            string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(b64Message + "#;" + nonce + "#;" + requestDate + "#;" + signature));
            return token;
        }


        /// <summary>
        /// Strips '#' and ';' so a free-text field cannot contain the "#;" separator; for example
        /// "A#B;C" becomes "ABC". Null or empty input yields an empty string.
        /// </summary>
        private static string RemoveTokenCaracters(string value)
        {
            if (String.IsNullOrEmpty(value))
                return string.Empty;

            return value
                .Replace(";", string.Empty)
                .Replace("#", string.Empty);
        }

        /// <summary>
        /// Creates a signature using the desired key 
        /// </summary>
        /// <param name="unsignedString">The string to sign</param>
        /// <param name="key">The key to sign the string with</param>
        /// <returns></returns>
        private static string CreateHmacSignature(string unsignedString, byte[] key)
        {
            // GenerateTokenV2 never hits this check, because its signed text always contains
            // separators.
            if (string.IsNullOrEmpty(unsignedString))
                throw new System.ArgumentNullException("unsignedString");

            if (key == null) throw new System.ArgumentNullException("key");

            byte[] encodedTextBytes = System.Text.Encoding.UTF8.GetBytes(unsignedString);

            // The 32-byte SHA-256 MAC encodes to 44 Base64 characters.
            using (HMACSHA256 hmac = new HMACSHA256(key))
            {
                byte[] hash = hmac.ComputeHash(encodedTextBytes);
                return Convert.ToBase64String(hash);
            }
        }
        #endregion
    }
}
