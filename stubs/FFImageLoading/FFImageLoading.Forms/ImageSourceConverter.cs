// Stand-in for the FFImageLoading.Forms package (not served by the registry): the converter that turns
// an image's address (a URL or a file path) into an image source; a source passes as it is.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case ImageSource source:
                    return source;
                case string text when Uri.TryCreate(text, UriKind.Absolute, out var uri) && !uri.IsFile:
                    return ImageSource.FromUri(uri);
                case string path when !string.IsNullOrWhiteSpace(path):
                    return ImageSource.FromFile(path);
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
