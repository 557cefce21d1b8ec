/*
 * Code-behind for a XAML page based on PageBase, whose markup is compiled at build time.
 */
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortFolioBoardTaskItemsNotePage : PageBase
    {
        public PortFolioBoardTaskItemsNotePage()
        {
            // Builds the controls declared in XAML; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
