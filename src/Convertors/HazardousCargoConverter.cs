/*
 * Turns a hazardous-cargo value into an icon by parsing the value's text as an integer. The
 * numbers 0 to 3 pick one of four cone icons and 4 picks a flag icon. Null, text that does not
 * parse and any other number give the unknown-hazard icon. Every icon is a pack URI into the icons
 * folder of the AisPlugin assembly.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace AisPlugin.Convertors
{
    [ValueConversion(typeof(short), typeof(string))]
    public class HazardousCargoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This default icon is kept when the value is null or its text does not parse, for
            // example "abc" or "2.5".
            BitmapImage icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardUnknown.png", UriKind.RelativeOrAbsolute));

            if (value != null)
            {
                int number;
                // Parsing the ToString output lets a boxed short, an int or the string "3" all
                // select HazardCone3.png.
                if (int.TryParse(value.ToString(), out number))
                {
                    switch (number)
                    {
                        case 0: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardCone0.png", UriKind.RelativeOrAbsolute)); break;
                        case 1: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardCone1.png", UriKind.RelativeOrAbsolute)); break;
                        case 2: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardCone2.png", UriKind.RelativeOrAbsolute)); break;
                        case 3: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardCone3.png", UriKind.RelativeOrAbsolute)); break;
                        case 4: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardFlag.png", UriKind.RelativeOrAbsolute)); break;
                        // The value 5 is listed, but it gives the same unknown icon as the default
                        // branch.
                        case 5: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardUnknown.png", UriKind.RelativeOrAbsolute)); break;
                        default: icon = new BitmapImage(new Uri("/AisPlugin;component/icons/HazardUnknown.png", UriKind.RelativeOrAbsolute)); break;
                    }
                }
            }

            return icon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
