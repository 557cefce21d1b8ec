/*
 * Holds one board task row and derives display-ready values from its raw fields: overdue and
 * notify flags, a formatted due date, capped counters, a counter color and a combined address.
 * Each derived getter recomputes on every read from DateTime.Now or the stored fields, so nothing
 * is cached.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using System;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.Models
{
    public class BoardTask
    {
        public int BoardTaskId { get; set; }
        public int PropertyId { get; set; }
        public string PropertyHOId { get; set; }
        public int StreetNo { get; set; }
        public string PropertyAddress { get; set; }
        public string Task { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime NotifyDate { get; set; }
        public int NumTotal { get; set; }
        public int NumUnread { get; set; }
        public string Unit { get; set; }
        public string Category { get; set; }

        /// <summary>
        /// This flag determine if the tasks is overdue
        /// </summary>
        public bool IsOverdue => DueDate <= DateTime.Now;

        /// <summary>
        /// This flag determine that you can notify or send reminders because the notify date has passed and the task is not yet overdue.
        /// </summary>
        public bool ShouldNotify => !IsOverdue && NotifyDate <= DateTime.Now;

        public bool HomeownerInfoExpanded { get; set; }
        /// <summary>
        /// Both visibility flags test only that PropertyHOId has text, so they always agree.
        /// </summary>
        public bool ShouldShowPropertyInfo => !string.IsNullOrEmpty(PropertyHOId);
        public bool ShouldShowHomeownerInfo => !string.IsNullOrEmpty(PropertyHOId);

        public string FormattedDueDate => DueDate.ToString("MM/dd/yyyy");
        /// <summary>
        /// Counts above 99 collapse to "99+"; for example, 150 shows "99+" while 99 shows "99".
        /// </summary>
        public string FormattedNumTotal => NumTotal > 99 ? "99+" : NumTotal.ToString();
        public string FormattedNumUnread => NumUnread > 99 ? "99+" : NumUnread.ToString();
        /// <summary>
        /// Red when any message is unread, otherwise the blue shade.
        /// </summary>
        public Color NumUnreadColor => NumUnread > 0 ? Color.FromHex("#f00") : Color.FromHex("#016299");
        public string PropertyFullAddress
        {
            get
            {
                if (string.IsNullOrWhiteSpace(PropertyAddress))
                    return string.Empty;

                // A blank PropertyAddress yields an empty string even when PropertyHOId is set,
                // and a StreetNo of zero or less is left out; for example, PropertyHOId "A1",
                // PropertyAddress "X" and StreetNo 0 give "Acct: A1 : X".
                return StreetNo <= 0
                    ? $"Acct: {PropertyHOId} : {PropertyAddress}"
                    : $"Acct: {PropertyHOId} : {StreetNo} {PropertyAddress}";
            }
        }
    }
}
