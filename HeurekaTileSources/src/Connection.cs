/*
 * Probes a capabilities URL by downloading it and parsing the response as WMS or WMTS
 * capabilities. Each method returns true only when that parse completes. Any exception becomes
 * false, whether it comes from a malformed URI, a failed request or XML that does not parse.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using BruTile.Wms;
using BruTile.Wmts.Generated;

namespace HeurekaTileSources
{
    public class Connection
    {
        public bool VerifyWmsConnection(string url)
        {
            try
            {
                using (var response = WebRequest.Create(new Uri(url)).GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    // The parsed object is discarded, because building it is the test itself: a
                    // server that answers with content that is not capabilities fails here.
                    new WmsCapabilities(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool verifyWmtsConnection(string url)
        {
            try
            {
                var uri = new Uri(url);
                var serializer = new XmlSerializer(typeof(Capabilities));

                using (var response = WebRequest.Create(uri).GetResponse())
                using (var stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream))
                {
                    serializer.Deserialize(reader);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
