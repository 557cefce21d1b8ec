/*
 * Adds a filter command and an update permission flag to the shared single-list model of work
 * orders.
 */
using SelviRo.BoardOverview.Models.BoardWorkOrdersReview;
using SelviRo.Core.ViewModels;
using System.Windows.Input;

namespace SelviRo.BoardOverview.ViewModels.WorkOrders
{
    public interface IBoardWorkOrderReviewViewModel : ISingleListViewModel<BoardWorkOrder>
    {
        ICommand ShowFilterCommand { get; }
        bool IsUpdateAllowed { get; set; }
    }
}
