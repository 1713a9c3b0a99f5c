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
            // "-" stands for missing or out-of-range turn rate.
            string retVal = "-";

            // no data value
            if (value == null) return retVal;

            // The cast throws if the value is not a boxed int.
            int rotValue = (int)value;
            // Only -127 to +127 are converted. Values outside that range show "-".
            if (rotValue < -127 || rotValue > +127)
            {
                return "-";
            }

            bool sign = rotValue < 0;
            // The square law keeps the sign. For example, 127 gives 4.733 × 11.27 ≈ 53.3 °/min, -4
            // gives -9.5 and 0 gives 0.0.
            double rotAbsValue = 4.733 * Math.Sqrt(Math.Abs(rotValue));
               if (sign) rotAbsValue = -rotAbsValue;
             
            return string.Format("{0:F1}°/{1}", rotAbsValue, "min");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
