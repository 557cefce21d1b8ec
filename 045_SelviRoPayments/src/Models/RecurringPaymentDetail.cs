/*
 * Holds one recurring payment's payer, property, billing, amount, fee, schedule and bank details
 * as a bindable model derived from BaseModel. Every property follows the same pattern: the setter
 * compares the incoming value with its backing field, returns early when they match, and otherwise
 * stores the value and then calls OnPropertyChanged. Because the store comes before the
 * notification, a listener that reads the property inside the callback sees the new value. The
 * equality test depends on the type: ordinal comparison for strings, == for ints and bools, and
 * object Equals for the decimals and the date DTO. That test decides when a notification is
 * skipped.
 */
using System;
using SelviRo.Core.Models;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// There is no constructor here, so strings start as null, numbers at zero and flags as false
    /// until a setter runs. Assigning one of those same defaults first raises no notification,
    /// because the early-return check treats it as unchanged.
    /// </summary>
    public class RecurringPaymentDetail : BaseModel
    {
        private string paymentID;
        private string firstName;
        private DTOs.RecurringPaymentDate recurringPaymentDate;
        private string frequency;
        private string lastName;
        private string propertyAddress;
        private int associationID;
        private string zip;
        private string phoneNumber;
        private string billingAddress;
        private string billingCity;
        private string billingState;
        private string billingEmail;
        private decimal paymentAmount;
        private decimal fee;
        private int feeSetupId;
        private bool isYearlyPlan;
        private int monthlyProcessDay;
        private bool isECheckFeeTurnOffForRecurPayMent;
        private bool payAssessmentBalanceCheckBoxChecked;
        private bool payCurrentBalanceCheckBoxChecked;
        private bool showAssementHelpOption;
        private decimal existingFee;
        private string bankAccountNumber;
        private string bankRoutingNumber;
        private bool showACHActiveFlag;
        private bool hasAssessments;
        private bool hasSubLedgerRecurringPaymentTurnedOff;

        public string PaymentID
        {
            get => this.paymentID;
            set
            {
                // Ordinal comparison matches character codes exactly, so changing "ab" to "AB"
                // counts as a change and notifies. Assigning null over a null field counts as
                // equal and returns without notifying.
                if (string.Equals(this.paymentID, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.paymentID = value;
                // This runs only after the field has been written, so handlers see the new
                // PaymentID. Every setter below uses the same store-then-notify order.
                OnPropertyChanged();
            }
        }

        public string FirstName
        {
            get => this.firstName;
            set
            {
                if (string.Equals(this.firstName, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.firstName = value;
                OnPropertyChanged();
            }
        }

        public DTOs.RecurringPaymentDate RecurringPaymentDate
        {
            get => this.recurringPaymentDate;
            set
            {
                // Equals(object, object) treats two nulls as equal and otherwise defers to the
                // DTO's own Equals, which is reference identity unless that type overrides it. In
                // that case a new instance holding identical dates still notifies, and changing
                // the held instance in place raises nothing.
                if (Equals(this.recurringPaymentDate, value))
                {
                    return;
                }
                this.recurringPaymentDate = value;
                OnPropertyChanged();
            }
        }

        public string Frequency
        {
            get => this.frequency;
            set
            {
                if (string.Equals(this.frequency, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.frequency = value;
                OnPropertyChanged();
            }
        }

        public string LastName
        {
            get => this.lastName;
            set
            {
                if (string.Equals(this.lastName, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.lastName = value;
                OnPropertyChanged();
            }
        }

        public string PropertyAddress
        {
            get => this.propertyAddress;
            set
            {
                if (string.Equals(this.propertyAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.propertyAddress = value;
                OnPropertyChanged();
            }
        }

        public int AssociationID
        {
            get => this.associationID;
            set
            {
                // Plain value comparison, so setting 0 on a fresh instance is skipped because the
                // field already holds 0.
                if (this.associationID == value)
                {
                    return;
                }
                this.associationID = value;
                OnPropertyChanged();
            }
        }

        public string Zip
        {
            get => this.zip;
            set
            {
                // The zip is kept as text, so leading zeros survive, and ordinal comparison treats
                // "02101" and "2101" as different values.
                if (string.Equals(this.zip, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.zip = value;
                OnPropertyChanged();
            }
        }

        public string PhoneNumber
        {
            get => this.phoneNumber;
            set
            {
                if (string.Equals(this.phoneNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.phoneNumber = value;
                OnPropertyChanged();
            }
        }

        public string BillingAddress
        {
            get => this.billingAddress;
            set
            {
                // Billing address fields are stored apart from PropertyAddress, and this class
                // never copies one into the other.
                if (string.Equals(this.billingAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.billingAddress = value;
                OnPropertyChanged();
            }
        }

        public string BillingCity
        {
            get => this.billingCity;
            set
            {
                if (string.Equals(this.billingCity, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.billingCity = value;
                OnPropertyChanged();
            }
        }

        public string BillingState
        {
            get => this.billingState;
            set
            {
                if (string.Equals(this.billingState, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.billingState = value;
                OnPropertyChanged();
            }
        }

        public string BillingEmail
        {
            get => this.billingEmail;
            set
            {
                if (string.Equals(this.billingEmail, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.billingEmail = value;
                OnPropertyChanged();
            }
        }

        public decimal PaymentAmount
        {
            get => this.paymentAmount;
            set
            {
                // Both decimals are boxed and compared by value, and that comparison ignores
                // scale. Going from 12.5 to 12.50 therefore counts as no change: the stored form
                // keeps one decimal place and no notification fires.
                if (Equals(this.paymentAmount, value))
                {
                    return;
                }
                this.paymentAmount = value;
                OnPropertyChanged();
            }
        }

        public decimal Fee
        {
            get => this.fee;
            set
            {
                // This uses the same scale-insensitive test as PaymentAmount. Fee, ExistingFee and
                // PaymentAmount are independent fields, and nothing here derives one from another
                // or keeps them in step.
                if (Equals(this.fee, value))
                {
                    return;
                }
                this.fee = value;
                OnPropertyChanged();
            }
        }

        public int FeeSetupId
        {
            get => this.feeSetupId;
            set
            {
                // Changing the fee setup id does not recompute or clear Fee, because the two
                // setters are unrelated.
                if (this.feeSetupId == value)
                {
                    return;
                }
                this.feeSetupId = value;
                OnPropertyChanged();
            }
        }

        public bool IsYearlyPlan
        {
            get => this.isYearlyPlan;
            set
            {
                // Toggling the plan type leaves Frequency and MonthlyProcessDay as they were,
                // since each value is stored on its own.
                if (this.isYearlyPlan == value)
                {
                    return;
                }
                this.isYearlyPlan = value;
                OnPropertyChanged();
            }
        }

        public int MonthlyProcessDay
        {
            get => this.monthlyProcessDay;
            set
            {
                // Any int is accepted without a range check against days of a month, so 0 or 31 is
                // stored and announced like any other value.
                if (this.monthlyProcessDay == value)
                {
                    return;
                }
                this.monthlyProcessDay = value;
                OnPropertyChanged();
            }
        }

        public bool IsECheckFeeTurnOffForRecurPayMent
        {
            get => this.isECheckFeeTurnOffForRecurPayMent;
            set
            {
                if (this.isECheckFeeTurnOffForRecurPayMent == value)
                {
                    return;
                }
                this.isECheckFeeTurnOffForRecurPayMent = value;
                OnPropertyChanged();
            }
        }

        public bool PayAssessmentBalanceCheckBoxChecked
        {
            get => this.payAssessmentBalanceCheckBoxChecked;
            set
            {
                // This flag and PayCurrentBalanceCheckBoxChecked are independent. Neither setter
                // changes the other, so both can be true at the same time.
                if (this.payAssessmentBalanceCheckBoxChecked == value)
                {
                    return;
                }
                this.payAssessmentBalanceCheckBoxChecked = value;
                OnPropertyChanged();
            }
        }

        public bool PayCurrentBalanceCheckBoxChecked
        {
            get => this.payCurrentBalanceCheckBoxChecked;
            set
            {
                if (this.payCurrentBalanceCheckBoxChecked == value)
                {
                    return;
                }
                this.payCurrentBalanceCheckBoxChecked = value;
                OnPropertyChanged();
            }
        }

        public bool ShowAssementHelpOption
        {
            get => this.showAssementHelpOption;
            set
            {
                if (this.showAssementHelpOption == value)
                {
                    return;
                }
                this.showAssementHelpOption = value;
                OnPropertyChanged();
            }
        }

        public decimal ExistingFee
        {
            get => this.existingFee;
            set
            {
                // The comparison ignores scale here too, so replacing 2.5 with 2.50 raises
                // nothing. Setting ExistingFee does not change Fee.
                if (Equals(this.existingFee, value))
                {
                    return;
                }
                this.existingFee = value;
                OnPropertyChanged();
            }
        }

        public string BankAccountNumber
        {
            get => this.bankAccountNumber;
            set
            {
                // The account number is stored exactly as given, with no trimming or formatting. A
                // value that differs only by a trailing space therefore counts as a change and
                // notifies.
                if (string.Equals(this.bankAccountNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.bankAccountNumber = value;
                OnPropertyChanged();
            }
        }

        public string BankRoutingNumber
        {
            get => this.bankRoutingNumber;
            set
            {
                // The routing number is held as text and compared ordinally, and nothing here
                // checks its length or digits.
                if (string.Equals(this.bankRoutingNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.bankRoutingNumber = value;
                OnPropertyChanged();
            }
        }

        public bool ShowACHActiveFlag
        {
            get => this.showACHActiveFlag;
            set
            {
                // This flag is only stored and announced; no other property in this class reads
                // it.
                if (this.showACHActiveFlag == value)
                {
                    return;
                }
                this.showACHActiveFlag = value;
                OnPropertyChanged();
            }
        }

        public bool HasAssessments
        {
            get => this.hasAssessments;
            set
            {
                if (this.hasAssessments == value)
                {
                    return;
                }
                this.hasAssessments = value;
                OnPropertyChanged();
            }
        }
        public bool HasSubLedgerRecurringPaymentTurnedOff
        {
            get => this.hasSubLedgerRecurringPaymentTurnedOff;
            set
            {
                // Like HasAssessments, this flag is stored and announced, and nothing in this
                // class uses it to change other properties.
                if (this.hasSubLedgerRecurringPaymentTurnedOff == value)
                {
                    return;
                }
                this.hasSubLedgerRecurringPaymentTurnedOff = value;
                OnPropertyChanged();
            }
        }
    }
}
