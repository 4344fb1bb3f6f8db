using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GooPatient.Presentation.Converters
{
    /// <summary>
    /// Binds an int? code to a Selector's SelectedIndex: null shows nothing selected (-1), and
    /// -1 is stored as null.
    /// </summary>
    public sealed class NullableIntToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int index && index >= 0 ? (object)index : null;
        }
    }
}
