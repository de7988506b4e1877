using System.Linq;
using System.Net;
using BruTile;
using BruTile.Wmts;
using Xunit;

namespace Tests
{
    public class WmtsParserTests
    {
        private static TileSchema Parse(BoundingBoxAxisOrderInterpretation axisOrder)
        {
            using (var client = new WebClient())
            using (var stream = client.OpenRead(StandIn.Root + "/wmts?SERVICE=WMTS&REQUEST=GetCapabilities"))
            {
                return (TileSchema)WmtsParser.Parse(stream, axisOrder, "EPSG:3006").Single().Schema;
            }
        }

        [Fact]
        public void SchemaComesFromTheMatrixSetOfTheAuthorityCodeInTheAxisOrderAsked()
        {
            var schema = Parse(BoundingBoxAxisOrderInterpretation.Natural);

            Assert.Equal("3006", schema.Name);
            Assert.Equal("EPSG:3006", schema.Srs);
            Assert.Equal("image/png", schema.Format);
            Assert.Equal(AxisDirection.InvertedY, schema.Axis);
            Assert.Equal(new[] { "0", "1", "2", "3" }, schema.Resolutions.Keys);
            Assert.Equal(4096, schema.Resolutions["0"].UnitsPerPixel, 6);
            // Level 3 is 4096 / 2^3 = 512 metres per pixel.
            Assert.Equal(512, schema.Resolutions["3"].UnitsPerPixel, 6);
            Assert.Equal(new[] { -1200000.0, 8500000 }, new[] { schema.OriginX, schema.OriginY });
            // One 256-pixel tile at 4096 m/px spans 1048576 m: 8500000 - 1048576 = 7451424 and
            // -1200000 + 1048576 = -151424.
            Assert.Equal(7451424, schema.Extent.MinY, 3);
            Assert.Equal(-151424, schema.Extent.MaxX, 3);
            Assert.Equal(256, schema.Width);
            var crsOrder = Parse(BoundingBoxAxisOrderInterpretation.CRS);
            // Under CRS order the origin comes north first for EPSG:3006.
            Assert.Equal(new[] { 8500000.0, -1200000 }, new[] { crsOrder.OriginX, crsOrder.OriginY });
        }
    }
}
