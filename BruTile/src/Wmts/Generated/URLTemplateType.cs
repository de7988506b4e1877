/*
 * Maps a ResourceURL's attributes. WmtsParser uses format as the schema's format and fills the
 * placeholders in template for each tile.
 */
using System.Xml.Serialization;

namespace BruTile.Wmts.Generated
{
    [XmlType(Namespace = "http://www.opengis.net/wmts/1.0")]
    public class URLTemplateType
    {
        [XmlAttribute]
        public string format;

        [XmlAttribute]
        public string resourceType;

        [XmlAttribute]
        public string template;
    }
}
