/*
 * Builds the ship type text for a multi-binding from three values. When values[0] and values[2]
 * are both set, it formats them together. Otherwise it decodes values[1] as a
 * ShipAndCargoClassification name, and if that is also null it returns "-".
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AisPlugin.Decoder;


namespace AisPlugin.Convertors
{
    public class MultiShipAndCargoConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "-";

            // presna Eri klasifikace -> pokud je, vrati se vzdy
            if (values[0] != null && values[2] != null)
            {
                // For example, values[0] "Tanker" with values[2] 8021 gives "Tanker (Eri 8021)",
                // and values[1] is ignored.
                result = string.Format("{0} (Eri {1})", values[0], values[2]);
            }
            // obecna klasifikace
            else if (values[1] != null )
            {
                // The unboxing cast needs a boxed ShipAndCargoClassification; any other type
                // throws InvalidCastException.
                var shipAndCargo = (ShipAndCargoClassification) values[1];
                // A number that is not an enum member makes Enum.GetName return null, which the
                // decoder turns into "Undefined".
                result = _enumDecoder.DecodeShipAndCargoClassification(Enum.GetName(typeof(ShipAndCargoClassification), shipAndCargo));
            }
            
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private readonly EnumDecoder _enumDecoder = new EnumDecoder();
    }
}
