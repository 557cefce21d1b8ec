/*
 * Code-behind for a XAML page derived from PageBase whose XAML is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViolationsActivityPage : PageBase
    {
        public ViolationsActivityPage()
        {
            // Builds the XAML-declared elements; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
