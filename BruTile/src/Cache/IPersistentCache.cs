namespace BruTile.Cache
{
    public interface IPersistentCache<T>
    {
        /// <summary>
        /// The stored tile, or the default of T when there is none.
        /// </summary>
        T Find(TileIndex index);
        void Add(TileIndex index, T tile);
    }
}
