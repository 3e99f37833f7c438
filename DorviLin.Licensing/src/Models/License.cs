using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using DorviLin.Licensing.Exceptions;
using DorviLin.Licensing.Helpers;
using DorviLin.Licensing.Extensions;
using System.Linq;

namespace DorviLin.Licensing.Models
{
    /// <summary>
    /// Represents the license inside a application.
    /// </summary>
    public sealed class License
    {
        #region Public properties

        /// <summary>
        /// Gets the product id of this license.
        /// </summary>
        public int ProductId { get; private set; }


        /// <summary>
        /// Gets the product name of this license.
        /// </summary>
        public string ProductName { get; private set; }
        /// <summary>
        /// Key passed to LicenseTools when validating the licence key.
        /// </summary>
        public string PublicSignatureKey { get; private set; }

        /// <summary>
        /// Gets the license key.
        /// </summary>
        public string LicenseKey { get; private set; }

        /// <summary>
        /// Gets the activation code stored in the license properties.
        /// </summary>
        public string ActivationCode
        {
            // Empty string when the licence data holds no ActivationCode element.
            get
            {
                string value = String.Empty;
                if (this.Properties != null && this.Properties.ContainsKey("ActivationCode"))
                    value = this.Properties["ActivationCode"];

                return value;
            }
        }

        public DateTime ActivationDate { get; private set; }
        public string ActivationHardwareId { get; private set; }

        /// <summary>
        /// Gets the expiration date included in the license key.
        /// </summary>
        public DateTime? LicenseKeyExpirationDate { get; private set; }

        /// <summary>
        /// Gets the license status.
        /// </summary>
        public LicenseEnums Status { get; private set; }

        /// <summary>
        /// Gets a dictionary containing the license properties.
        /// </summary>
        /// <remarks>
        /// This property is useful to enumerate all the licensed features.
        /// </remarks>
        public Dictionary<string, string> Properties { get; private set; }

        /// <summary>
        /// Gets the original license text.
        /// </summary>
        public string LicenseText { get; private set; }

        /// <summary>
        /// Gets the error detail when the license is invalid.
        /// </summary>
        public string ErrorDetail { get; private set; }

        public List<LicenseTools.ValidateLicenseKeyStep> ValidateLicenseKeySteps { get; private set; }

        /// <summary>
        /// Gets the days to license expiration.
        /// </summary>
        /// <value>The days to license expiration.</value>
        public int DaysToExpirationDate
        {
            get
            {
                // -1 means the key carries no expiry date, unlike 0, which means expired or under
                // a day left.
                if (!this.LicenseKeyExpirationDate.HasValue)
                    return -1;

                TimeSpan ts = this.LicenseKeyExpirationDate.Value - DateTime.UtcNow;

                // Whole days, truncated and never negative: 36 hours left gives 1.
                return (int)Math.Max(ts.TotalDays, 0);
            }
        }

   

        #endregion

        #region Constructor

        /// <summary>
        /// All construction goes through the static factories; a blank key is rejected.
        /// </summary>
        private License(string publicSignatureKey)
        {
            if (string.IsNullOrEmpty(publicSignatureKey))
                throw new ArgumentNullException("publicSignatureKey");

            this.Status = LicenseEnums.None;
            this.Properties = new Dictionary<string, string>();
            this.PublicSignatureKey = publicSignatureKey;
        }

        private License(int productId, string publicSignatureKey) : this(publicSignatureKey)
        {
            this.ProductId = productId;
        }

