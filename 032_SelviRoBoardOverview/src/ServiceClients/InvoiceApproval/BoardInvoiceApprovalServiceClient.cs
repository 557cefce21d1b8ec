/*
 * Wraps the board invoice approval endpoints: listing and reading invoices, fetching attachments,
 * approving or declining, and looking up vendor payments, prior approvers and grouped invoices.
 * Each method builds a small request DTO from its arguments, posts it through the inherited Post
 * helper to a fixed ServiceUrls address, and returns the awaited response directly. No state is
 * kept between calls, so they may run in any order. Approval and decline are separate posts, and
 * nothing here checks an invoice's current state first.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.InvoiceApproval
{
    public class BoardInvoiceApprovalServiceClient : ServiceClientBase,IBoardInvoiceApprovalServiceClient
    {
        private readonly IUserDataService _userDataService;
        public BoardInvoiceApprovalServiceClient(IUserDataService userDataService)
        {
            _userDataService = userDataService;
        }
        public async Task<BoardInvoiceResponseDTO> GetListOfInvoices()
        {
            // An empty request object is still posted, so the endpoint receives a body holding
            // only default field values.
            var requestDTO = new BoardInvoiceRequestDTO();
            return await Post<BoardInvoiceResponseDTO>(ServiceUrls.GetInvoiceListUrl, requestDTO, true);
        }

        public async Task<BoardInvoiceDetailResponseDTO> GetInvoiceDetail(string invoiceId)
        {
            var requestDTO = new BoardInvoiceDetailRequestDTO {InvoiceID = invoiceId };
            return await Post<BoardInvoiceDetailResponseDTO>(ServiceUrls.GetInvoiceDetailsUrl, requestDTO, true);
        }

        public async Task<InvoiceAttachmentResponseDTO> GetInvoiceAttachment(string invoiceId, List<int> imageLinksId)
        {
            // The image link id list is placed in the request as given; a null or empty list is
            // not checked here.
            var invoiceAttachmentRequestDTO = new InvoiceAttachmentRequestDTO { InvoiceID = invoiceId , ImageLinksID = imageLinksId };
            return await Post<InvoiceAttachmentResponseDTO>(ServiceUrls.GetInvoiceAttachmentUrl, invoiceAttachmentRequestDTO, true);
        }
        public async Task<BoardApproveInvoiceResponseDTO> ApproveInvoice(string invoiceId)
        {
            var requestDTO = new BoardApproveInvoiceRequestDTO { InvoiceID = invoiceId };
            return await Post<BoardApproveInvoiceResponseDTO>(ServiceUrls.SaveApproveInvoiceUrl, requestDTO, true);
        }
        public async Task<BoardDeclineInvoiceResponseDTO> DeclineInvoice(string invoiceId, string declineReason)
        {
            // The decline reason is forwarded unchecked, so an empty reason reaches the server as
            // is.
            var requestDTO = new BoardDeclineInvoiceRequestDTO { InvoiceID = invoiceId, DeclineReason = declineReason };
            return await Post<BoardDeclineInvoiceResponseDTO>(ServiceUrls.SaveDeclineInvoiceUrl, requestDTO, true);
        }
        public async Task<BoardInvoiceVendorResponseDTO> GetVendorRecentPayment(string vendorId)
        {
            var requestDTO = new BoardInvoiceVendorRequestDTO { VendorID = vendorId };
            return await Post<BoardInvoiceVendorResponseDTO>(ServiceUrls.GetVendorRecentPaymentUrl, requestDTO, true);
        }

        public async Task<BoardInvoiceApproverResponseDTO> GetPriorApprovers(string invoiceId)
        {
            // Reuses the approve-invoice request type, since this lookup needs only the invoice
            // id.
            var requestDTO = new  BoardApproveInvoiceRequestDTO{ InvoiceID = invoiceId };
            return await Post<BoardInvoiceApproverResponseDTO>(ServiceUrls.GetPriorApproversUrl, requestDTO, true);
        }
        public async Task<MultipleInvoiceResponseDTO> GetMultipleInvoice(int transactionId)
        {
            var requestDTO = new MultipleInvoiceRequestDTO { TransactionID = transactionId  };
            return await Post<MultipleInvoiceResponseDTO>(ServiceUrls.GetMultipleInvoices, requestDTO, true);
        }
    }
}
