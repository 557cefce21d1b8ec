using System;
using System.Globalization;
using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// Message status to font: an unread message (status 1) in bold.
    /// </summary>
    public class MessageReadFontFamilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The status is read from the value's text, so both the int 1 and the string "1" give
            // bold. Null, other numbers or non-numeric text give the regular font.
            var bold = int.TryParse(value?.ToString(), out var status) && status == 1;
            var key = bold ? "AppFontFamily-Bold" : "AppFontFamily";
            // Null comes back when there is no current application or the chosen key is missing
            // from its resources.
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var font) ? font : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
