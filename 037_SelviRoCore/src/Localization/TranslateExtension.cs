using System;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Localization
{
	//The attribute tells XAML to automatically assign a value to the "Text" property from markup.
	[ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
		/// <summary>
		/// The resource manager is created once, on first lookup, and shared by every instance; the
		/// resource name must match the embedded resource in this assembly.
		/// </summary>
		static readonly Lazy<ResourceManager> ResMgr =
          new Lazy<ResourceManager>(() =>
            new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));

		const string ResourceId = "SelviRo.Core.Localization.StringResources";

		//This property holds our text to translate from XAML markup
		public string Text { get; set; }

		//This function is triggered when the markup is loaded in the app xaml
		public object ProvideValue(IServiceProvider serviceProvider)
		{
			//If the text is null, we will return an empty string.
			if (!string.IsNullOrWhiteSpace(Text))
			{

				// A key with no translation comes back unchanged, so missing entries show the key
				// text.
				return GetTranslation(Text);
			}
			// Null, empty or whitespace-only text yields an empty string without a resource
			// lookup.
			return string.Empty;

		}

        /// <summary>
        /// Lookups use the current UI culture; a translation that is null or whitespace falls back
        /// to the key.
        /// </summary>
        private static string GetTranslation(string key)
		{
			//Get the text from the resource file
			var translation = ResMgr.Value.GetString(key);

			//If the text is not found, we will return the key
			return !string.IsNullOrWhiteSpace(translation) ? translation : key;
		}
	}
}
