namespace BruTile
{
    /// <summary>
    /// Which way the rows of a tile grid count.
    /// </summary>
    public enum AxisDirection
    {
        /// <summary>Row 0 at the bottom of the grid, rows going up.</summary>
        Normal,
        /// <summary>Row 0 at the top of the grid, rows going down, as WMTS tile matrices count.</summary>
        InvertedY
    }
}
