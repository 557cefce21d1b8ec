/*
 * Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.WorkOrders;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BoardWorkOrderDetailHeaderTemplate : ContentView
{
    public BoardWorkOrderDetailHeaderTemplate()
    {
        // Builds the XAML-defined children; they exist only after this call.
        InitializeComponent();
    }
}
