/*
 * XAML markup extension that turns a resource key into localized text. The ContentProperty
 * attribute lets the key be written as element content instead of as a named Text attribute.
 * Lookups go through one ResourceManager that all instances share and that is built lazily on
 * first use. A blank key gives an empty string. A key with no usable entry comes back unchanged,
 * so "PayNow" with no match shows "PayNow".
 */
using System;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Localization
{
    [ContentProperty(nameof(Text))]
    public class PaymentTranslateExtension : IMarkupExtension
    {
        private const string ResourceId = "SelviRo.Payments.Localization.PaymentStringResources";

        private static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(
            () => new ResourceManager(ResourceId, typeof(PaymentTranslateExtension).GetTypeInfo().Assembly));
        public string Text
        {
            get;
            set;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (!string.IsNullOrWhiteSpace(Text))
            {
                return GetTranslation(Text);
            }

            return string.Empty;
        }

        private static string GetTranslation(string key) 
        {
            var translation = ResMgr.Value.GetString(key);
            if (!string.IsNullOrWhiteSpace(translation)) 
            {
                return translation;
            }

            return key;
        }

    }
}
