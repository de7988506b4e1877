/*
 * Factory methods for WMS tile sources, each pairing a fixed capabilities URL with a layer list
 * and schema settings and passing both to TileSource. Three of them also set
 * BoundingBoxAxisOrderInterpretation to CRS on the schema after constructing it.
 */
using BruTile;
using BruTile.Wms;
using System;
using System.Collections.Generic;

namespace HeurekaTileSources
{
    public class NaturvardsVerketTileSourceFactory : HeurekaTileSourceFactory
    {
        public static string NV_Natura2000_GetCapabilties_Url = "http://gis-services.metria.se/arcgis/rest/services/nv/InspireNV_N2K/MapServer/exts/InspireView/service?SERVICE=WMS&REQUEST=GETCAPABILITIES";
        /// <summary>
        /// The ampersand before "service" is encoded as %26 here; the upper-cased text still
        /// contains SERVICE=WMS, so VerifyConnection treats this URL as WMS.
        /// </summary>
        public static string NV_Vatmark_GetCapabilties_Url = "http://nvpub.vic-metria.nu/arcgis/services/Vatmarksinventering/MapServer/WmsServer?version=1.3.0%26service=WMS&REQUEST=GETCAPABILITIES";
        public static string NV_ProtectedSites_GetCapabilties_Url = "http://gis-services.metria.se/arcgis/rest/services/nv/InspireNV_protectedSitesIC/MapServer/exts/InspireView/service?service=WMS&REQUEST=GETCAPABILITIES";
        public static string NV_ForbudMarkavvattning_GetCapabilties_Url = "http://gis-services.metria.se/arcgis/rest/services/nv/InspireNV_AM/MapServer/exts/InspireView/service?service=WMS&REQUEST=GETCAPABILITIES";

        /// <summary>
        /// Legend images are loaded because the third argument is true.
        /// </summary>
        public static ITileSource CreateNatura2000TileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(NV_Natura2000_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "PS.N2K.Habitatdirektivet", "PS.N2K.Fageldirektivet" };
            // Uses a 512 pixel overlap and is the only method here that passes true for
            // includeImages. A failing legend fetch therefore leaves Images null but still returns
            // the tile source.
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale:10, maxPixels:20000, crs: authorityCode, numberOfOverlapPixels: 512, version13: true), layerNames, true);
        }
        public static ITileSource CreateVatmarksinventeringenTileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(NV_Vatmark_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "VMI_ytor", "VMI_punkter" };
            // The constructor arguments after layerNames are passed positionally, so their meaning
            // follows the constructor's parameter order. The axis-order property is set by the
            // object initializer, which runs only after the constructor has finished.
            return HeurekaTileSourceFactory.TileSource(
                new WmsSchemaFromCapabilities(uri, layerNames, 0.1, 20000, authorityCode, 512, true) 
                { BoundingBoxAxisOrderInterpretation = BruTile.Wmts.BoundingBoxAxisOrderInterpretation.CRS}, layerNames); //No need to make WmsS61 request
        }

        public static ITileSource CreateInternationalAndWorldHeritageTileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(NV_ProtectedSites_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "PS.VARLDSARV", "PS.BIOSFARSOMRADEN", "PS.RAMSAR" };
            // Uses the same positional settings and axis order as
            // CreateVatmarksinventeringenTileSource, with three layers requested together.
            return HeurekaTileSourceFactory.TileSource(
                new WmsSchemaFromCapabilities(uri, layerNames, 0.1, 20000, authorityCode, 512, true) 
                { BoundingBoxAxisOrderInterpretation = BruTile.Wmts.BoundingBoxAxisOrderInterpretation.CRS}, layerNames); //No need to make WmsS61 request
        }


        public static ITileSource CreateForbudMarkavvattning(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(NV_ForbudMarkavvattning_GetCapabilties_Url);
            List<string> layerNames = new List<string> { "AM.FORBUD_MOT_MARKAVVATTNING" };
            // Differs from the two methods above in its URL, its single layer, and a sixth
            // positional argument of 1024 instead of 512.
            return HeurekaTileSourceFactory.TileSource(
                new WmsSchemaFromCapabilities(uri, layerNames, 0.1, 20000, authorityCode, 1024, true) 
                { BoundingBoxAxisOrderInterpretation = BruTile.Wmts.BoundingBoxAxisOrderInterpretation.CRS}, layerNames); //No need to make WmsS61 request
        }
    }
}
