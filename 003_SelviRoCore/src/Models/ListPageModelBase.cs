/*
 * Extends the page model with list settings: note and attachment toggles, a new-item button and
 * its text, singular and plural item labels, and the items to show.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    public abstract class ListPageModelBase<T> : PageModelBase<T>, IListPageModel<T>
    {
        public bool IsNotesEnabled { get; set; }

        public bool IsAttachmentsEnabled { get; set; }

        public bool IsNewButtonEnabled { get; set; }

        public string NewButtonText { get; set; }

        public string ItemTextSingular { get; set; }

        public string ItemTextPlural { get; set; }

        public IEnumerable<IListItemModel<T>> Items { get; set; }
    }
}
