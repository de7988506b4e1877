/*
 * Holds the xlink:href URL read from a WMS OnlineResource element.
 */
namespace BruTile.Wms
{
    public class OnlineResource
    {
        public string Href { get; set; }
    }
}
