/*
 * Manages the temporary HTML files and the preferences file kept in a per-user application data
 * folder. Each HTML file name has a fixed prefix, a product code built from the application title,
 * and a random GUID, and the path can be recorded in a static list. Clearing deletes the recorded
 * files and also any file in the folder that matches the prefix and product code, so files from
 * earlier runs are removed too. Each method that needs the folder creates it if it is missing.
 */
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// Helper class dealing with cached files for the PBI tiles
    /// </summary>
    public class PBICacheUtils
    {
        /// <summary>
        /// all temp files that were created and need to be deleted when cleared
        /// </summary>
        static List<string> _cacheFiles = new List<string>();

        /// <summary>
        /// Product code computed on first use; null means it has not been computed yet.
        /// </summary>
        static string _prodAppCode = null;

        static string _invalidChars = null;
        private static string FileInvalidChars
        {
            get
            {
                // Decoded once from the embedded Base64 text as UTF-8, then reused as a regular
                // expression pattern.
                if (string.IsNullOrEmpty(_invalidChars))
                {
                    var bytes = Convert.FromBase64String("W1xzIjw+XHwAAQIDBAUGBwhcdFxuC1xmXHIODxAREhMUFRYXGBkaGxwdHh86XCpcP1xcLyI8Plx8AAECAwQFBgcIXHRcbgtcZlxyDg8QERITFBUWFxgZGhscHR4fXQ==");
                    _invalidChars = Encoding.UTF8.GetString(bytes);
                }
                return _invalidChars;
            }
        }

        private static string RemoveInvalidFileNameChars(string filename)
        {
            // Every match of the pattern is removed, so the result can be shorter than the input
            // or even empty.
            return Regex.Replace(filename, FileInvalidChars, "");
        }

        private static string ApplicationProductCode
        {
            get
            {
                // Lower-cased with the invariant culture so the code does not change with the
                // user's locale.
                if (_prodAppCode == null)
                {
                    _prodAppCode = RemoveInvalidFileNameChars(GlobalContext.ApplicationTitle).ToLowerInvariant();
                }

                return _prodAppCode;
            }
        }

        public static void ClearTempHtmlFilesCache()
        {
            // Copied so the directory matches can be added without changing the static list;
            // recorded paths stay in the list after deletion.
            var files = new List<string>(_cacheFiles);

            var appDataDir = GetAppDataDirectory();
            if (Directory.Exists(appDataDir))
            {
                // The wildcard matches any file that starts with the prefix and product code,
                // including files that were never recorded.
                var tmpFiles = Directory.EnumerateFiles(appDataDir, "tmphtml_" + ApplicationProductCode + "*");
                files.AddRange(tmpFiles);
            }

            foreach (var item in files)
            {
                // A missing file is skipped and a failed delete is ignored, so one locked file
                // does not stop the rest.
                if (File.Exists(item))
                {
                    try
                    {
                        File.Delete(item);
                    }
                    catch 
                    { 
                        // cannot delete file, continue
                    }
                }
            }
        }

        public static string GetAppDataDirectory()
        {
            // A fixed subfolder under the user's roaming application data folder.
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"DormeRia\PBITilesProDesktop");

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        public static string CreateHtmlFile(string content, bool registerForDelete = true)
        {
            // Format "N" gives 32 hex digits with no hyphens.
            var id = Guid.NewGuid().ToString("N");

            var file = Path.Combine(GetAppDataDirectory(), "tmphtml_"+ ApplicationProductCode+"_" + id + ".html");

            // The path is recorded before the write, so it stays registered even if writing then
            // throws.
            if (registerForDelete)
            {
                _cacheFiles.Add(file);
            }

            // Overwrites any existing file and writes UTF-8 without a byte order mark.
            File.WriteAllText(file, content);

            return file;
        }

        public static string GetPreferencesFilename()
        {
            // Only builds the path; the file is neither created nor read here.
            var file = Path.Combine(GetAppDataDirectory(), "prefs.json");

            return file;
        }
    }
}
