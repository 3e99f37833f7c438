namespace DormeRia.Framework.Common.Usings
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    /// <summary>
    /// The temp file wrapper, implementing the 'using' pattern.
    /// </summary>
    [SuppressMessage("ReSharper", "StyleCop.SA1642")]
    internal class TempFile : IDisposable
    {
        /// <summary>
        /// Gets or sets a value indicating whether true will skip deleting the temporary file.
        /// </summary>
        public bool SkipDeleteTempFile { get; set; }        
        
        /// <summary>
        /// Creates the temp file from a filename.
        /// </summary>
        /// <param name="filename">
        /// The filename.
        /// </param>
        /// <returns>
        /// The <see cref="TempFile"/>.
        /// </returns>
        public static TempFile CreateFromFilename(string filename)
        {
            // Disposing the result deletes this file, so set SkipDeleteTempFile when the file must
            // survive.
            return new TempFile(filename);
        }  
        
        /// <summary> Generates a temporary filename.</summary>
        /// <param name="extension"> Optional extension. </param>
        /// <returns> The temporary filename. </returns>
        public static string GenerateTempFileName(string extension = null)
        {            
            // Disposing deletes any file already at the generated path, so only the name is kept.
            var temp = new TempFile();
            var path = temp.TempFilePath;
            temp.Dispose();

            if (extension != null)
            {
                // "csv" and ".csv" both give ".csv", turning name.tmp into name.csv in the same
                // folder; an empty extension leaves a name ending in a single dot.
                var ext = extension.StartsWith(".") ? extension : ("." + extension);
                path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ext);
            }

            return path;
        }

        /// <summary> Generates a temporary filename with the given extension.</summary>
        /// <param name="extension"> Optional extension. </param>
        /// <returns> The temporary <see cref="IDisposable"/> filename. </returns>
        public static TempFile GenerateTempFileNameWithExtension(string extension = null)
        {            
            return new TempFile(GenerateTempFileName(extension));
        }              
        
        /// <summary> Initializes a new instance of the <see cref="TempFile" /> class.</summary>
        public TempFile()
        {
            TempFilePath = DormeRia.PowerBI.Addins.Helpers.SmartPaste.GetTempFile();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TempFile" /> class.
        /// </summary>
        /// <param name="tempFile">
        /// The temp file.
        /// </param>
        public TempFile(string tempFile)
        {
            TempFilePath = tempFile;
        }

        /// <summary> Gets or sets the pathname of the temporary file.</summary>
        public string TempFilePath { get; set; }

        /// <summary> Performs tidy-up operations requiring the file locking to be released.</summary>
        public void Dispose()
        {
            // When set, the file is left on disk and nothing is deleted.
            if (SkipDeleteTempFile)
            {
                return;
            }

            // File.Delete throws IOException while the file is still open, so close every stream
            // on it before disposing.
            if (string.IsNullOrEmpty(TempFilePath) == false && File.Exists(TempFilePath))
            {
                File.Delete(TempFilePath);
            }
        }
    }
}
