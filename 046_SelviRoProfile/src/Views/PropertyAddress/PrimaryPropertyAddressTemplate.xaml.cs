/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views.PropertyAddress
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrimaryPropertyAddressTemplate : ViewCell
    {
        public PrimaryPropertyAddressTemplate()
        {
            // Builds the cell's views from the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
