using System;

namespace DormeRia.PowerBI.ImageProcessing
{
    /// <summary>
    /// One step applied to a picture; pix is a Leptonica PIX* that the action may replace.
    /// </summary>
    internal interface IImageProcessAction
    {
        bool Run(ref IntPtr pix);
    }
}
