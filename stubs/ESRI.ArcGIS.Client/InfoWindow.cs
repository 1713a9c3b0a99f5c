// Stand-in for the info window of the ESRI.ArcGIS.Client toolkit: a plain ContentControl that is
// visible while IsOpen. It is not placed at its Anchor, as there is no map to draw it on.
using System.Windows;
using System.Windows.Controls;
using ESRI.ArcGIS.Client.Geometry;

namespace ESRI.ArcGIS.Client.Toolkit
{
    public class InfoWindow : ContentControl
    {
        public InfoWindow()
        {
            Visibility = Visibility.Collapsed;
        }

        public double CornerRadius { get; set; }
        public MapPoint Anchor { get; set; }

        public bool IsOpen
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }
    }
}
