/*
 * Code-behind for a ContentView whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.WorkOrders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardWorkOrdersListItemTemplate : ContentView
    {
        public BoardWorkOrdersListItemTemplate()
        {
            // Builds the XAML-defined child elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
