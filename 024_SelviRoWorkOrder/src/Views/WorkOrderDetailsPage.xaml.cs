using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderDetailsPage : SelviRo.Core.Views.PageBase
    {
        public WorkOrderDetailsPage()
        {
            // Header, the extra fields behind more/less, and the notes and attachments tabs.
            InitializeComponent();
        }
    }
}
