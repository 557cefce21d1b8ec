/*
 * Code-behind for a XAML page, compiled at build time, whose constructor only loads its
 * markup-defined controls.
 */
using SelviRo.Core.Utils;
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views.Recurring
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecurringECheckPaymentPage : PageBase
    {

        public RecurringECheckPaymentPage()
        {
            // Builds the controls declared in markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
