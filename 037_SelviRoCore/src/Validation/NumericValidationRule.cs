/*
 * Accepts strings made only of ASCII digits, with null or empty counting as valid.
 */
using System.Text.RegularExpressions;

namespace SelviRo.Core.Validation
{
  public class NumericValidationRule : BaseValidationRule<string>
  {
    public NumericValidationRule(string validationMessage = null)
      : base(validationMessage)
    {
    }

    public override bool OnCheckValue(string value)
    {
      if (string.IsNullOrEmpty(value))
        return true;

      // No sign, decimal point or space is allowed.
      var reg = new Regex(@"^[0-9]*$");
      return reg.Match(value).Success;
    }
  }
}
