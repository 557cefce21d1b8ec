/*
 * Records one task history entry: an action, its from and to descriptions, the user and when it
 * happened.
 */
using System;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTaskCollection
    {
        public DateTime CreatedDate { get; set; }
        public string Action { get; set; }
        public string FromDescription { get; set; }
        public string ToDescription { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// An unset CreatedDate (DateTime.MinValue) formats as an empty string instead of
        /// 01/01/0001.
        /// </summary>
        public string FormattedCreatedDate => CreatedDate > DateTime.MinValue
            ? CreatedDate.ToString("MM/dd/yyyy")
            : string.Empty;
    }
}
