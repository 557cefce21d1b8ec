using System.Collections;
using System.Globalization;
namespace SelviRo.Core.Utility
{
  public static class IsIt
  {
    /// <summary>
    /// Strings count as empty when blank; other objects only when an empty ICollection.
    /// </summary>
    public static bool NullOrEmpty(this object obj)
    {
      if (obj == null)
        return true;

      var stringCheck = obj as string;
      if (stringCheck != null)
        return string.IsNullOrWhiteSpace(stringCheck);

      // Non-collection objects such as numbers are never empty, even 0.
      var collectionCheck = obj as ICollection;
      return collectionCheck != null && collectionCheck.Count < 1;
    }

    /// <summary>
    /// Tries to convert a string to a double in local format
    /// </summary>
    /// <param name="currency">The string that needs a conversion</param>
    /// <param name="number">The output double num</param>
    /// <returns>Whether the conversion succeeded or not</returns>
    public static bool ADouble(this string currency, out double number)
    {
      // Accepts "$", thousands separators and parentheses, e.g. "($10.00)" gives -10.
      return double.TryParse(currency, NumberStyles.Currency, CommonUtility.ApplicationCulture, out number);
    }
  }
}
