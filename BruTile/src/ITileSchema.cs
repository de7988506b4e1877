using System.Collections.Generic;

namespace BruTile
{
    /// <summary>
    /// The tile grid of a source: tile size, origin and levels keyed by level id.
    /// </summary>
    public interface ITileSchema
    {
        string Name { get; }
        string Srs { get; }
        string Format { get; }
        int Width { get; }
        int Height { get; }
        double OriginX { get; }
        double OriginY { get; }
        IDictionary<string, Resolution> Resolutions { get; }
    }
}
