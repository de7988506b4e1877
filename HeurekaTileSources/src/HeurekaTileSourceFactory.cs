/*
 * Base for the provider-specific factories. It checks whether a URL answers as a WMS or WMTS
 * service. It turns a WMS schema into a BruTile tile source backed by HTTP requests, or into an
 * EmptyTileSource when the schema has no online resource. It can also load legend images from each
 * style's first legend URL.
 */
using BruTile;
using BruTile.Cache;
using BruTile.Predefined;
using BruTile.Web;
using BruTile.Wms;
using BruTile.Wmsc;
using BruTile.Wmts;
using BruTile.Wmts.Generated;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace HeurekaTileSources
{

    public class HeurekaTileSourceFactory
    {
        /// <summary>
        /// Default CRS for every factory method's authorityCode parameter; subclasses refer to it
        /// unqualified through inheritance.
        /// </summary>
        public const string DefaultAuthorityCode = "EPSG:3006";

        public static bool VerifyConnection(string url)
        {
            try
            {
                var connection = new Connection();
                // Matching is on upper-cased substrings, so "service=wmts" in any letter case
                // selects WMTS. A null URL throws at ToUpper and ends in false, and a URL with
                // neither marker returns false without sending a request.
                if (url.ToUpper().Contains("SERVICE=WMTS"))
                {
                    return connection.verifyWmtsConnection(url);
                }
                if(url.ToUpper().Contains("SERVICE=WMS") || url.ToUpper().Contains("SERVICE=OGC:WMS"))
                {
                    return connection.VerifyWmsConnection(url);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static ITileSource TileSource(WmsSchemaFromCapabilities schema, IList<string> layerNames, bool includeImages = false)
        {
            if(schema.OnlineResource != null)
            {
                // Transparency is set on the schema before the request object is built from it.
                schema.Transparent = true; //always
                var tileProvider = new HttpTileProvider(new WmscRequest(schema.OnlineResource, schema, layerNames, schema.StyleNames, schema.CustomParameters, schema.Version.VersionString), persistentCache: null, fetcher: null);
                if(includeImages) schema.Images = GetImages(schema);
                return new BruTile.TileSource(tileProvider, schema);
            }
            return new EmptyTileSource(schema);
        }

        public static IList<object> GetImages(WmsSchemaFromCapabilities schema)
        {
            var images = new List<object>();
            for (int i = 0; i < schema.Styles.Count; i++)
            {
                // Only the first legend URL of each style is used; styles without one are skipped,
                // and so are fetches that return null bytes.
                if(schema.Styles[i].LegendURL.Count > 0)
                {
                    var legendUrl = schema.Styles[i].LegendURL[0].OnlineResource.Href;
                    try
                    {
                        var byteArray = RequestHelper.FetchImage(new Uri(legendUrl));
                        if (byteArray == null) continue;
                        // The stream is left open: GDI+ reads from it for as long as the bitmap lives.
                        var ms = new MemoryStream(byteArray);
                        Bitmap bmp = new Bitmap(ms);
                        images.Add(bmp);
                    }
                    catch
                    {
                        // Any exception drops the whole list and disposes the images already loaded.
                        foreach (Bitmap image in images) image.Dispose();
                        return null; //Any failing images cause no legend at all
                    }
                }
            }
            // An empty result is reported as null, the same as a failure.
            return images.Count > 0 ? images : null;
        }
    }
}
