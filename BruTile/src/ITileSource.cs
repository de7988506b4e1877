/*
 * Adds a schema and a display name to a tile provider.
 */
namespace BruTile
{
    public interface ITileSource : ITileProvider
    {
        ITileSchema Schema { get; }
        string Name { get; }
    }
}
