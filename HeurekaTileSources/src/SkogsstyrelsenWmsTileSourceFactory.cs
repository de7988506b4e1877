/*
 * Factory methods for WMS tile sources, one per capabilities URL. All use scale 1, a 4096 pixel
 * limit and version13, and they differ in their layer lists and in whether an overlap is given.
 * Each method passes the same layer list to the schema and to TileSource.
 */
using BruTile;
using BruTile.Wms;
using System;
using System.Collections.Generic;

namespace HeurekaTileSources
{
    public class SkogsstyrelsenWmsTileSourceFactory : HeurekaTileSourceFactory
    {
        /// <summary>
        /// This URL points to a different host from the other four, which share one path pattern
        /// and differ only in the map service name.
        /// </summary>
        public static string SKS_Skogsdataportalen_GetCapabilities_Url = "http://skogsdataportalen.skogsstyrelsen.se/geoserver/wms?service=WMS&request=GetCapabilities";
        public static string SKS_ContortaGrans_GetCapabilities_Url = "http://geodpags.skogsstyrelsen.se/arcgis/services/Geodataportal/GeodataportalVisaContortagransyta/MapServer/WmsServer?service=WMS&request=GetCapabilities";
        public static string SKS_FjallnaraGrans_GetCapabilities_Url = "http://geodpags.skogsstyrelsen.se/arcgis/services/Geodataportal/GeodataportalVisaFjallnaragransyta/MapServer/WmsServer?service=WMS&request=GetCapabilities";
        public static string SKS_Nyckelbiotoper_GetCapabilities_Url = "http://geodpags.skogsstyrelsen.se/arcgis/services/Geodataportal/GeodataportalVisaNyckelbiotoper/MapServer/WmsServer?service=WMS&request=GetCapabilities";
        public static string SKS_Sumpskogar_GetCapabilities_Url = "http://geodpags.skogsstyrelsen.se/arcgis/services/Geodataportal/GeodataportalVisaSumpskog/MapServer/WmsServer?service=WMS&request=GetCapabilities";

        /// <summary>
        /// The only method here that leaves numberOfOverlapPixels at the constructor's default.
        /// </summary>
        public static ITileSource CreateTestTileSource(string authorityCode = DefaultAuthorityCode)
        {
            // The URI is parsed first, so a malformed URL field throws UriFormatException out of
            // the factory method instead of yielding an EmptyTileSource.
            var uri = new Uri(SKS_Skogsdataportalen_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "gde:Ametagis_poly" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels:4096, crs: authorityCode, version13: true), layerNames);
        }

        /// <summary>
        /// This method and the next three use a 256 pixel overlap.
        /// </summary>
        public static ITileSource CreateGransContortaOdling(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(SKS_ContortaGrans_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "Contortagransyta" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, numberOfOverlapPixels: 256, version13: true), layerNames);
        }

        public static ITileSource CreateGransFjallnaraSkog(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(SKS_FjallnaraGrans_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "Fjallnaragransyta" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, numberOfOverlapPixels: 256, version13: true), layerNames);
        }

        public static ITileSource CreateNyckelbiotoper(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(SKS_Nyckelbiotoper_GetCapabilities_Url);
            // Four layers are requested together through one schema and one tile provider rather
            // than as separate sources.
            List<string> layerNames = new List<string> { "TOLKNING_YTA", "NATURAOBJEKT_YTA", "NATURAOBJEKT_LIN", "NATURAOBJEKT_PKT" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, numberOfOverlapPixels: 256, version13: true), layerNames);
        }

        /// <summary>
        /// Like the other methods, this returns an EmptyTileSource carrying the schema's message
        /// and CRS list when the schema has no online resource.
        /// </summary>
        public static ITileSource CreateSumpskogar(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(SKS_Sumpskogar_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "Sumpskog_Skogsstyrelsen" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, numberOfOverlapPixels: 256, version13: true), layerNames);
        }
    }
}
