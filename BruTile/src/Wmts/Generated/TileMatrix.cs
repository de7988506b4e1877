/*
 * One zoom level of a WMTS set. WmtsParser turns ScaleDenominator into units per pixel and reads
 * the corner, tile size and matrix size from the set's first level only.
 */
using System.Xml.Serialization;

namespace BruTile.Wmts.Generated
{
    [XmlType(Namespace = "http://www.opengis.net/wmts/1.0")]
    public class TileMatrix
    {
        [XmlElement(Namespace = "http://www.opengis.net/ows/1.1")]
        public string Identifier;

        public double ScaleDenominator;

        public string TopLeftCorner;

        public int TileWidth;
        public int TileHeight;
        public int MatrixWidth;
        public int MatrixHeight;
    }
}
