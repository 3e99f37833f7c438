using System;

namespace DormeRia.PowerBI.ImageProcessing
{
        /// <summary>
        /// The margin properties are stored, but Run returns true without changing the pixels.
        /// </summary>
        class CropMargins : IImageProcessAction
        {
                public int TopMargin { get; set; }

                public int BottomMargin { get; set; }

                public int LeftMargin { get; set; }

                public int RightMargin { get; set; }

                public bool Run(ref IntPtr pix)
                {
                        return true;
                }
        }
}
