/*
 * A WMS style: its name and a legend list that starts empty.
 */
using System.Collections.Generic;

namespace BruTile.Wms
{
    public class Style
    {
        public string Name { get; set; }
        public IList<LegendURL> LegendURL { get; } = new List<LegendURL>();
    }
}
