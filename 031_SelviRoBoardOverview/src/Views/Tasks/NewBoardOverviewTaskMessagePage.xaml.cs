/*
 * Code-behind for a XAML page that derives from PageBase, with its markup compiled ahead of time.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewBoardOverviewTaskMessagePage : PageBase
    {
        public NewBoardOverviewTaskMessagePage()
        {
            // Builds the page's XAML-defined elements, which stay unset until this call runs.
            InitializeComponent();
        }
    }
}
