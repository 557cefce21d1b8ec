/*
 * Carries the date range for a calendar query as two strings, set through the constructor. Each
 * setter raises a property-changed notification through BaseModel's OnPropertyChanged when its
 * value changes.
 */
using System;
using SelviRo.Core.Models;
using Prism.Mvvm;

namespace SelviRo.Calendar.Models
{
    public class CalendarCriteria : BaseModel
    {

        string _fromDate;
        string _todate;

        public CalendarCriteria(string fromdate, string todate)
        {
            FromDate = fromdate;
            Todate = todate;
        }

        public string FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // The ordinal comparison skips the notification when the new string matches
                // exactly, so setting the same value again raises no event, while a difference
                // only in letter case counts as a change.
                if (string.Equals(_fromDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _fromDate = value;
                OnPropertyChanged(nameof(FromDate));
            }
        }
        public string Todate
        {
            get
            {
                return _todate;
            }
            set
            {
                if (string.Equals(_todate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _todate = value;
                OnPropertyChanged(nameof(Todate));
            }
        }
    }
}
