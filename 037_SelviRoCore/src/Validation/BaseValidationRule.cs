/*
 * Base for validation rules: subclasses decide validity in OnCheckValue, and Check returns that
 * result, copying the constructor message into ValidationMessage when it fails.
 */
namespace SelviRo.Core.Validation
{
  public abstract class BaseValidationRule<T> : IValidationRule<T>
  {
    private string _validationMessage;
    public abstract bool OnCheckValue(T value);

    protected BaseValidationRule()
    {
    }

    protected BaseValidationRule(string validationMessage)
    {
      _validationMessage = validationMessage;
    }

    public bool Check(T value)
    {
      var invalidValue = OnCheckValue(value);
      // A passing check leaves ValidationMessage as it was.
      if (!invalidValue && !string.IsNullOrWhiteSpace(_validationMessage))
        ValidationMessage = _validationMessage;
      return invalidValue;
    }

    public string ValidationMessage { get; set; }
  }
}
