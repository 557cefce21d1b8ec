/*
 * Builds the button for each document item in a data template. The button shows the item's
 * filename with a download icon on its right, and runs the view model's ViewDocumentCommand with
 * that item.
 */
using SelviRo.Core.Icons.Sources;
using SelviRo.Reservation.ViewModels.Amenities;
using Xamarin.Forms;

namespace SelviRo.Reservation.Templates.Amenities
{
    public partial class ConfirmBookingTemplate : ContentView
    {
        private sealed partial class DocumentButtonTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                var button = new Button();
                button.Margin = new Thickness(0);
                button.BackgroundColor = Color.Transparent;
                // The template's binding context is the document item, so the command is looked up
                // on the nearest ancestor whose BindingContext is an AmenityBookingViewModel.
                button.SetBinding(Button.CommandProperty, new Binding("ViewDocumentCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(AmenityBookingViewModel))));
                // "." passes the whole bound item to the command.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                button.ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 5);
                button.FontSize = Device.GetNamedSize(NamedSize.Small, button);
                button.HorizontalOptions = LayoutOptions.End;
                button.SetBinding(Button.TextProperty, new Binding("Filename"));
                button.TextColor = Color.Black;
                button.VerticalOptions = LayoutOptions.Center;

                var icon = new DownloadImageSource();
                // The icon uses the Medium Label size, so it draws larger than the Small button
                // text.
                icon.SetValue(FontImageSource.SizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(Label)));
                button.ImageSource = icon;

                return button;
            }
        }
    }
}
