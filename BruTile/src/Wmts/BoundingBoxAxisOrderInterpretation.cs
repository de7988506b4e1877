namespace BruTile.Wmts
{
    /// <summary>
    /// How coordinate pairs of a service are read: x first, or in the axis order of the CRS.
    /// </summary>
    public enum BoundingBoxAxisOrderInterpretation
    {
        Natural,
        CRS
    }
}
