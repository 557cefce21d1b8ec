using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewWorkOrderPage : SelviRo.Core.Views.PageBase
    {
        public NewWorkOrderPage()
        {
            // Short description, details and attachments of a new work order.
            InitializeComponent();
        }
    }
}
