/*
 * XAML-backed page built on PageBase; the XamlCompilation attribute compiles its markup at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertyAddressesPage : SelviRo.Core.Views.PageBase
    {
        public PropertyAddressesPage()
        {
            // Builds the markup's elements; named controls are null until this runs.
            InitializeComponent();
        }
    }
}
