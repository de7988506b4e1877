using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using BruTile.Wmts;

namespace BruTile.Wms
{
    /// <summary>
    /// A tile schema over WMS layers, made from the capabilities that it fetches itself. It never
    /// throws: when the capabilities can't be had or don't fit the request, OnlineResource stays
    /// null and Message says why.
    /// </summary>
    public class WmsSchemaFromCapabilities : TileSchema
    {
        /// <param name="scale">Units per pixel of the finest level; each coarser level doubles it.</param>
        /// <param name="maxPixels">Level "0" is the first at which the extent's longer side fits in this many pixels.</param>
        /// <param name="numberOfOverlapPixels">Pixels that every GetMap for a tile adds on each side.</param>
        public WmsSchemaFromCapabilities(Uri capabilitiesUri, IList<string> layerNames, double scale, int maxPixels, string crs, int numberOfOverlapPixels = 0, bool version13 = false)
        {
            NumberOfOverlapPixels = numberOfOverlapPixels;
            try
            {
                WmsCapabilities capabilities;
                using (var response = WebRequest.Create(CapabilitiesRequest(capabilitiesUri, version13)).GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    capabilities = new WmsCapabilities(stream);
                }
                var layers = layerNames.Select(name => capabilities.Layers.FirstOrDefault(layer => layer.Name == name)).ToList();
                var missing = layerNames.Where((name, i) => layers[i] == null).ToList();
                if (missing.Count > 0)
                {
                    Message = "Layer not found: " + string.Join(", ", missing);
                    return;
                }
                // The codes that every requested layer supports, since they are asked in one GetMap.
                CrsSupported = layers.Select(layer => layer.Crs).Aggregate((all, codes) => all.Intersect(codes).ToList());
                if (!CrsSupported.Contains(crs))
                {
                    Message = "Coordinate system " + crs + " not supported";
                    return;
                }
                Version = capabilities.Version;
                Styles = layers.Select(layer => layer.Styles.FirstOrDefault() ?? new Style()).ToList();
                StyleNames = Styles.Select(style => style.Name).ToList();
                LayerTitles = layers.Select(layer => layer.Title).ToList();

                var boxes = layers.Where(layer => layer.BoundingBoxes.ContainsKey(crs)).Select(layer => layer.BoundingBoxes[crs]).ToList();
                Extent = new Extent(boxes.Min(box => box.MinX), boxes.Min(box => box.MinY), boxes.Max(box => box.MaxX), boxes.Max(box => box.MaxY));
                Srs = crs;
                Format = "image/png";
                Width = 256;
                Height = 256;
                OriginX = Extent.MinX;
                OriginY = Extent.MinY;
                Axis = AxisDirection.Normal;
                var longerSide = Math.Max(Extent.MaxX - Extent.MinX, Extent.MaxY - Extent.MinY);
                var coarsest = 0;
                while (longerSide / (scale * Math.Pow(2, coarsest)) > maxPixels) coarsest++;
                for (var level = 0; level <= coarsest; level++)
                {
                    var id = level.ToString(CultureInfo.InvariantCulture);
                    Resolutions[id] = new Resolution { Id = id, UnitsPerPixel = scale * Math.Pow(2, coarsest - level) };
                }
                OnlineResource = new Uri(capabilities.GetMapOnlineResource.Href);
            }
            catch (Exception e)
            {
                Message = e.Message;
            }
        }

        /// <summary>
        /// The GetMap online resource; null when the schema could not be made.
        /// </summary>
        public Uri OnlineResource { get; private set; }
        public string Message { get; private set; }
        public IList<string> CrsSupported { get; private set; } = new List<string>();
        public WmsVersion Version { get; private set; }

        /// <summary>
        /// Parallel to the layer names; a layer without a style has an empty Style.
        /// </summary>
        public IList<Style> Styles { get; private set; }
        public IList<string> StyleNames { get; private set; }
        public IList<string> LayerTitles { get; private set; }
        public IDictionary<string, string> CustomParameters { get; } = new Dictionary<string, string>();
        public IList<object> Images { get; set; }
        public int NumberOfOverlapPixels { get; }

        /// <summary>
        /// CRS: a GetMap of version 1.3.0 writes its BBOX in the CRS's axis order, y first.
        /// </summary>
        public BoundingBoxAxisOrderInterpretation BoundingBoxAxisOrderInterpretation { get; set; }

        public bool Transparent
        {
            set { CustomParameters["TRANSPARENT"] = value ? "TRUE" : "FALSE"; }
        }

        /// <summary>
        /// The given URL, with SERVICE and REQUEST when it has no REQUEST, and with VERSION=1.3.0
        /// when version13 is set and it has no VERSION.
        /// </summary>
        private static string CapabilitiesRequest(Uri uri, bool version13)
        {
            var keys = uri.Query.TrimStart('?').Split('&').Select(pair => pair.Split('=')[0].ToUpperInvariant()).ToList();
            var added = new List<string>();
            if (!keys.Contains("REQUEST")) added.Add("SERVICE=WMS&REQUEST=GetCapabilities");
            if (version13 && !keys.Contains("VERSION")) added.Add("VERSION=1.3.0");
            if (added.Count == 0) return uri.AbsoluteUri;
            return uri.AbsoluteUri + (uri.Query.Length > 0 ? "&" : "?") + string.Join("&", added);
        }
    }
}
