namespace SelviRo.Core.Utility
{
  public static class IntExtensions
  {
    /// <summary>
    /// Stringifies an byte integer to KB
    /// </summary>
    /// <param name="bytes">The number to be formatted</param>
    /// <returns>The stringified version of the number</returns>
    public static string ToKBString(this int bytes)
    {
      // Integer division rounds down, so 1023 bytes gives "0 KB".
      return (bytes / 1024) + " KB";
    }
  }
}
