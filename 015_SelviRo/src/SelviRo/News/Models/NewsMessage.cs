/*
 * Holds one news message with its subject, body and date range, plus a flag for whether the dates
 * are shown.
 */
using System;

namespace SelviRo.News.Models
{
    public class NewsMessage
    {
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Recomputed on each read, with the month and day padded to two digits and the year to
        /// four.
        /// </summary>
        public string StartDateLabel => $"Start Date: {StartDate:MM/dd/yyyy}";

        public DateTime EndDate { get; set; }

        public string EndDateLabel => $"End Date: {EndDate:MM/dd/yyyy}";

        public string Subject { get; set; }

        public string Message { get; set; }

        public bool ShouldShowDates { get; set; }
    }
}
