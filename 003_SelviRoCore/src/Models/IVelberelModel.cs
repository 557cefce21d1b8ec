/*
 * An item with a read-only ID of type TKey and a name.
 */
namespace SelviRo.Core.Models
{
    public interface IVelberelModel<TKey>
    {
        TKey Id { get; }
        string Name { get; }
    }
}
