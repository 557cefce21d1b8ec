/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderListItemTemplate : ContentView
    {
        public WorkOrderListItemTemplate()
        {
            // Builds the XAML-defined controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
