namespace BruTile
{
    /// <summary>
    /// The position of a tile: column, row and level id.
    /// </summary>
    public struct TileIndex
    {
        public TileIndex(int col, int row, string level)
        {
            Col = col;
            Row = row;
            Level = level;
        }

        public int Col { get; }
        public int Row { get; }
        public string Level { get; }
    }
}
