/*
 * Bindable view of one additional property. Each setter stores its backing field and raises
 * PropertyChanged through OnPropertyChanged, whose CallerMemberName parameter fills in the name of
 * the property being set. Every setter returns early when the new value equals the old one, so
 * assigning the same value again raises nothing. StreetNumber and Address1 also raise a
 * notification for the computed Location, so a label bound to the street line refreshes when
 * either part changes. IsSelected keeps UI selection state next to the address data.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace SelviRo.Core.Models
{
    public class AdditionalProperty : INotifyPropertyChanged
    {
		private string _webLoginId;
        public string WebLoginId
        {
            get { return _webLoginId; }
            set
            {
                // The static string.Equals compares ordinally and is case-sensitive, and two nulls
                // count as equal. Replacing null with null therefore raises nothing, while
                // changing only the letter case does raise an event.
                if (string.Equals(_webLoginId, value))
                    return;

                _webLoginId = value;
                OnPropertyChanged();
            }
        }

		private string _propertyId;
        public string PropertyId
        {
            get { return _propertyId; }
            set
            {
                if (string.Equals(_propertyId, value))
                    return;

                _propertyId = value;
                OnPropertyChanged();
            }
        }

		private string _accountNumber;
        public string AccountNumber
        {
            get { return _accountNumber; }
            set
            {
                if (string.Equals(_accountNumber, value))
                    return;

                _accountNumber = value;
                OnPropertyChanged();
            }
        }

		private int _streetNumber;
        public int StreetNumber
        {
            get { return _streetNumber; }
            set
            {
                if (_streetNumber == value)
                    return;

                _streetNumber = value;
                // Location is get-only and built from StreetNumber and Address1, so its change has
                // to be raised by hand. The name is passed explicitly because CallerMemberName
                // would only supply StreetNumber.
                OnPropertyChanged(nameof(Location));
                OnPropertyChanged();
            }
        }

		private string _address1;
        public string Address1
        {
            get { return _address1; }
            set
            {
                if (string.Equals(_address1, value))
                    return;

                _address1 = value;
                // Location also depends on Address1, so it is notified here as well, just as in
                // StreetNumber.
                OnPropertyChanged(nameof(Location));
                OnPropertyChanged();
            }
        }

		private string _address2;
        public string Address2
        {
            get { return _address2; }
            set
            {
                if (string.Equals(_address2, value))
                    return;

                _address2 = value;
                OnPropertyChanged();
            }
        }

		private string _city;
        public string City
        {
            get { return _city; }
            set
            {
                if (string.Equals(_city, value))
                    return;

                _city = value;
                OnPropertyChanged();
            }
        }

		private string _state;
        public string State
        {
            get { return _state; }
            set
            {
                if (string.Equals(_state, value))
                    return;

                _state = value;
                OnPropertyChanged();
            }
        }

		private string _zipCode;
        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                if (string.Equals(_zipCode, value))
                    return;

                _zipCode = value;
                OnPropertyChanged();
            }
        }

		/// <summary>
		/// Unit is typed as object, so the setter uses object.Equals, which compares boxed values
		/// by value. Two boxed 5s are equal, but a string "5" and an int 5 are not.
		/// </summary>
		private object _unit;
        public object Unit
        {
            get { return _unit; }
            set
            {
                if (Equals(_unit, value))
                    return;

                _unit = value;
                OnPropertyChanged();
            }
        }

		private string _VELBERELName;
        public string VELBERELName
        {
            get { return _VELBERELName; }
            set
            {
                if (string.Equals(_VELBERELName, value))
                    return;

                _VELBERELName = value;
                OnPropertyChanged();
            }
        }

		private string _VELBERELServerName;
        public string VELBERELServerName
        {
            get { return _VELBERELServerName; }
            set
            {
                if (string.Equals(_VELBERELServerName, value))
                    return;

                _VELBERELServerName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computed on each read, with no backing field. StreetNumber 12 and Address1 "Oak St" give
        /// "12 Oak St". A null Address1 gives "12 ", and an unset instance gives "0 ".
        /// </summary>
        public string Location => $"{StreetNumber} {Address1}";

        #region Variables
	    private bool _isSelected;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance of the AdditionalProperty is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Uses the same early return as the other setters, so setting the current value raises
            // nothing.
            set { if (_isSelected != value) { _isSelected = value; OnPropertyChanged(); } }
		}
		#endregion

		#region INotifyPropertyChanged implementation

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Virtual, so subclasses can intercept notifications. The null-conditional invoke does
		/// nothing when no handler is attached.
		/// </summary>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
