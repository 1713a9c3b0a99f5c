// Stand-in for the layer, graphic and gesture types of the ESRI.ArcGIS.Client map engine: plain
// holders of what AisPlugin sets and reads. Nothing is drawn, so no graphic is ever clicked or
// tapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;

namespace ESRI.ArcGIS.Client
{
    public class Graphic
    {
        private readonly Dictionary<string, object> _attributes = new Dictionary<string, object>();

        public IDictionary<string, object> Attributes
        {
            get { return _attributes; }
        }

        public global::ESRI.ArcGIS.Client.Geometry.Geometry Geometry { get; set; }
    }

    public class GraphicMouseButtonEventArgs : EventArgs
    {
        public Graphic Graphic { get; set; }
        public bool Handled { get; set; }
    }

    public class PointDataSource
    {
        public IEnumerable ItemsSource { get; set; }
        public SpatialReference DataSpatialReference { get; set; }
        public Binding XCoordinateBinding { get; set; }
        public Binding YCoordinateBinding { get; set; }
    }

    public class SimpleRenderer
    {
        public MarkerSymbol Symbol { get; set; }
    }

    public class GraphicsLayer
    {
        public string ID { get; set; }
        public PointDataSource GraphicsSource { get; set; }
        public SimpleRenderer Renderer { get; set; }

#pragma warning disable 67 // no drawing: nothing is clicked
        public event EventHandler<GraphicMouseButtonEventArgs> MouseLeftButtonDown;
#pragma warning restore 67
    }

    public enum GestureType
    {
        Tap
    }

    public class Map
    {
        public class MapGestureEventArgs : EventArgs
        {
            public MapGestureEventArgs(GestureType gesture)
            {
                Gesture = gesture;
            }

            public GestureType Gesture { get; private set; }

            /// <summary>
            /// No drawing: no graphic lies under a gesture.
            /// </summary>
            public IEnumerable<Graphic> DirectlyOver(double radius, IEnumerable<GraphicsLayer> layers)
            {
                return Enumerable.Empty<Graphic>();
            }
        }
    }
}
