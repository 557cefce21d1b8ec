using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SelviRo.Core.Models;
using SelviRo.Profile.Models.Notification;
using Xamarin.Forms;

namespace SelviRo.Profile.Models
{
    /// <summary>
    /// One row of the notification settings list: a header, an SMS phone (Value holds the
    /// number, shown read-only), an event category with its days in advance, or the invoice
    /// notice. Once FinishInitialization has captured the loaded choices, a change of the switch
    /// or the days announces itself with TrackedValueChangedMessage "true".
    /// </summary>
    public class MyProfileNotificationListItem : ValidatableObject<string>
    {
        /// <summary>
        /// The picker's choices: the index is the number of days in advance, 0 sends none.
        /// </summary>
        public static readonly List<string> DayChoices =
            new[] { "No notification" }.Concat(Enumerable.Range(1, 10).Select(day => day.ToString())).ToList();

        bool _initialized;
        bool _originalChecked;
        int _originalFrequency;

        public string ItemName { get; set; }

        public MyProfileNotificationListType ListType { get; set; }

        public int? ID { get; set; }

        public List<string> DropDownValues { get; set; } = DayChoices;

        public GridLength WidthReq { get; set; } = new GridLength(150);

        public ICommand ItemCommand { get; set; }

        bool _itemEnabled;
        public bool ItemEnabled
        {
            get => _itemEnabled;
            set
            {
                if (_itemEnabled == value) return;
                _itemEnabled = value;
                OnPropertyChanged(nameof(ItemEnabled));
            }
        }

        bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
                Track();
            }
        }

        int _selectedFrequency;
        public int SelectedFrequency
        {
            get => _selectedFrequency;
            set
            {
                if (_selectedFrequency == value) return;
                _selectedFrequency = value;
                OnPropertyChanged(nameof(SelectedFrequency));
                Track();
            }
        }

        public bool TrackedValueChanged => _initialized
            && (_originalChecked != IsChecked || _originalFrequency != SelectedFrequency);

        /// <summary>
        /// Takes the values set so far as the loaded ones and returns this row.
        /// </summary>
        public MyProfileNotificationListItem FinishInitialization()
        {
            _originalChecked = IsChecked;
            _originalFrequency = SelectedFrequency;
            _initialized = true;
            return this;
        }

        void Track()
        {
            if (!_initialized) return;
            OnPropertyChanged(nameof(TrackedValueChanged));
            MessagingCenter.Send(new TrackedValueChangedMessage(), "true");
        }
    }
}
