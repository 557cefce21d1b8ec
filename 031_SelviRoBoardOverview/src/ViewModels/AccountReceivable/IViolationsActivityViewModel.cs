/*
 * Exposes a bindable list of a property's violations and a command to open one of them.
 */
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public interface IViolationsActivityViewModel
    {
        Command NavigateToViolationCommand { get; }
        ObservableCollection<BoardTaskViolationsListResponseModel> Items { get; set; }
    }
}
