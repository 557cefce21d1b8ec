using System.Text.RegularExpressions;

namespace SelviRo.Core.Validation
{
  public class StreetAddressValidationRule : IValidationRule<string>
  {
    public string ValidationMessage { get; set; }

    public bool Check(string value)
    {
      // Empty and null pass; pair with RequiredStringValidationRule to make the field required.
      if (string.IsNullOrEmpty(value))
        return true;
      // Letters, numbers and valid characters but NO asterisk, square/curly bracket, @ ~ ! etc
      var reg = new Regex(@"^[-a-zA-Z0-9_/., '‘’“”\""]*$");
      return reg.Match(value).Success;
    }
  }
}
