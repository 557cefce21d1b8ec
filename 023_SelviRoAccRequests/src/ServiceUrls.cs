/*
 * Relative paths for the request and miscellaneous payment endpoints, read by the two service
 * clients.
 */
namespace SelviRo.AccRequests
{
    public static class ServiceUrls
    {
        /// <summary>
        /// Leading and trailing slashes differ between entries, and each string goes to Post
        /// unchanged, so editing one changes only that call's path. The $ prefixes have no
        /// placeholders, so each value is a fixed string.
        /// </summary>
        public static readonly string GetCustomAccRequest = $"ACCRequestService/GetCustomACCRequestTemplate/";
        public static readonly string SaveTempAccRequest = $"/ACCRequestService/SaveTempACCRequest/";
        public static readonly string SaveTempAccRequestAttachmentURL = $"/ACCRequestService/SaveTempAccRequestAttachment/";
        public static readonly string GetAccType = $"/ACCRequestService/GetACCRequestType";
        public static readonly string GetAccRequestFeeView = $"ACCRequestService/GetACCRequestFeeView/";
        public static readonly string GetAllAccRequestsURL = $"/ACCRequestService/GetAllACCRequest";
        public static readonly string GetAccRequestByIdURL = $"/ACCRequestService/GetACCRequestByID";
        public static readonly string AddNoteToAccRequestURL = $"/ACCRequestService/AddACCRequestComment";
        public static readonly string AddAccRequestAttachmentUrl = $"/ACCRequestService/AddAccRequestAttachment";
        public static readonly string GetAccRequestAttachmentURL = $"/ACCRequestService/GetACCRequestAttachment";
        public static readonly string GetAccRequestStatusTypesURL = $"/ACCRequestService/GetACCStatusTypes";
        public static readonly string AddAccRequestURL = $"/ACCRequestService/AddACCRequest";
        public static readonly string AddAccRequestPdfUrl = $"/ACCRequestService/AddACCRequestAutoGeneratePDF";

        /// <summary>
        /// These four payment paths are read by MiscPaymentServiceClient.
        /// </summary>
        public static readonly string GetMiscPaymentListUrl = $"MiscPaymentService/GetAllMiscPayment/";
        public static readonly string GetRevoPayDetailUrl = $"MiscPaymentService/GetRevoPayDetail/";
        public static readonly string GetPolicyAgreementUrl = $"MiscPaymentService/GetPolicyAgreement/";
        public static readonly string SaveMiscPaymentUrl = $"MiscPaymentService/SaveMiscPayment/";
    }
}
