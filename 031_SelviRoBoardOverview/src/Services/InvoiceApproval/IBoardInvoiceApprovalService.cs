/*
 * Declares the board's invoice approval operations: listing and reading invoices, fetching their
 * attachments, approving or declining them, and looking up vendor payments, prior approvers and
 * multiple-invoice transactions.
 */
using System.Collections.Generic;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.InvoiceApproval
{
    public interface IBoardInvoiceApprovalService
    {
        Task<BoardInvoiceResponseModel> GetListOfInvoices();

        Task<BoardInvoiceDetailsModel> GetInvoiceDetail(string invoiceId);

        /// <summary>
        /// Attachments for one invoice are requested together, by a list of image link IDs.
        /// </summary>
        Task<InvoiceAttachmentsModel>GetInvoiceAttachment(string invoiceId, List<int> imageLinksId);

        Task<BoardApproveInvoiceResponseModel> ApproveInvoice(string invoiceId);

        /// <summary>
        /// Declining takes a reason string, while approving needs only the invoice ID.
        /// </summary>
        Task<BoardDeclineInvoiceResponseModel> DeclineInvoice(string invoiceId, string declineReason);

        Task<BoardInvoiceVendorResponseModel> GetVendorRecentPayment(string vendorId);

        Task<BoardInvoiceApproverResponseModel> GetPriorApprovers(string invoiceID);

        Task<MultipleInvoiceResponseModel> GetMultipleInvoice(int transactionId);
    }
}
