using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using BruTile;
using BruTile.Wms;
using BruTile.Wmsc;
using BruTile.Wmts;
using Xunit;

namespace Tests
{
    public class WmsRuleTests
    {
        private readonly Uri _capabilities = new Uri(StandIn.Root + "/wms");
        private readonly string[] _layers = { "orto", "ortoir" };

        private NameValueCollection GetMap(WmsSchemaFromCapabilities schema)
        {
            var request = new WmscRequest(schema.OnlineResource, schema, _layers, schema.StyleNames, schema.CustomParameters, schema.Version.VersionString);
            // Asks for column 1, row 2 of level 0 and parses the query into names and values.
            return HttpUtility.ParseQueryString(request.GetUri(new TileInfo { Index = new TileIndex(1, 2, "0") }).Query);
        }

        [Fact]
        public void GetMapUrlFollowsVersionOverlapAxisOrderAndTransparency()
        {
            var version111 = new WmsSchemaFromCapabilities(_capabilities, _layers, 1, 4096, "EPSG:3006") { Transparent = true };
            // As the asserts show, the extra 10 and true give a 10-pixel overlap and version
            // 1.3.0.
            var version13 = new WmsSchemaFromCapabilities(_capabilities, _layers, 1, 4096, "EPSG:3006", 10, true) { Transparent = false };

            // Taken before the switch to CRS axis order, so it keeps x first.
            var natural = GetMap(version13);
            version111.BoundingBoxAxisOrderInterpretation = BoundingBoxAxisOrderInterpretation.CRS;
            version13.BoundingBoxAxisOrderInterpretation = BoundingBoxAxisOrderInterpretation.CRS;
            var query = GetMap(version111);

            Assert.Equal("1.1.1", query["VERSION"]);
            Assert.Equal("EPSG:3006", query["SRS"]);
            Assert.Null(query["CRS"]);
            Assert.Equal("orto,ortoir", query["LAYERS"]);
            Assert.Equal("default,default", query["STYLES"]);
            // Level 0 is 512 m/px, so a tile spans 256 * 512 = 131072 m: x = 200000 + 1 * 131072 =
            // 331072 and y = 6100000 + 2 * 131072 = 6362144, counted up from the origin; 1.1.1
            // stays x first under CRS order too.
            Assert.Equal("331072,6362144,462144,6493216", query["BBOX"]);
            Assert.Equal("256", query["WIDTH"]);
            Assert.Equal("TRUE", query["TRANSPARENT"]);
            Assert.Equal("1.3.0", natural["VERSION"]);
            Assert.Equal("EPSG:3006", natural["CRS"]);
            // A 10-pixel overlap at 512 m/px widens each side by 5120 m: 331072 - 5120 = 325952.
            Assert.Equal("325952,6357024,467264,6498336", natural["BBOX"]);
            Assert.Equal("6357024,325952,6498336,467264", GetMap(version13)["BBOX"]);
            Assert.Equal("276", natural["HEIGHT"]);
            Assert.Equal("FALSE", natural["TRANSPARENT"]);
        }

        [Theory]
        [InlineData(1, 4096, 10, 512)]
        [InlineData(1, 3125, 10, 512)]
        public void LevelsRunFromFirstThatFitsMaxPixelsToScale(double scale, int maxPixels, int levels, double coarsest)
        {
            // The layers' extent is 800000 x 1600000 metres.
            var schema = new WmsSchemaFromCapabilities(_capabilities, _layers, scale, maxPixels, "EPSG:3006");

            Assert.Equal(Enumerable.Range(0, levels).Select(i => i.ToString()), schema.Resolutions.Keys);
            // 1600000 / 512 = 3125 pixels fits both 4096 and 3125, while 1600000 / 256 = 6250 fits
            // neither, so level 0 is 512 and level 9 reaches scale 1.
            Assert.Equal(coarsest, schema.Resolutions["0"].UnitsPerPixel);
            Assert.Equal(scale, schema.Resolutions[(levels - 1).ToString()].UnitsPerPixel);
            Assert.Equal(new[] { 200000.0, 6100000 }, new[] { schema.OriginX, schema.OriginY });
        }
    }
}
