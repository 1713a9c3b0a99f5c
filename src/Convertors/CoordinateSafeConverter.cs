/*
 * Converts between signed decimal degrees and text of whole degrees, minutes, seconds to a tenth
 * and a hemisphere letter, for WPF bindings. The two subclasses only choose the letters and the
 * largest allowed degrees. Convert turns the sign into the letter for the negative side, and
 * ConvertBack turns that letter back into the sign, so its own output reads back to within a
 * twentieth of a second.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace AisPlugin.Convertors
{
    #region CoordinateSafeConverter

    /// <summary>
    /// Value converter between degrees and degree, minutes, seconds text, such as 49°12'30.5" N.
    /// A missing value is shown as "-"; text that is not a coordinate gives a FormatException.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public abstract class CoordinateSafeConverter : IValueConverter
    {
        /// <summary>
        /// Groups: up to three degree digits, up to two minute digits, seconds with optional
        /// decimals, and one capital hemisphere letter, with spaces allowed between them.
        /// </summary>
        private static readonly Regex DmsPattern = new Regex("^\\s*(\\d{1,3})\\s*°\\s*(\\d{1,2})\\s*'\\s*(\\d{1,2}(?:\\.\\d+)?)\\s*\"\\s*([A-Z])\\s*$");

        private readonly char _positiveHemisphere;
        private readonly char _negativeHemisphere;
        private readonly double _maximum;

        protected CoordinateSafeConverter(char positiveHemisphere, char negativeHemisphere, double maximum)
        {
            this._positiveHemisphere = positiveHemisphere;
            this._negativeHemisphere = negativeHemisphere;
            this._maximum = maximum;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "-";
            }
            double degrees = System.Convert.ToDouble(value);

            // Rounded to tenths of a second first, so 59.96" carries into the next minute.
            long tenths = (long)Math.Round(Math.Abs(degrees) * 36000);
            // For 49.25, tenths is 1773000: 1773000 / 36000 = 49 degrees, 1773000 / 600 = 2955,
            // which is 15 minutes after % 60, and remainder 0 gives 00.0 seconds, so 49°15'00.0"
            // N.
            return String.Format(CultureInfo.InvariantCulture, "{0}°{1:00}'{2:00.0}\" {3}",
                tenths / 36000, tenths / 600 % 60, tenths % 600 / 10.0,
                degrees < 0 ? this._negativeHemisphere : this._positiveHemisphere);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Match match = DmsPattern.Match(System.Convert.ToString(value));
            // A failed match yields a blank, which equals neither letter, so both non-matching
            // text and a wrong letter, such as E for a latitude, throw below.
            char hemisphere = match.Success ? match.Groups[4].Value[0] : ' ';
            if (hemisphere != this._positiveHemisphere && hemisphere != this._negativeHemisphere)
            {
                throw new FormatException(String.Format("Not a coordinate: {0}", value));
            }

            int minutes = int.Parse(match.Groups[2].Value);
            double seconds = double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
            double degrees = int.Parse(match.Groups[1].Value) + minutes / 60.0 + seconds / 3600.0;
            // The limit is checked on the summed degrees: for latitude, 90°00'00" N passes and
            // 90°00'00.1" N fails.
            if (minutes >= 60 || seconds >= 60 || degrees > this._maximum)
            {
                throw new FormatException(String.Format("Coordinate out of range: {0}", value));
            }
            return hemisphere == this._negativeHemisphere ? -degrees : degrees;
        }
    }
    #endregion
}
