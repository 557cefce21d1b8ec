/*
 * Code-behind for a Xamarin.Forms page built on the shared page base, with its layout compiled
 * from XAML.
 */
using Xamarin.Forms.Xaml;
using Core = SelviRo.Core;

namespace SelviRo.BoardOverview.Views.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewPortfolioBoardActionItemsUnreadMessagesPage : Core.Views.PageBase
    {
        public BoardOverviewPortfolioBoardActionItemsUnreadMessagesPage()
        {
            // Creates the XAML-declared controls; named elements stay null until this call
            // finishes.
            InitializeComponent();
        }
    }
}
