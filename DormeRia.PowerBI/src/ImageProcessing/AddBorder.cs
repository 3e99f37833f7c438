/*
 * Grows a Leptonica picture by the margins in a MarginSettings and paints the added border in the
 * margin color, as one IImageProcessAction that ImageProcessor.ProcessImage can run in turn. Run
 * first enlarges the picture, then hands the same margins and color to FillMargins.
 */
using DormeRia.PowerBI.Settings;
using SmartDocumentor.ImageProcessing.Core.Leptonica;
using System;

namespace DormeRia.PowerBI.ImageProcessing
{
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

        private AddBorder()
        {
        }

        public AddBorder(MarginSettings marginSettings)
        {
            _marignSettings = marginSettings;
        }

        /// <summary>
        /// Grows the picture by the margins, painted in the margin color, when margins are to be
        /// added to shapes.
        /// </summary>
        public bool Run(ref IntPtr pix)
        {
            // Null settings or margins switched off leave the picture untouched and return true,
            // so the next action still runs.
            if (_marignSettings == null || !_marignSettings.AddMarginToShape)
                return true;

            // Replicating the edge pixels gives the picture its new size; FillMargins then
            // overwrites exactly these bands with the color.
            LeptDll.pixReplicateBorder(ref pix, _marignSettings.LeftBorder, _marignSettings.RightBorder, _marignSettings.TopBorder, _marignSettings.BottomBorder);
            // The result is FillMargins' result, so false means the border color could not be set.
            return new FillMargins
            {
                TopMargin = _marignSettings.TopBorder,
                BottomMargin = _marignSettings.BottomBorder,
                LeftMargin = _marignSettings.LeftBorder,
                RightMargin = _marignSettings.RightBorder,
                Color = _marignSettings.Color
            }.Run(ref pix);
        }
    }
}
