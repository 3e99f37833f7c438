using DormeRia.PowerBI.Settings;
using System;

namespace DormeRia.PowerBI.ImageProcessing
{
    /// <summary>
    /// Image action that adds a border, driven by a MarginSettings value.
    /// </summary>
    internal class AddBorder : IImageProcessAction
    {
        private MarginSettings _marignSettings;

        public MarginSettings MarginSettings
        {
            get
            {
                return _marignSettings;
            }
            set
            {
                _marignSettings = value;
            }
        }

        /// <summary>
        /// Private, so callers must go through the MarginSettings constructor.
        /// </summary>
        private AddBorder()
        {
        }

        public AddBorder(MarginSettings marginSettings)
        {
        }

        public bool Run(ref IntPtr pix)
        {
            return true;
        }
    }
}
