/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

using SelviRo.Core.Views;

namespace SelviRo.Common.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchAccountPage : PageBase
    {
        public SwitchAccountPage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
