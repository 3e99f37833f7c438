/*
 * Builds small images with System.Drawing, runs ImageProcessor.ProcessImage or
 * AddTimestampAndWatermark on the file, and reads it back to compare sizes and single pixels.
 * Every picture goes to the same per-instance file, so each Picture call overwrites the last one,
 * and the processors rewrite that file in place. Dispose deletes the file. Ink reduces the
 * timestamp and watermark results to the box of non-white pixels and whether any of them is red.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DormeRia.PowerBI;
using DormeRia.PowerBI.ImageProcessing;
using DormeRia.PowerBI.Settings;
using Xunit;

namespace Tests
{
    /// <summary>The image actions (DormeRia.PowerBI) that every render applies, on Leptonica (liblept5), read back pixel by pixel.</summary>
    public class ImageProcessingTests : IDisposable
    {
        /// <summary>
        /// Grey's channels of 240 lie above the limit of 231 that most crop tests use. Block passes
        /// the red test in Ink (R above 150, G and B below 100).
        /// </summary>
        private static readonly Color Grey = Color.FromArgb(240, 240, 240), Block = Color.FromArgb(200, 30, 30);
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");

        public void Dispose() => File.Delete(file);

        /// <summary>Writes a PNG (as the engine does, under a .bmp name): background, then each rectangle in its colour.</summary>
        private string Picture(int width, int height, Color background, params (Rectangle, Color)[] rects)
        {
            // 32-bit ARGB drawing with lossless PNG output keeps the drawn colours exact, so
            // pixels can be compared by value.
            using (var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(background);
                foreach (var (rect, color) in rects)
                    using (var brush = new SolidBrush(color))
                        g.FillRectangle(brush, rect);
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>A 2 px frame, light grey band, white page, a dark red block at (10,8) 6x5.</summary>
        private string Capture(Color frame) => Picture(40, 30, frame,
            (new Rectangle(2, 2, 36, 26), Grey), (new Rectangle(4, 4, 32, 22), Color.White), (new Rectangle(10, 8, 6, 5), Block));

        private static Bitmap Read(string path)
        {
            // Image.FromFile holds the file open until it is disposed. Copying into a new Bitmap
            // lets the using block release the file, so the next write or delete of the path
            // succeeds.
            using (var img = Image.FromFile(path))
                return new Bitmap(img);
        }

        /// <summary>
        /// Color equality also compares names, so Color.Blue would not equal the same colour read
        /// from a pixel. Comparing ToArgb values avoids that.
        /// </summary>
        private static void AssertPixel(Color expected, Bitmap bmp, int x, int y) => Assert.Equal(expected.ToArgb(), bmp.GetPixel(x, y).ToArgb());

        [Fact]
        public void RenderProcessingCropsToTheContentThenAddsTheMarginsInTheirColour()
        {
            var margins = new MarginSettings { TopBorder = 2, BottomBorder = 3, LeftBorder = 4, RightBorder = 5, Color = Color.Blue };

            // Trace: white and grey (240) are above 231, so with white skipped the crop finds the
            // 6x5 block at (10,8). The extra border of 1 on each side widens it to 8x7. AddBorder
            // then adds 4 left, 5 right, 2 top and 3 bottom, giving 17x12 with the block starting
            // at (5,3).
            var result = ImageProcessor.ProcessImage(Capture(Color.White), new IImageProcessAction[] { new AutoCropBorders
            {
                SkipWhiteBorders = true, MaxNoBorderColor = 231, AdditionalBorderHeight = 1, AdditionalBorderWidth = 1
            }, new AddBorder(margins) }, true);

            Assert.Equal(file, result);
            using (var bmp = Read(file))
            {
                Assert.Equal(new Size(4 + 8 + 5, 2 + 7 + 3), bmp.Size);
                // The kept content spans x 4 to 11 and y 2 to 8. So (0,0) and (3,5) lie in the top
                // and left margins, and (12,9) and (16,11) lie in the right and bottom ones.
                AssertPixel(Color.Blue, bmp, 0, 0);
                AssertPixel(Color.Blue, bmp, 3, 5);
                AssertPixel(Color.Blue, bmp, 16, 11);
                AssertPixel(Color.Blue, bmp, 12, 9);
                // (4,2) and (11,8) are opposite corners of the one-pixel white ring kept around
                // the block.
                AssertPixel(Color.White, bmp, 4, 2);
                AssertPixel(Color.White, bmp, 11, 8);
                AssertPixel(Block, bmp, 5, 3);
                AssertPixel(Block, bmp, 10, 7);
            }
        }

        [Theory]
        [InlineData(true, 10, 231, 10, 8, 6, 5)]   // white and grey and near-black are borders: the block
        [InlineData(false, 10, 231, 4, 4, 32, 22)] // white is kept: the page
        [InlineData(true, 0, 231, 0, 0, 40, 30)]   // near-black is within the limits: nothing cropped
        [InlineData(true, 10, 245, 2, 2, 36, 26)]  // light grey is within the limits: the grey band
        public void AutoCropHonoursTheColourLimitsAndSkipWhiteBorders(bool skipWhite, int min, int max, int x, int y, int width, int height)
        {
            // The original is copied into memory before processing overwrites the file. The
            // expected region is cut from that copy with the rectangle each data row gives.
            using (var original = Read(Capture(Color.FromArgb(5, 5, 5))))
            using (var expected = original.Clone(new Rectangle(x, y, width, height), PixelFormat.Format32bppArgb))
            {
                // A null result would mean that the actions failed, as the failure test below
                // shows.
                Assert.NotNull(ImageProcessor.ProcessImage(file, new IImageProcessAction[] { new AutoCropBorders
                {
                    SkipWhiteBorders = skipWhite, MinNoBorderColor = min, MaxNoBorderColor = max
                } }, true));

                using (var bmp = Read(file))
                {
                    Assert.Equal(expected.Size, bmp.Size);
                    for (var i = 0; i < width; i++)
                        for (var j = 0; j < height; j++)
                            AssertPixel(expected.GetPixel(i, j), bmp, i, j);
                }
            }
        }

        [Fact]
        public void AddBorderAddsNothingWhenMarginsAreOffForShapes()
        {
            Picture(6, 4, Block);

            // With AddMarginToShape off, the top and left margins of 2 are ignored, and the 6x4
            // picture keeps its size.
            ImageProcessor.ProcessImage(file, new IImageProcessAction[] { new AddBorder(new MarginSettings { TopBorder = 2, LeftBorder = 2, AddMarginToShape = false }) }, true);

            using (var bmp = Read(file))
                Assert.Equal(new Size(6, 4), bmp.Size);
        }

        [Fact]
        public void FillMarginsPaintsTheMarginsInsideThePicture()
        {
            Picture(10, 8, Color.White);

            // On the 10x8 picture the fill covers row 0 (top 1), columns 0 and 1 (left 2) and rows
            // 5 to 7 (bottom 3). The right margin is 0, so column 9 stays white, and the size does
            // not change.
            ImageProcessor.ProcessImage(file, new IImageProcessAction[] { new FillMargins { TopMargin = 1, LeftMargin = 2, BottomMargin = 3, Color = Color.Lime } }, true);

            using (var bmp = Read(file))
            {
                Assert.Equal(new Size(10, 8), bmp.Size);
                AssertPixel(Color.Lime, bmp, 1, 4);
                AssertPixel(Color.Lime, bmp, 5, 0);
                AssertPixel(Color.Lime, bmp, 5, 5);
                AssertPixel(Color.White, bmp, 2, 1);
                AssertPixel(Color.White, bmp, 9, 4);
            }
        }

        [Fact]
        public void CropMarginsCutsTheMarginsOff()
        {
            Picture(10, 8, Color.White, (new Rectangle(2, 1, 1, 1), Block), (new Rectangle(6, 5, 1, 1), Color.Blue));

            // Cutting left 2 and right 3 from a width of 10, and top 1 and bottom 2 from a height
            // of 8, leaves 5x5. The block pixel at (2,1) moves to (0,0), and the blue one at (6,5)
            // moves to (4,4).
            ImageProcessor.ProcessImage(file, new IImageProcessAction[] { new CropMargins { TopMargin = 1, LeftMargin = 2, RightMargin = 3, BottomMargin = 2 } }, true);

            using (var bmp = Read(file))
            {
                Assert.Equal(new Size(5, 5), bmp.Size);
                AssertPixel(Block, bmp, 0, 0);
                AssertPixel(Color.Blue, bmp, 4, 4);
            }
        }

        [Fact]
        public void AFailingActionLeavesTheFileAsItWas()
        {
            var before = File.ReadAllBytes(Picture(10, 8, Block));

            // Left 6 plus right 6 is more than the width of 10, so the crop fails. The null result
            // and the unchanged bytes show that the lime fill from the first action is not written
            // either.
            var result = ImageProcessor.ProcessImage(file, new IImageProcessAction[] { new FillMargins { TopMargin = 1, Color = Color.Lime }, new CropMargins { LeftMargin = 6, RightMargin = 6 } }, true);

            Assert.Null(result);
            Assert.Equal(before, File.ReadAllBytes(file));
        }

        /// <summary>The box holding every pixel that is not white, and whether any of them is red.</summary>
        private static (Rectangle ink, bool red) Ink(string path)
        {
            using (var bmp = Read(path))
            {
                // Left and top start past the image, and right and bottom start at -1, so the
                // first non-white pixel sets all four. If none is found, right stays -1 and the
                // box is empty.
                int left = bmp.Width, top = bmp.Height, right = -1, bottom = -1;
                var red = false;
                for (var x = 0; x < bmp.Width; x++)
                    for (var y = 0; y < bmp.Height; y++)
                    {
                        var p = bmp.GetPixel(x, y);
                        if (p.ToArgb() == Color.White.ToArgb())
                            continue;
                        left = Math.Min(left, x); right = Math.Max(right, x); top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        red |= p.R > 150 && p.G < 100 && p.B < 100;
                    }
                // Right and bottom are inclusive pixel indices, so 1 is added to each. A single
                // pixel at (3,4) gives the rectangle (3,4,1,1).
                return (right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1), red);
            }
        }

        [Theory]
        [InlineData(TimestampPreferences.InprintPosition.TopLeft)]
        [InlineData(TimestampPreferences.InprintPosition.BottomRight)]
        public void TimestampIsStampedInTheChosenCorner(TimestampPreferences.InprintPosition position)
        {
            Picture(300, 120, Color.White);

            // The last argument turns the watermark off, so only the timestamp is drawn. Its whole
            // ink box must fit in the 150x60 quarter at the chosen corner and hold no red.
            ImageProcessor.AddTimestampAndWatermark(new TimestampPreferences { TimestampPosition = position }, file, true, false);

            var (ink, red) = Ink(file);
            Assert.False(ink.IsEmpty);
            Assert.False(red);
            var corner = position == TimestampPreferences.InprintPosition.TopLeft ? new Rectangle(0, 0, 150, 60) : new Rectangle(150, 60, 150, 60);
            Assert.True(corner.Contains(ink), ink.ToString());
        }

        [Fact]
        public void TimestampFollowsTheDateTimeFormat()
        {
            Picture(300, 120, Color.White);
            ImageProcessor.AddTimestampAndWatermark(new TimestampPreferences { DateTimeFormat = "yyyy" }, file, true, false);
            var year = Ink(file).ink;

            Picture(300, 120, Color.White);
            ImageProcessor.AddTimestampAndWatermark(new TimestampPreferences { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" }, file, true, false);
            var full = Ink(file).ink;

            // The four-character year must ink less than a third of the width of the
            // nineteen-character full stamp, which shows that the format is applied.
            Assert.True(year.Width * 3 < full.Width, year + " " + full);

            // The stamp is written in the chosen locale, with or without a format.
            var german = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
            var christmasEve = new DateTime(2026, 12, 24, 18, 30, 0);
            // Without a format, the German locale gives day, month and year separated by dots,
            // followed by a 24-hour time. With "MMMM" it gives the month's German name.
            Assert.Equal("24.12.2026 18:30", new TimestampPreferences { Locale = german }.FormatDateTime(christmasEve));
            Assert.Equal("Dezember", new TimestampPreferences { Locale = german, DateTimeFormat = "MMMM" }.FormatDateTime(christmasEve));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheWatermarkIsDrawnOnlyWhenAsked(bool addNagWatermark)
        {
            Picture(300, 120, Color.White);

            ImageProcessor.AddTimestampAndWatermark(new TimestampPreferences(), file, true, addNagWatermark, "Unlicensed", "Upgrade");

            var (ink, red) = Ink(file);
            Assert.Equal(addNagWatermark, red);
            // With the watermark, red ink appears and the ink box covers the centre (150,60).
            // Without it, the timestamp alone stays clear of the centre.
            Assert.Equal(addNagWatermark, ink.Contains(new Point(150, 60)));
        }
    }
}
