/*
 * Defines a tile schema of 19 zoom levels, each tiled in 256 by 256 pixel tiles over a square
 * extent. The constructor fills the resolution table first, then sets tile size, extent, origin,
 * names and axis; only the image format varies between instances.
 */
using System.Globalization;

namespace BruTile.Predefined
{
    public class WGS84NederlandSchema : TileSchema
    {
        public WGS84NederlandSchema(string imageFormat = "png")
        {
            // Each entry is half the one before it, so every level doubles the detail of the
            // previous level.
            double[] resolutions =
            {
                78271.516964,
                39135.758482,
                19567.879241, 
                9783.9396205,
                4891.96981025,
                2445.98490513,
                1222.99245256,
                611.496226281,
                305.748113141,
                152.87405657,
                76.4370282852,
                38.2185141426,
                19.1092570713,
                9.55462853565,
                4.77731426782,
                2.38865713391,
                1.19432856696,
                0.597164283478,
                0.298582141739
            };

            var i = 0;
            foreach (var resolution in resolutions)
            {
                // Invariant culture keeps the ids as plain digits "0" to "18" on any locale.
                var id = i.ToString(CultureInfo.InvariantCulture);
                Resolutions[id] = new Resolution { Id = id, UnitsPerPixel = resolution };
                i++;
            }

            Height = 256;
            Width = 256;
            Extent = new Extent(-20037508.34280, -20037508.34280, 20037508.34280, 20037508.34280);
            // The origin coincides with the extent's lower-left corner.
            OriginX = -20037508.34280;
            OriginY = -20037508.34280;
            Name = "urn:ogc:def:crs:EPSG::3857";
            Format = imageFormat;
            Axis = AxisDirection.Normal;
            Srs = "OSGEO:41001";
        }
    }
}
