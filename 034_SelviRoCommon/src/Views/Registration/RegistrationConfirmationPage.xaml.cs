/*
 * Code-behind for a compiled XAML page derived from PageBase, which only loads its markup when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelviRo.Core.Views;

namespace SelviRo.Common.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationConfirmationPage : PageBase
    {
        public RegistrationConfirmationPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
