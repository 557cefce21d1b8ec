using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// True for an amount above zero (any number type); false for zero, less or no value.
    /// </summary>
    public class DoubleToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IConvertible && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
