/*
 * Opens the work-order note page through Prism navigation, handing the given note over under the
 * parameter key "Note", which the receiving side must read by that exact key.
 */
using System.Threading.Tasks;
using SelviRo.Core.Models;
using SelviRo.WorkOrder.Views;
using Prism.Navigation;

namespace SelviRo.WorkOrder.Extensions
{
    public static class NavigationExtensions
    {
        public static async Task NavigateToViewWorkOrderNotePageAsync(this INavigationService navigationService, INoteOriginal viewMode)
            => await navigationService.NavigateAsync(nameof(WorkOrderNotePage), new NavigationParameters { { "Note", viewMode } });
    }
}
