/*
 * Code-behind for a reusable view whose layout comes from build-time compiled XAML markup.
 */
using SelviRo.Config;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Templates.AccountReceivable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViolationActivityListItemTemplate : ContentView
    {
        public ViolationActivityListItemTemplate()
        {
            // Builds the view's elements from the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
