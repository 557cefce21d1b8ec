/*
 * Formats dates as MM/dd/yyyy in the application culture. A DateTime is formatted directly, and
 * any other value is first parsed from its text in that culture. Values that fail to parse, null
 * included, come back unchanged.
 */
using System;
using System.Globalization;
using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// A date (DateTime or text) shown as MM/dd/yyyy.
    /// </summary>
    public class UIDateFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
            {
                return date.ToString("MM/dd/yyyy", CommonUtility.ApplicationCulture);
            }
            // Day and month order in the incoming text is read by the application culture's rules,
            // not by the culture the binding passes in.
            return DateTime.TryParse(value?.ToString(), CommonUtility.ApplicationCulture, DateTimeStyles.None, out var parsed)
                ? parsed.ToString("MM/dd/yyyy", CommonUtility.ApplicationCulture)
                : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
