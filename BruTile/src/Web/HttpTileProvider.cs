/*
 * Returns a tile's bytes by asking the optional cache first and, on a miss, building the tile's
 * URI through the IRequest and passing it to the fetcher. Without a fetcher it uses
 * RequestHelper.FetchImage.
 */
using System;
using BruTile.Cache;

namespace BruTile.Web
{
    /// <summary>
    /// Fetches tiles over HTTP, from the cache first when one is given.
    /// </summary>
    public class HttpTileProvider : ITileProvider
    {
        private readonly IRequest _request;
        private readonly IPersistentCache<byte[]> _persistentCache;
        private readonly Func<Uri, byte[]> _fetcher;

        public HttpTileProvider(IRequest request, IPersistentCache<byte[]> persistentCache = null, Func<Uri, byte[]> fetcher = null)
        {
            _request = request;
            _persistentCache = persistentCache;
            _fetcher = fetcher ?? RequestHelper.FetchImage;
        }

        public byte[] GetTile(TileInfo tileInfo)
        {
            var tile = _persistentCache?.Find(tileInfo.Index);
            // A cached null counts as a miss, so that tile is fetched again on every call.
            if (tile != null) return tile;
            tile = _fetcher(_request.GetUri(tileInfo));
            // The fetched result goes to the cache even when it is null, which FetchImage returns
            // for a non-image answer.
            _persistentCache?.Add(tileInfo.Index, tile);
            return tile;
        }
    }
}
