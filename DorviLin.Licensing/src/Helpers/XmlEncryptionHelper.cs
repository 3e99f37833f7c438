/*
 * Signs and verifies whole XML documents with enveloped XML-DSig signatures using RSA keys given
 * as RSAKeyValue XML. The string overloads parse the document, load the key through FromXmlString2
 * into a disposable RSACryptoServiceProvider, and delegate to the XmlDocument overloads. Signing
 * appends a Signature element under the root. Verification expects exactly one such element and
 * reports every failure as false.
 */
namespace DorviLin.Licensing.Helpers
{
	#region "Imports"

	using System;
	using System.Management;
	using System.Net.NetworkInformation;
	using System.Security.Cryptography;
	using System.Security.Cryptography.Xml;
	using System.Xml;

	#endregion

	public static class XmlEncryptionHelper
	{	
		public static string SignXml(string xml, string privateKey)
		{
			if (string.IsNullOrEmpty(xml)) throw new ArgumentNullException("xml");
			if (string.IsNullOrEmpty(privateKey)) throw new ArgumentNullException("privateKey");

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			using (RSACryptoServiceProvider rsaprovider = new RSACryptoServiceProvider())
			{
				rsaprovider.FromXmlString2(privateKey);
				SignXml(doc, rsaprovider);
			}
			return doc.OuterXml;
		}
	
		public static void SignXml(XmlDocument xmlDoc, RSA privateKey)
		{
			if (xmlDoc == null) throw new ArgumentException("xmlDoc");
			if (privateKey == null) throw new ArgumentException("privateKey");

			SignedXml signedXml = new SignedXml(xmlDoc);

			signedXml.SigningKey = privateKey;
			Reference reference = new Reference();
			// An empty Uri references the whole document; the enveloped transform below excludes
			// the Signature element itself, so it can be appended inside the signed root.
			reference.Uri = "";

			reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());

			signedXml.AddReference(reference);

			signedXml.ComputeSignature();

			XmlElement xmlDigitalSignature = signedXml.GetXml();

			xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(xmlDigitalSignature, true));
		}

		public static bool VerifyXml(string xml, string publicKey)
		{
			if (string.IsNullOrEmpty(xml)) throw new ArgumentNullException("xml");
			if (string.IsNullOrEmpty(publicKey)) throw new ArgumentNullException("publicKey");

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);

			using (RSACryptoServiceProvider rsaprovider = new RSACryptoServiceProvider())
			{
				rsaprovider.FromXmlString2(publicKey);
				return VerifyXml(doc, rsaprovider);
			}
		}

		/// <summary>
		/// The checks for zero or several Signature elements throw inside the try, so they, a
		/// malformed signature and a wrong key all return false.
		/// </summary>
		private static bool VerifyXml(XmlDocument xmlDoc, RSA publicKey)
		{
			if (xmlDoc == null) throw new ArgumentException("xmlDoc");
			if (publicKey == null) throw new ArgumentException("publicKey");

			try
			{
				SignedXml signedXml = new SignedXml(xmlDoc);

				XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Signature");

				if (nodeList.Count <= 0) throw new CryptographicException("Verification failed: No Signature was found in the document.");
				if (nodeList.Count >= 2) throw new CryptographicException("Verification failed: More that one signature was found for the document.");

				signedXml.LoadXml((XmlElement)nodeList[0]);

				return signedXml.CheckSignature(publicKey);
			}
			catch
			{
				return false;
			}
		}
	}
}
