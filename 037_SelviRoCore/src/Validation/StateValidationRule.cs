using System.Linq;

namespace SelviRo.Core.Validation
{
  public class StateValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; } = "Please enter a valid state.";

    /// <summary>
    /// Empty passes (a required rule checks presence); otherwise a state code or name: at least
    /// two letters, spaces allowed, e.g. "TX" or "New Mexico".
    /// </summary>
    public bool Check(string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return true;
      var text = value.Trim();
      return text.Length >= 2 && text.All(c => char.IsLetter(c) || c == ' ');
    }
  }
}
