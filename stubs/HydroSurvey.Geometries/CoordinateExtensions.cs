// Small working replacement for the HydroSurvey.Geometries library: great-circle maths on a sphere
// of the Earth's mean radius.
using System;
using GisCore;

namespace HydroSurvey.Geometries
{
    public static class CoordinateExtensions
    {
        private const double EarthRadius = 6371008.8;

        /// <summary>
        /// Great-circle distance in metres.
        /// </summary>
        public static double Distance(this Coordinate from, Coordinate to)
        {
            double lat1 = ToRadians(from.Latitude), lat2 = ToRadians(to.Latitude);
            double dLat = lat2 - lat1, dLon = ToRadians(to.Longitude - from.Longitude);
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        /// <summary>
        /// Initial bearing in degrees from north, clockwise, 0 to 360.
        /// </summary>
        public static double Bearing(this Coordinate from, Coordinate to)
        {
            double lat1 = ToRadians(from.Latitude), lat2 = ToRadians(to.Latitude);
            double dLon = ToRadians(to.Longitude - from.Longitude);
            double y = Math.Sin(dLon) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
            return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
