/*
 * Maps one WMTS layer: its OWS Identifier, its links to tile matrix sets, and its ResourceURL
 * templates. WmtsParser uses the first ResourceURL whose resourceType is "tile".
 */
using System.Xml.Serialization;

namespace BruTile.Wmts.Generated
{
    [XmlType(Namespace = "http://www.opengis.net/wmts/1.0")]
    public class LayerType
    {
        [XmlElement(Namespace = "http://www.opengis.net/ows/1.1")]
        public string Identifier;

        [XmlElement("TileMatrixSetLink")]
        public TileMatrixSetLink[] TileMatrixSetLink;

        [XmlElement("ResourceURL")]
        public URLTemplateType[] ResourceURL;
    }
}
