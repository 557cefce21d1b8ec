/*
 * Carries a user's login details: email, password, login and property IDs, association, a date
 * range, a payment amount and an IP address, as bindable properties. Every setter compares the
 * incoming value with its backing field and returns early when they are equal. Otherwise it stores
 * the value and calls OnPropertyChanged from BaseModel with the property's name. All IDs and both
 * dates are held as strings, so nothing here parses them. PaymentAmount is the only number and
 * IsPasswordReset the only flag.
 */
namespace SelviRo.Core.Models
{
    public class UserVerification: BaseModel
    {
        /// <summary>
        /// System.String is spelled out here, but it is the same type as the string keyword used by
        /// PropertyAddress.
        /// </summary>
        System.String _emailAddress;
        public System.String EmailAddress
        {
            get => _emailAddress;
            set
            {
                // The comparison is ordinal, so a change only in letter case, such as in an email
                // address, still notifies.
                if (System.String.Equals(_emailAddress, value, System.StringComparison.Ordinal)) return;
                _emailAddress = value;
                OnPropertyChanged(nameof(EmailAddress));
            }
        }

        System.String _associationName;
        public System.String AssociationName
        {
            get => _associationName;
            set
            {
                if (System.String.Equals(_associationName, value, System.StringComparison.Ordinal)) return;
                _associationName = value;
                OnPropertyChanged(nameof(AssociationName));
            }
        }

        System.String _password;
        public System.String Password
        {
            get => _password;
            set
            {
                // Null and an empty string count as different values, so switching between them
                // notifies.
                if (System.String.Equals(_password, value, System.StringComparison.Ordinal)) return;
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// Kept as text and compared ordinally, so IDs that differ only in case are distinct.
        /// </summary>
        System.String _webLoginId;
        public System.String WebLoginID
        {
            get => _webLoginId;
            set
            {
                if (System.String.Equals(_webLoginId, value, System.StringComparison.Ordinal)) return;
                _webLoginId = value;
                OnPropertyChanged(nameof(WebLoginID));
            }
        }

        System.String _propertyId;
        public System.String PropertyID
        {
            get => _propertyId;
            set
            {
                if (System.String.Equals(_propertyId, value, System.StringComparison.Ordinal)) return;
                _propertyId = value;
                OnPropertyChanged(nameof(PropertyID));
            }
        }

        /// <summary>
        /// PropertyID2 has its own backing field and notification, independent of PropertyID.
        /// </summary>
        System.String _propertyId2;
        public System.String PropertyID2
        {
            get => _propertyId2;
            set
            {
                if (System.String.Equals(_propertyId2, value, System.StringComparison.Ordinal)) return;
                _propertyId2 = value;
                OnPropertyChanged(nameof(PropertyID2));
            }
        }

        /// <summary>
        /// The association ID is text here too, as in User.
        /// </summary>
        System.String _associationId;
        public System.String AssociationID
        {
            get => _associationId;
            set
            {
                if (System.String.Equals(_associationId, value, System.StringComparison.Ordinal)) return;
                _associationId = value;
                OnPropertyChanged(nameof(AssociationID));
            }
        }

        /// <summary>
        /// FromDate and ToDate are stored as text exactly as given, so their format is whatever the
        /// caller supplies.
        /// </summary>
        System.String _fromDate;
        public System.String FromDate
        {
            get => _fromDate;
            set
            {
                if (System.String.Equals(_fromDate, value, System.StringComparison.Ordinal)) return;
                _fromDate = value;
                OnPropertyChanged(nameof(FromDate));
            }
        }

        System.String _toDate;
        public System.String ToDate
        {
            get => _toDate;
            set
            {
                if (System.String.Equals(_toDate, value, System.StringComparison.Ordinal)) return;
                _toDate = value;
                OnPropertyChanged(nameof(ToDate));
            }
        }

        System.String _velberelName;
        public System.String VELBERELName
        {
            get => _velberelName;
            set
            {
                if (System.String.Equals(_velberelName, value, System.StringComparison.Ordinal)) return;
                _velberelName = value;
                OnPropertyChanged(nameof(VELBERELName));
            }
        }

        System.String _velberelServerName;
        public System.String VELBERELServerName
        {
            get => _velberelServerName;
            set
            {
                if (System.String.Equals(_velberelServerName, value, System.StringComparison.Ordinal)) return;
                _velberelServerName = value;
                OnPropertyChanged(nameof(VELBERELServerName));
            }
        }

        decimal _paymentAmount;
        public decimal PaymentAmount
        {
            get => _paymentAmount;
            set
            {
                // decimal.Equals compares numeric value, so 10.0m and 10.00m are equal. Assigning
                // the second after the first returns early and keeps the first scale.
                if (decimal.Equals(_paymentAmount, value)) return;
                _paymentAmount = value;
                OnPropertyChanged(nameof(PaymentAmount));
            }
        }

        /// <summary>
        /// Uses the string keyword, but it behaves the same as the System.String properties.
        /// </summary>
        string _propertyAddress;
        public string PropertyAddress
        {
            get => _propertyAddress;
            set
            {
                if (string.Equals(_propertyAddress, value, System.StringComparison.Ordinal)) return;
                _propertyAddress = value;
                OnPropertyChanged(nameof(PropertyAddress));
            }
        }

        System.String _iPAddress;
        public System.String IPAddress
        {
            get => _iPAddress;
            set
            {
                if (System.String.Equals(_iPAddress, value, System.StringComparison.Ordinal)) return;
                _iPAddress = value;
                OnPropertyChanged(nameof(IPAddress));
            }
        }

        /// <summary>
        /// Defaults to false, so on a new instance only a change to true raises a notification.
        /// </summary>
        bool _isPasswordReset;
        public bool IsPasswordReset
        {
            get => _isPasswordReset;
            set
            {
                if (_isPasswordReset == value) return;
                _isPasswordReset = value;
                OnPropertyChanged(nameof(IsPasswordReset));
            }
        }
    }
}
