namespace BruTile
{
    /// <summary>
    /// Joins a schema with the provider that fetches its tiles.
    /// </summary>
    public class TileSource : ITileSource
    {
        private readonly ITileProvider _provider;

        public TileSource(ITileProvider provider, ITileSchema schema)
        {
            _provider = provider;
            Schema = schema;
        }

        public ITileSchema Schema { get; }
        public string Name { get; set; }

        public byte[] GetTile(TileInfo tileInfo)
        {
            return _provider.GetTile(tileInfo);
        }
    }
}
