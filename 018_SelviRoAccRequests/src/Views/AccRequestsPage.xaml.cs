/*
 * Code-behind for a compiled XAML page derived from PageBase; it only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccRequestsPage : SelviRo.Core.Views.PageBase
    {
        public AccRequestsPage()
        {
            // Builds the controls declared in XAML; they can't be used before this runs.
            InitializeComponent();
        }
    }
}
