/*
 * Formats a distance in meters as WPF binding text in the unit chosen by Units, rounding to two
 * decimals, or to whole meters for Meters.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AisPlugin.Convertors
{
    /// <summary>
    /// Value converter from a distance in meters to text in the chosen units.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class DistanceConverter : IValueConverter
    {
        /// <summary>
        /// Nautical miles by default.
        /// </summary>
        public DistanceUnits Units { get { return this._units; } set { this._units = value; } }
        private DistanceUnits _units = DistanceUnits.NauticalMiles;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source value shows "-" instead of a number.
            if (value == null)
            {
                return "-";
            }
            double meters = System.Convert.ToDouble(value);

            switch (this._units)
            {
                case DistanceUnits.Kilometers:
                    // 2500 m gives "2.50 km"; String.Format uses the current thread culture, not
                    // the culture argument, for the decimal separator.
                    return String.Format("{0:F2} km", meters / 1000.0);
                case DistanceUnits.Meters:
                    return String.Format("{0:F0} m", meters);
                // Covers NauticalMiles and any other Units value; 3704 m gives "2.00 NM".
                default:
                    // 1852 m is one nautical mile.
                    return String.Format("{0:F2} NM", meters / 1852.0);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
