/*
 * Turns a tile into the URI that HttpTileProvider fetches it from.
 */
using System;

namespace BruTile.Web
{
    public interface IRequest
    {
        Uri GetUri(TileInfo info);
    }
}
