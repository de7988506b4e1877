/*
 * Factory methods for WMS tile sources whose capabilities URLs carry no query string. Each builds
 * a schema with version13 set and a 4096 pixel limit and passes it, with its layer list, to
 * TileSource.
 */
using BruTile;
using BruTile.Wms;
using System;
using System.Collections.Generic;

namespace HeurekaTileSources
{
    public class SguWmsTileSourceFactory : HeurekaTileSourceFactory
    {
        /// <summary>
        /// Shared by CreateJordarterTileSource and CreateLandformTileSource, which differ only in
        /// layer name and scale.
        /// </summary>
        public static string Sgu_Jordarter_GetCapabilities_Url = "http://resource.sgu.se/service/wms/130/jordarter-25-100-tusen";
        /// <summary>
        /// None of these URLs contains a SERVICE= marker, so VerifyConnection returns false for
        /// them without sending a request; TileSource does not consult VerifyConnection.
        /// </summary>
        public static string Sgu_Grundvatten_GetCapabilities_Url = "http://resource.sgu.se/service/wms/130/grundvatten";
        public static string Sgu_Berggrund_GetCapabilities_Url = "http://resource.sgu.se/service/wms/130/berggrund_1M";

        public static ITileSource CreateJordarterTileSource(string authorityCode = DefaultAuthorityCode)
        {
            // The layer name keeps its prefix before the colon and is passed unchanged to both the
            // schema and the request.
            var uri = new Uri(Sgu_Jordarter_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "jord:SE.GOV.SGU.JORD.TACKNINGSKARTA.25K" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }

        /// <summary>
        /// Uses scale 10 here, against 1 in the other three methods.
        /// </summary>
        public static ITileSource CreateLandformTileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Sgu_Jordarter_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "jord:SE.GOV.SGU.JORD.LANDFORM.25K" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 10, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }

        public static ITileSource CreateBerggrundTileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Sgu_Berggrund_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "berg:SE.GOV.SGU.BERGGRUND_NA10" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }

        public static ITileSource CreateGrundvattenTileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(Sgu_Grundvatten_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "grundvatten:SE.GOV.SGU.GRUNDVATTEN.JORD.1M" };
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 4096, crs: authorityCode, version13: true), layerNames);
        }
    }
}
