using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelviRo.Core.Utility
{
  public static class StringExtensions
  {
    public static string ToAPIPhoneNumberFormat(this string phoneNumber)
    {
      if (string.IsNullOrWhiteSpace(phoneNumber))
        return phoneNumber;

      // Keeps only digits, so "+1 (555) 123-4567" gives "15551234567".
      return Regex.Replace(phoneNumber, "[^0-9]", "");
    }

    public static string ToEnUsCurrencyFormat(this decimal value)
    {
      // Sets the "$" symbol explicitly on the culture the formatted value uses.
      var cultureInfo = new CultureInfo("en-US")
      {NumberFormat = {CurrencyNegativePattern = 0, CurrencyDecimalDigits = 2, CurrencySymbol = "$"}};

      return string.Format(cultureInfo, "{0:C}", value);
    }

    public static string ToEnUsPhoneNumberFormat(this string value)
    {
      if (!string.IsNullOrWhiteSpace(value))
      {
        try
        {
          // Formats any digit count, e.g. 11 digits shift into "(155) 512-3456"-style output, too
          // long for 19 digits.
          var digits = string.Join("", value.Where(char.IsDigit));
          if (long.TryParse(digits, out var number))
            return number.ToString("(###) ###-####");

        }
        catch (Exception)
        {
        }
      }


      return value;
    }

    public static string ToHtmlBreaks(this string value)
    {
      // Throws on null. "\r\n" must be replaced before "\n" to avoid two breaks per line.
      return (value).Replace("\r\n", "<br>").Replace("\n", "<br>");
    }

    /// <summary>
    /// Converts a string in the local currency format to a number
    /// </summary>
    /// <param name="value">The string to be converted</param>
    /// <returns>The number, or 0 if the conversion failed</returns>
    public static double ToDouble(this string value)
    {
      return ConvertToDouble(value);
    }

    /// <summary>
    /// Converts a decimal to a double using the local currency format
    /// </summary>
    /// <param name="value">The number to be converted</param>
    /// <returns>The number, or 0 if the conversion failed</returns>
    public static double ToDouble(this decimal value)
    {
      return ConvertToDouble(value);
    }

    internal static double ConvertToDouble(this object value)
    {
      // The value is formatted in the application culture, so it parses back with the same separators.
      if (!double.TryParse(Convert.ToString(value, CommonUtility.ApplicationCulture), NumberStyles.Currency,
        CommonUtility.ApplicationCulture, out var dblValue))
        return 0;

      return dblValue;
    }

    /// <summary>
    /// string.Contains with a comparison, which netstandard2.0 lacks.
    /// </summary>
    public static bool Contains(this string value, string text, StringComparison comparison)
    {
      return value.IndexOf(text, comparison) >= 0;
    }
  }
}
