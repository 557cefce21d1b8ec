/*
 * Code-behind for a XAML page whose markup is compiled at build time, as the XamlCompilation
 * attribute sets.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelviRo.Core.Views;

namespace SelviRo.BoardOverview.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewTaskMessagePage : PageBase
    {
        public BoardOverviewTaskMessagePage()
        {
            // Builds the content defined in XAML, and named elements stay unset until this call
            // runs.
            InitializeComponent();
        }
    }
}
