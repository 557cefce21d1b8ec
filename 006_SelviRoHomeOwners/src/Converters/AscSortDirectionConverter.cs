using SelviRo.Core.Enums;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.HomeOwners.Converters
{
    /// <summary>
    /// True while the list is sorted in the converter's direction.
    /// </summary>
    public abstract class SortDirectionConverterBase : IValueConverter, IMarkupExtension
    {
        protected abstract SortDirection Direction { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is SortDirection direction && direction == Direction;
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

    /// <summary>
    /// True while the list is sorted ascending.
    /// </summary>
    public class AscSortDirectionConverter : SortDirectionConverterBase
    {
        protected override SortDirection Direction => SortDirection.Ascending;
    }
}
