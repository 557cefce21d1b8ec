namespace SelviRo.Core.Enums
{
    /// <summary>
    /// Order of a sorted list.
    /// </summary>
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
