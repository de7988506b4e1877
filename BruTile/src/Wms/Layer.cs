using System.Collections.Generic;

namespace BruTile.Wms
{
    /// <summary>
    /// A named layer of WMS capabilities, with what it inherits from its parent layers.
    /// </summary>
    public class Layer
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public IList<string> Crs { get; set; }
        /// <summary>
        /// Bounding boxes by CRS code, x first.
        /// </summary>
        public IDictionary<string, Extent> BoundingBoxes { get; set; }
        public IList<Style> Styles { get; set; }
    }
}
