/*
 * Code-behind for a XAML-compiled ContentView; all of its layout comes from the paired XAML
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.WorkOrder.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderDetailsHeaderTemplate : ContentView
    {
        public WorkOrderDetailsHeaderTemplate()
        {
            // Builds the content from XAML; without this call the view would stay empty.
            InitializeComponent();
        }
    }
}
