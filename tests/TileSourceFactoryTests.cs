using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BruTile;
using BruTile.Wms;
using HeurekaTileSources;
using Xunit;

namespace Tests
{
    public class TileSourceFactoryTests
    {
        private readonly string _root = StandIn.Root;
        private static readonly TileInfo LevelZeroTile = new TileInfo { Index = new TileIndex(0, 0, "0") };

        private static Size TileSize(ITileSource source)
        {
            using (var image = Image.FromStream(new MemoryStream(source.GetTile(LevelZeroTile))))
            {
                return image.Size;
            }
        }

        [Theory]
        [InlineData("CreateSverigekartan", 0)]
        [InlineData("CreateSverigekartanVersion_1_3", 0)]
        [InlineData("CreateVagkartan", 0)]
        [InlineData("CreateTerrangkartan", 0)]
        [InlineData("CreateOrtophoto", 0)]
        [InlineData("CreateFjallkartan", 0)]
        [InlineData("CreateNatura2000TileSource", 512)]
        [InlineData("CreateVatmarksinventeringenTileSource", 512)]
        [InlineData("CreateInternationalAndWorldHeritageTileSource", 512)]
        [InlineData("CreateForbudMarkavvattning", 1024)]
        [InlineData("CreateJordarterTileSource", 0)]
        [InlineData("CreateLandformTileSource", 0)]
        [InlineData("CreateBerggrundTileSource", 0)]
        [InlineData("CreateGrundvattenTileSource", 0)]
        [InlineData("CreateTestTileSource", 0)]
        [InlineData("CreateGransContortaOdling", 256)]
        [InlineData("CreateGransFjallnaraSkog", 256)]
        [InlineData("CreateNyckelbiotoper", 256)]
        [InlineData("CreateSumpskogar", 256)]
        [InlineData("CreateVagtrafiknatTileSource", 4096)]
        public void FactoryMethodGivesLevelZeroTileWithOverlap(string method, int overlap)
        {
            // Exactly one type of the factories' assembly may answer GetMethod with this name, or
            // Single throws.
            var factoryMethod = typeof(HeurekaTileSourceFactory).Assembly.GetTypes().Select(type => type.GetMethod(method)).Single(found => found != null);
            var source = (ITileSource)factoryMethod.Invoke(null, new object[] { HeurekaTileSourceFactory.DefaultAuthorityCode });

            Assert.IsType<TileSource>(source);
            // With overlap 512, for example, the tile is 256 + 2 * 512 = 1280 pixels square.
            Assert.Equal(new Size(256 + 2 * overlap, 256 + 2 * overlap), TileSize(source));
        }

        [Fact]
        public void TopowebbGivesTilesAndIsEmptyWithoutKeyOrCoordinateSystem()
        {
            var source = LantMaterietTopowebbWMTSTileSource.Create("key");

            Assert.Equal("topowebb", source.Name);
            Assert.Equal(new Size(256, 256), TileSize(source));
            // A key of only whitespace counts as missing.
            Assert.Equal("Api key required for Lantmateriet topowebb", Assert.IsType<EmptyTileSource>(LantMaterietTopowebbWMTSTileSource.Create(" ")).Message);
            Assert.Equal("Coordinate system not supported", Assert.IsType<EmptyTileSource>(LantMaterietTopowebbWMTSTileSource.Create("key", "EPSG:4326")).Message);
        }

        [Fact]
        public void VerifyConnectionIsTrueOnlyForCapabilities()
        {
            Assert.True(HeurekaTileSourceFactory.VerifyConnection(LantmaterietWmsTileSourceFactory.Lmv_Ortofoto_TELDEVEX_GetCapabilties_Url));
            Assert.True(HeurekaTileSourceFactory.VerifyConnection(LantMaterietTopowebbWMTSTileSource.GetCapabilitiesUrl("key")));
            Assert.False(HeurekaTileSourceFactory.VerifyConnection(SguWmsTileSourceFactory.Sgu_Berggrund_GetCapabilities_Url));
            Assert.False(HeurekaTileSourceFactory.VerifyConnection(null));
            Assert.False(HeurekaTileSourceFactory.VerifyConnection(_root + "/wms?SERVICE=WMS&REQUEST=GetMap&LAYERS=none"));
            // FreePort gives a port just released, so nothing listens there.
            Assert.False(HeurekaTileSourceFactory.VerifyConnection("http://127.0.0.1:" + StandIn.FreePort() + "/?SERVICE=WMTS&REQUEST=GetCapabilities"));
        }

        [Fact]
        public void MissingCoordinateSystemOrLayerGivesEmptySourceWithMessage()
        {
            var wrongCrs = Assert.IsType<EmptyTileSource>(LantmaterietWmsTileSourceFactory.CreateSverigekartan("EPSG:4326"));
            Assert.IsType<EmptyTileSource>(NaturvardsVerketTileSourceFactory.CreateNatura2000TileSource("EPSG:4326"));
            var layerNames = new[] { "orto", "none" };
            var schema = new WmsSchemaFromCapabilities(new Uri(LantmaterietWmsTileSourceFactory.Lmv_Ortofoto_TELDEVEX_GetCapabilties_Url), layerNames, 1, 4096, "EPSG:3006");
            var wrongLayer = Assert.IsType<EmptyTileSource>(HeurekaTileSourceFactory.TileSource(schema, layerNames));

            Assert.Equal("Coordinate system EPSG:4326 not supported", wrongCrs.Message);
            Assert.Equal(new[] { "EPSG:3006", "EPSG:3857" }, wrongCrs.CrsSupported);
            Assert.Equal("Layer not found: none", wrongLayer.Message);
        }

        [Fact]
        public void LegendImagesAreLoadedSkippedWhenNotImagesAndNoneWhenOneFails()
        {
            var schema = (WmsSchemaFromCapabilities)NaturvardsVerketTileSourceFactory.CreateNatura2000TileSource().Schema;

            // Natura2000 has two legend images here, and the first decodes to a Bitmap.
            Assert.Equal(2, schema.Images.Count);
            Assert.IsType<Bitmap>(schema.Images[0]);
            // An exception report is not an image, so GetImages leaves that legend out and keeps
            // the other.
            schema.Styles[0].LegendURL[0].OnlineResource.Href = _root + "/wms?REQUEST=GetMap&LAYERS=none";
            Assert.Single(HeurekaTileSourceFactory.GetImages(schema));
            // A GetLegendGraphic for an unknown layer gets a 404, and one failed legend makes
            // GetImages give null rather than a shorter list.
            schema.Styles[1].LegendURL[0].OnlineResource.Href = _root + "/wms?REQUEST=GetLegendGraphic&LAYER=none";
            Assert.Null(HeurekaTileSourceFactory.GetImages(schema));
        }
    }
}
