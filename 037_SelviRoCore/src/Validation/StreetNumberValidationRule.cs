/*
 * Accepts street numbers of one to six digits without a leading zero, so "12" passes while "012"
 * and "1234567" fail; null or empty passes.
 */
using System.Text.RegularExpressions;

namespace SelviRo.Core.Validation
{
  public class StreetNumberValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; }

    public bool Check(string value)
    {
      if (string.IsNullOrEmpty(value))
        return true;
      // Maximum of 6 digits
      var reg = new Regex(@"^([1-9][0-9]{0,5})$");
      return reg.Match(value).Success;
    }
  }
}
