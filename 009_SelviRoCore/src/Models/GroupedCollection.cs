/*
 * A List of items labelled with a settable group Key, filled from the given sequence.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    public class GroupedCollection<T> : List<T>
    {
        public GroupedCollection(string key, IEnumerable<T> items)
                  : base(items) => Key = key;

        public string Key { get; set; }
    }
}
