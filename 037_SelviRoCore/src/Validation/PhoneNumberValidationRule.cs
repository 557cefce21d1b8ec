using System.Linq;

namespace SelviRo.Core.Validation
{
  public class PhoneNumberValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; }

    /// <summary>
    /// Empty passes (a required rule checks presence); otherwise ten digits, with or without the
    /// usual separators, e.g. "(555) 123-4567".
    /// </summary>
    public bool Check(string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return true;
      if (value.Any(c => !char.IsDigit(c) && " ()-.+".IndexOf(c) < 0))
        return false;
      var digits = new string(value.Where(char.IsDigit).ToArray());
      return digits.Length == 10 || (digits.Length == 11 && digits[0] == '1');
    }
  }
}
