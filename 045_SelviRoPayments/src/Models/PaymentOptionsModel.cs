/*
 * Describes which payment options are offered, one-time and recurring, by eCheck and by credit
 * card, with the URL for each, messages explaining unavailable options, and Payabli flags. Every
 * property stores into a private field and raises OnPropertyChanged from BaseResponseModel only
 * when the new value differs, so bound views refresh only on real changes. Newtonsoft.Json
 * attributes map the eCheck properties to JSON names spelled with a lowercase "eCheck".
 */
using SelviRo.Core.Models;
using Newtonsoft.Json;

namespace SelviRo.Payments.Models
{
    public class PaymentOptionsModel : BaseResponseModel
    {
        /// <summary>
        /// Backing fields for the properties below; each is written only by its matching setter.
        /// </summary>
        private bool oneTimePaymentECheckAvailable;
        private bool recurringPaymentECheckAvailable;
        private bool oneTimePaymentCreditCardAvailable;
        private bool recurringPaymentCreditCardAvailable;
        private string oneTimePaymentNotAvailableMessage;
        private string recurringNotAvailableMessage;
        private string oneTimePaymentECheckURL;
        private string recurringPaymentECheckURL;
        private string oneTimePaymentCreditCardURL;
        private string recurringPaymentCreditCardURL;
        private bool isPayabliEnabled;
        private bool isPayabliEnabledForReservation;

        /// <summary>
        /// Maps to the JSON key "OneTimePaymenteCheckAvailable", so serialized output uses the
        /// lowercase-e spelling rather than the property name.
        /// </summary>
        [JsonProperty("OneTimePaymenteCheckAvailable")]
        public bool OneTimePaymentECheckAvailable
        {
            get => this.oneTimePaymentECheckAvailable;
            set
            {
                // Equal values return early, so assigning false to a flag that is already false
                // raises no change event.
                if (this.oneTimePaymentECheckAvailable == value)
                {
                    return;
                }

                // The field is written before the event fires, so a handler that reads the
                // property sees the new value.
                this.oneTimePaymentECheckAvailable = value;
                this.OnPropertyChanged(nameof(this.OneTimePaymentECheckAvailable));
            }
        }

        [JsonProperty("RecurringPaymenteCheckAvailable")]
        public bool RecurringPaymentECheckAvailable
        {
            get => this.recurringPaymentECheckAvailable;
            set
            {
                if (this.recurringPaymentECheckAvailable == value)
                {
                    return;
                }

                this.recurringPaymentECheckAvailable = value;
                this.OnPropertyChanged(nameof(this.RecurringPaymentECheckAvailable));
            }
        }

        /// <summary>
        /// There is no JsonProperty attribute here, so the credit card flags serialize under their
        /// own property names.
        /// </summary>
        public bool OneTimePaymentCreditCardAvailable
        {
            get => this.oneTimePaymentCreditCardAvailable;
            set
            {
                if (this.oneTimePaymentCreditCardAvailable == value)
                {
                    return;
                }

                this.oneTimePaymentCreditCardAvailable = value;
                this.OnPropertyChanged(nameof(this.OneTimePaymentCreditCardAvailable));
            }
        }

        public bool RecurringPaymentCreditCardAvailable
        {
            get => this.recurringPaymentCreditCardAvailable;
            set
            {
                if (this.recurringPaymentCreditCardAvailable == value)
                {
                    return;
                }

                this.recurringPaymentCreditCardAvailable = value;
                this.OnPropertyChanged(nameof(this.RecurringPaymentCreditCardAvailable));
            }
        }

        /// <summary>
        /// This is A Messaging Field that tells The User why A Payment Option Isn't Available
        /// </summary>
        public string OneTimePaymentNotAvailableMessage
        {
            get => this.oneTimePaymentNotAvailableMessage;
            set
            {
                // string.Equals compares by value and treats two nulls as equal, so setting null
                // over null raises nothing.
                if (string.Equals(this.oneTimePaymentNotAvailableMessage, value))
                {
                    return;
                }

                this.oneTimePaymentNotAvailableMessage = value;
                this.OnPropertyChanged(nameof(this.OneTimePaymentNotAvailableMessage));
            }
        }

        /// <summary>
        /// One message serves both recurring methods, just as the one-time message serves both
        /// one-time methods.
        /// </summary>
        public string RecurringNotAvailableMessage
        {
            get => this.recurringNotAvailableMessage;
            set
            {
                if (string.Equals(this.recurringNotAvailableMessage, value))
                {
                    return;
                }

                this.recurringNotAvailableMessage = value;
                this.OnPropertyChanged(nameof(this.RecurringNotAvailableMessage));
            }
        }

        /// <summary>
        /// Uses the same lowercase-e JSON mapping as the availability flags, applied to the eCheck
        /// URLs.
        /// </summary>
        [JsonProperty("OneTimePaymenteCheckURL")]
        public string OneTimePaymentECheckURL
        {
            get => this.oneTimePaymentECheckURL;
            set
            {
                // Storing an empty string over null counts as a change, since string.Equals treats
                // the two as different.
                if (string.Equals(this.oneTimePaymentECheckURL, value))
                {
                    return;
                }

                this.oneTimePaymentECheckURL = value;
                this.OnPropertyChanged(nameof(this.OneTimePaymentECheckURL));
            }
        }

        [JsonProperty("RecurringPaymenteCheckURL")]
        public string RecurringPaymentECheckURL
        {
            get => this.recurringPaymentECheckURL;
            set
            {
                if (string.Equals(this.recurringPaymentECheckURL, value))
                {
                    return;
                }

                this.recurringPaymentECheckURL = value;
                this.OnPropertyChanged(nameof(this.RecurringPaymentECheckURL));
            }
        }

        public string OneTimePaymentCreditCardURL
        {
            get => this.oneTimePaymentCreditCardURL;
            set
            {
                if (string.Equals(this.oneTimePaymentCreditCardURL, value))
                {
                    return;
                }

                this.oneTimePaymentCreditCardURL = value;
                this.OnPropertyChanged(nameof(this.OneTimePaymentCreditCardURL));
            }
        }

        /// <summary>
        /// Like every setter here, it raises the event under its own property name via nameof, so
        /// renaming the property keeps the notification in step.
        /// </summary>
        public string RecurringPaymentCreditCardURL
        {
            get => this.recurringPaymentCreditCardURL;
            set
            {
                if (string.Equals(this.recurringPaymentCreditCardURL, value))
                {
                    return;
                }

                this.recurringPaymentCreditCardURL = value;
                this.OnPropertyChanged(nameof(this.RecurringPaymentCreditCardURL));
            }
        }

        /// <summary>
        /// The Payabli flags follow the same change-guarded pattern.
        /// </summary>
        public bool IsPayabliEnabled
        {
            get => this.isPayabliEnabled;
            set
            {
                if (this.isPayabliEnabled == value)
                {
                    return;
                }

                this.isPayabliEnabled = value;
                this.OnPropertyChanged(nameof(this.IsPayabliEnabled));
            }
        }

        public bool IsPayabliEnabledForReservation
        {
            get => this.isPayabliEnabledForReservation;
            set
            {
                // The reservation Payabli flag is set independently of IsPayabliEnabled; nothing
                // here ties the two together.
                if (this.isPayabliEnabledForReservation == value)
                {
                    return;
                }

                this.isPayabliEnabledForReservation = value;
                this.OnPropertyChanged(nameof(this.IsPayabliEnabledForReservation));
            }
        }
    }
}
