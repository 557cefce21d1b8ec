/*
 * Generic view-model contract for an item list with one selected item.
 */
using System.Collections.Generic;

namespace SelviRo.Auth.ViewModel
{
    public interface IListViewModel<T> : IViewModel
    {
        T SelectedItem { get; set; }

        IEnumerable<T> Items { get; set; }
    }
}
