/*
 * One row in a recurring payment list: schedule dates, amounts, gateway details, flags and display
 * strings.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.Payments.DTOs
{
    public class RecurringPaymentListItemDTO
    {
        public DateTime CreatedDate { get; set; }
        public string PaymentType { get; set; }
        public string PaymentGateWay { get; set; }
        /// <summary>
        /// Nullable, so it is null when no value is set, unlike CreatedDate, which falls back to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? LastPaymentDate { get; set; }
        /// <summary>
        /// Null unless assigned; no list is created here.
        /// </summary>
        public List<DateTime> RecurringPaymentDates { get; set; }
        public decimal PaymentAmount { get; set; }
        public string PaymentID { get; set; }
        public string PaymentDay { get; set; }
        public bool IsRenewYearly { get; set; }
        public decimal PaymentFee { get; set; }
        public bool IsManagementCompanyAddedPayment { get; set; }
        /// <summary>
        /// The display strings sit next to the raw PaymentDay and PaymentAmount values, so
        /// formatted and raw forms travel together.
        /// </summary>
        public string DisplayPaymentDay { get; set; }
        public string DisplayPaymentAmount { get; set; }
        public string SubledgerDescription { get; set; }

        /// <summary>
        /// Null when no provider is set.
        /// </summary>
        public int? PaymentProviderID { get; set; }
        public bool IsRevopay { get; set; }  
    }
}
