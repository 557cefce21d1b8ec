using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SelviRo.Core.Utility
{
  public static class CommonUtility
  {
    /// <summary>
    /// Negative currency shows in parentheses with 2 decimals, e.g. -5 gives "($5.00)"; plain
    /// amounts ("N") also keep 2 decimals whatever the platform's culture data says.
    /// </summary>
    public static readonly CultureInfo ApplicationCulture = new CultureInfo("en-US", false)
    {
      NumberFormat = {CurrencyNegativePattern = 0, CurrencyDecimalDigits = 2, NumberDecimalDigits = 2}
    };

    /// <summary>
    /// The same string always gives the same Guid, but Encoding.Default can differ between
    /// platforms.
    /// </summary>
    public static Guid ToGuid(this string value)
    {
      MD5 md5 = MD5.Create();
      return new Guid(md5.ComputeHash(Encoding.Default.GetBytes(value)));
    }

    public static string GetFileExtension(string fileName)
    {
      // With no dot, the whole name is returned, e.g. "readme" gives "readme".
      var splitString = fileName.Split('.');

      return splitString.Any() ? splitString[splitString.Length - 1] : string.Empty;
    }

    /// <summary>
    /// Removes every non numeric character from a phone number
    /// </summary>
    /// <param name="maskedPhone">The masked page number</param>
    /// <returns>The leftover numeric characters</returns>
    public static string GetUnmaskedPhoneNumber(this string maskedPhone)
    {
      // Strips only parentheses, dashes and spaces; dots or "+" stay. Null and blank input come
      // back unchanged.
      return IsIt.NullOrEmpty(maskedPhone) ? maskedPhone : maskedPhone.Trim().Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "");
    }
  }
}
