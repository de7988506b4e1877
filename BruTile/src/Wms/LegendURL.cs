/*
 * Links one legend of a WMS style to its online resource.
 */
namespace BruTile.Wms
{
    public class LegendURL
    {
        public OnlineResource OnlineResource { get; set; }
    }
}
