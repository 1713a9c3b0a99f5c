using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using GisCore.Extensions.System;

namespace AisPlugin.Convertors
{
    /// <summary>
    /// Used for RowDetails in datagrid.
    /// Converter counts the width of DataGrid control, the width of vertical scoll bar (if exists), border thickness and optional value in ConverterParameter.
    /// </summary>
    /// <remarks>
    /// In order to function, this converter accesses the object by searching for a value for the parameter 
    /// that is a DataGrid, this is the dataGrid that it uses to determine the width.
    /// </remarks>
    public class RowDetailWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null)
            {
                // Takes the first DataGrid among the bound values, so their order does not matter.
                DataGrid dataGrid = (DataGrid)values.FirstOrDefault(v => v is DataGrid);
                dataGrid.ThrowIfNull("One of the input values must be type of DataGrid");
                // A null parameter converts to 0; non-numeric text throws FormatException.
                double additionalWidth = System.Convert.ToDouble(parameter);
                // Example: width 500, scrollbar 17, borders 1 and 1, parameter -10 gives
                // 500-17-1-1-10 = 471.
                return   dataGrid.ActualWidth 
                         - (dataGrid.IsVerticalScrollBarVisible() ? SystemParameters.VerticalScrollBarWidth : 0)
                         - dataGrid.BorderThickness.Left - dataGrid.BorderThickness.Right
                         + additionalWidth;               
            }
            // A null values array yields 0 as an int, not a double.
            return 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
