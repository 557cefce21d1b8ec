/*
 * Code-behind for a page whose layout comes entirely from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Views;

namespace SelviRo.Payments.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralInfoPage : PageBase {
        public GeneralInfoPage() {
            // Builds the XAML-defined elements; named controls are null until this call runs.
            InitializeComponent();
        }
    }
}
