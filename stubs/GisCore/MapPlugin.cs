// Stand-in for the map plug-in of GisCore, the host program: it keeps the controls that it is given
// for the host to show, and draws nothing, so it raises no gesture or click.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;

namespace GisCore.PluginInterfaces
{
    public delegate void MapGestureHandler(MapPoint position, ref Map.MapGestureEventArgs e);

    public delegate void MapMouseClickHandler(MapPoint position, ref bool handled);

    public interface IMapPlugin
    {
        event MapGestureHandler MapGesture;
        event MapMouseClickHandler MapMouseClick;

        void RegisterLayer(GraphicsLayer layer);
        void RegisterControlToMainGrid(UIElement control);
        void ZoomTo(double x, double y, double scale);
    }

    [Export(typeof(IMapPlugin))]
    public class MapPlugin : IMapPlugin
    {
        private readonly List<UIElement> _controls = new List<UIElement>();

#pragma warning disable 67 // no drawing: nothing is tapped or clicked
        public event MapGestureHandler MapGesture;
        public event MapMouseClickHandler MapMouseClick;
#pragma warning restore 67

        public IList<UIElement> Controls
        {
            get { return _controls; }
        }

        /// <summary>
        /// No drawing: the layer is not shown.
        /// </summary>
        public void RegisterLayer(GraphicsLayer layer)
        {
        }

        public void RegisterControlToMainGrid(UIElement control)
        {
            _controls.Add(control);
        }

        /// <summary>
        /// No drawing: there is no view to move.
        /// </summary>
        public void ZoomTo(double x, double y, double scale)
        {
        }
    }
}
