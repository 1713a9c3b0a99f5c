/*
 * Converts latitude values for display and back, switching on Units. In meters mode a value passes
 * through as a plain string one way and a double the other way. In other modes the work goes to a
 * LatitudeSafeConverter, and ConvertBack turns parse and argument errors into a null result.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AisPlugin.Convertors
{
    #region MultiUnitsLatitudeConverter

    /// <summary>
    /// Value converter between meters and  degree, minutes, seconds values.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class MultiUnitsLatitudeConverter : IValueConverter
    {

        /// <summary>
        /// Unijednotky, výchozi je stupně.
        /// </summary>
        public CoordinateUnits Units { get { return this._units; } set { this._units = value; } }
        private CoordinateUnits _units = CoordinateUnits.Degrees;

        /// <summary>
        /// One instance is created per converter and reused by every Convert and ConvertBack call
        /// that is not in meters mode.
        /// </summary>
        private IValueConverter baseConverter = new LatitudeSafeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (this._units == CoordinateUnits.Meters)
            {
                return System.Convert.ToString(value);
            }

            return this.baseConverter.Convert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (this._units == CoordinateUnits.Meters)
                {
                    // The text is parsed with the current thread culture, not the culture
                    // argument. For example, "12.5" gives 12.5, while "abc" throws FormatException
                    // and ends up as null below.
                    return System.Convert.ToDouble(value);
                }

                return this.baseConverter.ConvertBack(value, targetType, parameter, culture);
            }
            catch (FormatException)
            {
                return null; // no change
            }
            catch (ArgumentException)
            {
                return null; // no change
            }
        }
    }
    #endregion

}
