/*
 * Gives a filter a read-only dirty flag and a Reset method to clear it.
 */
namespace SelviRo.BoardOverview.ViewModels.WorkOrders
{
    public interface IFilterCriteria
    {
        bool IsDirty { get; }
        void Reset();
    }
}
