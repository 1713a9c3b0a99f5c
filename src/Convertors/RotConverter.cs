/*
 * Formats an integer rate-of-turn reading as degrees per minute, using the inverse of a square law
 * and keeping the sign. A null reading, or one outside -127 to 127, gives "-".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace AisPlugin.Convertors
{
    [ValueConversion(typeof(int), typeof(string))]
    public class RotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string retVal = "-";

            // no data value
            if (value == null) return retVal;

            // The unboxing cast needs a boxed int; a boxed short or long throws
            // InvalidCastException.
            int rotValue = (int)value;
            if (rotValue < -127 || rotValue > +127)
            {
                return "-";
            }

            bool sign = rotValue < 0;
            // The inverse of the square law keeps the sign. For example, 127 gives
            // (127 / 4.733)² ≈ 720.0 °/min, -4 gives -0.7 and 0 gives 0.0.
            double rotAbsValue = Math.Pow(Math.Abs(rotValue) / 4.733, 2);
               if (sign) rotAbsValue = -rotAbsValue;
             
            // String.Format uses the current culture, not the culture argument, so the thread sets
            // the decimal separator. For example, 10 gives (10 / 4.733)² ≈ 4.46, shown as
            // "4.5°/min".
            return string.Format("{0:F1}°/{1}", rotAbsValue, "min");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
