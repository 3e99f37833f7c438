/*
 * Crops a Leptonica image handle by fixed margins on each side, serving as an image-process action
 * whose single Run call replaces the handle through the ref parameter.
 */
using SmartDocumentor.ImageProcessing.Core.Leptonica;
using System;
using System.Drawing;

namespace DormeRia.PowerBI.ImageProcessing
{
        /// <summary>
        /// Cuts the margins off the picture; Run fails when they leave nothing.
        /// </summary>
        class CropMargins : IImageProcessAction
        {
                public int TopMargin { get; set; }

                public int BottomMargin { get; set; }

                public int LeftMargin { get; set; }

                public int RightMargin { get; set; }

                public bool Run(ref IntPtr pix)
                {
                        var size = LeptDll.pixSize(pix);
                        // Right and bottom edges are measured in from the far sides: a
                        // 100-pixel-wide image with LeftMargin 5 and RightMargin 10 keeps a box
                        // from x 5 to 90, width 85.
                        return LeptDll.pixCrop(ref pix, Rectangle.FromLTRB(LeftMargin, TopMargin, size.Width - RightMargin, size.Height - BottomMargin));
                }
        }
}
