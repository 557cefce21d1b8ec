/*
 * Base view-model contract giving bindings a busy flag, a title and property-change notification.
 */
using System.ComponentModel;

namespace SelviRo.Auth.ViewModel
{
    public interface IViewModel : INotifyPropertyChanged
    {
        bool IsBusy { get; set; }

        string Title { get; set; }
    }
}
