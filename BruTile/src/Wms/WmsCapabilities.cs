/*
 * Parses a WMS capabilities XML stream in the constructor. It checks the root name, records the
 * version attribute and the GetMap HTTP GET online resource, and then walks the Layer tree
 * depth-first. ReadLayer passes each layer's accumulated CRS codes, styles and bounding boxes down
 * to its children, so every named layer in Layers carries its inherited values, in document order
 * with each parent ahead of its children. Element lookups use the root's own namespace; only the
 * href attribute uses the fixed XLink namespace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BruTile.Wms
{
    /// <summary>
    /// WMS 1.1.1 or 1.3.0 capabilities; any other document throws.
    /// </summary>
    public class WmsCapabilities
    {
        /// <summary>
        /// An OnlineResource's href is an XLink attribute, so it is looked up in this namespace
        /// rather than in _ns.
        /// </summary>
        private static readonly XNamespace Xlink = "http://www.w3.org/1999/xlink";
        private readonly XNamespace _ns;

        public WmsCapabilities(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            // Because the namespace is taken from the root, the same lookups match a namespaced
            // 1.3.0 document and a 1.1.1 document without a namespace.
            _ns = root.Name.Namespace;
            // The whole stream is already parsed at this point, so malformed XML throws from Load
            // before this name check runs.
            if (root.Name.LocalName != "WMS_Capabilities" && root.Name.LocalName != "WMT_MS_Capabilities")
            {
                throw new FormatException("Not WMS capabilities: " + root.Name.LocalName);
            }
            Version = new WmsVersion((string)root.Attribute("version"));
            var capability = root.Element(_ns + "Capability");
            // Element returns null for a missing child, so a gap anywhere on this path throws
            // NullReferenceException on the next call.
            GetMapOnlineResource = ReadOnlineResource(capability.Element(_ns + "Request").Element(_ns + "GetMap")
                .Element(_ns + "DCPType").Element(_ns + "HTTP").Element(_ns + "Get"));
            // An empty parent gives each top-level layer nothing to inherit.
            var top = new Layer { Crs = new List<string>(), BoundingBoxes = new Dictionary<string, Extent>(), Styles = new List<Style>() };
            // Each top-level Layer element is walked with the same empty parent.
            foreach (var layer in capability.Elements(_ns + "Layer"))
            {
                ReadLayer(layer, top);
            }
        }

        public WmsVersion Version { get; }
        public OnlineResource GetMapOnlineResource { get; }

        /// <summary>
        /// The named layers at any depth.
        /// </summary>
        public IList<Layer> Layers { get; } = new List<Layer>();

        /// <summary>
        /// CRS codes and styles add to the parent's, a bounding box replaces the parent's of the
        /// same CRS, as WMS inheritance defines.
        /// </summary>
        private void ReadLayer(XElement element, Layer parent)
        {
            // The CRS list starts with the parent's codes and then adds this layer's; Distinct
            // drops repeats and keeps first positions. For example, parent [EPSG:4326] and an SRS
            // element "EPSG:4326 EPSG:28992" give [EPSG:4326, EPSG:28992]. The parent's box
            // dictionary is copied so that a child's boxes never change it. Styles are appended
            // without removing duplicates.
            var layer = new Layer
            {
                Name = (string)element.Element(_ns + "Name"),
                Title = (string)element.Element(_ns + "Title"),
                // WMS 1.1.1 may list several codes in one SRS element.
                Crs = parent.Crs.Concat(element.Elements(_ns + "CRS").Concat(element.Elements(_ns + "SRS"))
                    .SelectMany(e => e.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))).Distinct().ToList(),
                BoundingBoxes = new Dictionary<string, Extent>(parent.BoundingBoxes),
                Styles = parent.Styles.Concat(element.Elements(_ns + "Style").Select(ReadStyle)).ToList()
            };
            foreach (var box in element.Elements(_ns + "BoundingBox"))
            {
                // The CRS attribute (1.3.0) is tried first, then SRS (1.1.1). A box with neither
                // attribute gives a null key, and the dictionary throws ArgumentNullException.
                layer.BoundingBoxes[(string)(box.Attribute("CRS") ?? box.Attribute("SRS"))] =
                    new Extent(Number(box, "minx"), Number(box, "miny"), Number(box, "maxx"), Number(box, "maxy"));
            }
            // An unnamed layer only groups its children: it is not listed, but it still passes its
            // inherited values down.
            if (layer.Name != null) Layers.Add(layer);
            // Recursing after the Add puts each parent ahead of its children in Layers.
            foreach (var child in element.Elements(_ns + "Layer"))
            {
                ReadLayer(child, layer);
            }
        }

        private Style ReadStyle(XElement element)
        {
            var style = new Style { Name = (string)element.Element(_ns + "Name") };
            // Each LegendURL element adds one entry, in document order.
            foreach (var legend in element.Elements(_ns + "LegendURL"))
            {
                style.LegendURL.Add(new LegendURL { OnlineResource = ReadOnlineResource(legend) });
            }
            return style;
        }

        private OnlineResource ReadOnlineResource(XElement parent)
        {
            // Href is null when the attribute is missing; a missing OnlineResource child throws
            // NullReferenceException.
            return new OnlineResource { Href = (string)parent.Element(_ns + "OnlineResource").Attribute(Xlink + "href") };
        }

        private static double Number(XElement element, string attribute)
        {
            // The invariant culture makes "0.5" parse the same on machines whose decimal separator
            // is a comma. A missing attribute gives null, which double.Parse rejects with
            // ArgumentNullException.
            return double.Parse((string)element.Attribute(attribute), CultureInfo.InvariantCulture);
        }
    }
}
