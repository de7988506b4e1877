/*
 * Builds a WMS GetMap URL for a tile by turning its column, row and level into a map box. The
 * schema's origin is the box's lower-left corner, and rows count upward from it. Layers, styles,
 * the schema's SRS and the schema's format go into the query, and the custom parameters are then
 * appended as given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BruTile.Web;
using BruTile.Wms;
using BruTile.Wmts;

namespace BruTile.Wmsc
{
    /// <summary>
    /// The WMS GetMap request of each tile of a schema's grid, row 0 at the bottom.
    /// </summary>
    public class WmscRequest : IRequest
    {
        private readonly Uri _baseUrl;
        private readonly ITileSchema _schema;
        private readonly IList<string> _layers;
        private readonly IList<string> _styles;
        private readonly IDictionary<string, string> _customParameters;
        private readonly string _version;

        public WmscRequest(Uri baseUrl, ITileSchema schema, IList<string> layers, IList<string> styles, IDictionary<string, string> customParameters, string version)
        {
            _baseUrl = baseUrl;
            _schema = schema;
            _layers = layers;
            _styles = styles;
            _customParameters = customParameters;
            _version = version;
        }

        /// <summary>
        /// A tile of a WmsSchemaFromCapabilities is widened by its overlap pixels on each side,
        /// and written y first for version 1.3.0 when the schema follows the CRS's axis order.
        /// </summary>
        public Uri GetUri(TileInfo info)
        {
            // Only a WmsSchemaFromCapabilities carries overlap and axis order; any other schema
            // gets no overlap and an x-first box.
            var wmsSchema = _schema as WmsSchemaFromCapabilities;
            var overlap = wmsSchema?.NumberOfOverlapPixels ?? 0;
            // The tile's level id must be a key of Resolutions, else this lookup throws
            // KeyNotFoundException.
            var resolution = _schema.Resolutions[info.Index.Level].UnitsPerPixel;
            var width = _schema.Width + 2 * overlap;
            var height = _schema.Height + 2 * overlap;
            // With Width 256, overlap 2, resolution 10, column 3 and OriginX 1000, minX = 1000 +
            // (768 − 2) × 10 = 8660. The requested width is 260, so maxX = 8660 + 2600 = 11260.
            // This is the tile's own 8680–11240 widened by 20 units on each side.
            var minX = _schema.OriginX + (info.Index.Col * _schema.Width - overlap) * resolution;
            var minY = _schema.OriginY + (info.Index.Row * _schema.Height - overlap) * resolution;
            var maxX = minX + width * resolution;
            var maxY = minY + height * resolution;
            // This prefix decides both the CRS-versus-SRS key and whether the box may be written y
            // first.
            var version13 = _version.StartsWith("1.3");
            // Version 1.1.1 always writes x first; version 1.3.0 swaps the axes only when the
            // schema asks for CRS order.
            var box = version13 && wmsSchema?.BoundingBoxAxisOrderInterpretation == BoundingBoxAxisOrderInterpretation.CRS
                ? new[] { minY, minX, maxY, maxX }
                : new[] { minX, minY, maxX, maxY };
            // The invariant culture keeps a dot as the decimal separator in the box numbers. The
            // base URL gets "?" when it has no query and "&" when it already has one.
            var url = string.Format(CultureInfo.InvariantCulture,
                "{0}{1}SERVICE=WMS&REQUEST=GetMap&VERSION={2}&LAYERS={3}&STYLES={4}&{5}={6}&BBOX={7},{8},{9},{10}&WIDTH={11}&HEIGHT={12}&FORMAT={13}",
                _baseUrl.AbsoluteUri, _baseUrl.Query.Length > 0 ? "&" : "?", _version,
                Uri.EscapeDataString(string.Join(",", _layers)), Uri.EscapeDataString(string.Join(",", _styles)),
                version13 ? "CRS" : "SRS", _schema.Srs, box[0], box[1], box[2], box[3], width, height, _schema.Format);
            // Keys and values are appended unescaped, after FORMAT, in the dictionary's
            // enumeration order.
            return new Uri(url + string.Concat(_customParameters.Select(parameter => "&" + parameter.Key + "=" + parameter.Value)));
        }
    }
}
