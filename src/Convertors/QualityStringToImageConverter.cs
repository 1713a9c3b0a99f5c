/*
 * Maps a quality text to an icon packed in the AisPlugin assembly, for one-way bindings only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace AisPlugin.Convertors
{
    [ValueConversion(typeof (string), typeof (BitmapImage))]
    public class QualityStringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string imgPath = "qualityUnknown.png";

            if (value != null)
            {
                // Matching is exact and case sensitive. "high" and "low" pick their icons, while
                // any other text, such as "High", and a null value keep the unknown icon.
                switch (value.ToString())
                {
                    case "high":
                        imgPath = "qualityHigh.png";
                        break;
                    case "low":
                        imgPath = "qualityLow.png";
                        break;
                }
            }

            // The pack path resolves against the component's images folder.
            return new BitmapImage(new Uri("/AisPlugin;component/images/" + imgPath, UriKind.RelativeOrAbsolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
