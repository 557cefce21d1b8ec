/*
 * Code-behind for a XAML-defined ContentView whose layout is compiled at build time; its
 * constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Icons.Sources;
using SelviRo.BoardOverview.ViewModels.ActionItems;

namespace SelviRo.BoardOverview.Templates.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionItemsTaskMessageListItemTemplate : ContentView
    {
        public ActionItemsTaskMessageListItemTemplate()
        {
            // Builds the view's elements from the XAML, so named elements are null until this
            // call.
            InitializeComponent();
        }
    }
}
