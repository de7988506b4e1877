/*
 * Builds the WMTS tile source for the "topowebb" layer. A blank API key gives an EmptyTileSource
 * with a message. Otherwise the key is formatted into the capabilities URL, the response is parsed
 * with WmtsParser in natural axis order, and the layer is picked by name.
 */
using BruTile;
using BruTile.Wmts;
using System.IO;
using System.Net;

namespace HeurekaTileSources
{
    public class LantMaterietTopowebbWMTSTileSource : HeurekaTileSourceFactory
    {
        public static string Lmv_Topowebb_TELDEVEX_GetCapabilties_Url = "https://api.lantmateriet.se/open/topowebb-ccby/v1/wmts/token/{0}/?request=GetCapabilities&service=wmts";

        public static ITileSource Create(string apiKey, string authorityCode = DefaultAuthorityCode)
        {
            if (string.IsNullOrWhiteSpace(apiKey)) return new EmptyTileSource { Message = "Api key required for Lantmateriet topowebb" };
            ITileSource topowebbTileSource = null;
            // The request blocks on Result, so a failed request throws out of Create instead of
            // returning an EmptyTileSource.
            using (var stream = WebRequest.Create(GetCapabilitiesUrl(apiKey)).GetResponseAsync().Result.GetResponseStream())
            {
                var ts = WmtsParser.Parse(stream, BoundingBoxAxisOrderInterpretation.Natural, authorityCode);
                foreach (var tileSource in ts)
                {
                    // The match ignores case; if several parsed sources share the name, the last
                    // one wins.
                    if (tileSource.Name.Equals("topowebb", System.StringComparison.CurrentCultureIgnoreCase))
                        topowebbTileSource = tileSource;
                }
            }
            return topowebbTileSource ?? new EmptyTileSource { Message = "Coordinate system not supported" };
        }

        public static string GetCapabilitiesUrl(string apiKey)
        {
            // Create rejects a blank key before calling this, so the empty-string branch only
            // matters for direct callers.
            if (string.IsNullOrWhiteSpace(apiKey)) return string.Empty;
            return string.Format(Lmv_Topowebb_TELDEVEX_GetCapabilties_Url, apiKey);
        }
    }
}
