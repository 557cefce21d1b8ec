/*
 * Represents the signed-in user for data binding: names, association, property address, account
 * number and role flags. Each value sits in a backing field whose setter returns early when the
 * value is unchanged and otherwise calls OnPropertyChanged from BaseModel. Initials is computed
 * from FirstName and LastName rather than stored, so both name setters also notify for it. A
 * UserDto can be attached alongside these values.
 */
using System;
using SelviRo.Core.DTOs;

namespace SelviRo.Core.Models
{
    public class User : BaseModel
    {
        string _firstName;
        public string FirstName
        {
            get => _firstName;
            set
            {
                // The comparison is ordinal, so changing "ann" to "Ann" counts as a change and
                // notifies.
                if (string.Equals(_firstName, value, StringComparison.Ordinal)) return;
                _firstName = value;
                // Initials has no setter of its own, so the name setters must announce it. Here it
                // is raised before FirstName itself.
                OnPropertyChanged(nameof(Initials));
                OnPropertyChanged(nameof(FirstName));
            }
        }

        string _lastName;
        public string LastName
        {
            get => _lastName;
            set
            {
                if (string.Equals(_lastName, value, StringComparison.Ordinal)) return;
                _lastName = value;
                // For the same reason as in FirstName: a new last name alters the second initial.
                OnPropertyChanged(nameof(Initials));
                OnPropertyChanged(nameof(LastName));
            }
        }

        /// <summary>
        /// Takes the first character of each name that is not null or whitespace and upper-cases
        /// the pair. For example, "ada" and "lovelace" give "AL", a null LastName gives just "A",
        /// and two blank names give an empty string. A name with leading spaces passes the check,
        /// so its first character is a space.
        /// </summary>
        public string Initials =>(((string.IsNullOrWhiteSpace(FirstName)) ? "" : FirstName.Substring(0, 1)) +
            ((string.IsNullOrWhiteSpace(LastName)) ? "" : LastName.Substring(0, 1))).ToUpper();

        string _associationName;
        public string AssociationName
        {
            get => _associationName;
            set
            {
                if (string.Equals(_associationName, value, StringComparison.Ordinal)) return;
                _associationName = value;
                OnPropertyChanged(nameof(AssociationName));
            }
        }

        /// <summary>
        /// Stored as an int, so it starts at 0, and assigning 0 to a new User raises no
        /// notification.
        /// </summary>
        int _propertyStreetNumber;
        public int PropertyStreetNumber
        {
            get => _propertyStreetNumber;
            set
            {
                if (_propertyStreetNumber == value) return;
                _propertyStreetNumber = value;
                OnPropertyChanged(nameof(PropertyStreetNumber));
            }
        }


        /// <summary>
        /// The remaining address setters follow the same pattern: an ordinal check, an early return
        /// when equal, then one notification.
        /// </summary>
        string _propertyCity;
        public string PropertyCity
        {
            get => _propertyCity;
            set
            {
                if (string.Equals(_propertyCity, value, StringComparison.Ordinal)) return;
                _propertyCity = value;
                OnPropertyChanged(nameof(PropertyCity));
            }
        }

        string _propertyState;
        public string PropertyState
        {
            get => _propertyState;
            set
            {
                if (string.Equals(_propertyState, value, StringComparison.Ordinal)) return;
                _propertyState = value;
                OnPropertyChanged(nameof(PropertyState));
            }
        }

        string _propertyAddress1;
        public string PropertyAddress1
        {
            get => _propertyAddress1;
            set
            {
                if (string.Equals(_propertyAddress1, value, StringComparison.Ordinal)) return;
                _propertyAddress1 = value;
                OnPropertyChanged(nameof(PropertyAddress1));
            }
        }

        string _propertyAddress2;
        public string PropertyAddress2
        {
            get => _propertyAddress2;
            set
            {
                if (string.Equals(_propertyAddress2, value, StringComparison.Ordinal)) return;
                _propertyAddress2 = value;
                OnPropertyChanged(nameof(PropertyAddress2));
            }
        }

        string _propertyZip;
        public string PropertyZip
        {
            get => _propertyZip;
            set
            {
                if (string.Equals(_propertyZip, value, StringComparison.Ordinal)) return;
                _propertyZip = value;
                OnPropertyChanged(nameof(PropertyZip));
            }
        }

        string _propertyUnit;
        public string PropertyUnit
        {
            get => _propertyUnit;
            set
            {
                if (string.Equals(_propertyUnit, value, StringComparison.Ordinal)) return;
                _propertyUnit = value;
                OnPropertyChanged(nameof(PropertyUnit));
            }
        }

        /// <summary>
        /// Held as text, so any leading zeros are kept exactly as given.
        /// </summary>
        string _accountNumber;
        public string AccountNumber
        {
            get => _accountNumber;
            set
            {
                if (string.Equals(_accountNumber, value, StringComparison.Ordinal)) return;
                _accountNumber = value;
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        /// <summary>
        /// Both role flags default to false, so setting false on a new User notifies nothing.
        /// </summary>
        bool _isAuthorized;
        public bool IsAuthorized
        {
            get => _isAuthorized;
            set
            {
                if (_isAuthorized == value) return;
                _isAuthorized = value;
                OnPropertyChanged(nameof(IsAuthorized));
            }
        }

        bool _isBoardMember;
        public bool IsBoardMember
        {
            get => _isBoardMember;
            set
            {
                if (_isBoardMember == value) return;
                _isBoardMember = value;
                OnPropertyChanged(nameof(IsBoardMember));
            }
        }

        UserDto _userDto;
        public UserDto UserDto
        {
            get => _userDto;
            set
            {
                // object.Equals compares references unless UserDto overrides Equals. Assigning a
                // different instance with the same data may therefore still notify.
                if (Equals(_userDto, value)) return;
                _userDto = value;
                OnPropertyChanged(nameof(UserDto));
            }
        }

        string _ipAddress;
        public string IPAddress
        {
            get => _ipAddress;
            set
            {
                // The address string is stored exactly as given, with no parsing.
                if (string.Equals(_ipAddress, value, StringComparison.Ordinal)) return;
                _ipAddress = value;
                OnPropertyChanged(nameof(IPAddress));
            }
        }

        /// <summary>
        /// Kept as a string, unlike the int association IDs in the DTOs.
        /// </summary>
        string _associationID;
        public string AssociationID
        {
            get => _associationID;
            set
            {
                if (string.Equals(_associationID, value, StringComparison.Ordinal)) return;
                _associationID = value;
                OnPropertyChanged(nameof(AssociationID));
            }
        }
    }
}
