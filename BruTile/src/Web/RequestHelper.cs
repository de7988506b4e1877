using System;
using System.IO;
using System.Net;

namespace BruTile.Web
{
    public static class RequestHelper
    {
        /// <summary>
        /// The body of a GET when it is an image, else null: a WMS server answers a failed map or
        /// legend request with an XML exception. A failed connection or an HTTP error throws.
        /// </summary>
        public static byte[] FetchImage(Uri uri)
        {
            using (var response = WebRequest.Create(uri).GetResponse())
            {
                if (!response.ContentType.StartsWith("image", StringComparison.OrdinalIgnoreCase)) return null;
                using (var stream = response.GetResponseStream())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
    }
}
