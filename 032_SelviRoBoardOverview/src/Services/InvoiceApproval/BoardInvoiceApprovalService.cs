/*
 * Supports board invoice approval: approving or declining an invoice, and reading invoice lists,
 * details, attachments, prior approvers and a vendor's recent payments through the invoice
 * approval service client. Most methods map the client's DTO straight to a model with AutoMapper.
 * The invoice list is the exception: the client returns one row per transaction, and
 * CombineInvoiceRecords folds those rows into one model per invoice with credits subtracted. Both
 * the list and the detail copy the credit memo widget flag from the config service onto each
 * model.
 */
using AutoMapper;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.ServiceClients.InvoiceApproval;
using SelviRo.Config.Services;
using SelviRo.Core.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.InvoiceApproval
{
    public class BoardInvoiceApprovalService : ServiceBase, IBoardInvoiceApprovalService
    {
        private readonly IMapper _mapperService;
        private readonly IBoardInvoiceApprovalServiceClient _serviceClient;
        private readonly IConfigService _configService;

        public BoardInvoiceApprovalService(IBoardInvoiceApprovalServiceClient boardWorkOrderServiceClient,
            IMapper mapperService,
            IUserDataService userDataService,
            IConfigService configService) : base(userDataService)
        {
            _serviceClient = boardWorkOrderServiceClient;
            _mapperService = mapperService;
            _configService = configService;
        }

        public async Task<BoardApproveInvoiceResponseModel> ApproveInvoice(string invoiceId)
        {
            var result = await _serviceClient.ApproveInvoice(invoiceId);
            return _mapperService.Map<BoardApproveInvoiceResponseModel>(result);
        }

        public async Task<BoardDeclineInvoiceResponseModel> DeclineInvoice(string invoiceId, string declineReason)
        {
            var result = await _serviceClient.DeclineInvoice(invoiceId, declineReason);
            return _mapperService.Map<BoardDeclineInvoiceResponseModel>(result);
        }

        /// <summary>
        /// Only the listed image link ids are requested for the given invoice.
        /// </summary>
        public async Task<InvoiceAttachmentsModel> GetInvoiceAttachment(string invoiceId, List<int> imageLinksId)
        {
            var result = await _serviceClient.GetInvoiceAttachment(invoiceId, imageLinksId);
            return _mapperService.Map<InvoiceAttachmentsModel>(result);
        }

        public async Task<BoardInvoiceDetailsModel> GetInvoiceDetail(string invoiceId)
        {
            var result = await _serviceClient.GetInvoiceDetail(invoiceId);
            var detail = _mapperService.Map<BoardInvoiceDetailsModel>(result);
            // The same config flag as the list's invoices; the details page reads it for the net amount.
            detail.CreditMemoEnabled = _configService.ConfigDetails.CreditMemo.WidgetAvailable;
            return detail;
        }

        /// <summary>
        /// The list is built by hand instead of through the mapper, because the rows must first be
        /// combined per invoice.
        /// </summary>
        public async Task<BoardInvoiceResponseModel> GetListOfInvoices()
        {
            var response = await _serviceClient.GetListOfInvoices();
            return new BoardInvoiceResponseModel
            {
                BoardInvoiceList = CombineInvoiceRecords(response.BoardInvoiceList),
            };
        }

        public async Task<MultipleInvoiceResponseModel> GetMultipleInvoice(int transactionId)
        {
            var response = await _serviceClient.GetMultipleInvoice(transactionId);
            return _mapperService.Map<MultipleInvoiceResponseModel>(response);
        }

        public async Task<BoardInvoiceApproverResponseModel> GetPriorApprovers(string invoiceId)
        {
            var response = await _serviceClient.GetPriorApprovers(invoiceId);
            return _mapperService.Map<BoardInvoiceApproverResponseModel>(response);
        }

        public async Task<BoardInvoiceVendorResponseModel> GetVendorRecentPayment(string vendorId)
        {
            var response = await _serviceClient.GetVendorRecentPayment(vendorId);
            return _mapperService.Map<BoardInvoiceVendorResponseModel>(response);
        }

        /// <summary>
        /// Rows are grouped by InvoiceID, so several transaction rows for one invoice become a
        /// single BoardInvoiceModel; groups follow the order in which each id first appears.
        /// </summary>
        private List<BoardInvoiceModel> CombineInvoiceRecords(IEnumerable<BoardInvoiceListDTO> dto)
        {
            var retVal = new List<BoardInvoiceModel>();
            var grouped = dto.GroupBy(x => x.InvoiceID);
            foreach (var item in grouped)
            {
                var invoiceModel = new BoardInvoiceModel();
                decimal sumOfCredits = 0;
                foreach (var transRecords in item)
                {
                    // Only rows with TransType "C" count as credits; other rows add nothing to the
                    // sum.
                    if (transRecords.TransType == "C")
                    {
                        sumOfCredits = sumOfCredits + transRecords.MnyAmount;
                    }
                }
                invoiceModel.InvoiceID = item.Key;
                // The invoice total, vendor and dates come from the first row of the group, since
                // they repeat on each row of the same invoice.
                invoiceModel.MnyInvoiceTotal = item.First().MnyInvoiceTotal;
                // Credit amounts are added, so they are expected to be negative: a 500 total with
                // credit rows of -50 and -25 gives a sum of -75, a net of 425 and HasCredits true.
                invoiceModel.NetAmount = invoiceModel.MnyInvoiceTotal + sumOfCredits;
                invoiceModel.HasCredits = sumOfCredits < 0;
                invoiceModel.VendorID = item.First().VendorID;
                invoiceModel.VendorName = item.First().VendorName;
                invoiceModel.DueDate = item.First().DueDate;
                invoiceModel.InvoiceDate = item.First().InvoiceDate;
                // The flag is read from config for each invoice, so every model in the list
                // carries the same value.
                invoiceModel.CreditMemoEnabled = _configService.ConfigDetails.CreditMemo.WidgetAvailable;
                retVal.Add(invoiceModel);
            }
            return retVal;
        }
    }
}
