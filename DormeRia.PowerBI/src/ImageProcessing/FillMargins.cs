/*
 * Paints a band of given widths along each edge of a Leptonica picture in one color. It does not
 * grow the picture, so the bands cover existing pixels. The picture is first made 32 bpp so that
 * each pixel can hold an RGBA value.
 */
using SmartDocumentor.ImageProcessing.Core.Leptonica;
using System;
using System.Drawing;

namespace DormeRia.PowerBI.ImageProcessing
{
    internal class FillMargins : IImageProcessAction
    {
        private int _topMargin;
        public int TopMargin
        {
            get
            {
                return _topMargin;
            }
            set
            {
                _topMargin = value;
            }
        }

        private int _bottomMargin;
        public int BottomMargin
        {
            get
            {
                return _bottomMargin;
            }
            set
            {
                _bottomMargin = value;
            }
        }

        private int _leftMargin;
        public int LeftMargin
        {
            get
            {
                return _leftMargin;
            }
            set
            {
                _leftMargin = value;
            }
        }

        private int _rightMargin;
        public int RightMargin
        {
            get
            {
                return _rightMargin;
            }
            set
            {
                _rightMargin = value;
            }
        }

        /// <summary>
        /// An unset Color is default(Color), whose components are all zero, so the bands get value
        /// 0.
        /// </summary>
        private Color _color;
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        public bool Run(ref IntPtr pix)
        {
            // Leptonica's 32 bpp pixel is 0xRRGGBBAA.
            LeptDll.pixConvertTo32(ref pix);
            // For example, opaque red (255,0,0,255) packs to 0xFF0000FF. The int shifts are
            // reinterpreted as uint, so an R above 127 still gives the right bits.
            var val = (uint)(_color.R << 24 | _color.G << 16 | _color.B << 8 | _color.A);
            // The widths are passed in the order left, right, top, bottom. The action reports true
            // only when the call returns 0.
            return LeptDll.pixSetBorderVal(pix, _leftMargin, _rightMargin, _topMargin, _bottomMargin, val) == 0;
        }
    }
}
