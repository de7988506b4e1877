/*
 * Reads a WMTS capabilities stream with XmlSerializer into the Generated classes. It makes one
 * TileSource for each pairing of a layer with a linked tile matrix set whose CRS code matches the
 * requested one. Each schema takes its tile size, origin and extent from the set's first tile
 * matrix, and gets one resolution per matrix; rows count down from the top-left corner. Each
 * source fetches tiles over HTTP through the nested WmtsRequest, which fills the layer's tile
 * ResourceURL template with the set and the tile index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BruTile.Web;
using BruTile.Wmts.Generated;

namespace BruTile.Wmts
{
    public static class WmtsParser
    {
        /// <summary>
        /// One tile source for each layer and each of its tile matrix sets whose CRS is
        /// authorityCode, named after the layer.
        /// </summary>
        public static IEnumerable<ITileSource> Parse(Stream source, BoundingBoxAxisOrderInterpretation axisOrder, string authorityCode)
        {
            // The whole document is deserialized before any source is built; XmlSerializer reports
            // bad XML as an InvalidOperationException.
            var capabilities = (Capabilities)new XmlSerializer(typeof(Capabilities)).Deserialize(source);
            var tileSources = new List<ITileSource>();
            foreach (var layer in capabilities.Contents.Layer)
            {
                // First throws InvalidOperationException when a layer has no tile ResourceURL, so
                // one such layer stops the whole parse.
                var resource = layer.ResourceURL.First(url => url.resourceType == "tile");
                foreach (var link in layer.TileMatrixSetLink)
                {
                    // Links are matched to sets by exact identifier; a link to a set that is not
                    // in Contents makes First throw.
                    var set = capabilities.Contents.TileMatrixSet.First(matrixSet => matrixSet.Identifier == link.TileMatrixSet);
                    // Sets in any other CRS are skipped, so one layer may yield none, one or
                    // several sources.
                    if (Code(set.SupportedCRS) != Code(authorityCode)) continue;
                    var first = set.TileMatrix[0];
                    var corner = first.TopLeftCorner.Split(' ').Select(number => double.Parse(number, CultureInfo.InvariantCulture)).ToArray();
                    // With CRS axis order the corner is read y first and the two values swap. For
                    // example, corner "90 -180" gives OriginX −180 and OriginY 90.
                    var schema = new TileSchema
                    {
                        Name = set.Identifier,
                        Srs = authorityCode,
                        Format = resource.format,
                        Axis = AxisDirection.InvertedY,
                        Width = first.TileWidth,
                        Height = first.TileHeight,
                        OriginX = axisOrder == BoundingBoxAxisOrderInterpretation.Natural ? corner[0] : corner[1],
                        OriginY = axisOrder == BoundingBoxAxisOrderInterpretation.Natural ? corner[1] : corner[0]
                    };
                    foreach (var matrix in set.TileMatrix)
                    {
                        // The factor 0.00028 is WMTS's standardized 0.28 mm pixel in metres. For
                        // example, scale denominator 559082264.0287178 gives about 156543.03 units
                        // per pixel. A repeated matrix identifier overwrites the earlier entry.
                        schema.Resolutions[matrix.Identifier] = new Resolution { Id = matrix.Identifier, UnitsPerPixel = matrix.ScaleDenominator * 0.00028 };
                    }
                    // The extent spans the first matrix: right from the origin by MatrixWidth
                    // tiles, and down by MatrixHeight tiles. For example, a 1 × 1 matrix of
                    // 256-pixel tiles at 156543.03 units per pixel spans about 40075016.7 units
                    // each way.
                    var unitsPerPixel = schema.Resolutions[first.Identifier].UnitsPerPixel;
                    schema.Extent = new Extent(schema.OriginX, schema.OriginY - first.MatrixHeight * first.TileHeight * unitsPerPixel,
                        schema.OriginX + first.MatrixWidth * first.TileWidth * unitsPerPixel, schema.OriginY);
                    // Each source gets its own provider, with no persistent cache and the default
                    // fetcher.
                    var provider = new HttpTileProvider(new WmtsRequest(resource.template, set.Identifier));
                    // Sources are named after the layer, so a layer linked to several matching
                    // sets yields several sources with the same name.
                    tileSources.Add(new TileSource(provider, schema) { Name = layer.Identifier });
                }
            }
            return tileSources;
        }

        /// <summary>
        /// The code after the last colon: urn:ogc:def:crs:EPSG::3006 and EPSG:3006 are the same.
        /// </summary>
        private static string Code(string crs)
        {
            // A code without a colon is returned whole, since LastIndexOf gives −1 and Substring
            // starts at 0.
            return crs.Substring(crs.LastIndexOf(':') + 1);
        }

        /// <summary>
        /// Fills a WMTS tile ResourceURL template for each tile.
        /// </summary>
        private class WmtsRequest : IRequest
        {
            private readonly string _template;
            private readonly string _tileMatrixSet;

            public WmtsRequest(string template, string tileMatrixSet)
            {
                _template = template;
                _tileMatrixSet = tileMatrixSet;
            }

            /// <summary>
            /// Placeholders are replaced literally and case-sensitively. The level id goes into
            /// {TileMatrix} as it is, and row and column use invariant digits. Any other
            /// placeholder in the template stays in the URL unchanged.
            /// </summary>
            public Uri GetUri(TileInfo info)
            {
                return new Uri(_template.Replace("{TileMatrixSet}", _tileMatrixSet).Replace("{TileMatrix}", info.Index.Level)
                    .Replace("{TileRow}", info.Index.Row.ToString(CultureInfo.InvariantCulture))
                    .Replace("{TileCol}", info.Index.Col.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
