/*
 * Tests ImageResizer's output sizes and ImageWriter's encoded output. Filled makes solid red
 * bitmaps, so any sampled pixel shows whether colour survived. Written images are loaded back to
 * check their size and format, and are then resized again.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using RenteNor.Library.Drawing.Imaging;
using Xunit;

namespace QuaraVik.Tests
{
    public class ImagingTests
    {
        /// <summary>
        /// The caller owns the returned bitmap and disposes it.
        /// </summary>
        private static Bitmap Filled(int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.Red);
            return bitmap;
        }

        [Fact]
        public void ResizerGivesTheComputedSizes()
        {
            using (var wide = Filled(200, 100))
            using (var tall = Filled(100, 200))
            using (var small = Filled(20, 10))
            using (var squarish = Filled(110, 100))
            {
                // Resize gives exactly the requested size even when that changes the 2:1 aspect
                // ratio, here 200x100 to 50x40.
                using (var resized = ImageResizer.Resize(wide, new Size(50, 40)))
                {
                    Assert.Equal(new Size(50, 40), resized.Size);
                    Assert.Equal(Color.Red.ToArgb(), resized.GetPixel(25, 20).ToArgb());
                }
                // On 200x100 with 50, the result is 50x25: the 50 becomes the width and the 2:1
                // ratio is kept.
                using (var scaled = ImageResizer.ScaleHeight(wide, 50))
                    Assert.Equal(new Size(50, 25), scaled.Size);
                // ScaleOptimal keeps the ratio and fits the tighter side: 200x100 in 100x100 gives
                // 100x50, 100x200 in 60x60 gives 30x60, and 110x100 in 100x50 scales by 0.5 to
                // 55x50.
                using (var optimal = ImageResizer.ScaleOptimal(wide, new Size(100, 100)))
                    Assert.Equal(new Size(100, 50), optimal.Size);
                using (var optimal = ImageResizer.ScaleOptimal(tall, new Size(60, 60)))
                    Assert.Equal(new Size(30, 60), optimal.Size);
                // A 20x10 image is enlarged to 100x50, so ScaleOptimal scales up as well as down.
                using (var optimal = ImageResizer.ScaleOptimal(small, new Size(100, 100)))
                    Assert.Equal(new Size(100, 50), optimal.Size);
                using (var optimal = ImageResizer.ScaleOptimal(squarish, new Size(100, 50)))
                    Assert.Equal(new Size(55, 50), optimal.Size);
            }
        }

        [Theory]
        [InlineData("jpeg")]
        [InlineData("png")]
        [InlineData("gif")]
        public void WriterWritesImagesThatLoadBack(string format)
        {
            var stream = new MemoryStream();
            using (var image = Filled(30, 20))
            {
                if (format == "jpeg") ImageWriter.WriteAsJpeg(stream, image, 90L, 24L);
                if (format == "png") ImageWriter.WriteAsPng(stream, image, 100L, 32L);
                if (format == "gif") ImageWriter.WriteAsGif(stream, image, 100L, 8L);
            }
            // Rewinds the stream so Image.FromStream reads from the start of what was written.
            stream.Position = 0;
            using (var loaded = Image.FromStream(stream))
            {
                Assert.Equal(new Size(30, 20), loaded.Size);
                // The decoder that matches the loaded raw format must report image/ plus the
                // format name, showing the writer produced that format.
                Assert.Equal("image/" + format, ImageCodecInfo.GetImageDecoders()
                    .Single(d => d.FormatID == loaded.RawFormat.Guid).MimeType);
                using (var resized = ImageResizer.Resize(loaded, new Size(15, 10)))   // with the metadata it was loaded with
                {
                    Assert.Equal(new Size(15, 10), resized.Size);
                    // Compares with the loaded pixel rather than Color.Red, so any colour change
                    // made by the format itself is not counted.
                    Assert.Equal(((Bitmap)loaded).GetPixel(0, 0).ToArgb(), resized.GetPixel(7, 5).ToArgb());
                }
            }
        }

        [Fact]
        public void WriterThrowsForAnUnknownMimeType()
        {
            // A MIME type with no matching encoder throws InvalidOperationException.
            using (var image = Filled(4, 4))
                Assert.Throws<InvalidOperationException>(
                    () => ImageWriter.Write(new MemoryStream(), image, "image/x-unknown", 90L, 24L));
        }
    }
}
