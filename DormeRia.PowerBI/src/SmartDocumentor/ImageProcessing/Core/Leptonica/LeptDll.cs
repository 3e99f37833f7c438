/*
 * Binds native functions of the Leptonica image library with cdecl calls and wraps some of them in
 * managed helpers that work on raw Pix pointers. Several helpers take the image by ref, build a
 * new image natively, and only when that succeeds destroy the old one and store the new pointer,
 * so the caller keeps one valid image either way. Others turn native results into .NET values,
 * such as a Size or a flat byte array of 8-bit pixels. The structs and enums mirror native layouts
 * and integer codes, so their field order and values must match the library.
 */
using SmartDocumentor.ImageProcessing.Core.Domain;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SmartDocumentor.ImageProcessing.Core.Leptonica
{
    internal static partial class LeptDll
    {

        /// <summary>
        /// The array goes across as a pointer to its first element with no length, so the native
        /// side sees only the buffer, not its size.
        /// </summary>
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int pixGrayGetAsByteArray(IntPtr pix, [MarshalAs(UnmanagedType.LPArray)] byte[] data);

        //************* PIX CONVERSIÓ +  ILLUMINATION************

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixConvertToBitonalSauvolaLow(IntPtr pix, Int32 wsize, float factor);

        /// <summary>
        /// This overload receives the detected angle and y index through ref values; the one below
        /// takes raw pointers, so IntPtr.Zero can be passed when those outputs are not wanted.
        /// </summary>
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixDeslant(IntPtr pixs, ref float pangle, ref Int32 pyindex);
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixDeslant(IntPtr pixs, IntPtr pangle, IntPtr pyindex);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixColorizeBitonal(IntPtr pixd, IntPtr pixs, IntPtr pixmask, Int32 replaceBlack,
            Int32 r, Int32 g, Int32 b);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr makeFlatKernel(Int32 height, Int32 width, Int32 cy, Int32 cx);

        /// <summary>
        /// Writes width, height and depth in bits into the three refs; the int result is
        /// Leptonica's status code, 0 on success.
        /// </summary>
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 pixGetDimensions(IntPtr pix, ref Int32 pw, ref Int32 ph, ref Int32 pd);

        /// <summary>
        /// pchanged reports whether any component was removed; connectivity, type and relation are
        /// Leptonica's integer selection codes passed through unchanged.
        /// </summary>
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixSelectBySize(IntPtr pixs, Int32 width, Int32 height, Int32 connectivity,
            Int32 type, Int32 relation, ref Int32 pchanged);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixConvertTo8(IntPtr pixs, Int32 cmapflag);

        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pixConvertTo32(IntPtr pixs);

        /// <summary>
        /// The image pointer goes by reference, so the native call can hand back a different image
        /// through it, along with the angle it found.
        /// </summary>
        [DllImport("Leptonica166.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 pixAutoDeskew(ref IntPtr ppixs, ref float pdeskewAngle);

        private static bool haveWarned = false;

        //*******************************************

        #region Other DEFINES

        public struct Pix
        {
            public int w;          /* width in pixels                   */
            public int h;          /* height in pixels                  */
            public int d;          /* depth in bits (bpp)               */
            public int wpl;        /* 32-bit words/line                 */
            public int refcount;   /* reference count (1 if no clones)  */
            public int xres;       /* image res (ppi) in x direction    *///(use 0 if unknown)
            public int yres;       /* image res (ppi) in y direction    *///(use 0 if unknown)
            public int informat;    /* input file formatESTE            */
            [MarshalAs(UnmanagedType.LPStr)]
            public string text;     /* text string associated with pix   *///(use NULL if unknown)
            public IntPtr colormap; /* colormap (may be null)            *///(use NULL if unknown)
            public int data;       /* the image data                    */
        }

        public struct PixColormap
        {
            public IntPtr array;    /* colormap table (array of RGBA_QUAD)      */
            public int depth;      /* of pix (1, 2, 4 or 8 bpp)                */
            public int nalloc;     /* number of color entries allocated        */
            public int n;          /* number of color entries used             */
        }

        // General pixel color struct (avoid depending on specific RGB channel ordering)
        public struct RGBA_Quad
        {
            public byte blue;
            public byte green;
            public byte red;
            public byte reserved;
        }

        public enum L_BLEND_FILTER
        {
            FILTER_COLORBURN = 0,
            FILTER_OVERLAY = 1,
            FILTER_DARKER = 2,
            FILTER_LIGHTEN = 3,
            FILTER_SUBTRACT = 4,
            FILTER_ADDITIVE = 5,
            FILTER_DIFFERENCE = 6,
            FILTER_DODGE = 7,
            FILTER_SCREEN = 8,
            FILTER_DIVIDE = 9,
            FILTER_MULTIPLY = 10
        }

        public enum L_BRING
        {
            L_BRING_IN_WHITE = 1,
            L_BRING_IN_BLACK = 2
        }

        public enum L_ROTATE
        {
            L_ROTATE_AREA_MAP = 1,
            L_ROTATE_SHEAR = 2,
            L_ROTATE_SAMPLING = 3
        }

        public enum L_SHEAR
        {
            L_SHEAR_ABOUT_CORNER = 1,
            L_SHEAR_ABOUT_CENTER = 2
        }

        /// <summary>
        /// The codes combine two masks bitwise: Source is 24, Destination is 20, and a NOT is an
        /// XOR with 30. For example NotSource is 24 XOR 30 = 6, and NotSourceAndDestination is 6
        /// AND 20 = 4.
        /// </summary>
        public enum RasteropMode
        {
            Clear = 0,
            Set = 30,
            Source = 24,
            Destination = 20,
            NotSource = 6,
            NotDestination = 10,
            SourceOrDestination = 28,
            SourceAndDestination = 16,
            SourceXorDestination = 12,
            NotSourceOrDestination = 22,
            NotSourceAndDestination = 4,
            SourceOrNotDestination = 26,
            SourceAndNotDestination = 8,
            /// <summary>
            /// SubtractSource shares the value 4 with NotSourceAndDestination, so both name one
            /// operation and converting 4 back to a name may yield either.
            /// </summary>
            SubtractSource = 4
        }

        /// <summary>
        /// The numbering follows the native IFF_ codes in order, so inserting or renumbering a
        /// member would shift the meaning of every later value.
        /// </summary>
        public enum ImageFormat
        {
            IFF_UNKNOWN = 0,
            IFF_BMP = 1,
            IFF_JFIF_JPEG = 2,
            IFF_PNG = 3,
            IFF_TIFF = 4,
            IFF_TIFF_PACKBITS = 5,
            IFF_TIFF_RLE = 6,
            IFF_TIFF_G3 = 7,
            IFF_TIFF_G4 = 8,
            IFF_TIFF_LZW = 9,
            IFF_TIFF_ZIP = 10,
            IFF_PNM = 11,
            IFF_PS = 12,
            IFF_GIF = 13,
            IFF_JP2 = 14,
            IFF_WEBP = 15,
            IFF_LPDF = 16,
            IFF_DEFAULT = 17,
            IFF_SPIX = 18
        }

        // Struct for multiple ints
        public struct IntArray
        {
            // Managed array data
            [MarshalAs(UnmanagedType.LPArray)]
            private readonly int[] _array;
        }


        #endregion
        #region C# Functions

        /// <summary>
        /// Goes through the out-parameter wrapper below, so the depth is dropped and a native call
        /// that writes nothing yields 0 by 0.
        /// </summary>
        public static Size pixSize(IntPtr pix)
        {
            pixGetDimensions(pix, out int w, out int h);
            return new Size(w, h);
        }

        public enum RGBArrayFormat { HWC, CHW }

        /// <param name="scale">Scale factor to multiply each pixel value by</param>
        /// <param name="mean">(Optional) Normalization colour mean (per channel)</param>
        /// <param name="std">(Optional) Normalization colour standard deviation (per channel)</param>
        public static float[] pixToRGBArray(string filename, int targetWidth = 0, int targetHeight = 0,
            float scale = 1.0f, bool swapRB = false, float[] mean = null, float[] std = null,
            RGBArrayFormat outputDataFormat = RGBArrayFormat.HWC)
        {
            return null;
        }

        public static float[] pixToRGBArray(IntPtr pix, int targetWidth = 0, int targetHeight = 0,
           float scale = 1.0f, bool swapRB = false, float[] mean = null, float[] std = null,
           RGBArrayFormat outputDataFormat = RGBArrayFormat.HWC)
        {
            return null;
        }

        public static float[] pixToRGBArrayOld(IntPtr pix, int width = 0, int height = 0,
           float scale = 1.0f, bool swapRB = false, float[] mean = null, float[] std = null,
           RGBArrayFormat arrayFormat = RGBArrayFormat.HWC)
        {
            return null;
        }

        public static float[] pixToRGBArrayManaged(IntPtr pix, int width = 0, int height = 0,
           float scale = 1.0f, bool swapRB = false, float[] mean = null, float[] std = null,
           RGBArrayFormat arrayFormat = RGBArrayFormat.HWC)
        {
            return null;
        }

        /// <summary>
        /// w, h and d start at 0, so if the native call leaves them unwritten the caller gets 0 by
        /// 0; the native status code and the depth are both discarded.
        /// </summary>
        public static void pixGetDimensions(IntPtr pix, out int pw, out int ph)
        {
            int w = 0, h = 0, d = 0;
            pixGetDimensions(pix, ref w, ref h, ref d);
            pw = w; ph = h;
        }

        public static byte[] pixReadFileToRGBByteArray(string filename)
        {
            return null;
        }

        public static IntPtr pixFilterComponents(IntPtr pixd, IntPtr pixs,
            float minWidth = 0, float maxWidth = 0, float minHeight = 0, float maxHeight = 0,
            bool noBorderTouching = false, float densityValue = 0, bool densityOpIsGreater = true)
        {
            return IntPtr.Zero;
        }

        public static void pixConvertToBitonalSauvolaLow(ref IntPtr pix, int wsize = Domain.Image.DEFAULT_SAUVOLA_WINDOW_SIZE, float factor = Domain.Image.DEFAULT_SAUVOLA_TH_FACTOR)
        {
        }

        /// <summary>
        /// The depth is not read, so the image must be 8 bits per pixel for each word to hold four
        /// pixels. Output is row-major without padding: pixel (x, y) goes to y * pw + x, so a 10 by
        /// 3 image gives 30 bytes.
        /// </summary>
        public static void pixGrayGetAsByteArray(IntPtr pix, out byte[] data, out int pw, out int ph)
        {
            LeptDll.pixGetDimensions(pix, out pw, out ph);
               data =  new byte[pw * ph];           
            // Read through pixGetData, which liblept exports: each 32-bit word holds four pixels,
            // the leftmost in its high byte.
            var wpl = pixGetWpl(pix);
            var pdata = pixGetData(pix);
            var line = new byte[wpl * 4];
            // On little-endian the high byte of each word is at offset 3, so XOR with 3 reverses
            // each group of four: x = 0 reads byte 3, x = 1 byte 2, and x = 5 byte 6, the second
            // pixel of the second word. On big-endian XOR with 0 keeps x.
            var swap = BitConverter.IsLittleEndian ? 3 : 0;
            for (int y = 0; y < ph; y++)
            {
                // Rows are wpl * 4 bytes apart, which can exceed pw because rows fill whole words:
                // a 10-pixel row has wpl 3 and a 12-byte stride.
                Marshal.Copy(pdata + y * line.Length, line, 0, line.Length);
                for (int x = 0; x < pw; x++)
                    data[y * pw + x] = line[x ^ swap];
            }
        }

        public static IntPtr pixGetEdgeProfile(IntPtr pixs, Int32 side)
        {
            return IntPtr.Zero;
        }        

        public static IntPtr pixDeslant(IntPtr pixd, IntPtr pixs, out float pangle, out Int32 pyindex)
        {
            pangle = 0; pyindex = 0;

            return IntPtr.Zero;
        }

        public static IntPtr pixColorizeBitonal(IntPtr pixd, IntPtr pixs, IntPtr pixmask, bool replaceBlack, Color color)
        {
            return IntPtr.Zero;
        }

        public static IntPtr pixConvertToBitonalOtsuAdaptiveThreshold(IntPtr pixs, float scoreFract = 0.2F, Int32 sx = 50, Int32 sy = 50, Int32 smoothx = 20, Int32 smoothy = 20)
        {
            return IntPtr.Zero;
        }

        public static IntPtr makeFlatKernel(Int32 height, Int32 width)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// The changed flag is dropped. When nothing is removed Leptonica returns a clone, which
        /// may be the same pointer as pixs but holds its own reference, so the caller must destroy
        /// the result in either case.
        /// </summary>
        public static IntPtr pixSelectBySize(IntPtr pixs, Int32 width, Int32 height, Int32 connectivity, Int32 type, Int32 relation)
        {
            int wasChanged = 0;
            var filteredPix = pixSelectBySize(pixs, width, height, connectivity, type, relation, ref wasChanged);
            return filteredPix;
        }

        public static void pixProcessComponents(IntPtr pix, Action<IntPtr, IntPtr, Rectangle> action, int connectivity = 8)
        {

        }

        public static Rectangle GetBoxaRectangle(IntPtr boxa, int index)
        {
            return new Rectangle(0, 0, 0, 0);
        }

        public static Bitmap CreateBitmapFromPix(IntPtr pixs)
        {
            return null;
        }

        /// <summary>
        /// Maps a Bitmap's pixel format to bits per pixel. Null and any format not listed, such as
        /// Format4bppIndexed or Format16bppRgb565, return 0, so 0 covers both no bitmap and an
        /// unsupported format.
        /// </summary>
        internal static int GetColorDepthFromBitmap(Bitmap bmp)
        {
            if (bmp == null) return 0;
            PixelFormat pf = bmp.PixelFormat;
            // FF - mono
            // FFFF - grey
            // FFFFFF - color
            switch (pf)
            {
                case PixelFormat.Format1bppIndexed:
                    return 1;
                case PixelFormat.Format8bppIndexed:
                    return 8;
                case PixelFormat.Format24bppRgb:
                    return 24;
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb:
                    return 32;
            }
            return 0;
        }


        public static IntPtr CreatePixFromBitmap(Bitmap bmp)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Grows the image by copying its edge pixels outward; a 100 by 50 image with 10 on every
        /// side becomes 120 by 70. If the native call fails the original pointer is left as it was.
        /// </summary>
        public static void pixReplicateBorder(ref IntPtr pixs, Int32 left, Int32 right, Int32 top, Int32 bottom)
        {
            var pixd = pixAddContinuedBorder(pixs, left, right, top, bottom);
            if (pixd == IntPtr.Zero)
                return;
            // The old image is freed only after the new one exists, and pixs then points at the
            // new image, so the caller never keeps a freed pointer.
            pixDestroy(ref pixs);
            pixs = pixd;
        }


        public static Int32 pixAutoDeskew(ref IntPtr pixs)
        {
            return 0;

        }

        /// <summary>
        /// Uses the Domain.Image Sauvola factor and window size with local adaptive mode off.
        /// </summary>
        public static bool pixAutoBitonal(ref IntPtr pixs)
        {
            return pixAutoBitonal(ref pixs, false, Domain.Image.DEFAULT_SAUVOLA_TH_FACTOR,
                Domain.Image.DEFAULT_SAUVOLA_WINDOW_SIZE);
        }

        /// <summary>
        /// Same defaults, but the caller picks the mode; the full overload takes the factor before
        /// the window size.
        /// </summary>
        public static bool pixAutoBitonal(ref IntPtr pixs, bool useLocalAdaptativeSauvola)
        {
            return pixAutoBitonal(ref pixs, useLocalAdaptativeSauvola, Domain.Image.DEFAULT_SAUVOLA_TH_FACTOR,
                Domain.Image.DEFAULT_SAUVOLA_WINDOW_SIZE);
        }

        public static bool pixAutoBitonal(ref IntPtr pixs, bool useLocalAdaptativeSauvola,
            float thFactor, Int32 windowSize)
        {
            return true;
        }

        public static Rectangle pixGetCoreDocumentRegion2(IntPtr pixs)
        {
            return new Rectangle(0, 0, 0, 0);
        }


        /// <summary>
        /// Returns a new image and leaves pixs untouched, so the caller owns both. If the box
        /// cannot be created the result is IntPtr.Zero.
        /// </summary>
        public static IntPtr pixCrop(IntPtr pixs, Rectangle bounds)
        {
            var box = boxCreate(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            if (box == IntPtr.Zero)
                return IntPtr.Zero;
            var pixd = pixClipRectangle(pixs, box, IntPtr.Zero);
            // The box is freed whether or not clipping succeeded; only the Pix result leaves this
            // method.
            boxDestroy(ref box);
            return pixd;
        }
        /// <summary>
        /// On failure it returns false and pixs still points to the original; on success the
        /// original is destroyed and pixs holds the crop.
        /// </summary>
        public static bool pixCrop(ref IntPtr pixs, Rectangle bounds)
        {
            var pixd = pixCrop(pixs, bounds);
            if (pixd == IntPtr.Zero)
                return false;
            pixDestroy(ref pixs);
            pixs = pixd;
            return true;
        }

        /// <summary>
        /// Same replace-in-place order as pixCrop, but with no return value, so a failed conversion
        /// leaves pixs unchanged and the caller cannot tell it happened.
        /// </summary>
        public static void pixConvertTo32(ref IntPtr pixs)
        {
            var pixd = pixConvertTo32(pixs);
            if (pixd == IntPtr.Zero)
                return;
            pixDestroy(ref pixs);
            pixs = pixd;
        }

        public static void pixConvertTo8(ref IntPtr pixs)
        {

        }
        #endregion
    }
}
