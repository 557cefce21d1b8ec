using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Extensions
{
    /// <summary>
    /// {extensions:SvgImageSource Source=AppLogo}: the image that the branding stored under the key
    /// Source in the application resources (bytes), or none when it is not there.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class SvgImageSourceExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source != null && Application.Current != null
                && Application.Current.Resources.TryGetValue(Source, out var value) && value is byte[] bytes)
            {
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            }
            return null;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
