/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.Violations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViolationDetailsNoteListItemTemplate : ContentView
    {
        public ViolationDetailsNoteListItemTemplate()
        {
            // Builds the child elements declared in the XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}
