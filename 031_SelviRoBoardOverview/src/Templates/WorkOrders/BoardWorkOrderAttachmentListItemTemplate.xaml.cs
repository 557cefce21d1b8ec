/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.WorkOrders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardWorkOrderAttachmentListItemTemplate : global::Xamarin.Forms.ContentView
    {
        public BoardWorkOrderAttachmentListItemTemplate()
        {
            // Builds the XAML-defined child controls; without this call the view has no XAML
            // content.
            InitializeComponent();
        }
    }
}
