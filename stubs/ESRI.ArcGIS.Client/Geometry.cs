// Stand-in for the geometry types of the ESRI.ArcGIS.Client map engine (plain, no projection):
// only the members that AisPlugin calls.
namespace ESRI.ArcGIS.Client.Geometry
{
    /// <summary>
    /// Unlike ESRI's Geometry, this one has no SpatialReference property, and MapPoint's X and Y
    /// are fixed at construction, where ESRI lets them be set.
    /// </summary>
    public abstract class Geometry
    {
        public abstract Envelope Extent { get; }
    }

    public class MapPoint : Geometry
    {
        public MapPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }
        public double Y { get; private set; }

        public override Envelope Extent
        {
            get { return new Envelope(X, Y, X, Y); }
        }
    }

    public class Envelope : Geometry
    {
        public Envelope(double xMin, double yMin, double xMax, double yMax)
        {
            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
        }

        public double XMin { get; private set; }
        public double YMin { get; private set; }
        public double XMax { get; private set; }
        public double YMax { get; private set; }

        public override Envelope Extent
        {
            get { return this; }
        }

        public MapPoint GetCenter()
        {
            return new MapPoint((XMin + XMax) / 2, (YMin + YMax) / 2);
        }
    }

    public class SpatialReference
    {
        public SpatialReference(int wkid)
        {
            WKID = wkid;
        }

        public int WKID { get; private set; }
    }
}
