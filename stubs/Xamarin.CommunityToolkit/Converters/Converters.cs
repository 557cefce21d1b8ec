// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): the value converters the
// app binds with. Each is also a markup extension that returns itself, so XAML can write {xct:X}.
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xamarin.CommunityToolkit.Converters
{
    public abstract class ValueConverterExtension : IMarkupExtension<IValueConverter>
    {
        public IValueConverter ProvideValue(IServiceProvider serviceProvider) => (IValueConverter)this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }

    /// <summary>True for null and for a list without items.</summary>
    public class ListIsNullOrEmptyConverter : ValueConverterExtension, IValueConverter
    {
        internal static bool IsNullOrEmpty(object value) =>
            value == null || (value is IEnumerable list && !list.GetEnumerator().MoveNext());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsNullOrEmpty(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>True for a list with at least one item.</summary>
    public class ListIsNotNullOrEmptyConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !ListIsNullOrEmptyConverter.IsNullOrEmpty(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>True for a non-empty string or any other non-null value.</summary>
    public class IsNotNullOrEmptyConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text ? !string.IsNullOrEmpty(text) : value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>Negates a bool, both ways; anything that is not true counts as false.</summary>
    public class InvertedBoolConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(value is bool flag && flag);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            Convert(value, targetType, parameter, culture);
    }

    /// <summary>True for a non-zero number; back, true is 1 and false 0.</summary>
    public class IntToBoolConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value != null && System.Convert.ToInt32(value, CultureInfo.InvariantCulture) != 0;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is bool flag && flag ? 1 : 0;
    }

    /// <summary>Gives the item of a list's tap or selection event.</summary>
    public class ItemTappedEventArgsConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case null:
                    return null;
                case ItemTappedEventArgs tapped:
                    return tapped.Item;
                case SelectedItemChangedEventArgs selected:
                    return selected.SelectedItem;
                default:
                    throw new ArgumentException($"Expected ItemTappedEventArgs or SelectedItemChangedEventArgs, got {value.GetType()}", nameof(value));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}

namespace Xamarin.CommunityToolkit.Converters
{
    /// <summary>The bytes of an image as an image source; null for anything else.</summary>
    public class ByteArrayToImageSourceConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is byte[] bytes ? ImageSource.FromStream(() => new System.IO.MemoryStream(bytes)) : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
