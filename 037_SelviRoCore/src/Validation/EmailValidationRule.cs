using System.Text.RegularExpressions;

namespace SelviRo.Core.Validation
{
  public class EmailValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; }

    /// <summary>
    /// Empty passes (a required rule checks presence); otherwise name@domain.tld.
    /// </summary>
    public bool Check(string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return true;
      return Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }
  }
}
