/*
 * Converts strings to Base64 AES ciphertext and back, using a key taken from the UTF-8 bytes of a
 * constant string. Encrypt and Decrypt are the entry points; they handle null and empty input and
 * pass the constant key to the two private workers. The workers build matching AES transforms from
 * the same key and IV bytes. Decrypt can only reverse output that Encrypt made with the same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DormeRia.PowerBI.Addins.Helpers
{
    internal static class Encryption
    {
        /// <summary>
        /// The UTF-8 byte length of this string sets the AES key size. Aes accepts only 16, 24 or
        /// 32 bytes, so a string of any other byte length makes the Key assignment throw.
        /// </summary>
        private const string PrivateKey = "PLACEHOLDER_ENCRYPTION_KEY_32_CH";

        internal static string Encrypt(string data)
        {
            // Null becomes empty, so the result is still real ciphertext: one padded 16-byte
            // block, which is 24 Base64 characters.
            if (string.IsNullOrEmpty(data))
            {
                data = "";
            }

            return EncryptString(data, PrivateKey);
        }

        internal static string Decrypt(string toDecrypt)
        {
            // Null or empty input returns empty without decrypting, so an empty stored value reads
            // back as empty instead of failing the Base64 or padding checks.
            if (string.IsNullOrEmpty(toDecrypt))
            {
                return "";
            }
            return DecryptString(toDecrypt, PrivateKey);
        }

        /// <summary>
        /// Encrypts the string.
        /// </summary>
        /// <param name="plainText">string to be encrypted</param>
        /// <param name="key">The key.</param>
        /// <returns>
        /// encrypted string
        /// </returns>
        static string EncryptString(string plainText, string key)
        {
            // Both workers create the IV the same way, and decryption only succeeds because these
            // IV bytes match on both sides.
            byte[] iv = new byte[16];
            byte[] array;

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        // This read happens after the StreamWriter is disposed. Disposing it
                        // closes the CryptoStream, which writes the final padded block, so reading
                        // earlier would miss that block. ToArray still works on the closed
                        // MemoryStream.
                        array = memoryStream.ToArray();
                    }
                }
            }

            return Convert.ToBase64String(array);
        }

        /// <summary>
        /// Decrypts the string.
        /// </summary>
        /// <param name="cipherText">string to be decrypted</param>
        /// <param name="key">The key.</param>
        /// <returns>
        /// decrypted string
        /// </returns>
        static string DecryptString(string cipherText, string key)
        {
            byte[] iv = new byte[16];
            // Text that is not Base64 throws FormatException here, and a wrong key or damaged data
            // can throw CryptographicException while reading; neither is caught in this class.
            byte[] buffer = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream(buffer))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(cryptoStream))
                        {
                            // The StreamReader decodes as UTF-8 by default, which matches the
                            // default encoding of the StreamWriter used when encrypting.
                            return streamReader.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
