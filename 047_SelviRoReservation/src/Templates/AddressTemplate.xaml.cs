/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Templates
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressTemplate : ContentView
    {
        public AddressTemplate()
        {
            // Builds the elements declared in the XAML; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}
