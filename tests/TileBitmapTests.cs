/*
 * Checks TileBitmap made in two ways. Made from a PNG stream, it is valid with the decoded width,
 * and a second Dispose is harmless and leaves it invalid. Made from a Bitmap, its Stream holds a
 * PNG of the same size.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BruTile;
using Xunit;

namespace Tests
{
    public class TileBitmapTests
    {
        [Fact]
        public void MadeFromPngStreamIsValidUntilDisposedTwice()
        {
            var png = new MemoryStream();
            new Bitmap(8, 4).Save(png, ImageFormat.Png);
            // Rewind after saving, or the TileBitmap would read the stream from its end.
            png.Position = 0;

            var tile = new TileBitmap(png);

            Assert.True(tile.IsValid);
            Assert.Equal(8, tile.Bitmap.Width);
            tile.Dispose();
            tile.Dispose();
            Assert.False(tile.IsValid);
        }

        [Fact]
        public void MadeFromBitmapKeepsPngCopyInStream()
        {
            var tile = new TileBitmap(new Bitmap(5, 3));

            Assert.True(tile.IsValid);
            tile.Stream.Position = 0;
            using (var copy = Image.FromStream(tile.Stream))
            {
                Assert.Equal(ImageFormat.Png, copy.RawFormat);
                Assert.Equal(new Size(5, 3), copy.Size);
            }
        }
    }
}
