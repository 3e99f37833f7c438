/*
 * Crops a Leptonica picture to the box of its content, as found by ImageProcessor.DetectBorders.
 * The gray limits and the white-skipping flag come from the properties. The box is then widened by
 * an extra width and height and kept inside the picture. Run works on the picture in place, and
 * true lets the next action run.
 */
using SmartDocumentor.ImageProcessing.Core.Leptonica;
using System;
using System.Drawing;

namespace DormeRia.PowerBI.ImageProcessing
{
    internal class AutoCropBorders : IImageProcessAction
    {
        /// <summary>
        /// When false, pure white (255) pixels count as content, so a white margin is kept.
        /// </summary>
        bool _skipWhiteBorders = false;

        public bool SkipWhiteBorders
        {
            get
            {
                return _skipWhiteBorders;
            }
            set
            {
                _skipWhiteBorders = value;
            }
        }

        int _additionalBorderWidth = 0;

        public int AdditionalBorderWidth
        {
            get
            {
                return _additionalBorderWidth;
            }
            set
            {
                _additionalBorderWidth = value;
            }
        }

        int _additionalBorderHeight = 0;

        public int AdditionalBorderHeight
        {
            get
            {
                return _additionalBorderHeight;
            }
            set
            {
                _additionalBorderHeight = value;
            }
        }

        /// <summary>
        /// Both limits default to 0 here, unlike the 10 and 235 that DetectBorders uses when none
        /// are given. With both at 0, only black pixels, and white ones unless skipped, count as
        /// content.
        /// </summary>
        int _maxNoBorderColor = 0;

        public int MaxNoBorderColor
        {
            get
            {
                return _maxNoBorderColor;
            }
            set
            {
                _maxNoBorderColor = value;
            }
        }

        int _minNoBorderColor = 0;

        public int MinNoBorderColor
        {
            get
            {
                return _minNoBorderColor;
            }
            set
            {
                _minNoBorderColor = value;
            }
        }

        /// <summary>
        /// Crops to the content found by ImageProcessor.DetectBorders, widened by the additional
        /// width and height within the picture; a picture with no content is left as it is.
        /// </summary>
        public bool Run(ref IntPtr pix)
        {
            var content = ImageProcessor.DetectBorders(pix, MinNoBorderColor, MaxNoBorderColor, SkipWhiteBorders);
            // No content found: the picture is left as it is and the step still succeeds.
            if (content.IsEmpty)
                return true;

            // Inflate grows both opposite sides. For example, box (10,20) of size 100x50 with
            // width 5 and height 3 becomes (5,17) of size 110x56.
            content.Inflate(AdditionalBorderWidth, AdditionalBorderHeight);
            // The widened box may pass the edges, so it is clipped to the picture. For example, a
            // left of -5 becomes 0.
            content.Intersect(new Rectangle(Point.Empty, LeptDll.pixSize(pix)));
            return LeptDll.pixCrop(ref pix, content);
        }
    }
}
