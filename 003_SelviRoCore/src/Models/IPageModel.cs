/*
 * A model that also has a read-only page title.
 */
namespace SelviRo.Core.Models
{
    public interface IPageModel<T> : IModel<T>
    {
        string Title { get; }
    }
}
