/*
 * Holds a map rectangle that cannot change after construction; the constructor stores the four
 * bounds as given and does not check that each minimum lies below its maximum.
 */
namespace BruTile
{
    /// <summary>
    /// A rectangle in map units.
    /// </summary>
    public class Extent
    {
        public Extent(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public double MinX { get; }
        public double MinY { get; }
        public double MaxX { get; }
        public double MaxY { get; }
    }
}
