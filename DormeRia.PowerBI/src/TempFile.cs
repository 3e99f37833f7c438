using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Wraps a temporary filename
    /// </summary>
    public class TempFile : IDisposable
    {
        private bool _skipDeleteTempFile = false;
        private string _tempFile;

        /// <summary>
        /// Creates only an instance wrapping a filename
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static TempFile CreateFromFilename(string filename)
        {
            // The caller owns this file, so Dispose must not delete it.
            var tempFile = new TempFile();
            tempFile.SkipDeleteTempFile = true;
            tempFile.TempFilePath = filename;
            return tempFile;
        }

        /// <summary>
        /// Generate a (temporary, but only the name) filename
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static string GenerateTempFileName(string extension = null)
        {
            // Disposing deletes the file created for the extension and sleeps at least one second,
            // so only the name survives.
            var temp = GenerateTempFileNameWithExtension(extension);
            var path = temp.TempFilePath;
            temp.Dispose();
            return path;
        }

        /// <summary>
        /// Generates a temporary filename and opens it, you should dispose the returning TempFile instance to delete it, or use SkipDeleteTempFile = true
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static TempFile GenerateTempFileNameWithExtension(string extension = null)
        {
            var tempFile = new TempFile();

            if (extension != null)
            {
                // The file is created at the .pbi name first and then renamed. With extension
                // "png", the name "x.pbi" becomes "x.pbi.png".
                using (var fs = File.Create(tempFile.TempFilePath))
                {
                    tempFile.TempFilePath += extension.StartsWith(".") ? extension : "." + extension;
                    // Closes the handle before the move, since an open file cannot be renamed.
                    fs.Close();
                    File.Move(fs.Name, tempFile.TempFilePath);
                }
            }

            // Without an extension no file is created, only the .pbi name is reserved in memory.
            return tempFile;
        }

        /// <summary>
        /// Generate a temporary filename and creates the file, the user should delete the file
        /// </summary>
        /// <returns>The path to the newly generated file</returns>
        public static string GenTempFile()
        {
            // GetTempFileName creates a zero-byte file, which the caller must delete. ".pbi" is
            // appended only when the returned name has no extension.
            var tempFileName = Path.GetTempFileName();
            return string.IsNullOrEmpty(Path.GetExtension(tempFileName))
                ? tempFileName + ".pbi"
                : tempFileName;
        }

        private static string NewTempFileName()
        {
            var sTempPath = Path.GetTempPath();
            var tempFn = Path.GetRandomFileName();

            // The check is made against the .pbi form of the name, because that is the name that
            // gets used. Random names are redrawn until none exists.
            while (File.Exists(Path.Combine(sTempPath, Path.ChangeExtension(tempFn, ".pbi"))))
                tempFn = Path.GetRandomFileName();

            // Replaces the random extension, so "abcd1234.xyz" becomes "abcd1234.pbi".
            tempFn = Path.ChangeExtension(tempFn, ".pbi");

            return Path.Combine(sTempPath, tempFn);
        }

        public TempFile()
        {
            TempFilePath = NewTempFileName();
        }

        public TempFile(string tempFile)
        {
            TempFilePath = tempFile;
        }

        public string TempFilePath
        {
            get { return _tempFile; }
            set { _tempFile = value; }
        }

        #region IDisposable

        /// <summary>
        /// If SkipDeleteTempFile is false the file will be deleted
        /// </summary>
        public void Dispose()
        {
            // Files wrapped with SkipDeleteTempFile keep their path; only deleted files have the
            // path cleared.
            if (!SkipDeleteTempFile)
            {
                // Up to four attempts, each followed by a one-second wait, so Dispose can block
                // for about four seconds. Even a missing file costs one second, because
                // File.Delete does not throw for it.
                for (var tryDelete = 0; tryDelete < 4; tryDelete++)
                {
                    if (_tempFile != null)
                    {
                        try
                        {
                            File.Delete(_tempFile);
                            //sometimes it gives a 1s error
                            Thread.Sleep(1000);
                            //if the deletion was ok, breaks
                            if (!File.Exists(_tempFile))
                                break;
                        }
                        catch (Exception ex)
                        {
                            // Failures are only traced; Dispose never throws for a failed delete.
                            Trace.TraceError("TempFile.Dispose.Delete " + ex);
                            Thread.Sleep(1000);
                        }
                    }
                }
                // Cleared even when every attempt failed, so a second Dispose does nothing.
                _tempFile = null;
            }
        }
        /// <summary>
        /// If True, the file will not be deleted afterwards
        /// </summary>
        public bool SkipDeleteTempFile
        {
            get { return _skipDeleteTempFile; }
            set { _skipDeleteTempFile = value; }
        }
        #endregion
    }
}
