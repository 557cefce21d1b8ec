/*
 * Code-behind for a XAML page compiled at build time; it adds no logic.
 */
using Xamarin.Forms.Xaml;

namespace SelviRo.BoardOverview.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewTasksPage : Core.Views.PageBase
    {
        public BoardOverviewTasksPage()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
