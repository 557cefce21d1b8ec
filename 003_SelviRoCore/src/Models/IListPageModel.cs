/*
 * A list page: title and state from its base interfaces, flags enabling notes, attachments and a
 * new button, item labels and the items.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    public interface IListPageModel<T>:IPageModel<T>, IModel<T>
    {
        bool IsNotesEnabled { get; }
        bool IsAttachmentsEnabled { get; }
        bool IsNewButtonEnabled { get; }
        string NewButtonText { get; }
        string ItemTextSingular { get; }
        string ItemTextPlural { get; }
        IEnumerable<IListItemModel<T>> Items { get; }
    }
}
