/*
 * Base view model contract combining Prism navigation and teardown callbacks with property change
 * notification, plus busy, title and franchise members.
 */
using System.ComponentModel;
using Prism.Navigation;

namespace SelviRo.Core.ViewModels
{
    public interface IViewModel:
                        INavigationAware,
                        INavigatedAware,
                        IDestructible,
                        INotifyPropertyChanged
    {
        bool IsFranchise { get; }

        bool IsBusy { get; set; }
        string Title { get; set; }
    }
}
