/*
 * Code-behind for a ContentView whose layout is declared in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionItemsTaskAttachmentListItemTemplate : ContentView
    {
        public ActionItemsTaskAttachmentListItemTemplate()
        {
            // Builds the XAML-declared children, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
