using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GooPatient.Presentation.Converters
{
    /// <summary>
    /// Negates a bool both ways, e.g. for the second RadioButton of a pair bound to one flag.
    /// </summary>
    public sealed class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
