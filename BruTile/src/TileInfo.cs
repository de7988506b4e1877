/*
 * Carries a tile's index to the providers and requests that build its URL.
 */
namespace BruTile
{
    public class TileInfo
    {
        public TileIndex Index { get; set; }
    }
}
