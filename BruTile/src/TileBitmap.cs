/*
 * Holds a decoded tile image with a stream of its encoded bytes, plus drawing state: alpha, last
 * access time and texture rectangle. One constructor decodes a stream and the other encodes a
 * bitmap to PNG. Dispose releases both.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace BruTile
{
    public class TileBitmap : IDisposable
    {
        public Bitmap Bitmap;
        public Stream Stream;

        public bool IsEmpty;
        public bool IsDeleted;
        public float Alpha;

        public DateTime LastAccess = DateTime.Now;
        public Rectangle TextureRect;

        public bool IsValid => Bitmap != null;

        public TileBitmap(Stream stream)
        {
            Stream = stream;
            // The stream is kept because GDI+ needs it open for the bitmap's lifetime.
            Bitmap = (Bitmap) Image.FromStream(stream, false, false);
        }

        public TileBitmap(Bitmap bitmap)
        {
            try
            {
                Bitmap = bitmap;
                Stream = new MemoryStream();
                // If encoding throws, the error is ignored and the bitmap is still kept.
                bitmap.Save(Stream, ImageFormat.Png);
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            if (Bitmap != null)
            {
                Bitmap.Dispose();
            }
            if (Stream != null)
            {
                Stream.Dispose();
            }
            // Clearing the fields makes IsValid false and makes a second Dispose call do nothing.
            Bitmap = null;
            Stream = null;
        }
    }
}
