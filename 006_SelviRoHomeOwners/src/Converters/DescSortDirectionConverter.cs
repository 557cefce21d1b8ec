using SelviRo.Core.Enums;

namespace SelviRo.HomeOwners.Converters
{
    /// <summary>
    /// True while the list is sorted descending.
    /// </summary>
    public class DescSortDirectionConverter : SortDirectionConverterBase
    {
        protected override SortDirection Direction => SortDirection.Descending;
    }
}
