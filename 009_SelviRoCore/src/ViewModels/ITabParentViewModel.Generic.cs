/*
 * Contract for a tab's view model, tied by its type parameter to a BaseTabType, exposing its tab
 * identifier and page navigation.
 */
using System.Threading.Tasks;
using SelviRo.Core.Models;
using static SelviRo.Core.Models.TabParentTypes;
using Prism.Navigation;

namespace SelviRo.Core.ViewModels
{
    public interface ITabParentViewModel<T>
        where T : BaseTabType
    {
        /// <summary>
        /// For tab navigation
        /// </summary>
        /// <value>The tab identifier.</value>
        TabIdentifiers TabId { get; }

        /// <summary>
        /// Callers may leave out the parameters, which default to null.
        /// </summary>
        Task NavigateToPage(string path, INavigationParameters parameters = null);
    }
}
