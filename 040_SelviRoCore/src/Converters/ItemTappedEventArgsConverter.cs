/*
 * Turns an ItemTappedEventArgs into the tapped item and gives null for any other value. As a
 * markup extension returning itself, it can be created inline in XAML without being declared as a
 * resource.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Converters
{
    /// <summary>
    /// The item of a tapped list row.
    /// </summary>
    public class ItemTappedEventArgsConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as ItemTappedEventArgs)?.Item;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