        /// <summary>
        /// Parse failures do not throw; they set Status to Error and keep the full exception text
        /// in ErrorDetail.
        /// </summary>
        private License(string licenseText, string publicSignatureKey) : this(publicSignatureKey)
        {
            if (string.IsNullOrEmpty(licenseText))
                throw new ArgumentNullException("licenseText");

            try
            {
                this.ParseLicenseText(licenseText);
            }
            catch (Exception e)
            {
                this.Status = LicenseEnums.Error;
                ErrorDetail = e.ToString();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps the LicenseTools result to Status; any result other than Expired, InvalidHardwareId
        /// or Valid counts as InvalidLicenseKey.
        /// </summary>
        private void ValidateLicenseKey()
        {
            if (string.IsNullOrEmpty(this.LicenseKey))
                throw new LicensingException("LicenseKey cannot be null");
            DateTime? expirationDate;
            List<LicenseTools.ValidateLicenseKeyStep> validateLicenseKeySteps = null;
            var result = LicenseTools.ValidateLicenseKey(this.LicenseKey, this.ProductId, this.ActivationHardwareId, PublicSignatureKey, out expirationDate, out validateLicenseKeySteps);
            // Steps and expiry are stored before the status is set, so they are available
            // whichever way it ends.
            this.ValidateLicenseKeySteps = validateLicenseKeySteps;
            this.LicenseKeyExpirationDate = expirationDate;

            switch (result)
            {
                case LicenseTools.ValidateLicenseKeyResultEnum.Expired:
                    this.Status = LicenseEnums.LicenseKeyExpired;
                    break;

                case LicenseTools.ValidateLicenseKeyResultEnum.InvalidHardwareId:
                    this.Status = LicenseEnums.InvalidHardwareId;
                    break;

                case LicenseTools.ValidateLicenseKeyResultEnum.Valid:
                    this.Status = LicenseEnums.Valid;
                    break;

                default:
                    this.Status = LicenseEnums.InvalidLicenseKey;
                    break;
            }
        }

        private void ParseLicenseText(string licenseText)
        {
            if (string.IsNullOrEmpty(licenseText))
                throw new ArgumentNullException("licenseText");

            // Clears earlier state first so a failed parse never leaves fields from another
            // licence.
            this.ResetLicense();

            // Verify signature
            if (!XmlEncryptionHelper.VerifyXml(licenseText, LicensingSettings.LicensePublicSignatureKey))
                throw new LicensingException("Invalid license signature");

            // The text is stored only after its signature has been verified.
            this.LicenseText = licenseText;

            XDocument doc = XDocument.Parse(licenseText);
            // The ProductId element must hold an integer, otherwise int.Parse throws.
            this.ProductId = int.Parse(doc.GetElementValue(new XName[] { "License", "Data", "ProductId" }));
            this.ProductName = doc.GetElementValue(new XName[] { "License", "Data", "ProductName" });
            this.LicenseKey = doc.GetElementValue(new XName[] { "License", "Data", "LicenseKey" });
            // The activation date must match "yyyy-MM-dd HH:mm" exactly, for example "2021-03-04
            // 09:15".
            this.ActivationDate = DateTime.ParseExact(doc.GetElementValue(new XName[] { "License", "Data", "ActivationDate" }), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            // HardwareId is optional and read with the Try variant.
            this.ActivationHardwareId = doc.TryGetElementValue(new XName[] { "License", "Data", "HardwareId" });

            XElement properties = doc.GetElement(new XName[] { "License", "Data" });

            // Every descendant of Data is added by its local name; a repeated name makes Add
            // throw, and that is recorded as an Error status.
            foreach (XElement element in properties.Descendants())
            {
                string key = element.Name.LocalName;
                string value = element.Value;
                this.Properties.Add(key, value);
            }

            // Runs last, once LicenseKey, ProductId and ActivationHardwareId are all set.
            this.ValidateLicenseKey();
        }


        private void ResetLicense()
        {
            this.Status = LicenseEnums.None;
            this.ProductName = null;
            this.LicenseKey = null;
            this.LicenseKeyExpirationDate = null;
            this.LicenseText = null;
            ErrorDetail = null;
            this.ActivationHardwareId = null;
            this.Properties.Clear();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets a license property for the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A license property if found or throw a LicensingException otherwise.</returns>
        public string GetProperty(string name)
        {
            string result = this.TryGetProperty(name);

            // An existing property with an empty value is reported as missing, as is an absent
            // one.
            if (string.IsNullOrEmpty(result))
                throw new LicensingException(String.Format("Cannot find property: '{0}'", name));

            return result;
        }

        /// <summary>
        /// Tries to get a license property for the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value if a license property is not found.</param>
        /// <returns>A license property if found, the default value otherwise.</returns>
        public string TryGetProperty(string name, string defaultValue = null)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            if (this.Properties.ContainsKey(name))
            {
                return this.Properties[name];
            }

            return defaultValue;
        }

        /// <summary>
        /// Serializes the current <see cref="License"/>.
        /// </summary>
        /// <returns>A string containing the license.</returns>
        public override string ToString()
        {
            // Null for a licence built with Initialize or one whose parse failed.
            return this.LicenseText;
        }
        #endregion

        #region Public static methods

        /// <summary>
        /// Creates an empty license for the specified product id and public key.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="publicSignatureKey">Public key used to sign the license.</param>
        /// <returns>A license object.</returns>
        public static License Initialize(int productId, string publicSignatureKey)
        {
            if (string.IsNullOrEmpty(publicSignatureKey))
                throw new ArgumentNullException("publicSignatureKey");

            return new License(productId, publicSignatureKey);
        }


        /// <summary>
        /// Creates a license for the specified licence data and public key.
        /// </summary>
        /// <param name="licenseData">The license data.</param>
        /// <param name="publicSignatureKey">Public key used to sign the license.</param>
        /// <returns>A license object.</returns>
        public static License Create(string licenseData, string publicSignatureKey)
        {
            if (string.IsNullOrEmpty(licenseData))
                throw new ArgumentNullException("licenseData");

            if (string.IsNullOrEmpty(publicSignatureKey))
                throw new ArgumentNullException("publicSignatureKey");

            // A malformed licence still returns an object, with Status set to Error.
            return new License(licenseData, publicSignatureKey);
        }
        #endregion
    }
}
