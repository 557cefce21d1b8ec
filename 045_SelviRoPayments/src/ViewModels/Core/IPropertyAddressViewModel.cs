/*
 * Read-only property address and contact texts for display, including a long form and split
 * address pieces such as last address and unit.
 */
namespace SelviRo.Payments.ViewModels.Core
{
    public interface IPropertyAddressViewModel
    {
        string PropertyName { get; }

        string PropertyAddress { get; }

        string LongPropertyAddress { get; }

        string PropertyCity { get; }

        string PropertyState { get; }

        string PropertyZip { get; }

        string PropertyPhone { get; }

        string PropertyEmail { get; }
        
        string LastAddress { get; }
        string PropertAdd1 { get; }

        string UnitAddress { get; }

    }
}
