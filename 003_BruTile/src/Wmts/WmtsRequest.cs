using System;
using System.Globalization;
using BruTile.Web;

namespace BruTile.Wmts
{
    /// <summary>
    /// Fills a WMTS tile ResourceURL template for each tile.
    /// </summary>
    public class WmtsRequest : IRequest
    {
        private readonly string _template;
        private readonly string _tileMatrixSet;

        public WmtsRequest(string template, string tileMatrixSet)
        {
            _template = template;
            _tileMatrixSet = tileMatrixSet;
        }

        public Uri GetUri(TileInfo info)
        {
            return new Uri(_template.Replace("{TileMatrixSet}", _tileMatrixSet).Replace("{TileMatrix}", info.Index.Level)
                .Replace("{TileRow}", info.Index.Row.ToString(CultureInfo.InvariantCulture))
                .Replace("{TileCol}", info.Index.Col.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
