/*
 * Maps an enum value to a bool for two-way binding: true when it equals the converter parameter;
 * converting back returns the parameter for true, Binding.DoNothing for false.
 */
using System;
using System.Windows.Data;

namespace IxtaTia.ViewModels
{
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? parameter : System.Windows.Data.Binding.DoNothing;
        }
    }
}
