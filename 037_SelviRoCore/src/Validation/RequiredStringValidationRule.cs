/*
 * Passes a string unless it is null, empty or whitespace only; Check never sets ValidationMessage.
 */
using SelviRo.Core.Utility;
namespace SelviRo.Core.Validation
{
  public class RequiredStringValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; }

    public bool Check(string value)
    {
      return !IsIt.NullOrEmpty(value);
    }
  }
}
