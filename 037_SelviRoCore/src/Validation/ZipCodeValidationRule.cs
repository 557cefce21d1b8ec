using System.Text.RegularExpressions;

namespace SelviRo.Core.Validation
{
  public class ZipCodeValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; } = "Please enter a valid zip code.";

    /// <summary>
    /// Empty passes (a required rule checks presence); otherwise five digits, optionally followed
    /// by a dash and four more, e.g. "78704" or "78704-1234".
    /// </summary>
    public bool Check(string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return true;
      return Regex.IsMatch(value.Trim(), @"^\d{5}(-\d{4})?$");
    }
  }
}
