/*
 * Refers to a TileMatrixSet through that set's Identifier text.
 */
using System.Xml.Serialization;

namespace BruTile.Wmts.Generated
{
    [XmlType(Namespace = "http://www.opengis.net/wmts/1.0")]
    public class TileMatrixSetLink
    {
        public string TileMatrixSet;
    }
}
