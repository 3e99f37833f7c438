/*
 * Finds the rectangle that bounds an image's non-white content and copies that region into a new
 * bitmap. CropBorders ties the two steps together: DetectBorders scans the pixels and pads the
 * bounds by a margin, then CropBitmap draws that region 1:1 into a fresh bitmap. Each scan reads a
 * locked 32bpp ARGB buffer from the outer edge inward. A pixel counts as content when any of its
 * first three bytes is below 250; anything brighter is treated as border.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace DormeRia.PowerBI.ImageProcessing
{
	internal class BitmapBorderRemover
	{
		/// <summary>
		/// Uses a margin of 1 pixel on every side.
		/// </summary>
		internal static Rectangle DetectBorders(Bitmap original)
		{
			return DetectBorders(original, 1);
		}

		/// <summary>
		/// Applies the same margin to all four sides.
		/// </summary>
		internal static Rectangle DetectBorders(Bitmap original, int margin)
		{
			return DetectBorders(original, margin, margin, margin, margin);
		}

		/// <summary>
		/// Returns the content bounds grown by the margins. With a 100x50 image whose content spans
		/// rows 10..39 and columns 20..79, and margins of 1, the result is (19,9) with size 61x31.
		/// When content touches an edge, the rectangle can start at a negative coordinate or extend
		/// past the bitmap.
		/// </summary>
		internal static Rectangle DetectBorders(Bitmap original, int marginLeft, int marginTop, int marginRight, int marginBottom)
		{
			int Left, Top, Right, Bottom;
			
			Bitmap bmp = original;
			
			// The byte scans assume 32bpp ARGB, so any other format is first redrawn into an ARGB
			// copy of the same size.
			if (bmp.PixelFormat != PixelFormat.Format32bppArgb)
				bmp = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppArgb);
						
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.DrawImageUnscaled(original, 0, 0);
			}
			unsafe
			{
				// The buffer is locked read-only; every byte offset below is built as row * stride
				// + column * pixelWidth, so row padding in the stride is skipped correctly.
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
				byte* scan0 = (byte*)data.Scan0.ToPointer();
				int stride = data.Stride;
				int width = bmp.Width;
				int height = bmp.Height;
				PixelFormat pixelFormat = bmp.PixelFormat;
				int pixelWidth;
				// pixelWidth is the number of bytes per pixel.
				switch (pixelFormat)
				{
					case PixelFormat.Format24bppRgb:
					case PixelFormat.Format24bppRgb | PixelFormat.Canonical:
						pixelWidth = 3;
						break;
					default:
						pixelWidth = 4;
						break;
				}
				Top = 0;
				bool topFound = false;
				// Scans top-down, row by row; the first row holding a content pixel becomes Top.
				// On an all-near-white image nothing is found and Top stays 0.
				for (int Top_ScanLine = 0; Top_ScanLine < height && !topFound; Top_ScanLine++)
				{
					for (int Left_Scanned = 0; Left_Scanned < width; Left_Scanned++)
					{
						int R = Top_ScanLine * stride + Left_Scanned * pixelWidth;
						int G = Top_ScanLine * stride + Left_Scanned * pixelWidth + 1;
						int B = Top_ScanLine * stride + Left_Scanned * pixelWidth + 2;
						// Only the first three bytes of the pixel are tested; the fourth byte,
						// alpha in ARGB, is ignored.
						if (scan0[R] < 250 || scan0[G] < 250 || scan0[B] < 250)
						{
							Top = Top_ScanLine;
							topFound = true;
							break;
						}
					}
				}
				Bottom = height;
				bool bottomFound = false;
				// Scans bottom-up but stops before reaching Top. If no lower row has content,
				// including on a blank image, Bottom stays at height.
				for (int Bottom_ScanLine_FromBottom = height - 1; Bottom_ScanLine_FromBottom > Top && !bottomFound; Bottom_ScanLine_FromBottom--)
				{
					for (int Right_Scanned = 0; Right_Scanned < width; Right_Scanned++)
					{
						int R = Bottom_ScanLine_FromBottom * stride + Right_Scanned * pixelWidth;
						int G = Bottom_ScanLine_FromBottom * stride + Right_Scanned * pixelWidth + 1;
						int B = Bottom_ScanLine_FromBottom * stride + Right_Scanned * pixelWidth + 2;
						if (scan0[R] < 250 || scan0[G] < 250 || scan0[B] < 250)
						{
							Bottom = Bottom_ScanLine_FromBottom;
							bottomFound = true;
							break;
						}
					}
				}
				Left = 0;
				bool leftFound = false;
				// Column scans work like the row scans, walking down each column from the left
				// edge.
				for (int Left_ScanLine = 0; Left_ScanLine < width && !leftFound; Left_ScanLine++)
				{
					for (int Top_Scanned = 0; Top_Scanned < height; Top_Scanned++)
					{
						int R = Top_Scanned * stride + Left_ScanLine * pixelWidth;
						int G = Top_Scanned * stride + Left_ScanLine * pixelWidth + 1;
						int B = Top_Scanned * stride + Left_ScanLine * pixelWidth + 2;
						if (scan0[R] < 250 || scan0[G] < 250 || scan0[B] < 250)
						{
							Left = Left_ScanLine;
							leftFound = true;
							break;
						}
					}
				}
				Right = width;
				bool rightFound = false;
				// Scans right-to-left, stopping before Left. If nothing is found, Right stays at
				// width.
				for (int Right_ScanLine_FromRight = width - 1; Right_ScanLine_FromRight > Left && !rightFound; Right_ScanLine_FromRight--)
				{
					for (int Bottom_Scanned = 0; Bottom_Scanned < height; Bottom_Scanned++)
					{
						int R = Bottom_Scanned * stride + Right_ScanLine_FromRight * pixelWidth;
						int G = Bottom_Scanned * stride + Right_ScanLine_FromRight * pixelWidth + 1;
						int B = Bottom_Scanned * stride + Right_ScanLine_FromRight * pixelWidth + 2;
						if (scan0[R] < 250 || scan0[G] < 250 || scan0[B] < 250)
						{
							Right = Right_ScanLine_FromRight;
							rightFound = true;
							break;
						}
					}
				}
				bmp.UnlockBits(data);
				// The ARGB copy of a non-32bpp input is only needed for the scan.
				if (bmp != original)
					bmp.Dispose();
			}
			Point topLeft = new Point(Left - marginLeft, Top - marginTop);
			Point bottomRight = new Point(Right + marginRight, Bottom + marginBottom);
			// Width and height come from the padded corners, so each side's margin is added once.
			Rectangle result = new Rectangle(topLeft, new Size(bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y));
			return result;
		}

		/// <summary>
		/// Crops with DetectBorders' default 1-pixel margin.
		/// </summary>
		public static Bitmap CropBorders(Bitmap original)
		{
			Rectangle mediumMargins = BitmapBorderRemover.DetectBorders(original);
			Bitmap output = BitmapBorderRemover.CropBitmap(original, mediumMargins);
			return output;
		}

		/// <summary>
		/// Allocates a new bitmap sized to the rectangle, in the source's pixel format, and returns
		/// it. The caller owns both bitmaps.
		/// </summary>
		internal static Bitmap CropBitmap(Bitmap original, Rectangle rectangle)
		{
			Bitmap src = original;
			Bitmap dst = new Bitmap(rectangle.Width, rectangle.Height, original.PixelFormat);
			using (Graphics g = Graphics.FromImage(dst))
			{
				// The source and destination rectangles are the same size, so the region is copied
				// without scaling.
				g.DrawImage(src, new Rectangle(0, 0, dst.Width, dst.Height), rectangle, GraphicsUnit.Pixel);
			}
			return dst;
		}
	}
}
