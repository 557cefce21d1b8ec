/*
 * Partial page class whose constructor builds the page's XAML-compiled layout.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Payments.ViewModels.Core;
using SelviRo.Payments.Templates;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationPage : PageBase
    {
        public VerificationPage()
        {
            // Named XAML elements stay null until this call creates them, so page setup code must
            // follow it.
            InitializeComponent();
        }
    }
}
