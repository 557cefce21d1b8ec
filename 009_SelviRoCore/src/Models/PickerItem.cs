/*
 * An Id and display name pair for pickers; the non-generic form uses int Ids.
 */
namespace SelviRo.Core.Models
{
    public class PickerItem : PickerItem<int>
    {
    }

    public class PickerItem<TKey> : IVelberelModel<TKey>
    {
        public TKey Id { get; set; }
        public string Name { get; set; }
    }
}
