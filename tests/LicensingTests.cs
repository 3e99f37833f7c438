/*
 * Calls the licensing library directly. It covers request validation that stops before any network
 * call, the signed token that Activate posts, the handling of a refused licence query from
 * RunningServices, XML signature checks, and the hardware id format. The token test captures the
 * posted body with a one-shot HttpListener on a free port and answers with an error.
 */
using System;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DorviLin.Licensing.Helpers;
using DorviLin.Licensing.Models;
using DorviLin.Licensing.Services;
using Xunit;

namespace Tests
{
    /// <summary>The rules of the licensing library (DorviLin.Licensing) that the activation and licence jobs rest on.</summary>
    public class LicensingTests
    {
        /// <summary>
        /// The token check below shows how these values are cleaned before sending: "AB#CD-1234"
        /// goes out as "ABCD-1234", and "user;1" goes out as "user1".
        /// </summary>
        private static ActivateRequest Request() => new ActivateRequest
        {
            ActivationCode = "ABCDE-12345",
            ModuleId = 1002,
            HardwareId = "AB#CD-1234",
            UserName = "user;1",
            UserMachineName = "pc"
        };

        [Theory]
        [InlineData("ActivationCode", "Missing license activation code")]
        [InlineData("HardwareId", "Missing hardware information")]
        [InlineData("UserName", "Missing UserName information")]
        public void ActivateWithAMissingFieldMakesNoCall(string field, string message)
        {
            var request = Request();
            // A single space counts as missing. Nothing listens on the port, so the
            // InvalidActivationData status and its message show that validation stopped the
            // request first.
            typeof(ActivateRequest).GetProperty(field).SetValue(request, " ");
            var service = new LicenseService(new LicenseServiceOptions { LicenseApiUrl = "http://127.0.0.1:" + RunningServices.FreePort() + "/" });

            var result = service.Activate(request);

            Assert.Equal(ActivateLicenseResultStatusEnum.InvalidActivationData, result.Status);
            Assert.Equal(message, result.ErrMsg);
        }

        [Fact]
        public async Task ActivatePostsATokenSignedWithTheSecretKey()
        {
            int port = RunningServices.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The listener serves only the first request. It reads the body, answers 403 with the
            // request path as the reply body, and hands the body it read to the test.
            Task<string> received = listener.GetContextAsync().ContinueWith(t =>
            {
                string body = Services.Routes.ReadBody(t.Result);
                Services.Routes.Reply(t.Result, 403, t.Result.Request.Url.AbsolutePath);
                return body;
            });

            Exception failure = null;
            var service = new LicenseService(new LicenseServiceOptions { LicenseApiUrl = "http://127.0.0.1:" + port + "/base" });
            service.OnException += (sender, ex) => failure = ex;
            var result = service.Activate(Request());
            listener.Close();

            Assert.Equal(ActivateLicenseResultStatusEnum.CustomError, result.Status);
            // The 403 reply body becomes the exception's message, which shows that Activate
            // appends "/Activate" to the base URL's path.
            Assert.Equal("/base/Activate", failure.Message);
            // The body is a quoted JSON string holding base64 UTF-8 text. That text has four parts
            // joined by "#;": the base64 request fields, a part not checked here, an expiry time
            // and an HMAC.
            string[] token = Encoding.UTF8.GetString(Convert.FromBase64String((await received).Trim('"'))).Split(new[] { "#;" }, StringSplitOptions.None);
            Assert.Equal(4, token.Length);
            // The request fields come in a fixed order, with empty slots between some of them and
            // a trailing separator.
            Assert.Equal("ABCDE-12345#;1002#;ABCD-1234#;#;#;pc#;user1#;#;#;#;#;#;", Encoding.UTF8.GetString(Convert.FromBase64String(token[0])));
            DateTime expiry = DateTime.Parse(token[2], CultureInfo.InvariantCulture);
            // The expiry must be about one hour after the current UTC time. The range of 58 to 61
            // minutes allows for the time the call takes.
            Assert.InRange((expiry - DateTime.UtcNow).TotalMinutes, 58, 61);
            string key = LicensingSettings.SecretKey;
            // The signature is a base64 HMAC-SHA256, keyed with the secret key, over the key and
            // the first three parts, all joined by "#;".
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
                Assert.Equal(Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(key + "#;" + token[0] + "#;" + token[1] + "#;" + token[2]))), token[3]);
        }

        [Fact]
        public void RefusedLicenseInfoIsNotActivated()
        {
            using (var services = new RunningServices())
            {
                var result = new LicenseService(new LicenseServiceOptions { LicenseApiUrl = services.BaseUrl + "/license/api/v3/License" }).LicenseInfo(Request());

                Assert.Equal(ActivateLicenseResultStatusEnum.CustomError, result.Status);
                Assert.NotEqual(LicenseEnums.Activated, result.LicenseStatus);
            }
        }

        [Fact]
        public void SignedXmlVerifiesUntilTampered()
        {
            string privateKey;
            using (var rsa = new RSACryptoServiceProvider(1024))
                privateKey = rsa.ToXmlString(true);
            // Removing the private parameters (P, Q, DP, DQ, InverseQ and D) leaves Modulus and
            // Exponent, which form the public key. The backreference makes each match end at its
            // own closing tag.
            string publicKey = Regex.Replace(privateKey, "<(P|Q|DP|DQ|InverseQ|D)>.*?</\\1>", "");

            string signed = XmlEncryptionHelper.SignXml("<License><Data><ProductId>1002</ProductId></Data></License>", privateKey);

            Assert.True(XmlEncryptionHelper.VerifyXml(signed, publicKey));
            // Changing one value inside the signed data must make verification fail.
            Assert.False(XmlEncryptionHelper.VerifyXml(signed.Replace("1002", "1003"), publicKey));
        }

        [Fact]
        public void UnsignedLicenseIsAnError()
        {
            // Unsigned XML, checked with the library's public signature key, gives an Error status
            // and no licence key.
            var license = License.Create("<License><Data><ProductId>1002</ProductId></Data></License>", LicensingSettings.LicensePublicSignatureKey);

            Assert.Equal(LicenseEnums.Error, license.Status);
            Assert.Contains("Invalid license signature", license.ErrorDetail);
            Assert.Null(license.LicenseKey);
        }

        [Fact]
        public void KeyValidatorRefusesEveryKey()
        {
            string key = LicensingSettings.LicensePublicSignatureKey;

            Assert.Equal(LicenseTools.ValidateActivationKeyResultEnum.Invalid, LicenseTools.ValidateActivationKey("ABCDE-12345-ABCDE-12345-ABCDE-12345", 1002, key, out _));
            Assert.Equal(LicenseTools.ValidateLicenseKeyResultEnum.Invalid, LicenseTools.ValidateLicenseKey("ABCDE-12345-ABCDE-12345-ABCDE-12345", 1002, LicenseTools.GetHardwareIdV3(), key, out _, out _));
        }

        [Fact]
        public void HardwareIdHasFourHexGroupsAndMatchesThisMachine()
        {
            string id = LicenseTools.GetHardwareIdV3();

            // The id has four groups of four to eight uppercase hex digits. CheckHardwareId must
            // also accept the lowercase form, so its comparison ignores case.
            Assert.Matches("^[0-9A-F]{4,8}(-[0-9A-F]{4,8}){3}$", id);
            Assert.True(LicenseTools.CheckHardwareId(id.ToLowerInvariant()));
        }
    }
}
