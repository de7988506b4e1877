/*
 * A WMTS tile matrix set. WmtsParser matches its Identifier against layer links, compares its
 * SupportedCRS by trailing code, and reads its matrices in document order.
 */
using System.Xml.Serialization;

namespace BruTile.Wmts.Generated
{
    [XmlType(Namespace = "http://www.opengis.net/wmts/1.0")]
    public class TileMatrixSet
    {
        [XmlElement(Namespace = "http://www.opengis.net/ows/1.1")]
        public string Identifier;

        [XmlElement(Namespace = "http://www.opengis.net/ows/1.1")]
        public string SupportedCRS;

        [XmlElement("TileMatrix")]
        public TileMatrix[] TileMatrix;
    }
}
