/*
 * Declares the asynchronous calls for board invoice approval. They list pending invoices, load one
 * invoice's detail and attachments, approve or decline it, and look up the vendor's recent
 * payments, the prior approvers and the invoices behind one transaction. Calls are keyed by
 * invoice id, vendor id or transaction id.
 */
using SelviRo.BoardOverview.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.InvoiceApproval
{
    /// <summary>
    /// Contract for the board's invoice approval calls.
    /// </summary>
    public interface IBoardInvoiceApprovalServiceClient
    {
        Task<BoardInvoiceResponseDTO> GetListOfInvoices();
        Task<BoardInvoiceDetailResponseDTO> GetInvoiceDetail(string invoiceId);
        /// <summary>
        /// imageLinksId has the same List&lt;int&gt; shape as Invoice.ImageLinksID in the
        /// GetInvoiceDetail response.
        /// </summary>
        Task<InvoiceAttachmentResponseDTO> GetInvoiceAttachment(string invoiceId, List<int> imageLinksId);
        Task<BoardApproveInvoiceResponseDTO> ApproveInvoice(string invoiceId);
        Task<BoardDeclineInvoiceResponseDTO> DeclineInvoice(string invoiceId, string declineReason);
        Task<BoardInvoiceVendorResponseDTO> GetVendorRecentPayment(string vendorId);
        Task<BoardInvoiceApproverResponseDTO> GetPriorApprovers(string invoiceId);
        /// <summary>
        /// The transaction id is an int here, as in MultipleInvoiceRequestDTO.
        /// </summary>
        Task<MultipleInvoiceResponseDTO> GetMultipleInvoice(int transactionId);
    }
}
