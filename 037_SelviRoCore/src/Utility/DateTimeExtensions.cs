/*
 * Builds a label such as "Mon, Sept 2nd" from a date's abbreviated weekday and month, its day
 * number and an English ordinal suffix.
 */
using System;

namespace SelviRo.Core.Utility
{
  public static class DateTimeExtensions
  {
    /// <summary>
    /// Styles date time string
    /// </summary>
    /// <param name="date">date</param>
    /// <returns>string format</returns>
    /// <example>
    /// Example: Mon, Jan 12th
    /// </example>
    public static string ToDayThStNdRd(this DateTime date)
    {
      // Names come from the current culture, so the Thu, Jun and Sep adjustments only match where
      // it yields these English abbreviations.
      var dayStr = date.ToString("ddd");
      if (dayStr == "Thu")
        dayStr = "Thur";

      var monthStr = date.ToString("MMM");

      monthStr = monthStr == "Jun" ? date.ToString("MMMM") : monthStr;

      if (monthStr == "Sep") monthStr = "Sept";

      var ending = "th";
      // Days 11, 12 and 13 keep "th".
      switch (date.Day)
      {
        case 1:
        case 21:
        case 31:
          ending = "st";
          break;
        case 2:
        case 22:
          ending = "nd";
          break;
        case 3:
        case 23:
          ending = "rd";
          break;
      }

      return $"{dayStr}, {monthStr} {date.Day}{ending}";
    }
  }
}
