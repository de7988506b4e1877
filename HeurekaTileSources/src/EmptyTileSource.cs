/*
 * A tile source that has no tiles and no schema and only carries a message and a list of supported
 * CRS codes.
 */
using BruTile.Wms;
using System.Collections.Generic;

namespace HeurekaTileSources
{
    public class EmptyTileSource : BruTile.ITileSource
    {
        public EmptyTileSource(WmsSchemaFromCapabilities schema = null)
        {
            // The list is copied item by item, so later changes to the schema's own list are not
            // reflected here.
            CrsSupported = new List<string>();
            if(schema != null)
            {
                Message = schema.Message;
                foreach (var item in schema.CrsSupported)
                {
                    CrsSupported.Add(item);
                }
            }
        }

        public IList<string> CrsSupported { get; set; }

        public byte[] GetTile(BruTile.TileInfo tileInfo)
        {
            return null;
        }

        public BruTile.ITileSchema Schema => null;

        public string Name => "Empty";

        public string Message { get; set; }
    }
}
