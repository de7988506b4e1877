/*
 * Builds one WMS tile source from a fixed capabilities URL, with scale 1, the caller's CRS and
 * version13 set.
 */
using BruTile;
using BruTile.Wms;
using System;
using System.Collections.Generic;

namespace HeurekaTileSources
{
    public class TrafikverketTileSourceFactory : HeurekaTileSourceFactory
    {
        public static string TrafikVerket_Vagnat_GetCapabilities_Url = "http://geo-netinfo.trafikverket.se/mapservice/wms.axd/NetInfo?service=wms&request=getcapabilities";

        public static ITileSource CreateVagtrafiknatTileSource(string authorityCode = DefaultAuthorityCode)
        {
            var uri = new Uri(TrafikVerket_Vagnat_GetCapabilities_Url);
            List<string> layerNames = new List<string> { "Vagtrafiknat" };
            // Its 4096 pixel overlap is larger than in any other factory method here, and its 8192
            // pixel limit is used nowhere else.
            return HeurekaTileSourceFactory.TileSource(new WmsSchemaFromCapabilities(uri, layerNames, scale: 1, maxPixels: 8192, crs: authorityCode, numberOfOverlapPixels: 4096, version13: true), layerNames);
        }
    }
}
