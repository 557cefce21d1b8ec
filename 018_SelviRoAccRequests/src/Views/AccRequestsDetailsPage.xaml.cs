/*
 * Code-behind for a compiled XAML page built on the shared page base.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccRequestsDetailsPage : Core.Views.PageBase
    {
        public AccRequestsDetailsPage()
        {
            // Loads the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
