/*
 * A settable ITileSchema that adds Extent and Axis. Callers set its properties after construction;
 * Resolutions starts empty, has no setter, and is filled in place, keyed by level id.
 */
using System.Collections.Generic;

namespace BruTile
{
    public class TileSchema : ITileSchema
    {
        public string Name { get; set; }
        public string Srs { get; set; }
        public string Format { get; set; }
        public Extent Extent { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double OriginX { get; set; }
        public double OriginY { get; set; }
        public AxisDirection Axis { get; set; }
        public IDictionary<string, Resolution> Resolutions { get; } = new Dictionary<string, Resolution>();
    }
}
