/*
 * Checks SoftActivate license and activation keys against a product id, an expiration date, the
 * system clock and, for license keys, this machine's hardware id. Both validators build a
 * KeyTemplate from the public signature key and verify the key's signature. They then compare the
 * product id and pass the key to ValidateExpirationDate. That method treats one fixed date as
 * lifetime and otherwise calls CheckClockManipulation before comparing the date with UTC now. The
 * caller's step list records which date check failed.
 */
#region "Imports"

using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using SoftActivate.Licensing;

#endregion

namespace DorviLin.Licensing.Helpers
{
	public static class LicenseTools
	{
		/// <summary>
		/// The same strings name the template fields and the queries, so keys must be generated and
		/// validated with identical names.
		/// </summary>
		public static class KeyDataFields
		{
			public static readonly string ProductId = "ProductId";
			public static readonly string ExpirationDate = "ExpirationDate";
			public static readonly string ActivationKey = "ActivationKey";
			public static readonly string HardwareId = "HardwareId";
		}

		public enum ValidateActivationKeyResultEnum
		{
			Invalid,
			InvalidProduct,
			Expired,
			Valid
		}

		public enum ValidateLicenseKeyResultEnum
		{
			Invalid,
			InvalidProduct,
			InvalidHardwareId,
			Expired,
			Valid
		}

		public enum ValidateLicenseKeyStep
		{
			ExpirationDateStep,
			ClockManipulationStep,
			SystemEventsAfterDateStep
		}

		/// <summary>
		/// CheckClockManipulation tries these in order; the first server that answers without
		/// throwing ends the search.
		/// </summary>
		private static readonly string[] TimeServers =
		{
			"time.windows.com",
			"time.nist.gov",
			"time-nw.nist.gov",
			"time-a.nist.gov",
			"time-b.nist.gov",
			"time-a.timefreq.bldrdoc.gov",
			"time-b.timefreq.bldrdoc.gov",
			"time-c.timefreq.bldrdoc.gov",
			"utcnist.colorado.edu",
			"nist1.datum.com",
			"nist1.dc.certifiedtime.com",
			"nist1.nyc.certifiedtime.com",
			"nist1.sjc.certifiedtime.com"
		};
		
		/// <summary>
		/// Checks run in a fixed order and the first failure wins, so a key with a wrong product id
		/// and a past date reports InvalidProduct. The step list from the expiry check is discarded
		/// here.
		/// </summary>
		public static ValidateActivationKeyResultEnum ValidateActivationKey(string activationKey, int productId, string publicSignatureKey, out DateTime? expirationDate)
		{
			if (string.IsNullOrEmpty(activationKey)) throw new ArgumentNullException("activationKey");
			if (string.IsNullOrEmpty(publicSignatureKey)) throw new ArgumentNullException("publicSignatureKey");

			expirationDate = null;
			var validateLicenseKeyStep = new List<ValidateLicenseKeyStep>();
			var kv = new KeyValidator(GetActivationKeyTemplate(publicSignatureKey), activationKey);

			if (!kv.IsKeyValid()) return ValidateActivationKeyResultEnum.Invalid;

			if (kv.QueryIntKeyData(KeyDataFields.ProductId) != productId) return ValidateActivationKeyResultEnum.InvalidProduct;

			if (!ValidateExpirationDate(kv, out expirationDate, out validateLicenseKeyStep)) return ValidateActivationKeyResultEnum.Expired;

			return ValidateActivationKeyResultEnum.Valid;
		}
		
		public static ValidateLicenseKeyResultEnum ValidateLicenseKey(string licenseKey, int productId, string hardwareId, string publicSignatureKey, out DateTime? expirationDate, out List<ValidateLicenseKeyStep> validateLicenseKeyStep)
		{
			validateLicenseKeyStep = null;
			if (string.IsNullOrEmpty(licenseKey)) throw new ArgumentNullException("licenseKey");
			if (string.IsNullOrEmpty(publicSignatureKey)) throw new ArgumentNullException("publicSignatureKey");

			expirationDate = null;
			var kv = new KeyValidator(GetLicenseKeyTemplate(publicSignatureKey, hardwareId), licenseKey);

			// Set before IsKeyValid so the hardware id is part of the signature check;
			// GetLicenseKeyTemplate sizes the matching validation field.
			if (!string.IsNullOrEmpty(hardwareId)) kv.SetValidationData(KeyDataFields.HardwareId, hardwareId);

			if (!kv.IsKeyValid()) return ValidateLicenseKeyResultEnum.Invalid;

			if (kv.QueryIntKeyData(KeyDataFields.ProductId) != productId) return ValidateLicenseKeyResultEnum.InvalidProduct;

			if (!ValidateExpirationDate(kv, out expirationDate, out validateLicenseKeyStep)) return ValidateLicenseKeyResultEnum.Expired;

			// Runs after the expiry check, so an expired key on another machine reports Expired
			// rather than InvalidHardwareId.
			if (!string.IsNullOrEmpty(hardwareId) && !CheckHardwareId(hardwareId)) return ValidateLicenseKeyResultEnum.InvalidHardwareId;

			return ValidateLicenseKeyResultEnum.Valid;
		}

		public static string GetHardwareIdV1()
		{
			return HardwareInfo.GetCurrentHardwareIdV1();
		}

		public static string GetHardwareIdV2()
		{
			return HardwareInfo.GetCurrentHardwareIdV2();
		}
		
		public static string GetHardwareIdV3()
		{
			return HardwareInfo.GetCurrentHardwareIdV3();
		}

		public static bool CheckHardwareId(string hardwareId)
		{
			if (string.IsNullOrEmpty(hardwareId)) throw new ArgumentNullException("hardwareId");
			return HardwareInfo.MatchCurrentHardwareId(hardwareId);		
		}

