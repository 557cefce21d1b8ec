using System;
using System.Globalization;
using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// A date sent as text shown as MM/dd/yyyy; text that is no date is shown as it is.
    /// </summary>
    public class StringValueToDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DateTime.TryParse(value?.ToString(), CommonUtility.ApplicationCulture, DateTimeStyles.None, out var date)
                ? date.ToString("MM/dd/yyyy", CommonUtility.ApplicationCulture)
                : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
