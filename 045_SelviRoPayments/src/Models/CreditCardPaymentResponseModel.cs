/*
 * Wraps a payment processor's raw result string and exposes a message and a confirmation number
 * parsed from it, raising change events through the base model only when Result or Saved actually
 * changes.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Utility;

namespace SelviRo.Payments.Models
{
    public class CreditCardPaymentResponseModel : BaseResponseModel, IPaymentResponseModel
    {
        private string result;
        private bool saved;

        /// <summary>
        /// Response from payment processing Credit Card Number
        /// </summary>
        public string Message
        {
            get
            {
                // Returns the segment after the first pipe: "error|Card declined" gives "Card
                // declined", and "a|b|c" gives "b"; a null, empty or pipe-free result gives null.
                return IsIt.NullOrEmpty(this.Result) || !this.Result.Contains("|") ? null : this.Result.Split('|')[1];
            }
        }

        /// <summary>
        ///  Response from payment processing Credit Card Number
        /// </summary>
        public string Result
        {
            get => this.result;
            set
            {
                if (string.Equals(this.result, value))
                {
                    return;
                }

                this.result = value;
                // Message and ConfirmationNumber have no setters, so their changes are announced
                // here alongside Result.
                this.OnPropertyChanged(nameof(this.Message));
                this.OnPropertyChanged(nameof(this.ConfirmationNumber));
                this.OnPropertyChanged(nameof(this.Result));
            }
        }

        /// <summary>
        /// Returns confirmation number when processing succesful
        /// </summary>
        public string ConfirmationNumber
        {
            // Only a result starting with "confirmation|" qualifies, so "confirmation|12345" gives
            // "12345".
            get { return IsIt.NullOrEmpty(this.Result) || !this.Result.StartsWith("confirmation|") ? null : this.Result.Split('|')[1]; }
        }

        public bool Saved
        {
            get => this.saved;
            set
            {
                if (this.saved == value)
                {
                    return;
                }

                this.saved = value;
                this.OnPropertyChanged(nameof(this.Saved));
            }
        }
    }
}
