namespace SelviRo.Core.Utility
{
  public static class DoubleExtensions
  {
    /// <summary>
    /// Stringifies an indeterminate number in the local currency format
    /// </summary>
    /// <param name="number">The number to be formatted</param>
    /// <returns>The stringified version of the number</returns>
    public static string ToCurrency(this double number)
    {
      // Uses the fixed en-US culture, e.g. -3.5 gives "($3.50)" whatever the device locale.
      return number.ToString("C", CommonUtility.ApplicationCulture);
    }
  }
}
