/*
 * Stores a remember-me choice for an email address as a bindable model. Its setters call
 * OnPropertyChanged only when the value actually changes.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelviRo.Core.Models.Accounts
{
    public class RememberMe : BaseModel
    {
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RememberMe() { }

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RememberMe(string emailAddress, bool rememberMe)
        {
            // Goes through the property setters, so OnPropertyChanged runs for each value that
            // differs from its default. For example, rememberMe true notifies IsOn, while false
            // does not.
            EmailAddress = emailAddress;
            IsOn = rememberMe;
        }

        string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a change.
                if (string.Equals(_emailAddress, value, System.StringComparison.Ordinal)) return;
                _emailAddress = value;
                OnPropertyChanged(nameof(EmailAddress));
            }
        }

        bool _isOn;
        public bool IsOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                OnPropertyChanged(nameof(IsOn));
            }
        }
    }
}
