namespace BruTile
{
    /// <summary>
    /// One zoom level of a tile schema.
    /// </summary>
    public class Resolution
    {
        public string Id { get; set; }
        public double UnitsPerPixel { get; set; }
    }
}
