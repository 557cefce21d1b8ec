using SelviRo.Core.Enums;
using SelviRo.Core.ViewModels;
using SelviRo.HomeOwners.Models;
using System.Collections.Generic;
using System.Windows.Input;

namespace SelviRo.HomeOwners.ViewModels
{
    /// <summary>
    /// What HomeOwnersPage binds: the searchable list plus the sort picker and direction.
    /// </summary>
    public interface IHomeOwnerViewModel : ISingleListViewModel<HomeOwnerModel>
    {
        List<HomeOwnerSortBy> SortFields { get; }
        int SelectedIndex { get; set; }
        SortDirection SortDirection { get; set; }
        ICommand ToggleSortDirectionCommand { get; }
        ICommand ShowInfoCommand { get; }
    }
}
