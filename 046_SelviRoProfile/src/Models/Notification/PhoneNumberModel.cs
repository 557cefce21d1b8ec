/*
 * Keeps three phone number strings and a set of boolean flags, three of them named after those
 * numbers, and reports each change by property name through OnPropertyChanged inherited from
 * BaseModel. Every property works the same way. The setter compares the incoming value with its
 * backing field and returns early when they match. Otherwise it stores the value and then raises
 * the notification, so a listener that reads the property in its handler sees the new value. No
 * property reads or sets another, so numbers and flags can be assigned in any order.
 */
using System;
using Xamarin.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SelviRo.Core.Models;


namespace SelviRo.Profile.Models.Notification
{
    public class PhoneNumberModel : BaseModel
    {

        string homePhone;
        public string HomePhone
        {
            get { return homePhone; }
            set
            {
                // Ordinal comparison is exact and case-sensitive, so changing "abc" to "ABC"
                // counts as a change and notifies. Assigning null when the field is already null
                // returns here without a notification.
                if (string.Equals(homePhone, value, StringComparison.Ordinal))
                {
                    return;
                }
                // The field is written before the notification so that handlers reading HomePhone
                // get the new value; swapping these two lines would hand them the old one.
                homePhone = value;
                OnPropertyChanged(nameof(HomePhone));
            }
        }

        string workPhone;
        public string WorkPhone
        {
            get { return workPhone; }
            set
            {
                if (string.Equals(workPhone, value, StringComparison.Ordinal))
                {
                    return;
                }
                workPhone = value;
                OnPropertyChanged(nameof(WorkPhone));
            }
        }
        string mobilePhone;
        public string MobilePhone
        {
            get { return mobilePhone; }
            set
            {
                // MobilePhone uses the same ordinal check, so an empty string and null count as
                // different values, and switching between them notifies.
                if (string.Equals(mobilePhone, value, StringComparison.Ordinal))
                {
                    return;
                }
                mobilePhone = value;
                OnPropertyChanged(nameof(MobilePhone));
            }
        }
        bool displayAddress;
        public bool DisplayAddress
        {
            get { return displayAddress; }
            set
            {
                // Boolean properties compare with ==, so assigning true twice in a row raises only
                // one notification.
                if (displayAddress == value)
                {
                    return;
                }
                displayAddress = value;
                OnPropertyChanged(nameof(DisplayAddress));
            }
        }
        bool displayEmailAddress;
        public bool DisplayEmailAddress
        {
            get { return displayEmailAddress; }
            set
            {
                if (displayEmailAddress == value)
                {
                    return;
                }
                displayEmailAddress = value;
                OnPropertyChanged(nameof(DisplayEmailAddress));
            }
        }
        bool displayName;
        public bool DisplayName
        {
            get { return displayName; }
            set
            {
                if (displayName == value)
                {
                    return;
                }
                displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }
        bool displayPhoneNumbers;
        public bool DisplayPhoneNumbers
        {
            get { return displayPhoneNumbers; }
            set
            {
                if (displayPhoneNumbers == value)
                {
                    return;
                }
                displayPhoneNumbers = value;
                OnPropertyChanged(nameof(DisplayPhoneNumbers));
            }
        }
       
        /// <summary>
        /// IsBroadCastDone is set like the other flags; nothing in this class reads or sets it
        /// apart from its own accessors.
        /// </summary>
        bool isBroadCastDone;
        public bool IsBroadCastDone
        {
            get { return isBroadCastDone; }
            set
            {
                if (isBroadCastDone == value)
                {
                    return;
                }
                isBroadCastDone = value;
                OnPropertyChanged(nameof(IsBroadCastDone));
            }
        }
        /// <summary>
        /// HomePhoneChecked, WorkPhoneChecked and MobilePhoneChecked are independent of the phone
        /// strings, so clearing HomePhone leaves HomePhoneChecked unchanged.
        /// </summary>
        bool homePhoneChecked;
        public bool HomePhoneChecked
        {
            get { return homePhoneChecked; }
            set
            {
                if (homePhoneChecked == value)
                {
                    return;
                }
                homePhoneChecked = value;
                OnPropertyChanged(nameof(HomePhoneChecked));
            }
        }
        bool workPhoneChecked;
        public bool WorkPhoneChecked
        {
            get { return workPhoneChecked; }
            set
            {
                if (workPhoneChecked == value)
                {
                    return;
                }
                workPhoneChecked = value;
                OnPropertyChanged(nameof(WorkPhoneChecked));
            }
        }
        bool mobilePhoneChecked;
        public bool MobilePhoneChecked
        {
            get { return mobilePhoneChecked; }
            set
            {
                if (mobilePhoneChecked == value)
                {
                    return;
                }
                mobilePhoneChecked = value;
                OnPropertyChanged(nameof(MobilePhoneChecked));
            }
        }


    }


}
