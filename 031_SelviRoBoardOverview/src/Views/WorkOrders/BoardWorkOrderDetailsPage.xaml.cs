/*
 * Code-behind for a Xamarin.Forms page whose markup is compiled at build time and loaded when
 * constructed.
 */
using SelviRo.Core.Views;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.WorkOrders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardWorkOrderDetailsPage : PageBase
    {
        public BoardWorkOrderDetailsPage()
        {
            // Builds the page from its compiled XAML, so elements it declares exist only after
            // this call.
            InitializeComponent();
        }
    }
}
