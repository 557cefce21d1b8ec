using System;
using System.Linq;
using SelviRo.Core.Validation;

namespace SelviRo.Profile.Validation
{
    /// <summary>
    /// Password rule of the change-password form. With the pattern check on, a password needs at
    /// least 8 characters with an upper-case letter, a lower-case letter, a digit and a special
    /// character. When PasswordMatches is handled, the value must also match what the handler
    /// compares it with (the current password, or the new one for the confirmation).
    /// </summary>
    public class NewPasswordValidationRule : IValidationRule<string>
    {
        public const string PatternMessage =
            "Password must be at least 8 characters and contain an upper-case letter, a lower-case letter, a number and a special character.";

        private readonly string _message;
        private readonly bool _matchCheckEnabled;
        private readonly bool _required;

        public NewPasswordValidationRule() : this(PatternMessage, true, true)
        {
        }

        public NewPasswordValidationRule(string message, bool matchCheckEnabled, bool required)
        {
            _message = message;
            _matchCheckEnabled = matchCheckEnabled;
            _required = required;
        }

        public event Func<bool> PasswordMatches;

        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                ValidationMessage = "Password is required.";
                return !_required;
            }

            if (_matchCheckEnabled && !IsStrong(value))
            {
                ValidationMessage = PatternMessage;
                return false;
            }

            ValidationMessage = _message;
            return PasswordMatches == null || PasswordMatches.GetInvocationList().Cast<Func<bool>>().All(matches => matches());
        }

        private static bool IsStrong(string value) =>
            value.Length >= 8
            && value.Any(char.IsUpper)
            && value.Any(char.IsLower)
            && value.Any(char.IsDigit)
            && value.Any(c => !char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c));
    }
}
