using SelviRo.Payments.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviRo.Payments.Models
{
    /// <summary>
    /// A saved recurring payment with labels derived for list display.
    /// </summary>
    public class RecurringPayment : PaymentModelBase
    {
        /// <summary>
        /// Static, so one instance is shared by every RecurringPayment; the setter is limited to
        /// this assembly.
        /// </summary>
        public static RecurringPaymentDates recurringPaymentDates { get; internal set; }

        public DateTime CreatedDate { get; set; }

        public string PaymentType { get; set; }

        public string PaymentGateWay { get; set; }

        public DateTime? LastPaymentDate { get; set; }

        // Payment Date List
        public List<DateTime> RecurringPaymentDates { get; set; }

        public string DisplayPaymentDay { get; set; }

        // Either Pay Current Balance checkbox selected or manually entered amount by user. 
        public string DisplayPaymentAmount { get; set; }

        // Monthly Migrated Payment ID.  // Yearly Migrated Payment ID 
        public string PaymentID { get; set; }

        public string PaymentDay { get; set; }

        /// <summary>
        /// For MDP App User Selected plan and Renew Yearly or not.
        /// For RP10 AutoPay table to check whether User selected the payment method and renew yearly plan  
        /// </summary>
        public bool IsRenewYearly { get; set; }

        public decimal PaymentFee { get; set; }

        /// <summary>
        /// Indicates if Payment was added by ManagementCo (Support Portal - solution for OEM)
        /// </summary>
        public bool IsManagementCompanyAddedPayment { get; set; }

        /// <summary>
        /// Shows Frequency of RecurringPayment like Yearly Biannual Quaterly or Monthly
        /// It's being used by NetWorkAutoPayModel PaymentPlansText
        /// </summary>
        public string FrequencyText
        {
            get
            {
                // Without a date list the plan is treated as monthly.
                if (RecurringPaymentDates == null) return PaymentStringResources.Recurring_Monthly;
                // Frequency is inferred from the number of dates: 1 annual, 2 semiannual, 4
                // quarterly; any other count, including 3, falls to monthly.
                switch (RecurringPaymentDates.Count())
                {
                    case 1: return PaymentStringResources.Recurring_Annual;
                    case 2: return PaymentStringResources.Recurring_SemiAnnual;
                    case 4: return PaymentStringResources.Recurring_Quarterly;
                    default: return PaymentStringResources.Recurring_Monthly;
                }
            }
        }

        public string AmountText
        {
            get
            {
                // Balance-based plans show a text label, since their amount varies per run.
                if (PayAssessmentBalanceCheckBoxChecked) return PaymentStringResources.Recurring_AssessmentDate;
                if (PayCurrentBalanceCheckBoxChecked) return PaymentStringResources.Recurring_BalanceDate;
                // Negative amounts display as .00; the format gives 1234.5 as "1,234.50" and 0 as
                // ".00".
                var amount = PaymentAmount < 0 ? 0 : PaymentAmount;

                return $"{amount:#,###.00}";
            }
        }

        public string CreatedDateText => CreatedDate.ToString("MM/dd/yyyy");

        public bool IsFrequencyTextVisible
        {
            get
            {
                // Visible only for a renewing plan that has at least one date.
                return (RecurringPaymentDates == null || !RecurringPaymentDates.Any()) ? false : IsRenewYearly;
            }
        }

        /// <summary>
        /// Null when there has been no payment yet.
        /// </summary>
        public string LastPaymentDateText => LastPaymentDate?.ToString("MM/dd/yyyy");

        public string SubledgerDescription { get; set; }

        /// <summary>
        /// A Constant, Designed to help Determine which Payment Service was used
        /// 2 = RevoPay
        /// </summary>
        public int PaymentProviderID { get; set; }

        /// <summary>
        /// Little Confusing, Revo Payment Can Be Done With Credit Card or & eCheck
        /// </summary>
        public bool IsRevopay { get; set; }

        public bool IsPayabliEnabled { get; set; }
    }
}
