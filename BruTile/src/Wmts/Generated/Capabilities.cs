using System.Xml.Serialization;

namespace BruTile.Wmts.Generated
{
    /// <summary>
    /// The root of a WMTS 1.0.0 Capabilities document, with what WmtsParser reads.
    /// </summary>
    [XmlRoot(Namespace = "http://www.opengis.net/wmts/1.0")]
    [XmlType(Namespace = "http://www.opengis.net/wmts/1.0")]
    public class Capabilities
    {
        public ContentsType Contents;
    }
}
