/*
 * Persists one encrypted string in a per-user, per-assembly isolated storage file and reads it
 * back. A write replaces the whole file with one line of Encryption.Encrypt output; a read
 * decrypts the whole file. Every failure is logged through Serilog and swallowed, so a read error
 * looks the same as having no stored value: an empty string.
 */
using Serilog;
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public static class IsolatedStorage
    {
        private const string FileName = "PowerBITilesDesktop.txt";

        public static void WriteAuthenticationResult(string authenticationResult)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
            try
            {
                if (store.FileExists(FileName))
                {
                    // Deleting first lets FileMode.CreateNew succeed, because CreateNew throws if
                    // the file already exists.
                    store.DeleteFile(FileName);
                }

                using (var stream = new IsolatedStorageFileStream(FileName, FileMode.CreateNew, store))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        // WriteLine adds a line break after the Base64 text.
                        // Convert.FromBase64String ignores whitespace, so the read path still
                        // decodes it.
                        writer.WriteLine(Encryption.Encrypt(authenticationResult));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "WriteAuthenticationResult");
            }
        }

        public static string ReadAuthenticationResult()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
            try
            {
                if (store.FileExists(FileName))
                {
                    using (var stream = new IsolatedStorageFileStream(FileName, FileMode.Open, store))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            return Encryption.Decrypt(reader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "ReadAuthenticationResult");
            }

            // This return is reached when the file is absent or when anything above threw.
            return "";
        }
    }
}
