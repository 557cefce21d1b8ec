using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreNewWorkOrderPage : SelviRo.Core.Views.PageBase
    {
        public PreNewWorkOrderPage()
        {
            // Category and maintenance-item pickers shown before the form when portfolios are on.
            InitializeComponent();
        }
    }
}
