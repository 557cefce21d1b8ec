/*
 * Code-behind for a XAML page derived from PageBase, whose markup is compiled at build time and
 * loaded when the page is constructed.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Prism.Behaviors;

using SelviRo.Core.Controls;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;

using SelviRo.BoardOverview.Templates.Tasks;

namespace SelviRo.BoardOverview.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewTaskMessagesPage : PageBase
    {
        public BoardOverviewTaskMessagesPage()
        {
            // Builds the elements declared in this page's XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
