/*
 * Code-behind for a XAML page, compiled at build time, that only loads its markup.
 */
using Xamarin.Forms.Xaml;
using SelviRo.Payments.Localization;
using SelviRo.Core.Services;
using Xamarin.Forms;
using SelviRo.Core.Views;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFrequencyPage : PageBase
    {
        public NewFrequencyPage ()
        {
            // Builds the page's XAML elements, so it must run before any of them are used.
            InitializeComponent ();
        }
    }
}
