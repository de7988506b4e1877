namespace BruTile
{
    public interface ITileProvider
    {
        /// <summary>
        /// The encoded image of the tile, or null when there is none.
        /// </summary>
        byte[] GetTile(TileInfo tileInfo);
    }
}
