/*
 * Holds the relative endpoint paths that both service clients pass to their Post helper, one
 * static read-only string per operation. Payment endpoints sit under PaymentService and recurring
 * ones under RecurringPaymentService. The fee lookups are split between the two.
 */
namespace SelviRo.Payments
{
    public static class ServiceUrls
    {
        //Payment Services
        public static readonly string GetPayLeaseServiceUrlOneTimeUrl = "/PaymentService/GetPayLeaseServiceRULOneTime";
        /// <summary>
        /// Used by PaymentServiceClient.SavePayment for eCheck saves, so the field name and the
        /// path it holds differ.
        /// </summary>
        public static readonly string PostECheckDetailsUrl = "/PaymentService/SavePayment";
        public static readonly string GetPaymentViewUrl = "/PaymentService/GetPaymentView";
        public static readonly string GetIsAiCustomerUrl = "/PaymentService/IsAICustomer";
        public static readonly string GetPaymentConvenienceFeeUrl = "/PaymentService/PaymentConvenienceFee/";
        public static readonly string GetPaymentOptionsToHomeOwnerUrl = "/PaymentService/GetPaymentOptionsToHomeOwner/";
        /// <summary>
        /// Unlike most entries here, this path has no leading slash. How it is joined to a base
        /// address depends on the Post helper, so keep each entry's form when editing.
        /// </summary>
        public static readonly string OneTimeCreditCardPaymentUrl = "PaymentService/OneTimeCCPayment/";

        //RecurringPayment
        public static readonly string GetRecurringPaymentListUrl = "/RecurringPaymentService/GetRecurringPaymentList";
        public static readonly string GetRecurringPaymentDetailsByIdUrl = "/RecurringPaymentService/GetRecurringPaymentByID";
        public static readonly string SaveEditedRecurringPaymentDetailsUrl = "/RecurringPaymentService/SaveExistingRecurringPayment";
        public static readonly string DeleteRecurringPaymentUrl = "/RecurringPaymentService/DeleteRecurringPayment";
        public static readonly string SaveRecurringPaymentUrl = "/RecurringPaymentService/SaveRecurringPayment";
        public static readonly string GetRevoPayTokenDetailUrl = "RecurringPaymentService/GetRevopayTokenDetail/";
        public static readonly string SaveCreditCardRecurringPaymentUrl = "RecurringPaymentService/SaveCreditCardRecurringPayment/";
        public static readonly string SaveRevoPayTokenUrl = "RecurringPaymentService/SaveRevopayTokenDetail/";
        /// <summary>
        /// Listed among the recurring paths but called from
        /// PaymentServiceClient.CalcRevoPaymentFee.
        /// </summary>
        public static readonly string CalcRevoPaymentFeeUrl = "/RecurringPaymentService/CalcRevoPaymentFee/";
        public static readonly string GetRecurringPaymentViewUrl = "/RecurringPaymentService/GetRecurringPaymentView/";
        /// <summary>
        /// Listed among the recurring paths yet lives under PaymentService. One path serves both
        /// one-time and recurring eCheck fees through the IsOneTime flag in the request.
        /// </summary>
        public static readonly string GetAiECheckConvenienceFeeUrl = "/PaymentService/GetAiECheckConvenienceFee/";
    }
}