		private static void ValidateUsingNetworkTime()
		{
			NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>
		/// Returns true when the local clock seems set back. A reachable time server decides alone:
		/// a server time 0.6 days ahead of DateTime.Now rounds to 1 and counts, while 0.4 rounds to
		/// 0 and does not. Otherwise a System log event, or a top-level temp file last written
		/// after the expiration day, returns true. If neither is found, SystemEventsAfterDateStep
		/// is appended and false is returned.
		/// </summary>
		public static bool CheckClockManipulation(DateTime expirationDate, List<ValidateLicenseKeyStep> validateLicenseKeyStep)
		{
			var isActivationDateValid = true;
			var isValidationPossible = false;

			if (NetworkInterface.GetIsNetworkAvailable())
			{
				foreach (var timeServer in TimeServers)
				{
					try
					{
						var nc = new SNTPClient(timeServer);
						nc.Connect(false);

						if (Math.Round((nc.TransmitTimestamp - DateTime.Now).TotalDays) > 0)
							isActivationDateValid = false;

						isValidationPossible = true;
					}
					catch
					{
						continue;
					}
					break;
				}
			}

			if (isValidationPossible) return !isActivationDateValid;
			if (GetSystemEventsAfterDate(expirationDate) != null) return true;

			var files = Directory.GetFiles(Path.GetTempPath(), "*.*", SearchOption.TopDirectoryOnly);
			if (files.Any(file => File.GetLastWriteTimeUtc(file).Date > expirationDate.Date))
			{
				return true;
			}
			validateLicenseKeyStep.Add(ValidateLicenseKeyStep.SystemEventsAfterDateStep);
			return false;
		}

		/// <summary>
		/// The date is formatted as the last millisecond of its day, so only events on later days
		/// match; returns the first match or null.
		/// </summary>
		private static EventRecord GetSystemEventsAfterDate(DateTime date)
		{
			const string xPathQueryStr = @"
<QueryList>
  <Query Id=""0"" Path=""Application"">
    <Select Path=""System"">*[System[TimeCreated[@SystemTime&gt;='{0}']]]</Select>
  </Query>
</QueryList>
";

			var queryStr = string.Format(xPathQueryStr, date.ToString("yyyy-MM-ddT23:59:59.999Z"));

			using (var reader = new EventLogReader(new EventLogQuery("System", PathType.LogName, queryStr)))
			{
				return reader.ReadEvent();
			}
		}
		
		/// <summary>
		/// Replaces the out step list with a fresh one. Clock manipulation is tested before the
		/// plain date comparison, so a set-back clock reports ClockManipulationStep even when the
		/// date has not passed.
		/// </summary>
		private static bool ValidateExpirationDate(KeyValidator keyValidator, out DateTime? expirationDate, out List<ValidateLicenseKeyStep> validateLicenseKeyStep)
		{
			expirationDate = keyValidator.QueryDateKeyData(KeyDataFields.ExpirationDate);

			validateLicenseKeyStep = new List<ValidateLicenseKeyStep>();

			if (expirationDate == new DateTime(2010, 1, 1))
			{
				// Means lifetime license key
				expirationDate = null;
				return true;
			}

			if (CheckClockManipulation(expirationDate.Value, validateLicenseKeyStep))
			{
				validateLicenseKeyStep.Add(ValidateLicenseKeyStep.ClockManipulationStep);
				return false;
			}

			if (expirationDate < DateTime.UtcNow)
			{
				validateLicenseKeyStep.Add(ValidateLicenseKeyStep.ExpirationDateStep);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Six groups of five Base32 characters hold 6*5*5 = 150 bits; 28 are data, leaving 150 -
        /// 28 = 122 signature bits. ProductId takes 12 bits at offset 0 and ExpirationDate 16 bits
        /// at offset 12, filling the 28. The private key is only needed to generate keys.
        /// </summary>
        public static KeyTemplate GetActivationKeyTemplate(string publicKey, string privateKey = null)
		{
			if (string.IsNullOrEmpty(publicKey)) throw new ArgumentNullException("publicKey");

			KeyTemplate result = new KeyTemplate();
			result.NumberOfGroups = 6;
			result.CharactersPerGroup = 5;
			result.Encoding = LicenseKeyEncoding.Base32;
			result.GroupSeparator = "-";
			result.DataSize = 28;
			result.SignatureSize = result.CharactersPerGroup * result.NumberOfGroups * 5 - result.DataSize;

			if (!string.IsNullOrEmpty(privateKey)) result.SetPrivateKey(privateKey);
			result.SetPublicKey(publicKey);

			result.AddDataField(KeyDataFields.ProductId, LicenseKeyFieldType.Integer, 12, 0);
			result.AddDataField(KeyDataFields.ExpirationDate, LicenseKeyFieldType.Date, 16, 12);
			return result;
		}
		
        public static KeyTemplate GetLicenseKeyTemplate(string publicKey, string hardwareId, string privateKey = null)
		{
			if (string.IsNullOrEmpty(publicKey)) throw new ArgumentNullException("publicKey");

			KeyTemplate result = GetActivationKeyTemplate(publicKey, privateKey);
			if (!string.IsNullOrEmpty(hardwareId))
			{
				// Each character is given 8 bits, e.g. a 10-character id yields an 80-bit
				// validation field, so generation and validation must use the same id length.
				result.ValidationDataSize = hardwareId.Length*8;
				result.AddValidationField(KeyDataFields.HardwareId, LicenseKeyFieldType.ShortString, hardwareId.Length*8, 0);
			}
			return result;
		}

    }
}
