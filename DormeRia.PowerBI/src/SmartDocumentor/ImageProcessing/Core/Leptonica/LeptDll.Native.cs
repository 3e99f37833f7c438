using System;
using System.Runtime.InteropServices;

namespace SmartDocumentor.ImageProcessing.Core.Leptonica
{
    /// <summary>
    /// Native half of LeptDll: the Leptonica calls that the image actions use. Under Mono the
    /// library name is mapped to Debian's liblept.so.5 by DormeRia.PowerBI.dll.config.
    /// </summary>
    internal static partial class LeptDll
    {
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixRead(string filename);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 pixWrite(string filename, IntPtr pix, ImageFormat format);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void pixDestroy(ref IntPtr ppix);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixGetData(IntPtr pix);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 pixGetWpl(IntPtr pix);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr boxCreate(Int32 x, Int32 y, Int32 w, Int32 h);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void boxDestroy(ref IntPtr pbox);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixClipRectangle(IntPtr pixs, IntPtr box, IntPtr pboxc);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixAddContinuedBorder(IntPtr pixs, Int32 left, Int32 right, Int32 top, Int32 bot);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 pixSetBorderVal(IntPtr pixs, Int32 left, Int32 right, Int32 top, Int32 bot, UInt32 val);
    }
}
