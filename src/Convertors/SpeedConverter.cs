/*
 * Formats a speed given in knots as metric text for bindings, with static helpers that turn knots
 * into other units. Convert picks km/h or m/s from the size of the value, and the unit labels come
 * from virtual methods that a subclass can override.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AisPlugin.Convertors
{
    [ValueConversion(typeof(double), typeof(string))]
    public class SpeedConverter : IValueConverter
    {

        #region speed converting formulas
        public static double KnotsToMs(double speedKnots)
        {
            // 1.94384449244 is knots per metre per second, so dividing by it gives m/s. MsToKnots
            // below multiplies by the same factor, so the two are inverses.
            return speedKnots / 1.94384449244;  //NM/h to m/s
        }

        public static double KnotsToKmh(double speedKnots)
        {
            return speedKnots * 1.852;  //NM/h to km/h
        }

        public static double KnotsToMh(double speedKnots)
        {
            return speedKnots * 1852.00;  //NM/h to m/h
        }

        public static double MsToKnots(double speedMs)
        {
            return speedMs * 1.94384449244;  //m/s to NM/h
        }
        #endregion

        #region speed formating

        private string FormatMetricSpeed(double Speed)
        {
            string retVal = "";
            double kmh = KnotsToKmh(Speed);

            // Below 1 km/h the output switches to m/s. For example, 10 kt gives 18.52 km/h and
            // "18.5 km/h", while 0.5 kt gives 0.926 km/h, then 0.926 * 1000 / 3600 ≈ 0.257 and
            // "0.3 m/s". A NaN input fails the comparison and lands in the else branch, which
            // prints "-".
            if (kmh > 1)
            {
                retVal = double.IsNaN(Speed) ? "-" : String.Format("{0:F1} {1}", kmh, GetKPH());
            }
            else
            {
                double mps = kmh * 1000 / 3600;
                retVal = double.IsNaN(Speed) ? "-" : String.Format("{0:F1} {1}", mps, GetMPS());
            }

            return retVal;
        }

        private string FormatNauticalSpeed(double Speed)
        {
            return double.IsNaN(Speed) ? "-" : String.Format("{0:F1} {1}", Speed, GetKnots());
        }

        protected virtual string GetKnots()
        {
            return "kt";
        }

        protected virtual string GetKPH()
        {
            return "km/h";
        }

        protected virtual string GetMPS()
        {
            return "m/s";
        }

        #endregion

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "-";
            }
            double speed = System.Convert.ToDouble(value);

            // Always metric; FormatNauticalSpeed is not used here.
            return this.FormatMetricSpeed(speed);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
