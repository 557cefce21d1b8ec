/*
 * Code-behind for a compiled-XAML page derived from PageBase; its constructor only loads the
 * markup.
 */
using SelviRo.Core.Views;
using SelviRo.Profile.ViewModels;
using SelviRo.Profile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationPreferencesPage : PageBase
    {
        public CommunicationPreferencesPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
