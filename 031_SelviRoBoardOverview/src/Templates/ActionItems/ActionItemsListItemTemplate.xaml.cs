/*
 * ContentView whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionItemsListItemTemplate : ContentView
    {
        public ActionItemsListItemTemplate()
        {
            // Builds the XAML-declared child views; they are unset until this runs.
            InitializeComponent();
        }
    }
}
