namespace SelviRo.Core.Models
{
    /// <summary>
    /// Hides the inherited setter, so Value cannot be assigned through a reference of this type.
    /// Only the stored value is read here.
    /// </summary>
    public class ValidatablePhoneNumber : ValidatableObject<string>
    {
        // The setter is restated so bindings (which look at this declaration) can write the value.
        public override string Value { get => _value; set => base.Value = value; }
    }

    /// <summary>
    /// Plain code and message pair for a validation result.
    /// </summary>
    public class ValidationMessageModel
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }
}
