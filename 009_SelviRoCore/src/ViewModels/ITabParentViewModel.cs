/*
 * Contract for a view model told when its parent tab is selected.
 */
using SelviRo.Core.Models;
using Prism.Navigation;

namespace SelviRo.Core.ViewModels
{
    public interface ITabParentViewModel
    {
        void ParentTabSelected();
    }

}
