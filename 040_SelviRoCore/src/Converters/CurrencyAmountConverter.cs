using System;
using System.Globalization;
using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// An amount (number or text) shown as currency, e.g. 1234.5 as "$1,234.50".
    /// </summary>
    public class CurrencyAmountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FormatIt.ToCurrency(value, true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
