using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrdersPage : SelviRo.Core.Views.PageBase
    {
        public WorkOrdersPage()
        {
            // The list of the resident's work orders; a tapped row opens its details.
            InitializeComponent();
        }
    }
}
