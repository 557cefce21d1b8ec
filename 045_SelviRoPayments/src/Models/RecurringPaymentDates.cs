/*
 * Holds up to four scheduled payment dates and a day of the month for a recurring plan, each
 * stored in a private field and announced through the base model's OnPropertyChanged only when the
 * value changes.
 */
using SelviRo.Core.Models;
using System;

namespace SelviRo.Payments.Models
{
    public class RecurringPaymentDates : BaseModel
    {
        /// <summary>
        /// Unset dates stay at default(DateTime), which is DateTime.MinValue; there is no null
        /// state to mark an unused slot.
        /// </summary>
        private DateTime paymentDate1;
        private DateTime paymentDate2;
        private DateTime paymentDate3;
        private DateTime paymentDate4;
        private int day;

        public DateTime PaymentDate1
        {
            get => this.paymentDate1;
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so a Utc value and a Local
                // value with the same ticks count as equal and raise no event.
                if (DateTime.Equals(this.paymentDate1, value))
                {
                    return;
                }

                this.paymentDate1 = value;
                this.OnPropertyChanged(nameof(this.PaymentDate1));
            }
        }

        public DateTime PaymentDate2
        {
            get => this.paymentDate2;
            set
            {
                if (DateTime.Equals(this.paymentDate2, value))
                {
                    return;
                }

                this.paymentDate2 = value;
                this.OnPropertyChanged(nameof(this.PaymentDate2));
            }
        }

        public DateTime PaymentDate3
        {
            get => this.paymentDate3;
            set
            {
                if (DateTime.Equals(this.paymentDate3, value))
                {
                    return;
                }

                this.paymentDate3 = value;
                this.OnPropertyChanged(nameof(this.PaymentDate3));
            }
        }

        public DateTime PaymentDate4
        {
            get => this.paymentDate4;
            set
            {
                if (DateTime.Equals(this.paymentDate4, value))
                {
                    return;
                }

                this.paymentDate4 = value;
                this.OnPropertyChanged(nameof(this.PaymentDate4));
            }
        }

        /// <summary>
        /// Day is an int here, while CreditCardPaymentModel and the recurring request carry Day as
        /// a string.
        /// </summary>
        public int Day
        {
            get => this.day;
            set
            {
                if (this.day == value)
                {
                    return;
                }

                this.day = value;
                this.OnPropertyChanged(nameof(this.Day));
            }
        }
    }
}
