using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// True for a decimal amount above zero; false for zero, less or no value.
    /// </summary>
    public class DecimalToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is decimal amount && amount > decimal.Zero;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
