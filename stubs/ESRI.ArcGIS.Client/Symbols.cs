// Stand-in for the marker symbol of the ESRI.ArcGIS.Client map engine: holds what AisPlugin sets,
// draws nothing.
using System.Windows.Controls;

namespace ESRI.ArcGIS.Client.Symbols
{
    public class MarkerSymbol
    {
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public ControlTemplate ControlTemplate { get; set; }
    }
}
