/*
 * Contract for a tabbed view model that is given the tab to select by its identifier.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Core.ViewModels
{
    public interface ITabbedViewModel
    {
        void SetSelectedTab(TabIdentifiers tabIdentifier);
    }
}
