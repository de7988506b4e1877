/*
 * Checks the predefined WGS84NederlandSchema: nineteen levels keyed "0" to "18", each with half
 * the units per pixel of the one before (to six decimals). The extent is exactly two level-zero
 * tiles of Width pixels wide and high, with its origin at the extent's lower-left corner.
 */
using System.Linq;
using BruTile.Predefined;
using Xunit;

namespace Tests
{
    public class WGS84NederlandSchemaTests
    {
        [Fact]
        public void NineteenLevelsEachHalfTheOneBeforeAndLevelZeroInTwoByTwoTiles()
        {
            var schema = new WGS84NederlandSchema();

            Assert.Equal(Enumerable.Range(0, 19).Select(i => i.ToString()), schema.Resolutions.Keys);
            for (var i = 1; i < 19; i++)
            {
                Assert.Equal(schema.Resolutions[(i - 1).ToString()].UnitsPerPixel / 2, schema.Resolutions[i.ToString()].UnitsPerPixel, 6);
            }
            var tileSpan = schema.Resolutions["0"].UnitsPerPixel * schema.Width;
            Assert.Equal(schema.Extent.MaxX - schema.Extent.MinX, 2 * tileSpan, 3);
            Assert.Equal(schema.Extent.MaxY - schema.Extent.MinY, 2 * tileSpan, 3);
            Assert.Equal(schema.Extent.MinX, schema.OriginX);
            Assert.Equal(schema.Extent.MinY, schema.OriginY);
        }
    }
}
