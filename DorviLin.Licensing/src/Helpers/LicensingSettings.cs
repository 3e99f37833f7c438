/*
 * Holds process-wide, mutable licensing settings. LicensePublicSignatureKey defaults to an RSA
 * public key in RSAKeyValue XML form, the format RSAKeyExtensions.FromXmlString2 parses. A value
 * set here is seen by every later reader.
 */
namespace DorviLin.Licensing.Helpers
{
	public static class LicensingSettings
	{
        public static string LicensePublicSignatureKey
		{
			get
			{
				return licensePublicSignatureKey;
			}

			set
			{
				licensePublicSignatureKey = value;
			}
		}
        
        public static string SecretKey = "YOUR-SECRET-KEY";

        private static string licensePublicSignatureKey = @"<RSAKeyValue>
                                                  <Modulus>n8WFHHgu+8OltMKJj5qQBPdxXdNd7Wb5V/saMw5C995y3FcCBJurUK9qdhpXm3zRppUQN4dFyovkqtBb8PLQEHLiqIjHvVIeLaF0cFL0NpDTLD3oihoVAZfDSENWvmBdvvXc8kwZJZEM7ohO/rJQDPKwZ/E3JBtPJURsdt9xmc1ibCcXOYZUR80S3knTcEiC/QdQv0/YKrxrzd+fCrGcMiMFPLSIUP4S+AM2+T0ELPH8gQ3rajQkuCAQ6Gy9U28FLhyvN7Z6sPv0zP5+EirkRbJ84Y1cYIqb2NXC6Um6V4ajns7C88yfVpEVGh2/fQMYQREfuAolz/KmCSRQFb2Q8w==</Modulus>
                                                  <Exponent>AQAB</Exponent>
                                                </RSAKeyValue>";
	}
}
