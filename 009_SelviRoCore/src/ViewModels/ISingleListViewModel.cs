/*
 * Contract for a view model that shows one searchable list, with commands to refresh, search and
 * select items.
 */
using System.Collections.ObjectModel;

using Xamarin.Forms;

namespace SelviRo.Core.ViewModels
{
    public interface ISingleListViewModel<T>
    {
        string Title { get; set; }
        bool IsBusy { get; set; }
        string SearchText { get; set; }

        ObservableCollection<T> Items { get; }

        Command RefreshCommand { get; }

        Command SearchCommand { get; }

        Command ItemSelectedCommand { get; }
    }
}
