namespace SelviRo.Core.Models
{
    /// <summary>
    /// An item of a list page model.
    /// </summary>
    public interface IListItemModel<T>
    {
    }
}
