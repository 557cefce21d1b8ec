using System.Globalization;

namespace SelviRo.Core.Utility
{
  /// <summary>
  /// Class for all the Formatting that needs to be done to string to convert to number or anyway else
  /// </summary>
  public static class FormatIt
  {
    /// <summary>
    /// Unparseable input returns 0, which looks the same as a real zero; "$1,234.50" parses to
    /// 1234.5.
    /// </summary>
    public static decimal ToDecimal(this string currency)
    {
      if (!decimal.TryParse(currency, NumberStyles.Currency, CommonUtility.ApplicationCulture, out var value))
        return 0;

      return value;
    }

    public static double ToDouble(string currency)
    {
      if (!double.TryParse(currency, NumberStyles.Currency, CommonUtility.ApplicationCulture, out var value))
        return 0;

      return value;
    }

    /// <summary>
    /// Without a symbol, "N" gives "1,234.50"; negatives show as "-1,234.50", not in parentheses.
    /// </summary>
    public static string ToCurrency(double number, bool showSymbol = false)
    {
      return !showSymbol
        ? number.ToString("N", CommonUtility.ApplicationCulture)
        : number.ToString("C", CommonUtility.ApplicationCulture);
    }

    /// <summary>
    /// Null, blank or unparseable values give the formatted zero, e.g. "0.00".
    /// </summary>
    public static string ToCurrency(object value, bool showSymbol = false)
    {
      if (IsIt.NullOrEmpty(value))
        return ToCurrency(0, showSymbol);

      return ToCurrency(value.ConvertToDouble(), showSymbol);
    }
  }
}
