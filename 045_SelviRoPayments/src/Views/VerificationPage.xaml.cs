/*
 * Defines a XAML-compiled page on PageBase whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationPage : SelviRo.Core.Views.PageBase
    {
        public VerificationPage()
        {
            // Builds the controls declared in the page's XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
