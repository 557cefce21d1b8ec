using Xamarin.Forms;

namespace SelviRo.Core.Templates
{
    /// <summary>
    /// Shows an IAddress (the binding context) as its street line, unit and city line; empty
    /// lines are hidden.
    /// </summary>
    public class AddressFormTemplate : ContentView
    {
        public AddressFormTemplate()
        {
            var lines = new StackLayout { Spacing = 0 };
            foreach (var path in new[] { nameof(IAddress.StreetNumberAndAddress), nameof(IAddress.FormattedUnit), nameof(IAddress.CityStateAndZip) })
            {
                var line = new Label();
                line.SetBinding(Label.TextProperty, path);
                line.SetBinding(IsVisibleProperty, path, converter: new Xamarin.CommunityToolkit.Converters.IsNotNullOrEmptyConverter());
                lines.Children.Add(line);
            }
            Content = lines;
        }
    }
}
