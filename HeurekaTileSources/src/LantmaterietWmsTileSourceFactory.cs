/*
 * Factory methods that each build a WMS tile source for one or two named layers from a fixed
 * capabilities URL. Each method pairs a URI with a layer list and wraps them, together with a
 * scale, a pixel limit and a CRS, in a WmsSchemaFromCapabilities. It then hands the schema and the
 * same list to TileSource, which returns an EmptyTileSource when the schema has no online
 * resource.
 */
using BruTile;
using BruTile.Wms;
using System;
using System.Collections.Generic;

namespace HeurekaTileSources
{
    public class LantmaterietWmsTileSourceFactory : HeurekaTileSourceFactory
    {
        /// <summary>
        /// These fields are read on every call, so the URL in effect is whatever they hold when a
        /// factory method runs.
        /// </summary>
        public static string Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_Url = "http://wms-proxy.example/lm/allmannakartor/wms/v1?request=GetCapabilities&service=wms";
        public static string Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_1_3_Url = "http://wms-proxy.example/lm/allmannakartor/wms/v1?request=GetCapabilities&service=wms&version=1.3.0";
        public static string Lmv_Ortofoto_TELDEVEX_GetCapabilties_Url = "http://wms-proxy.example/lm/ortofoto/wms/v1?request=GetCapabilities&service=wms";

        

        public static ITileSource CreateSverigekartan( string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "sverigekartan" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale:1, maxPixels: 4096, crs: authorityCode), layerNames);
        }

        /// <summary>
        /// Differs from CreateSverigekartan only in a URL that adds version=1.3.0 and in setting
        /// version13 to true.
        /// </summary>
        public static ITileSource CreateSverigekartanVersion_1_3(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_1_3_Url);
            List<string> layerNames = new List<string> { "sverigekartan" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }

        /// <summary>
        /// Uses the same URL as CreateSverigekartan but a different layer, with scale 10 and a
        /// 20000 pixel limit instead of 1 and 4096.
        /// </summary>
        public static ITileSource CreateVagkartan(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "vagkartan" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 10, maxPixels: 20000, crs: authorityCode), layerNames);
        }

        public static ITileSource CreateTerrangkartan(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "terrangkartan" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 5, maxPixels: 20000, crs: authorityCode), layerNames);
        }

        /// <summary>
        /// The only method here that uses the orthophoto URL and two layers; both layers go as one
        /// list to the schema and to the request.
        /// </summary>
        public static ITileSource CreateOrtophoto(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Lmv_Ortofoto_TELDEVEX_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "orto", "ortoir" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 0.25, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }

        /// <summary>
        /// Sets version13 even though its URL, unlike the one in CreateSverigekartanVersion_1_3,
        /// carries no version parameter.
        /// </summary>
        public static ITileSource CreateFjallkartan(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Lmv_AllmannaKartor_TELDEVEX_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "fjallkartan" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }
    }
}
