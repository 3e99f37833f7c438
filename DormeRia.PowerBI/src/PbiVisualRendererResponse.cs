using System;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Contains a response from the API invocation
    /// </summary>
    public class PbiVisualRendererResponse : IDisposable
    {
        /// <summary>
        /// True indicates that the request was successfully completed
        /// </summary>
        public bool IsOk { get; set; } = true;

        /// <summary>
        /// Defaults to true, so the image file is treated as disposable unless a caller opts out.
        /// </summary>
        private bool _autoDeleteImageFilename = true;

        /// <summary>
        /// When False, the file will not be deleted after the Execute is finished
        /// </summary>
        public bool AutoDeleteImageFilename
        {
            get { return _autoDeleteImageFilename; }
            set { _autoDeleteImageFilename = value; }
        }

        /// <summary>
        /// Only meaningful when IsOk is true; the path may point to a temporary file that is
        /// deleted after Execute unless AutoDeleteImageFilename is false.
        /// </summary>
        private string _imageFilename;

        /// <summary>
        /// When isOk is True, holds the temporary image filename, PNG or EMF depending on the RenderRequest Format
        /// </summary>
        public string ImageFilename
        {
            get { return _imageFilename; }
            set { _imageFilename = value; }
        }

        private double _ellapsed;

        /// <summary>
        /// Actually not currently usesd
        /// </summary>
        public double Ellapsed
        {
            get { return _ellapsed; }
            set { _ellapsed = value; }
        }

        #region IDisposable

        /// <summary>
        /// Releases nothing and does not delete ImageFilename; disposing this response leaves the
        /// file on disk.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
